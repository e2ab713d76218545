/*
 * Installs, updates and uninstalls an add-in for AutoCAD by driving Velopack and by editing each
 * detected AutoCAD profile in the current user's registry. UpdateApp runs the Velopack startup
 * hooks, which send first run and restart to InitialInstall and uninstall to AppUninstall. It then
 * repairs the paths and either shows a completion dialog and exits or, in silent mode, checks the
 * feed for a newer release through UpdateMyApp. Path repair works per profile: DetectACAD lists
 * profile keys, RemoveSearchPaths strips entries under an old folder, and AddSearchPath writes one
 * release-specific folder into TRUSTEDPATHS and the ACAD search path, then reads both back to
 * verify them. Paths are compared as trimmed lower case without a trailing backslash, and failures
 * are logged through FileLogger; the static isUpdatePending flag ties the async update to the wait
 * loop in WaitforUpdateApp.
 */
#nullable disable
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Velopack;
using Velopack.Locators;

namespace CILibraryforAutoCADSetup
{
    internal static class Module1
    {
        /// <summary>
        /// Set by isACADRunning to the first process named acad it finds; left unchanged when none
        /// is running.
        /// </summary>
        public static Process acadprocess;

        /// <summary>
        /// When false, UpdateApp shows the completion dialog and exits after repairing paths. When
        /// true, UpdateApp goes on to the update check, and AddSearchPath throws its failure detail
        /// instead of showing a message box.
        /// </summary>
        public static bool isSilent = false;
        /// <summary>
        /// Set by DetectACAD when a profile key contains the matching release text; nothing here
        /// resets them to false.
        /// </summary>
        private static bool R24Exists = false, R25Exists = false, R26Exists = false;
        private static string old_path = "";
        private static string new_path = "";
        /// <summary>
        /// Version text for UpdateApp's completion dialog, taken from SquirrelVer or a fixed
        /// default.
        /// </summary>
        public static string myversion = "";

        /// <summary>
        /// Must start true so that WaitforUpdateApp actually waits. It is cleared on every exit
        /// path of UpdateMyApp through that method's finally block, and also by UpdateApp's error
        /// handler.
        /// </summary>
        private static bool isUpdatePending = true;
        /// <summary>
        /// Reads the feed location, runs Velopack's startup handling, repairs the AutoCAD paths and
        /// the Start Menu shortcut, and then ends the process. The normal paths end with exit code
        /// 0. Any exception, including a missing SquirrelURL file or a silent-mode repair failure,
        /// is shown in a message box and ends the process with exit code 1.
        /// </summary>
        public static async void UpdateApp()
        {
            try
            {
                // Set URL & Channel
                string exedir, path;
                exedir = "";
                path = "";
                // Find out the Current Directory
                exedir = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
                path = "";
                // Check if the SquirrelURL file exists
                string sURL;
                // The file is looked up beside the entry assembly, not in the working directory,
                // and its whole text is read.
                sURL = exedir + @"\SquirrelURL";
                if (File.Exists(sURL))
                {
                    path = File.ReadAllText(sURL);
                }
                // If the file does not exist, show an error message and exit
                else
                {
                    // Throwing here sends control to the catch below, which shows the text and
                    // exits with code 1.
                    throw new Exception(sURL + " missing from the directory. Cannot update application.");
                }

                // Initialize Velopack
                var builder = VelopackApp.Build()
                .OnFirstRun(v => Module1.InitialInstall(v))
                .OnRestarted(v => Module1.AppUpdate(v))
                .OnBeforeUpdateFastCallback(v => Module1.BeforeUpdate(v))
                .OnBeforeUninstallFastCallback(v => Module1.AppUninstall(v))
                .SetLocator(VelopackLocator.CreateDefaultForPlatform(new EntryProcess(), new FileLogger()))
                ;


                // Run the Velopack application
                builder.Run();
                // Run dispatches to the hooks registered on the builder: first run to
                // InitialInstall, a restart after an update to AppUpdate, and uninstall to
                // AppUninstall. The repair is then repeated on every ordinary launch, so starting
                // the executable from the Start Menu shortcut also rewrites the registry paths.
                RepairAutoCADPaths();
                EnsureFixPathsShortcut();

                // When not running silently, show the completion message and exit.
                if (!isSilent)
                {
                    // Default used when no SquirrelVer file exists. That file is read by a
                    // relative name, so it resolves against the current working directory rather
                    // than the program folder.
                    myversion = "8.0.0.0";
                    if (File.Exists("SquirrelVer"))
                        myversion = File.ReadAllText("SquirrelVer");

                    ShowComplete(myversion);

                    // Every running acad process is killed and waited on before the process exits.
                    if (isACADRunning())
                        KillACAD();

                    System.Environment.Exit(0);
                }

                // Reached only in silent mode. UpdateMyApp hands control back here at its first
                // await that does not finish at once, so the wait below keeps this method away
                // from the final exit until isUpdatePending clears.
                UpdateMyApp();

                // Wait till update process completes
                WaitforUpdateApp();
            }
            catch (Exception ex)
            {
                isUpdatePending = false;
                // Shows the full exception text, stack trace included. A failure in any step above
                // therefore ends the process here with exit code 1.
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
                System.Environment.Exit(1);
            }

            // Close the application
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Checks the feed named in SquirrelURL for a newer release, asks the user to confirm it,
        /// downloads it with a progress form, and then lets Velopack apply it and restart. It stops
        /// with an error box under a debugger, from a working directory containing Software or
        /// bin\Release, without the SquirrelURL file, or when Velopack reports no install. The
        /// finally block clears isUpdatePending on every path, which releases WaitforUpdateApp.
        /// </summary>
        private static async void UpdateMyApp()
        {
            try
            {
                if (Debugger.IsAttached)
                {
                    MessageBox.Show("Cannot perform update while debugging.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Plain case-sensitive substring test on the current working directory, not on the
                // program folder. For example, C:\Software\App is refused while C:\software\App
                // passes.
                if (Directory.GetCurrentDirectory().Contains("Software") || Directory.GetCurrentDirectory().Contains("bin\\Release"))
                {
                    MessageBox.Show("Cannot perform update from the Software or bin\\Release directory. Please run the application from the main directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Check if SquirrelURL exists
                var squirrelPath = Path.Combine(Application.StartupPath, "SquirrelURL");
                // Here the file is found under Application.StartupPath, while UpdateApp used the
                // entry assembly's folder; in both cases its whole text is the feed location.
                if (!File.Exists(squirrelPath))
                {
                    MessageBox.Show("SquirrelURL file not found. Please ensure the file exists in the application directory.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Initialize Velopack UpdateManager
                var mgr = new Velopack.UpdateManager(File.ReadAllText(squirrelPath), null, VelopackLocator.Current);
                // When Velopack's own install check fails, the method stops before the feed is
                // contacted.
                if (!mgr.IsInstalled)
                {
                    MessageBox.Show("App is not installed. Please run the application first to install it.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Check for updates
                var newVersion = await mgr.CheckForUpdatesAsync();
                // A null result means the feed offers nothing newer. The finally block clears the
                // flag again on this return.
                if (newVersion == null)
                {
                    isUpdatePending = false;
                    return; // No Update Available
                }

                // update available, ask user to confirm update
                var release = newVersion.TargetFullRelease;
                // The dialog shows both versions; any result other than Yes skips the download and
                // only clears the flag.
                var cfirm = new frmConfirm();
                cfirm.lblNewVersion.Text = release.Version.ToString();
                cfirm.lblCurrentVersion.Text = mgr.CurrentVersion.ToString();

                if (cfirm.ShowDialog() == DialogResult.Yes)
                {
                    // User confirmed, proceed with update

                    // download new version
                    var frmUpgrd = new frmUpgrade();
                    // The download callback reports a whole percentage, so the bar range is fixed
                    // at 0 to 100 and each value is assigned directly.
                    frmUpgrd.ProgressBar1.Minimum = 0;
                    frmUpgrd.ProgressBar1.Maximum = 100;
                    frmUpgrd.lblNewVersion.Text = release.Version.ToString();
                    frmUpgrd.lblCurrentVersion.Text = mgr.CurrentVersion.ToString();
                    // Show is not modal, so the form stays open while the download is awaited;
                    // afterwards it is closed only if it still exists.
                    frmUpgrd.Show();

                    await mgr.DownloadUpdatesAsync(newVersion,
                    progress =>
                    {
                        frmUpgrd.ProgressBar1.Value = progress;
                        frmUpgrd.Label3.Text = "Status: Downloading";
                        frmUpgrd.Label7.Text = $"{progress}%";
                    });


                    // close progress form
                    if (frmUpgrd != null && !frmUpgrd.IsDisposed)
                        frmUpgrd.Close();

                    // show the completed message
                    ShowComplete(release.Version.ToString());


                    // Check if ACAD is running
                    if (isACADRunning())
                        KillACAD();

                    // install new version
                    mgr.ApplyUpdatesAndExit(newVersion);

                }

                // Done, not pending anymore

                isUpdatePending = false;
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and the method returns normally; the
                // finally block still clears the flag.
                MessageBox.Show($"An error occurred while checking for updates: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                isUpdatePending = false;
            }
        }
        /// <summary>
        /// Shows a modal completion dialog with the given version. ShowDialog blocks until the user
        /// closes it, so callers kill AutoCAD and exit only afterwards.
        /// </summary>
        public static void ShowComplete(string latestVersion)
        {
            var frm = new frmCompleted();
            // Detaches the form's own Shown handler before display so that handler does not run
            // for this use of the form; detaching it after ShowDialog would come too late.
            frm.Shown -= frm.frmCompleted_Shown;
            frm.Label4.Text = "CI Library for AutoCAD\r\nUpdate Complete";
            frm.Label2.Text = "Version: " + latestVersion;
            frm.ShowDialog();
        }

        /// <summary>
        /// Loops on the calling thread, pumping Windows messages with DoEvents on each pass so that
        /// dialogs and work queued on the message loop can still run. It returns only once
        /// isUpdatePending is false and has no timeout.
        /// </summary>
        public static void WaitforUpdateApp()
        {
            while (isUpdatePending)
                Application.DoEvents();
        }

        /// <summary>
        /// First-run hook, also reused after an update restart. It kills any running acad
        /// processes, repairs the registry paths, recreates the Start Menu shortcut, and copies the
        /// data files into the user's roaming profile. UpdateApp repeats the path and shortcut
        /// steps after Run, so on a first start they run twice.
        /// </summary>
        private static void InitialInstall(SemanticVersion v)
        {
            // Initial install
            if (isACADRunning())
                KillACAD();

            RepairAutoCADPaths();
            EnsureFixPathsShortcut();
            // The source is the Roaming subfolder of the install folder; only the names listed in
            // CopyFilesToRoaming are copied.
            CopyFilesToRoaming(Application.StartupPath + "\\Roaming");
        }

        private static void BeforeUpdate(SemanticVersion v)
        {
        }

        /// <summary>
        /// Restart hook after an update. It runs the full first-run setup, so the roaming data
        /// files are overwritten with the copies shipped in the new release.
        /// </summary>
        private static void AppUpdate(SemanticVersion v)
        {
            InitialInstall(v);
        }

        /// <summary>
        /// Uninstall hook. It removes every registry path entry under the install folder, the Start
        /// Menu shortcut and the two copied data files; the roaming folder itself is left in place.
        /// </summary>
        private static void AppUninstall(SemanticVersion v)
        {
            // Remove the search path
            RemoveSearchPaths(Application.StartupPath);
            RemoveFixPathsShortcut();
            RemoveFilesFromRoaming();
        }

        /// <summary>
        /// Copies only the two named files from the given folder into a fixed folder under the
        /// user's roaming application data, overwriting any earlier copies. A missing source file
        /// is skipped without a message. A failure to create the folder or to copy a file is shown
        /// in a message box, and the loop moves on to the next file.
        /// </summary>
        private static void CopyFilesToRoaming(string sourcefolderpath)
        {
            string thepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LanleVel";
            string target, source;
            var allowedFiles = new[] { "CATLIST.dat", "ATT.ini" };
            if (!Directory.Exists(thepath))
            {
                try
                {
                    Directory.CreateDirectory(thepath);
                }
                catch (Exception ex)
                {
                    Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
                }
            }

            foreach (string allowedFile in allowedFiles)
            {
                source = string.Format(@"{0}\{1}", sourcefolderpath, allowedFile);
                target = string.Format(@"{0}\{1}", thepath, allowedFile);
                if (File.Exists(source))
                {
                    try
                    {
                        File.Copy(source, target, true);
                    }
                    catch (Exception ex)
                    {
                        Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the same two file names that CopyFilesToRoaming writes, from the same folder.
        /// The two lists must be kept in step, or uninstall leaves files behind.
        /// </summary>
        private static void RemoveFilesFromRoaming()
        {
            string thepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\LanleVel";
            string target;
            var allowedFiles = new[] { "CATLIST.dat", "ATT.ini" };
            foreach (string allowedFile in allowedFiles)
            {
                target = string.Format(@"{0}\{1}", thepath, allowedFile);
                if (File.Exists(target))
                {
                    try
                    {
                        File.Delete(target);
                    }
                    catch (Exception ex)
                    {
                        Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
                    }
                }
            }
        }

        /// <summary>
        /// Removes entries left by another install folder, then writes the current one. For a
        /// startup path ending in \CILibraryforAutoCAD\current, the replace swaps in the other
        /// bundle name and GetDirectoryName drops \current, so entries under that whole bundle
        /// folder are removed. If the startup path lacks the name, the replace changes nothing and
        /// entries under the startup path's parent are removed instead. AddSearchPath then gets the
        /// startup path as both old and new path, so it strips everything under it and adds the
        /// release subfolder.
        /// </summary>
        private static void RepairAutoCADPaths()
        {
            string myapp_startuppath = Application.StartupPath;
            string bundle_path = Path.GetDirectoryName(myapp_startuppath.Replace("CILibraryforAutoCAD", "BraviTecforAutoCAD"));

            RemoveSearchPaths(bundle_path);
            AddSearchPath(myapp_startuppath, myapp_startuppath);
        }

        /// <summary>
        /// Creates or overwrites a shortcut in the user's Start Menu Programs folder that starts
        /// the installed executable from the install folder. It uses the Windows Script Host shell
        /// object through Visual Basic late binding, so member names are resolved at run time. A
        /// missing executable or a COM failure is only logged, so install and update carry on.
        /// </summary>
        private static void EnsureFixPathsShortcut()
        {
            try
            {
                string exePath = Path.Combine(Application.StartupPath, "CI Library for AutoCAD.exe");
                if (!File.Exists(exePath))
                {
                    LogRepairEvent($"Shortcut not created. Missing EXE: {exePath}");
                    return;
                }

                string shortcutDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs));
                string shortcutPath = Path.Combine(shortcutDir, "Fix CI Library for AutoCAD Paths.lnk");
                // CreateShortcut on an existing .lnk path opens that shortcut, and Save overwrites
                // it, so repeated runs leave a single shortcut.
                object shell = Interaction.CreateObject("WScript.Shell");
                object shortcut = NewLateBinding.LateGet(shell, null, "CreateShortcut", new object[] { shortcutPath }, null, null, null);
                NewLateBinding.LateSet(shortcut, null, "TargetPath", new object[] { exePath }, null, null);
                NewLateBinding.LateSet(shortcut, null, "WorkingDirectory", new object[] { Application.StartupPath }, null, null);
                NewLateBinding.LateSet(shortcut, null, "Description", new object[] { "Repair CI Library for AutoCAD support and trusted paths" }, null, null);
                // The ,0 suffix selects the first icon resource inside the executable.
                NewLateBinding.LateSet(shortcut, null, "IconLocation", new object[] { exePath + ",0" }, null, null);
                NewLateBinding.LateCall(shortcut, null, "Save", new object[] { }, null, null, null, true);
            }
            catch (Exception ex)
            {
                LogRepairEvent($"Failed to create Start Menu shortcut: {ex.Message}");
            }
        }

        /// <summary>
        /// The folder and file name must match those in EnsureFixPathsShortcut exactly; failures
        /// are only logged.
        /// </summary>
        private static void RemoveFixPathsShortcut()
        {
            try
            {
                string shortcutDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Programs));
                string shortcutPath = Path.Combine(shortcutDir, "Fix CI Library for AutoCAD Paths.lnk");
                if (File.Exists(shortcutPath))
                    File.Delete(shortcutPath);
            }
            catch (Exception ex)
            {
                LogRepairEvent($"Failed to remove Start Menu shortcut: {ex.Message}");
            }
        }

        /// <summary>
        /// For each detected profile that has a General key and maps to a release subfolder,
        /// rewrites TRUSTEDPATHS and ACAD so that each holds one entry for the new folder and none
        /// under old_path or matching the stale patterns. Example: with old_path and new_path both
        /// C:\App and a profile containing R25., the target is C:\App\R25, and TRUSTEDPATHS
        /// C:\App\R24\;D:\X becomes d:\x\;c:\app\r25\. Surviving entries come back lower case.
        /// Failures from all profiles are logged once, then thrown in silent mode or shown
        /// otherwise.
        /// </summary>
        public static void AddSearchPath(string old_path, string new_path)
        {
            var acadListObj = DetectACAD();
            string normalizedOldPath = NormalizePathForCompare(old_path);

            var writeErrors = new List<string>();
            var verifyErrors = new List<string>();

            foreach (var item in acadListObj)
            {
                string aProfile = Conversions.ToString(item);
                string generalPath = $@"{aProfile}\General";
                string variablesPath = $@"{aProfile}\Variables";

                // Profiles without a General key under HKEY_CURRENT_USER are skipped, so no keys
                // are created for them.
                if (!RegistryExists(RegistryHive.CurrentUser, generalPath))
                    continue;

                string targetInstallDir = GetTargetInstallDirForProfile(aProfile, new_path);
                // An empty target means the profile key contains none of the R24, R25 or R26
                // markers; such a profile is left untouched.
                if (string.IsNullOrWhiteSpace(targetInstallDir))
                    continue;

                string normalizedTargetPath = NormalizePathForCompare(targetInstallDir);
                // TRUSTEDPATHS entries keep a trailing backslash and ACAD entries do not, matching
                // how ParsePathList is called for each list.
                string targetTrustedPath = EnsureTrailingSlash(normalizedTargetPath);

                // TRUSTEDPATHS
                string trustedRaw = RegistryRead(RegistryHive.CurrentUser, variablesPath, "TRUSTEDPATHS");
                var trustedItems = ParsePathList(trustedRaw, true);
                // Both removals are needed. The first drops anything under the old root, and the
                // second drops earlier copies of the target and its subfolders, so that the Add
                // leaves exactly the one entry ValidateProfilePaths looks for.
                trustedItems.RemoveAll(x => IsStalePathEntry(x, normalizedOldPath));
                trustedItems.RemoveAll(x => IsStalePathEntry(x, normalizedTargetPath));
                trustedItems.Add(targetTrustedPath);
                // DistinctPaths keeps the first occurrence of each entry, so the other entries
                // keep their order and the new target stays last.
                trustedItems = DistinctPaths(trustedItems);
                string trustedOut = string.Join(";", trustedItems.ToArray());
                // A failed write is recorded by key and value name, and the loop still goes on to
                // the ACAD list and to later profiles.
                if (!RegistryWrite(RegistryHive.CurrentUser, variablesPath, "TRUSTEDPATHS", trustedOut, RegistryValueKind.String))
                    writeErrors.Add($"{variablesPath}\\TRUSTEDPATHS");

                // ACAD search path
                string acadValue = RegistryRead(RegistryHive.CurrentUser, generalPath, "ACAD");
                var acadItems = ParsePathList(acadValue, false);
                acadItems.RemoveAll(x => IsStalePathEntry(x, normalizedOldPath));
                acadItems.RemoveAll(x => IsStalePathEntry(x, normalizedTargetPath));
                acadItems.Add(normalizedTargetPath);
                acadItems = DistinctPaths(acadItems);
                // The ACAD value is written with a trailing semicolon, for example
                // d:\x;c:\app\r25; while TRUSTEDPATHS is written without one.
                string acadOut = string.Join(";", acadItems.ToArray()) + ";";
                if (!RegistryWrite(RegistryHive.CurrentUser, generalPath, "ACAD", acadOut, RegistryValueKind.String))
                    writeErrors.Add($"{generalPath}\\ACAD");

                // Validate the paths written for this profile.
                if (!ValidateProfilePaths(aProfile, targetInstallDir))
                    verifyErrors.Add(aProfile);
            }

            // One combined message covers every profile. In silent mode the exception reaches
            // UpdateApp's handler, which shows it and exits with code 1.
            if (writeErrors.Count > 0 || verifyErrors.Count > 0)
            {
                string detail = $"AutoCAD path repair failed. Write errors: {string.Join(", ", writeErrors.ToArray())}. Verification errors: {string.Join(", ", verifyErrors.ToArray())}. See VelopackLog.txt.";
                LogRepairEvent(detail);

                if (isSilent)
                    throw new Exception(detail);

                MessageBox.Show(detail, "AutoCAD Setup Repair", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// For each detected profile, strips every TRUSTEDPATHS and ACAD entry that lies under
        /// mypath or matches the stale patterns in IsStalePathEntry. It also tries to delete the
        /// product's Applications\PSPlace key. A list is written back only when at least one entry
        /// matches, so unaffected values keep their original text. With an empty mypath only the
        /// stale-pattern rules apply.
        /// </summary>
        public static void RemoveSearchPaths(string mypath)
        {
            var acadListObj = DetectACAD();
            string normalizedMyPath = NormalizePathForCompare(mypath);
            foreach (var item in acadListObj)
            {
                string aProfile = Conversions.ToString(item);
                string aGeneralPath = aProfile + @"\General";
                string aVariablesPath = aProfile + @"\Variables";

                if (RegistryExists(RegistryHive.CurrentUser, aGeneralPath))
                {
                    // trustedpaths
                    string trustedpaths = RegistryRead(RegistryHive.CurrentUser, aVariablesPath, "TRUSTEDPATHS");
                    var trustedpathsItems = ParsePathList(trustedpaths, true);
                    if (trustedpathsItems.Any(x => IsStalePathEntry(x, normalizedMyPath)))
                    {
                        trustedpathsItems.RemoveAll(x => IsStalePathEntry(x, normalizedMyPath));
                        // Rewriting normalizes every remaining entry to lower case with a trailing
                        // backslash, not only the entries that were removed.
                        trustedpaths = string.Join(";", trustedpathsItems.ToArray());
                        RegistryWrite(RegistryHive.CurrentUser, aVariablesPath, "TRUSTEDPATHS", trustedpaths, RegistryValueKind.String);
                    }

                    // acad search path
                    string acad = RegistryRead(RegistryHive.CurrentUser, aGeneralPath, "ACAD");
                    var acadItems = ParsePathList(acad, false);
                    if (acadItems.Any(x => IsStalePathEntry(x, normalizedMyPath)))
                    {
                        acadItems.RemoveAll(x => IsStalePathEntry(x, normalizedMyPath));
                        acad = string.Join(";", acadItems.ToArray()) + ";";
                        // Trim strips only whitespace, so the trailing semicolon stays; a list
                        // that is emptied is written as a single semicolon.
                        RegistryWrite(RegistryHive.CurrentUser, aGeneralPath, "ACAD", acad.Trim(), RegistryValueKind.String);
                    }

                    // remove the application key if it exists
                    var parts = aProfile.Split(StringExt.ToChar(@"\"));
                    // Drops the last two segments, Profiles and the profile name, to get the
                    // product key. For example, ...\R25.0\ACAD-8101:409\Profiles\P1 gives
                    // ...\R25.0\ACAD-8101:409.
                    string regkey1 = string.Join(@"\", parts.Take(parts.Length - 2));
                    string regkey2 = $@"{regkey1}\Applications\PSPlace";
                    // RegistryDelete returns false without a message when the key is absent or
                    // still has subkeys, and that result is ignored here. Several profiles of one
                    // product repeat the same delete.
                    RegistryDelete(RegistryHive.CurrentUser, regkey2);
                }
            }
        }

        /// <summary>
        /// Builds the list of profile keys to edit. For each product key from GetACADList that
        /// exists under HKEY_LOCAL_MACHINE, it reads the same path plus Profiles under
        /// HKEY_CURRENT_USER. It adds each profile subkey whose full path contains R24., R25. or
        /// R26. The resulting paths are relative to HKEY_CURRENT_USER, and the list is empty when
        /// no listed product has profiles for this user.
        /// </summary>
        public static ArrayList DetectACAD()
        {
            var acadList = GetACADList();
            var acads = new ArrayList();
            foreach (string theacad in acadList)
            {
                if (RegistryExists(RegistryHive.LocalMachine, theacad))
                {
                    string tmppath = theacad + @"\Profiles";
                    if (RegistryExists(RegistryHive.CurrentUser, tmppath))
                    {
                        string[] regList = RegistrySubKeys(RegistryHive.CurrentUser, tmppath);
                        // An empty array, which RegistrySubKeys also returns on failure, skips the
                        // loop.
                        if (regList.Count() != 0)
                        {
                            foreach (var key in regList)
                            {
                                string profileKey = $@"{tmppath}\{key}";
                                // The test is on the whole key path, so the release segment of the
                                // product key decides it, as does any matching text in the profile
                                // name.
                                if (profileKey.Contains("R24."))
                                {
                                    acads.Add(profileKey);
                                    R24Exists = true;
                                }
                                if (profileKey.Contains("R25."))
                                {
                                    acads.Add(profileKey);
                                    R25Exists = true;
                                }
                                if (profileKey.Contains("R26."))
                                {
                                    acads.Add(profileKey);
                                    R26Exists = true;
                                }
                            }
                        }
                    }
                }
            }

            return acads;
        }

        /// <summary>
        /// Returns HKEY_LOCAL_MACHINE product keys for DetectACAD to probe: fixed entries for each
        /// release plus, for R26.0 only, any other ACAD- subkeys that are present. A listed key
        /// that is absent only costs a failed open. Adding a release here is not enough on its own,
        /// because DetectACAD and GetTargetInstallDirForProfile also test for the R24, R25 and R26
        /// text.
        /// </summary>
        private static ArrayList GetACADList()
        {
            var acadList = new ArrayList();
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R26.0\ACAD-A101:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R26.0\ACAD-A104:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R26.0\ACAD-A102:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R26.0\ACAD-A105:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R26.0\ACAD-A106:409");
            // Runs after the fixed R26.0 entries, so the Contains check in
            // AddInstalledAcadProductKeys skips those entries.
            AddInstalledAcadProductKeys(acadList, "R26.0");


            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.1\ACAD-9101:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.1\ACAD-9104:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.1\ACAD-9102:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.1\ACAD-9105:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.1\ACAD-9106:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8101:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8104:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8102:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8105:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R25.0\ACAD-8106:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7101:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7104:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7102:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7105:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.3\ACAD-7106:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6001:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6004:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6002:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6005:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6006:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6101:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6104:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6102:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6105:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.2\ACAD-6106:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5101:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5104:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5102:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5105:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5106:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5001:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5004:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5002:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5005:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5006:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4101:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4104:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4102:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4105:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4106:409");

            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4001:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4004:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4002:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4005:409");
            acadList.Add(@"SOFTWARE\Autodesk\AutoCAD\R24.0\ACAD-4006:409");

            return acadList;
        }

        /// <summary>
        /// Adds each subkey of the given release whose name starts with ACAD-, ignoring case,
        /// unless the exact string is already in the list. Example: with releaseKey R26.0 and
        /// subkeys ACAD-A101:409 and ACAD-X:409, only the second is added, because the first is a
        /// fixed entry. The duplicate check is an exact, case-sensitive match, and a missing
        /// release key adds nothing.
        /// </summary>
        private static void AddInstalledAcadProductKeys(ArrayList acadlist, string releaseKey)
        {
            string autocadRoot = string.Format(@"SOFTWARE\Autodesk\AutoCAD\{0}", releaseKey);
            if (!RegistryExists(RegistryHive.LocalMachine, autocadRoot))
                return;

            string[] productKeys = RegistrySubKeys(RegistryHive.LocalMachine, autocadRoot);
            foreach (string productKey in productKeys)
            {
                if (!productKey.StartsWith("ACAD-", StringComparison.OrdinalIgnoreCase))
                    continue;

                string fullRegKey = string.Format(@"{0}\{1}", autocadRoot, productKey);
                if (!acadlist.Contains(fullRegKey))
                    acadlist.Add(fullRegKey);
            }
        }

        /// <summary>
        /// Maps a profile key to a subfolder of basePath by the first marker it contains, tested
        /// from R26 down to R24; either a dotted segment such as R25. or a bare \R25\ segment
        /// matches. Example: ...\R25.1\ACAD-9101:409\Profiles\P1 with basePath C:\App gives
        /// C:\App\R25. No marker gives an empty string, which AddSearchPath treats as skip.
        /// </summary>
        private static string GetTargetInstallDirForProfile(string profile, string basePath)
        {
            if (profile.Contains("R26.") || profile.Contains(@"\R26\"))
                return Path.Combine(basePath, "R26");

            if (profile.Contains("R25.") || profile.Contains(@"\R25\"))
                return Path.Combine(basePath, "R25");

            if (profile.Contains("R24.") || profile.Contains(@"\R24\"))
                return Path.Combine(basePath, "R24");

            return "";
        }

        /// <summary>
        /// Comparison key for paths: trims whitespace, removes all trailing backslashes and
        /// lower-cases with invariant rules. For example, " C:\App\R25\\ " becomes c:\app\r25. Null
        /// or blank input gives an empty string rather than null. Forward slashes and relative
        /// segments are left as they are.
        /// </summary>
        private static string NormalizePathForCompare(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return "";

            return value.Trim().TrimEnd('\\').ToLowerInvariant();
        }

        /// <summary>
        /// Appends one backslash only if the value lacks one; blank input, null included, is
        /// returned unchanged.
        /// </summary>
        private static string EnsureTrailingSlash(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return value;

            return value.EndsWith("\\") ? value : value + "\\";
        }

        /// <summary>
        /// Splits a semicolon list into normalized entries, dropping blanks such as those made by
        /// ;; or a trailing semicolon. Example: C:\A\;;D:\B gives c:\a\ and d:\b\ with
        /// includeTrailingSlash, or c:\a and d:\b without it. A null or blank raw value gives an
        /// empty list.
        /// </summary>
        private static List<string> ParsePathList(string raw, bool includeTrailingSlash)
        {
            var items = new List<string>();
            if (string.IsNullOrWhiteSpace(raw))
                return items;

            string[] split = raw.Split(';');
            foreach (string item in split)
            {
                string normalized = NormalizePathForCompare(item);
                if (string.IsNullOrWhiteSpace(normalized))
                    continue;

                if (includeTrailingSlash)
                    normalized = EnsureTrailingSlash(normalized);

                items.Add(normalized);
            }

            return items;
        }

        /// <summary>
        /// Removes repeated entries, ignoring case, and keeps the first of each so the input order
        /// survives; each Contains call scans the output built so far.
        /// </summary>
        private static List<string> DistinctPaths(List<string> items)
        {
            var output = new List<string>();
            foreach (string item in items)
            {
                if (output.Contains(item, StringComparer.OrdinalIgnoreCase))
                    continue;

                output.Add(item);
            }

            return output;
        }

        /// <summary>
        /// Decides whether a list entry should be removed. An entry matches when it starts with the
        /// root as plain text, ignoring case; for example, c:\app\r25\ matches root c:\app.
        /// Regardless of the root, an entry also matches if it contains the other bundle's folder
        /// name, or a CILibraryforAutoCAD folder with a packages or app- segment. The literals are
        /// lower case because candidates are normalized first, and blank candidates never match.
        /// </summary>
        private static bool IsStalePathEntry(string candidate, string rootToRemove)
        {
            string normalizedCandidate = NormalizePathForCompare(candidate);
            string normalizedRoot = NormalizePathForCompare(rootToRemove);

            if (string.IsNullOrWhiteSpace(normalizedCandidate))
                return false;

            if (!string.IsNullOrWhiteSpace(normalizedRoot) && normalizedCandidate.StartsWith(normalizedRoot, StringComparison.OrdinalIgnoreCase))
                return true;

            // Also clean older/stale variants (for example package\app-* paths).
            if (normalizedCandidate.Contains(@"\bravitecforautocad"))
                return true;

            if (normalizedCandidate.Contains(@"\cilibraryforautocad\") && (normalizedCandidate.Contains(@"\packages\") || normalizedCandidate.Contains(@"\app-")))
                return true;

            return false;
        }

        /// <summary>
        /// Reads both values back from the registry and requires exactly one TRUSTEDPATHS entry
        /// equal to the target with a trailing backslash, and exactly one ACAD entry equal to it
        /// without one. Zero matches means the written value did not hold the target, and two means
        /// a duplicate. The first list that fails is logged with its raw value, and the method
        /// returns false without checking the other list.
        /// </summary>
        private static bool ValidateProfilePaths(string profile, string targetInstallDir)
        {
            string generalPath = $@"{profile}\General";
            string variablesPath = $@"{profile}\Variables";

            string trustedpaths = RegistryRead(RegistryHive.CurrentUser, variablesPath, "TRUSTEDPATHS");
            var trustedItems = ParsePathList(trustedpaths, true);
            string expectedTrusted = EnsureTrailingSlash(NormalizePathForCompare(targetInstallDir));

            int trustedMatches = trustedItems.Where(x => x.Equals(expectedTrusted, StringComparison.OrdinalIgnoreCase)).Count();

            if (trustedMatches != 1)
            {
                LogRepairEvent($"Validation failed (TRUSTEDPATHS): {profile} target={expectedTrusted} values={trustedpaths}");
                return false;
            }

            string acad = RegistryRead(RegistryHive.CurrentUser, generalPath, "ACAD");
            var acadItems = ParsePathList(acad, false);
            string expectedAcad = NormalizePathForCompare(targetInstallDir);

            int acadMatches = acadItems.Where(x => x.Equals(expectedAcad, StringComparison.OrdinalIgnoreCase)).Count();

            if (acadMatches != 1)
            {
                LogRepairEvent($"Validation failed (ACAD): {profile} target={expectedAcad} values={acad}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Makes a new FileLogger for each call; the static lock inside the class still serializes
        /// writes. The formatter returns the message text unchanged.
        /// </summary>
        private static void LogRepairEvent(string message)
        {
            var logger = new FileLogger();
            logger.Log(Microsoft.Extensions.Logging.LogLevel.Information, new Microsoft.Extensions.Logging.EventId(2026, "AutoCADPathRepair"), message, null, (s, e) => s.ToString());
        }

        /// <summary>
        /// Writes one value in the 64-bit registry view. If the key is absent it is created, with
        /// any missing parents. Any exception is shown in a message box with the key path appended
        /// and reported as false, even in silent mode.
        /// </summary>
        public static bool RegistryWrite(RegistryHive Parent,
                                 string SubKeyName,
                                 string ValueName,
                                  string Value,
                                  RegistryValueKind mytype = RegistryValueKind.String)
        {
            try
            {
                var root = RegistryKey.OpenBaseKey(Parent, RegistryView.Registry64);
                var mykey = root.OpenSubKey(SubKeyName, true);
                if (mykey == null)
                    mykey = root.CreateSubKey(SubKeyName);


                if (mykey != null)
                {
                    mykey.SetValue(ValueName, Value, mytype);
                    mykey.Close();
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString() + " - " + SubKeyName, MsgBoxStyle.OkOnly);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the value as text, or an empty string when the key or value is missing or the
        /// read fails; a failure also shows a message box. The fixed 64-bit view means the same
        /// keys are read whether this process runs as 32-bit or 64-bit.
        /// </summary>
        public static string RegistryRead(RegistryHive Parent, string SubKeyName, string ValueName)
        {
            string registryvalue = "";
            try
            {
                var root = RegistryKey.OpenBaseKey(Parent, RegistryView.Registry64);
                var mykey = root.OpenSubKey(SubKeyName);
                if (mykey != null)
                {
                    registryvalue = mykey.GetValue(ValueName, "").ToString();
                    mykey.Close();
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
            }

            return registryvalue;
        }

        /// <summary>
        /// Creates a subkey below an existing key; any failure, an absent parent key included, is
        /// shown in a message box and reported as false.
        /// </summary>
        public static bool RegistryCreate(RegistryHive Parent, string SubKeyName, string NewSubKeyName)
        {
            try
            {
                var root = RegistryKey.OpenBaseKey(Parent, RegistryView.Registry64);
                var mykey = root.OpenSubKey(SubKeyName, true);
                mykey.CreateSubKey(NewSubKeyName);
                mykey.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only when the key opens read-only in the 64-bit view. A missing key gives false
        /// with no message, while an exception such as denied access shows a message box and also
        /// gives false.
        /// </summary>
        public static bool RegistryExists(RegistryHive Parent, string SubKeyName)
        {
            try
            {
                var root = RegistryKey.OpenBaseKey(Parent, RegistryView.Registry64);
                var mykey = root.OpenSubKey(SubKeyName, false);
                if (mykey != null)
                    return true;
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
            }

            return false;
        }

        /// <summary>
        /// Lists the names of the immediate subkeys, or returns an empty array with a message box
        /// when the key cannot be opened or read. Callers here check RegistryExists first.
        /// </summary>
        public static string[] RegistrySubKeys(RegistryHive Parent, string SubKeyName)
        {
            string[] registryvalue = new string[] { };
            try
            {
                var root = RegistryKey.OpenBaseKey(Parent, RegistryView.Registry64);
                var mykey = root.OpenSubKey(SubKeyName, false);
                registryvalue = mykey.GetSubKeyNames();
                mykey.Close();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.ToString(), MsgBoxStyle.OkOnly);
            }

            return registryvalue;
        }

        /// <summary>
        /// Deletes a key that has no subkeys, in the 64-bit view. It returns false without a
        /// message when the key is absent or still has subkeys.
        /// </summary>
        public static bool RegistryDelete(RegistryHive Parent, string SubKeyName)
        {
            try
            {
                var root = RegistryKey.OpenBaseKey(Parent, RegistryView.Registry64);
                root.DeleteSubKey(SubKeyName);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches the exact process name acad, without the .exe extension.
        /// </summary>
        private static bool isACADRunning()
        {
            var plist = Process.GetProcessesByName("acad");
            if (plist.Count() > 0)
            {
                acadprocess = plist.FirstOrDefault();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Kills every process named acad and blocks until each one has exited, so callers continue
        /// only after those processes are gone. Any exception from Kill propagates to the caller.
        /// </summary>
        private static void KillACAD()
        {
            var acs = Process.GetProcessesByName("acad");
            for (int i = 0, loopTo = acs.Length - 1; i <= loopTo; i++)
            {
                var g = acs[i];
                g.Kill();
                g.WaitForExit();
            }
        }

        // Implement a trivial logger that writes to a file in the temp folder.
        internal class FileLogger : ILogger, Velopack.Logging.IVelopackLogger
        {
            /// <summary>
            /// Entries go to a fixed subfolder of the user's temp folder. VelopackLog.txt is the
            /// file that AddSearchPath's failure message points users to.
            /// </summary>
            private static readonly string TempFolder = Path.GetTempPath() + @"Mitavan Library Platform\";
            private static readonly string LogFilePath = Path.Combine(TempFolder, "VelopackLog.txt");
            /// <summary>
            /// Static, so every instance shares one lock within the process, including the
            /// short-lived ones from LogRepairEvent and the one given to the Velopack locator.
            /// </summary>
            private static readonly object _lock = new();

            /// <summary>
            /// Scopes are not supported: null is returned and no scope data is written.
            /// </summary>
            public IDisposable BeginScope<TState>(TState state) => null;

            /// <summary>
            /// Every level is logged; no filtering happens here.
            /// </summary>
            public bool IsEnabled(Microsoft.Extensions.Logging.LogLevel logLevel) => true;

            /// <summary>
            /// Bridges Velopack's logger interface to the generic Log method with a numeric cast of
            /// the level, so the printed level is the LogLevel member with the same number.
            /// </summary>
            public void Log(Velopack.Logging.VelopackLogLevel logLevel, string message, Exception ex) => Log((Microsoft.Extensions.Logging.LogLevel)logLevel, default, message, ex, (s, e) => s);

            /// <summary>
            /// Formats one line with local time, level and message, adds the exception text on the
            /// following lines, and appends it under the lock. Entries with no formatter or an
            /// empty message are dropped.
            /// </summary>
            public void Log<TState>(Microsoft.Extensions.Logging.LogLevel logLevel, EventId eventId, TState state, Exception ex, Func<TState, Exception, string> formatter)
            {
                if (formatter is null)
                    return;

                string message = formatter(state, ex);
                if (string.IsNullOrEmpty(message))
                    return;

                string logEntry = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{logLevel}] {message}";
                if (ex != null)
                {
                    logEntry += Environment.NewLine + ex.ToString();
                }

                lock (_lock)
                {
                    // CreateDirectory does nothing when the folder exists, so calling it on every
                    // write also covers a folder that was deleted.
                    Directory.CreateDirectory(TempFolder);
                    // Ensure the log file doesn't grow too large (1MB limit)
                    if (File.Exists(LogFilePath) && new FileInfo(LogFilePath).Length > 1048576)
                    {
                        // Above 1 MiB (1048576 bytes) the whole file is deleted, not trimmed, so
                        // all earlier entries are lost and the new entry starts a fresh file.
                        File.Delete(LogFilePath);
                    }

                    File.AppendAllText(LogFilePath, logEntry + Environment.NewLine);
                }
            }
        }
    }
}
