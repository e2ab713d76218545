/*
 * Wraps an NLog logger and Sentry reporting in one object per application name. The constructor
 * takes names and versions from the entry assembly or the install folder. It rebuilds the
 * process-wide NLog configuration with one file target per known logger name, trims that name's
 * log file and starts Sentry with a release tag. Error, Fatal and PartError write to the file
 * first, then may show a dialog and send an event carrying the user, an optional attachment, a
 * trimmed log copy and version tags. GetFileName turns a logger name into its rendered file path
 * for the dialogs, trimming and folder commands.
 */
using Mitavan.Lib.UI;
using NLog;
using NLog.Config;
using NLog.Targets;
using Sentry;
using System.Windows.Forms;
using Mitavan.Lib.Credentials;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Mitavan.Lib
{
    public class Logger
    {
        /// <summary>
        /// Assigned only in the constructor, so it stays null if the constructor throws before that
        /// point; isNLogInit checks it, and every logging method then returns early without
        /// writing.
        /// </summary>
        public readonly NLog.Logger _logger;
        /// <summary>
        /// Serves both as the NLog logger name and as the key of its file target, so it must match
        /// one of the names registered in ConfigureLogging or nothing is written and GetFileName
        /// finds no file.
        /// </summary>
        string loggername = "";
        /// <summary>
        /// Process name and version used for the Sentry release and the process tags; GetAssembly
        /// fills them from the entry assembly, otherwise they stay the constructor name and an
        /// empty version.
        /// </summary>
        private string loggerappname;
        private string loggerappver;

        public Logger(string name, string sentry_dsn, bool isDebug = false)
        {
            try
            {
                // These defaults stand unless GetAssembly or getAppVersion overwrites them; when
                // neither does, the Sentry release below becomes the name followed by a bare "@".
                loggername = name;
                loggerappname = name;
                loggerappver = "";
                this.appname = name;
                this.appver = "";
                // GetAssembly sets all four name and version fields at once; only when it fails
                // does getAppVersion try the install folder name, which sets appver alone.
                isAssembly = GetAssembly();
                if (!isAssembly) {
                    inApp = getAppVersion();
                }
                // In debug mode NLog configuration and logging errors are thrown instead of
                // swallowed, so setup errors reach the catch below.
                NLog.LogManager.ThrowConfigExceptions = isDebug;
                NLog.LogManager.ThrowExceptions = isDebug;
                // Every Logger construction rebuilds and replaces the process-wide NLog
                // configuration, so all instances share one set of targets.
                ConfigureLogging();
                _logger = NLog.LogManager.GetLogger(name);
                TrimLogFile(name, 10000);

                
                //Sentry    
                SentrySdk.Init(o =>
                {
                    // Sentry is initialized on every construction; global mode makes one scope
                    // shared by all threads, and SendDefaultPii lets the SDK include personal data
                    // such as the user set later.
                    o.Dsn = sentry_dsn;
                    o.AttachStacktrace = true;
                    o.SendDefaultPii = true;
                    o.IsGlobalModeEnabled = true;
                    o.Debug = isDebug;
                    o.Release = $"{loggerappname}@{loggerappver}";
                });
            }
            catch (Exception ex)
            {
                // Any setup failure is shown in a message box instead of thrown, leaving an object
                // that may lack _logger; the title includes the designer usage mode, which tells
                // design-time construction from runtime.
                System.Windows.Forms.MessageBox.Show(ex.ToString(), $"Logger Error - {System.ComponentModel.LicenseManager.UsageMode}");
            }
        }
        
        /// <summary>
        /// Each listed name gets a file target of the same name and a rule for Info through Fatal,
        /// so Debug-level entries are not written by these rules and a logger with any other name
        /// writes nowhere.
        /// </summary>
        public static void ConfigureLogging()
        {
            var config = new LoggingConfiguration();

            string appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string path = System.IO.Path.Combine(appDataFolder, "Configura Library Platform", "Logs");
            string layout = @"${longdate} | [${processid}] | ${level:uppercase=true} | ${message} ${exception:format=tostring}";

            // The public folder stays an NLog variable inside the path and is resolved when the
            // target renders its file name, so the value set after the configuration is installed
            // is the one used.
            string publicFolder = "${var:public_folder}";
            string publicPath = System.IO.Path.Combine(publicFolder, "LanleVel", "Logs");

            AddLogger("Spec", System.IO.Path.Combine(path, "Spec.log"));
            AddLogger("CatalogueReader", System.IO.Path.Combine(path, "CatalogueReader.log"));
            AddLogger("CatalogueManager", System.IO.Path.Combine(path, "CatalogueManager.log"));
            AddLogger("CatalogManagerV2", System.IO.Path.Combine(path, "CatalogManagerV2.log"));
            AddLogger("PartPreview", System.IO.Path.Combine(path, "PartPreview.log"));
            AddLogger("Notify", System.IO.Path.Combine(publicPath, "Notify.log"));
            AddLogger("Warehouse", System.IO.Path.Combine(publicPath, "Warehouse.log"));
            AddLogger("prideRa", System.IO.Path.Combine(path, "prideRa.log"));
            AddLogger("EnterpriseManagerControl", System.IO.Path.Combine(path, "EnterpriseManagerControl.log"));
            AddLogger("CatalogCompiler", System.IO.Path.Combine(path, "CatalogCompiler.log"));
            AddLogger("SoftwareCompiler", System.IO.Path.Combine(path, "SoftwareCompiler.log"));
            AddLogger("PMXExporter", System.IO.Path.Combine(path, "PMXExporter.log"));
            
            NLog.LogManager.Configuration = config;
            // Set on the installed configuration; PMPointer.GetPublicFolder is a static field
            // computed once, so this value is fixed for the process.
            NLog.LogManager.Configuration.Variables["public_folder"] = PMPointer.GetPublicFolder;

            // Registering the target and the rule under the same name is what lets GetFileName
            // find a logger's file from its name.
            void AddLogger(string loggerName, string filePath)
            {
                var fileTarget = new FileTarget(loggerName)
                {
                    FileName = filePath,
                    Layout = layout
                };
                config.AddTarget(loggerName, fileTarget);
                // The last argument is the logger-name pattern; with no wildcard only a logger of
                // exactly this name is routed to this file.
                config.AddRule(LogLevel.Info, LogLevel.Fatal, fileTarget, loggerName);
            }
        }
        
        /// <summary>
        /// Returns false, with a console note, when construction never assigned _logger; every
        /// public logging method stops on false.
        /// </summary>
        public bool isNLogInit()
        {
            if (_logger == null)
            {
                Console.WriteLine("Logger is called before NLog is initialized.");
                return(false);
            }
            return(true);
        }

        private void WriteToVSConsole(string message)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine(message);
            }
        }

        private string appname;
        private string appver;
        public SentryUser _user;
        private bool isAssembly;
        private bool inApp;
        /// <summary>
        /// Takes appver from the name of the folder above this assembly's folder when it contains
        /// "app-"; a parent named "app-6.1.0-beta.1" yields "6.1.0-beta.1". Any other name or an
        /// I/O error returns false and leaves appver unchanged.
        /// </summary>
        private bool getAppVersion()
        {
            try
            {
                string currentDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string parentDirectory = System.IO.Directory.GetParent(currentDirectory).Name;

                // look for format like 6.1.0-beta.1
                if (parentDirectory.Contains("app-"))
                {
                    // Replace removes every occurrence of the prefix, not only a leading one.
                    appver = parentDirectory.Replace("app-", "");
                } else
                {
                    return false;
                }                
                return true;
            } catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns false when there is no entry assembly or reflection fails; fields assigned
        /// before a failure keep their new values.
        /// </summary>
        public bool GetAssembly()
        {
            try
            {
                if (System.Reflection.Assembly.GetEntryAssembly() != null)
                {
                    loggerappname = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
                    loggerappver = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
                    // appname and appver describe the calling assembly and feed the logger tags,
                    // while loggerappname and loggerappver describe the process and feed the
                    // release and process tags.
                    appname = System.Reflection.Assembly.GetCallingAssembly().GetName().Name;
                    appver = System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString();                    
                }
                else
                {
                    return(false);
                }
            }catch
            {
                return(false);
            }
            return(true);
        }

        /// <summary>
        /// A lock-contention exception becomes a plain warning; otherwise the entry is written to
        /// the file and then either sent straight to Sentry when show_msg is false or shown in the
        /// report dialog.
        /// </summary>
        public void Error(string message, Exception ex = null, bool show_msg = true, string msg_title = "Error", string attachment_file = null)
        {
            // Only a non-null exception is checked, so a call without one always takes the normal
            // path.
            if (ex != null && isExceptionLockAquired(ex))
            {
                Warn(message, false, "Warning");
                return;
            }

            WriteToVSConsole(message);

            // The console echo above still happens when NLog is not ready, but nothing is logged,
            // shown or sent then.
            if (!isNLogInit()) return;

            _logger.Error(ex, message);            

            // Write to Sentry, only, if show_msg is false
            if (! show_msg)            
            {
                // No dialog and no feedback in this path; the event still carries the user,
                // attachments and tags set in the scope.
                SubmitErrorToSentry(message, ex, attachment_file);
            }
            else
            {  
                // The dialog receives this logger's resolved file path; GetFileName shows its own
                // message box if the name has no target.
                Mitavan.Lib.UI.frmLogger el = new Mitavan.Lib.UI.frmLogger(GetFileName(loggername));
                el.Text = msg_title + " from " + loggerappname;
                el.txtMessage.Text = message;
                if (attachment_file != null)
                {
                    // The link shows only the file name and keeps the full path in Tag.
                    el.llblAttachment.Text = System.IO.Path.GetFileName(attachment_file);
                    el.llblAttachment.Tag = attachment_file;
                }
                else
                {
                    el.llblAttachment.Text = "";
                }

                // Loads the user before the dialog so the feedback step below can use _user; the
                // Sentry scope reloads it when the event is sent.
                SetUserInfo();

                System.Windows.Forms.DialogResult result = el.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK) // only OK will submit
                {
                        // The returned event id links any feedback below to this event.
                        var id = SubmitErrorToSentry(message, ex, attachment_file);

                        // User Feedback
                        if (el.txtComment.Text != "" && el.txtComment.Text != "What were you doing before this issue occurred?")
                        {
                            // Feedback is sent only when the comment is neither empty nor the
                            // form's placeholder text, and only with a known user, whose email and
                            // id it needs.
                            if (_user != null)
                            { SentrySdk.CaptureFeedback(el.txtComment.Text, _user.Email, _user.Id, associatedEventId: id); }
                            else
                            {
                                MessageBox.Show("Cannot submit user feedback. User information is missing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                }
                else if (!System.Diagnostics.Debugger.IsAttached)
                {
                    // Closing the dialog without OK still reports the event, without feedback,
                    // when no debugger is attached; under a debugger nothing is sent.
                    var id = SubmitErrorToSentry(message, ex, attachment_file);
                }
            }
        }

        /// <summary>
        /// Same as the message-first overload, with the first two arguments swapped.
        /// </summary>
        public void Error(Exception ex, string message, bool show_msg = true, string msg_title = "Error", string attachment_file = null)
        {
            Error(message, ex, show_msg, msg_title, attachment_file);
        }

        /// <summary>
        /// Excludes Lock Errors.
        /// </summary>
        private bool isExceptionLockAquired(Exception ex)
        {
            // Matches on message text only, so the check depends on the exact wording of the
            // exception message.
            if (ex.Message.Contains("Couldn't acquire lock, is another instance running"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always writes the file entry and then shows the symbol change request form prefilled
        /// with the codes and part number; there is no silent path, no try around ShowDialog, and
        /// only OK sends a Sentry event.
        /// </summary>
        public void PartError(Exception ex, string message, string ent_code, string cat_code, string pn, string attachment_file = null)
        {
            if (!isNLogInit())
            {
                return;
            }

            _logger.Error(ex, message);

            frmSymbolChangeRequest el = new frmSymbolChangeRequest();
            el.txtCAT.Text = cat_code;
            el.txtMFG.Text = ent_code;
            el.txtPN.Text = pn;
            if (_user != null)
            {
                // The email is prefilled only if SetUserInfo already found a user in an earlier
                // call, since this method does not load the user before the form.
                el.txtEmail.Text = _user.Email;
            }

            System.Windows.Forms.DialogResult result = el.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                var id = SubmitPartErrorToSentry(ex, ent_code, cat_code, pn, attachment_file);

                // User Feedback
                if (el.txtComments.Text != "" && el.txtComments.Text != "What were you doing before this issue occurred?")
                {
                    // The feedback text is the chosen issue and the comments, separated by a blank
                    // line.
                    if (_user != null)
                    { SentrySdk.CaptureFeedback(el.cboIssue.Text + "\r\n\r\n" + el.txtComments.Text, _user.Email, _user.Id, associatedEventId: id); }
                    else
                    {
                        MessageBox.Show("Cannot submit user feedback. User information is missing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /// <summary>
        /// With no exception it sends a message event, otherwise an exception event; both scopes
        /// attach the given file and a copy of the last 200 log lines in the temp folder, and set
        /// the four name and version tags.
        /// </summary>
        private SentryId SubmitErrorToSentry(string message, System.Exception ex, string attachment_file = null)
        {
            if (ex == null)
            {
                var id = SentrySdk.CaptureMessage(message, scope =>
                {
                    scope.Level = SentryLevel.Error;
                    // Reloaded inside the scope callback so the event carries the credentials
                    // current at send time.
                    SetUserInfo();
                    if (_user != null)
                    {
                        scope.User = _user;
                    }
                    if (attachment_file != null)
                    {
                        scope.AddAttachment(attachment_file, AttachmentType.Default);
                    }

                    // trim the file
                    string trimmedLog = TrimLogFile(loggername, 200, PMPointer.GetTempFolder());
                    // TrimLogFile copies only when the log has at least 200 lines; a shorter log
                    // comes back as its original path and is attached as it is, and an empty path,
                    // returned when the target cannot be resolved, is skipped.
                    if (!String.IsNullOrWhiteSpace(trimmedLog)) scope.AddAttachment(trimmedLog, AttachmentType.Default);

                    scope.SetTag("logger", appname);
                    scope.SetTag("logger.version", appver);
                    scope.SetTag("process.name", loggerappname);
                    scope.SetTag("process.version", loggerappver);
                }, SentryLevel.Error);

                return id;
            } 
            else
            {
                var id = SentrySdk.CaptureException(ex, scope =>
                {
                    scope.Level = SentryLevel.Error;
                    SetUserInfo();
                    if (_user != null)
                    {
                        scope.User = _user;
                    }
                    if (attachment_file != null)
                    {
                        scope.AddAttachment(attachment_file, AttachmentType.Default);
                    }

                    // trim the file
                    string trimmedLog = TrimLogFile(loggername, 200, PMPointer.GetTempFolder());
                    if (!String.IsNullOrWhiteSpace(trimmedLog))
                    {
                        scope.AddAttachment(trimmedLog, AttachmentType.Default);
                    }

                    scope.SetTag("logger", appname);
                    scope.SetTag("logger.version", appver);
                    scope.SetTag("process.name", loggerappname);
                    scope.SetTag("process.version", loggerappver);
                }
                );

                return id;
            }
        }

        /// <summary>
        /// Same scope as the exception branch of SubmitErrorToSentry, but with 150 trimmed lines
        /// and three extra tags for the enterprise, catalogue and part number.
        /// </summary>
        private SentryId SubmitPartErrorToSentry(Exception ex, string ent_code, string cat_code, string pn, string attachment_file = null)
        {
            var id = SentrySdk.CaptureException(ex, scope =>
            {
                scope.Level = SentryLevel.Error;
                SetUserInfo();
                if (_user != null)
                {
                    scope.User = _user;
                }
                if (attachment_file != null)
                {
                    scope.AddAttachment(attachment_file, AttachmentType.Default);
                }
                                
                // trim the file
                string trimmedLog = TrimLogFile(loggername, 150, PMPointer.GetTempFolder());
                if (!String.IsNullOrWhiteSpace(trimmedLog)) 
                {
                    scope.AddAttachment(trimmedLog, AttachmentType.Default);
                }

                scope.SetTag("logger", appname);
                scope.SetTag("logger.version", appver);
                scope.SetTag("process.name", loggerappname);
                scope.SetTag("process.version", loggerappver);

                // add part info
                scope.SetTag("enterprise.code", ent_code);
                scope.SetTag("catalogue.code", cat_code);
                scope.SetTag("part.number", pn);
            }
            );

            return id;
        }
        
        /// <summary>
        /// Unlike Error there is no lock check, and with show_msg false only the file entry is
        /// written, so nothing goes to Sentry; any exception while showing the dialog or submitting
        /// is swallowed by the catch below.
        /// </summary>
        public void Fatal(string message, Exception ex=null, bool show_msg = true, string msg_title = "Fatal Error", string attachment_file = null)
        {            
            WriteToVSConsole(message);

            if (!isNLogInit())
            {
                return;
            }

            _logger.Fatal(ex, message);
            try
            {
                if (show_msg)
                {
                    // The title is msg_title alone, and the attachment link is left as the form
                    // sets it.
                    Mitavan.Lib.UI.frmLogger el = new Mitavan.Lib.UI.frmLogger(GetFileName(loggername));
                    el.Text = msg_title;
                    el.txtMessage.Text = message;

                    System.Windows.Forms.DialogResult result = el.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        var id = SubmitFatalErrorToSentry(ex, attachment_file);
                        
                        // User Feedback
                        if (el.txtComment.Text != "" && el.txtComment.Text != "What were you doing before this issue occurred?")
                        {
                            if (_user != null)
                            { SentrySdk.CaptureFeedback(el.txtComment.Text, _user.Email, _user.Id, associatedEventId: id); }
                            else
                            {
                                MessageBox.Show("Cannot submit user feedback. User information is missing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    } 
                    else if (!System.Diagnostics.Debugger.IsAttached)
                    {                        
                            // As in Error, closing without OK still reports outside a debugger,
                            // but without feedback.
                            var id = SubmitFatalErrorToSentry(ex, attachment_file);                        

                    }
                }
            }
            catch (Exception)
            {
                // Can't show a window in our service App.
            }
        }

        public void Fatal(Exception ex, string message, bool show_msg = true, string msg_title = "Fatal Error", string attachment_file = null)
        {
            Fatal(message, ex, show_msg, msg_title, attachment_file);
        }

        /// <summary>
        /// Fatal-level exception event with the last 300 log lines; the message text is not passed,
        /// so only the exception describes the event.
        /// </summary>
        private SentryId SubmitFatalErrorToSentry(Exception ex, string attachment_file = null)
        {
            var id = SentrySdk.CaptureException(ex, scope =>
            {
                scope.Level = SentryLevel.Fatal;
                SetUserInfo();
                if (_user != null)
                {
                    scope.User = _user;
                }
                if (attachment_file != null)
                {
                    scope.AddAttachment(attachment_file, AttachmentType.Default);
                }

                // trim the file
                string trimmedLog = TrimLogFile(loggername, 300, PMPointer.GetTempFolder());
                if (!String.IsNullOrWhiteSpace(trimmedLog)) scope.AddAttachment(trimmedLog, AttachmentType.Default);
                
                scope.SetTag("logger", appname);
                scope.SetTag("logger.version", appver);
                scope.SetTag("process.name", loggerappname);
                scope.SetTag("process.version", loggerappver);
            });

            return id;
        }
        /// <summary>
        /// Info is the lowest level the configured rules keep; the message box is off by default.
        /// </summary>
        public void Info(string message, bool show_msg = false)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine(message);
            }
            if (!isNLogInit())
            {
                return;
            }
            _logger.Info(message);

            if (show_msg)
            {
                    System.Windows.Forms.MessageBox.Show(message);
            }
        }

        /// <summary>
        /// Error also calls this for lock-contention exceptions, with no box shown.
        /// </summary>
        public void Warn(string message, bool show_msg = false, string msg_title = "Warning")
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine(message);
            }
            if (!isNLogInit())
            {
                return;
            }
            _logger.Warn(message);

            if (show_msg)
            {
                    System.Windows.Forms.MessageBox.Show(message, msg_title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Debug entries fall below the Info minimum of every rule in ConfigureLogging, so none
        /// reach the files; unlike Info, the message box is on by default.
        /// </summary>
        public void Debug(string message, bool show_msg = true)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine(message);
            }
            if (!isNLogInit())
            {
                return;
            }
            _logger.Debug(message);

            if (show_msg)
            {
                    System.Windows.Forms.MessageBox.Show(message);
            }
        }

        /// <summary>
        /// Finds the file target registered under the name, this logger's name when empty, and
        /// renders its path with an empty event, resolving variables such as the public folder. For
        /// an unknown name the cast gives null, the render throws, a message box reports it and an
        /// empty string is returned.
        /// </summary>
        public string GetFileName(string appname = "")
        {
            string filepath = "";
            try
            {
                if (appname == "") { appname = loggername; }
                FileTarget fileTarget = NLog.LogManager.Configuration.FindTargetByName(appname) as FileTarget;
                var logEventInfo = new LogEventInfo();
                filepath = fileTarget.FileName.Render(logEventInfo);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show($"Unable to retreive log file for {appname}. Error: {ex.ToString()}");
            }
            return filepath;
        }

        /// <summary>
        /// Deletes the file only when it exceeds 5,000,000 bytes; smaller or missing files are left
        /// alone, and any error is swallowed.
        /// </summary>
        public void DeleteLogFile(string appname)
        {
            try
            {
                {
                    string filepath = GetFileName(appname);
                    if (System.IO.File.Exists(filepath))
                    {
                        var fileinfo = new System.IO.FileInfo(filepath);
                        if (fileinfo.Length > 5000000)
                        {
                            System.IO.File.Delete(filepath);
                        }
                    }
                }

            }
            catch { }
        }
        public string TrimLogFile(string appname, int rows, string destinationFolder = "")
        {
            // trims log to several rows.
            string filepath = "";
            try
            {
                filepath = GetFileName(appname);
                if (!string.IsNullOrWhiteSpace(filepath) && System.IO.File.Exists(filepath))
                {
                    if (destinationFolder == "") { destinationFolder = System.IO.Path.GetDirectoryName(filepath); }
                    var fileinfo = new System.IO.FileInfo(filepath);

                    string[] lines = System.IO.File.ReadAllLines(filepath);
                    if (lines.Length >= rows)
                    {
                        filepath = System.IO.Path.Combine(destinationFolder, appname + ".log");
                        System.IO.File.WriteAllLines(filepath, lines.Skip(Math.Max(0, lines.Length - rows)));
                    }
                }
            }
            catch { }
            return(filepath);
        }
        /// <summary>
        /// Builds _user from the stored credentials when the credentials file exists, with Email
        /// also taken from Username; a missing file or any error sets _user to null, while a null
        /// result from GetUser keeps the previous value.
        /// </summary>
        public void SetUserInfo()
        {
            try
            {
                PMAccess pm = new Credentials.PMAccess();
                if (System.IO.File.Exists(pm.xmlpath))
                {                    
                    Credentials.UserInformation user = pm.GetUser();
                    if (user != null) 
                    { 
                        _user = new SentryUser() { Id = user.Id, Username = user.Username, Email = user.Username };
                    }
                }
                else
                {
                    _user = null;
                }
            }
            catch { _user = null; }
        }
        
        /// <summary>
        /// Opens this logger's file through the shell, so whichever program is registered for .log
        /// files opens it.
        /// </summary>
        public void OpenLogFile()
        {
            string filepath = GetFileName("");
            if (System.IO.File.Exists(filepath))
            {
                System.Diagnostics.Process program = new System.Diagnostics.Process();
                program.StartInfo.FileName = filepath;
                program.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                program.StartInfo.CreateNoWindow = true;
                program.StartInfo.UseShellExecute = true;
                program.Start();
            }
            else
            {
                MessageBox.Show("Cannot open log file " + filepath);
            }
        }

        /// <summary>
        /// Opens the folder holding this logger's file through the shell, or reports the path when
        /// that folder does not exist.
        /// </summary>
        public void OpenLogFolder()
        {

            string filepath = System.IO.Path.GetDirectoryName(GetFileName(""));
            if (System.IO.Directory.Exists(filepath))
            {
                System.Diagnostics.Process program = new System.Diagnostics.Process();
                program.StartInfo.FileName = filepath;
                program.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                program.StartInfo.CreateNoWindow = true;
                program.StartInfo.UseShellExecute = true;
                program.Start();
            }
            else
            {
                MessageBox.Show("Cannot open log folder " + filepath);
            }
        }
    }
}
