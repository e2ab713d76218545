/*
 * Signs the host application in and keeps the session, profile and notification state that
 * results. initMyMitavan picks a server, setup or ordinary role from the software id and process
 * name, loads saved settings and credentials, and tries a silent AutoLogin before the interactive
 * Login loop. The dialog's buttons run either a password login (offline, then online, then the
 * legacy Login as a fallback) or a single sign-on handshake with a child process over a named
 * pipe. AfterLogin then fills profile and briefcase data from whichever backend succeeded and
 * builds the notification HTML and JSON caches. The client and the login form are static, so every
 * instance shares them, and most public accessors expect initMyMitavan to have created the client
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Mitavan.Lib.Credentials.Legacy;
using Mitavan.Lib.Credentials.UI;
using Mitavan.Lib.Images;
using Mitavan.Lib.Properties;
using Newtonsoft.Json;

namespace Mitavan.Lib.Credentials;

public class MCOverlord
{
    /// <summary>
    /// Set only by the login paths. Login keeps looping until it is true, and afterClick and
    /// showMCLoginSSOWindow read it to choose between closing the dialog and resetting the access
    /// flags.
    /// </summary>
    private bool isValid = false;
    public bool isSetup = false;
    public bool isServer = false;
    /// <summary>
    /// Whether the legacy Login may still be tried in the current attempt. The MC paths clear it
    /// when they succeed and reset it from AllowPmAccessFallback when they fail.
    /// </summary>
    private bool tryPMAccess = true;
    /// <summary>
    /// True when the current session came from the legacy Login instead of the MC client. It
    /// selects the legacy branch in AutoLogin, AfterLogin, CheckSingleSession, RefreshProfileData,
    /// GetCachedNotifications and Logout.
    /// </summary>
    public bool isPMAccess = false;
    /// <summary>
    /// Static, so every instance shares it, as do the static CallWebMethod and TryGetResponse. Each
    /// call to initMyMitavan replaces it.
    /// </summary>
    public static MCClient client;
    /// <summary>
    /// Static login dialog. showMCLoginWindow builds a new one each time, and SetStatus skips form
    /// updates while it is null.
    /// </summary>
    private static frmLogin frm;
    public int SoftwareId;
    public string SoftwareName;
    /// <summary>
    /// The locally raised update-failure post. It is kept so ApplyLocalUpdateAlert can put it back
    /// at the top each time the notifications are rebuilt.
    /// </summary>
    private MyMitavanBriefcasePost2 localUpdateFailedAlert;
    private Legacy.Login pmlogin;
    /// <summary>
    /// Drives both ShouldValidateCertificates and AllowPmAccessFallback. Any mode other than
    /// SessionPlusCertificate skips certificate checks and turns off the legacy fallback.
    /// </summary>
    private AuthenticationMode authenticationMode = AuthenticationMode.SessionPlusCertificate;

    public delegate void LoginStatusChangedEventHandler(object sender, LoginStatusChangedEventArgs e);

    public event LoginStatusChangedEventHandler LoginStatusChanged;

    /// <summary>
    /// Entry point that returns true once a session is established and the settings are saved.
    /// Empty credentials fall back to the saved ones. A server role never shows UI, so with no
    /// saved credentials it returns false at once.
    /// </summary>
    public bool
        initMyMitavan(int softwareId, string userName = "", string passWord = "",
            AuthenticationMode authMode = AuthenticationMode.SessionPlusCertificate)
    {
        // Cleared first so Login's while loop runs its checks again on every initialisation.
        isValid = false;
        authenticationMode = authMode;
        tryPMAccess = AllowPmAccessFallback();
        SoftwareId = softwareId;
        SoftwareName = Process.GetCurrentProcess().ProcessName; // just the process name
        // Under a debugger the role checks below see this fixed name, so the server and setup
        // roles never apply there.
        if (Debugger.IsAttached) SoftwareName = "Spec";
        // The role is only chosen for software id 903: the DataWarehouse process is the server,
        // SetupSettings and DataWarehouseTray are setup, and anything else is an ordinary client.
        if (SoftwareId == 903)
        {
            if (SoftwareName == "DataWarehouse")
            {
                isServer = true;
                isSetup = false;
            }
            else if (SoftwareName == "SetupSettings" || SoftwareName == "DataWarehouseTray")
            {
                isServer = false;
                isSetup = true;
            }
            else
            {
                isServer = false;
                isSetup = false;
            }
        }
        else
        {
            isServer = false;
            isSetup = false;
        }

        Console.WriteLine("isServer: " + isServer);
        Console.WriteLine("isSetup: " + isSetup);

        Console.WriteLine("Initialize MCSettings");
        // Settings must be loaded for the chosen role before anything reads mcIdLast, mcPassword
        // or isPMAccess below.
        MCSettings.Initialize(false, isServer, isSetup);
        // Logs out and clears any client left over from an earlier initialisation before it is
        // replaced.
        BeforeLogin();
        pmlogin = new Legacy.Login();

        // A saved legacy-access flag only counts while the fallback is allowed, so a debug marker
        // or another authentication mode forces the MC path.
        isPMAccess = AllowPmAccessFallback() && MCSettings.isPMAccess;

        // Only when both values are empty are the saved id and password used. One of them on its
        // own is passed through as given.
        if (userName == "" && passWord == "")
        {
            Console.WriteLine("No Password Entered");
            userName = MCSettings.mcIdLast;
            passWord = MCSettings.mcPassword;
        }

        if (isServer)
        {
            if (userName == "" && passWord == "")
            {
                Console.WriteLine("No Saved Password");
                return false;
            }
        }

        client = new MCClient(SoftwareId, userName, passWord, true);

        if (client != null)
        {
            if (!ShouldValidateCertificates())
                // This is the local-only mode for internet-less installs: trust the cached session info.
                EnsureSessionInfoFromCache();

            // The silent login comes first. The interactive loop runs only when it fails, and a
            // false from that loop (cancel, or a server with no UI) aborts initialisation.
            if (AutoLogin() == false)
                if (Login() == false)
                    return false;
        }
        else
        {
            MCSettings.DeleteLicenseFile();
            return false;
        }

        // Reached only after a successful login, so the settings changed during login are saved.
        MCSettings.SaveXML();
        return true;
    }

    /// <summary>
    /// Turns each "&lt;br&gt;" into a line break, then removes every remaining tag with a lazy
    /// match. For example "Hi&lt;br&gt;&lt;b&gt;there&lt;/b&gt;" becomes "Hi", a newline, then
    /// "there".
    /// </summary>
    private static string RemoveHtmlTags(string input)
    {
        var stripped = Regex.Replace(input.Replace("<br>", Environment.NewLine), "<.*?>", string.Empty);
        return stripped;
    }

    /// <summary>
    /// Loops until isValid is true. When the user has logged in before, the stored session (and
    /// certificates, if required) is checked first. Otherwise, or if that check fails, the modal
    /// dialog is shown, whose buttons set isValid. A Cancel result returns false, and a server role
    /// returns false rather than showing UI.
    /// </summary>
    private bool Login()
    {
        Console.WriteLine("Login");

        while (isValid == false)
        {
            Console.WriteLine("LoggedInOnce: " + MCSettings.mcLoggedInOnce);
            if (MCSettings.mcLoggedInOnce)
            {
                SetStatus("Validating Session...");
                isValid = CheckSingleSession();

                if (isValid && ShouldValidateCertificates())
                {
                    SetStatus("Validating Certificates...");
                    isValid = client.ValidateCertificates();
                    Console.WriteLine("Certificates isValid: " + isValid);
                }
            }

            if (!isValid)
            {
                // Listeners get the text for the client's last session status before the dialog
                // appears.
                TriggerLoginStatusChanged(LicenseService.GetSessionStatus((int)client.lastSC));

                if (!isServer)
                {
                    var windowReply = showMCLoginWindow();
                    // Other results, such as OK after a successful click, fall through. The loop
                    // then ends if isValid was set, and shows the dialog again if not.
                    if (windowReply == DialogResult.Cancel) return false;
                }
                else
                {
                    return false;
                }
            }
        }

        return isValid;
    }

    /// <summary>
    /// Shows the login dialog modally and blocks until it closes. afterClick sets DialogResult to
    /// OK on success, which ends ShowDialog.
    /// </summary>
    private DialogResult showMCLoginWindow()
    {
        BeforeLogin();
        frm = new frmLogin();
        frm.BringToFront();
        // Makes the dialog topmost without moving or resizing it.
        Globals.SetWindowPos(
            frm.Handle,
            Globals.HWND_TOPMOST,
            0, 0, 0, 0,
            Globals.SWP_NOMOVE | Globals.SWP_NOSIZE);
        // Removing each handler before adding it leaves exactly one subscription per button.
        frm.btnSignin.Click -= btnSignin_Click;
        frm.btnSignin.Click += btnSignin_Click;
        frm.lnkSSO.Click -= lnkSSO_Click;
        frm.lnkSSO.Click += lnkSSO_Click;
        return frm.ShowDialog();
    }

    /// <summary>
    /// Runs the action on the form's UI thread when called from another thread. It does nothing
    /// once the form is gone or disposed.
    /// </summary>
    private void RunOnLoginForm(Action action)
    {
        if (frm == null || frm.IsDisposed) return;
        if (frm.InvokeRequired)
            frm.Invoke(action);
        else
            action();
    }

    private async void lnkSSO_Click(object sender, EventArgs e)
    {
        await showMCLoginSSOWindow();
    }

    /// <summary>
    /// Builds the command line for the authenticator process. The --pid and --appName values are
    /// the same ones getReplyFromPipe uses to name the pipe, so the two sides find each other.
    /// </summary>
    private string getArguments()
    {
        var args = new StringBuilder();
        args.Append("--login");
        args.Append($" --pid={Process.GetCurrentProcess().Id}");
        args.Append($" --appName={SoftwareName}");
        args.Append(" --language=en-US");
        args.Append($" --loggingDir=\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs")}\"");
        if (!string.IsNullOrEmpty(client.user.mcId))
        {
            // Quotes are removed and trailing backslashes trimmed so the value cannot end the
            // surrounding double-quoted argument early.
            var userId = client.user.mcId.Replace("\"", string.Empty).TrimEnd('\\');
            args.Append($" --userId=\"{userId}\"");
        }

        return args.ToString();
    }

    /// <summary>
    /// Starts the authenticator executable from the Credentials subfolder of exeDir, with no
    /// console window, and returns the process so the caller can end it after a successful login.
    /// </summary>
    private Process ProcessAuthClient(string exeDir)
    {
        var arguments = getArguments();
        var startInfo = new ProcessStartInfo
        {
            FileName = Path.Combine(exeDir, @"Credentials\BriveRio\BriveRio.exe"),
            Arguments = arguments.ToString(),
            UseShellExecute = false,
            CreateNoWindow = true
        };

        Process process = Process.Start(startInfo);
        return process;
    }

    /// <summary>
    /// Connects to the pipe that the authenticator serves and returns its first line, or null if no
    /// connection is made within the timeout.
    /// </summary>
    private async Task<string> getReplyFromPipe(bool hasUserId)
    {
        string reply = null;
        // The name is built from the process name and id, which match the --appName and --pid
        // arguments given to the child.
        var pipeName = $@"BriveRioPipe.{SoftwareName}.{Process.GetCurrentProcess().Id}";
        // Create named pipe client
        using var pipeClient = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);

        // The 10 * 60 * 1000 ms token (600,000 ms, ten minutes) bounds only the wait for a
        // connection.
        using (var cts = new CancellationTokenSource(10 * 60 * 1000))
        {
            try
            {
                await pipeClient.ConnectAsync(cts.Token);
            }
            catch (OperationCanceledException)
            {
                Console.WriteLine("Connection timed out.");
                return reply;
            }

            // Connect to the pipe server
            Encoding enc = new UnicodeEncoding(false, false);
            using (
                var r = new StreamReader(pipeClient, enc, false, 1024,
                    true)) //leaveOpen=true prevents streamreader from disposing the pipeClient
            {
                // Reads one line as UTF-16 little-endian without a byte-order mark, matching the
                // encoder above.
                reply = await r.ReadLineAsync().ConfigureAwait(false);
                Console.WriteLine("reply received: " + !string.IsNullOrEmpty(reply));
            }

            if (!hasUserId) // hasUserId means the parent already know the user id so client authenticator won't send the userId back
            {
                using (
                    var writer = new StreamWriter(pipeClient, enc, 1024,
                        true)) //leaveOpen=true prevents streamreader from disposing the pipeClient
                {
                    // Date to send
                    writer.AutoFlush = true;
                    writer.NewLine = "\n"; // Set Proper '\n' for Linux and windows
                    // The fixed acknowledgement written back to the authenticator.
                    await writer.WriteLineAsync("loginSuccess").ConfigureAwait(false);
                }
            }

            return reply;
        }
    }

    /// <summary>
    /// Splits the reply on '|' and reads the value after each key. "userId=u1|accessToken=t1" sets
    /// client.user.mcId to "u1" and returns "t1". A null or empty reply, or one with no accessToken
    /// item, returns null. A part holding both keys is treated as the user id only.
    /// </summary>
    private string ParseReplyForToken(string reply)
    {
        string accessToken = null;
        // parse the reply
        if (!string.IsNullOrEmpty(reply))
        {
            string[] subParts = reply.Split('|');

            foreach (var item in subParts)
            {
                if (item.Contains("userId="))
                {
                    Console.WriteLine("token=" + item);
                    string userKey = "userId=";

                    int index = item.IndexOf(userKey);
                    if (index >= 0)
                    {
                        client.user.mcId =
                            item.Substring(index + userKey.Length); // getting string straight after substring
                        Console.WriteLine("userId=" + client.user.mcId);
                    }
                }
                else if (item.Contains("accessToken="))
                {
                    string tokenKey = "accessToken=";

                    int startIndex = item.IndexOf(tokenKey);
                    if (startIndex >= 0)
                    {
                        accessToken = item.Substring(startIndex + tokenKey.Length);
                        Console.WriteLine("accessToken received");
                    }
                }
            }
        }

        return accessToken;
    }

    /// <summary>
    /// Returns true only when both the token and the user id are present, the license service
    /// accepts the token login, and the session then validates as logged in. On success the token
    /// is saved encrypted in the password setting and the SSO flag is set. The return value is the
    /// isValid field, which this method only ever sets to true.
    /// </summary>
    private bool ValidateToken(string accessToken)
    {
        var status = LicenseService.ServiceStatus.cErrServiceFail;
        var isAccessibleAccount = !string.IsNullOrEmpty(accessToken) && !string.IsNullOrEmpty(client.user.mcId);
        if (isAccessibleAccount)
        {
            status = (LicenseService.ServiceStatus)LicenseService.LSCLoginWithToken(client.user.mcId, accessToken,
                SoftwareName);

            client.user.encipheredPassword = Crypto.EncryptString(accessToken);
            if (status == LicenseService.ServiceStatus.cErrServiceOk)
            {
                LicenseService.SessionStatus sessionStatus = client.ValidateSession();
                if (client.lastRC == LicenseService.ServiceStatus.cErrServiceOk &&
                    client.lastSC == LicenseService.SessionStatus.cSessionStatusLoggedin)
                {
                    MCSettings.isSSO = true;
                    MCSettings.mcPassword =
                        Crypto.EncryptString(accessToken); //only used for pulling access token from settings
                    MCSettings.SaveXML();
                    isValid = true;
                }
            }
        }

        return isValid;
    }

    /// <summary>
    /// Runs the single sign-on flow. It hands the screen to the authenticator process, waits for
    /// its pipe reply, validates the token and certificates, then either ends the child or brings
    /// the dialog back with an error. afterClick finishes the result either way.
    /// </summary>
    private async Task<bool> showMCLoginSSOWindow()
    {
        RunOnLoginForm(() =>
        {
            frm.SetBusy(true);

            // Sent back so the authenticator's window can take the front while the dialog shows as
            // busy.
            frm.SendToBack();
            SetStatus("Logging in with SSO...");
        });

        var exeDir = AppDomain.CurrentDomain.BaseDirectory;

        Console.WriteLine(exeDir);
        LicenseService.LSCInitialize(exeDir);
        // A name already typed into the dialog is passed to the authenticator, and hasUserId tells
        // the pipe code not to send the acknowledgement.
        client.user.mcId = frm.txtUN.Text;
        var hasUserId = !string.IsNullOrEmpty(client.user.mcId);
        Process proc = ProcessAuthClient(exeDir);

        var reply = await getReplyFromPipe(hasUserId);

        var accessToken = ParseReplyForToken(reply);

        isValid = ValidateToken(accessToken);

        if (isValid && ShouldValidateCertificates())
        {
            SetStatus("Validating Certificates...");
            isValid = client.ValidateCertificates();
        }

        // The result is applied through RunOnLoginForm because this continuation can run after an
        // await.
        RunOnLoginForm(() =>
        {
            if (isValid)
            {
                // The child is ended only after a successful login. On failure it is left running.
                proc.Kill();
                proc.Close();
                proc.Dispose();
            }
            else
            {
                MessageBox.Show(frm, "Login failed!", "Failed", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (!isValid)
            {
                frm.Show();
                frm.BringToFront();
                frm.SetBusy(false);
                Globals.SetWindowPos(
                    frm.Handle,
                    Globals.HWND_TOPMOST,
                    0, 0, 0, 0,
                    Globals.SWP_NOMOVE | Globals.SWP_NOSIZE);
            }

            afterClick();
        });
        return isValid;
    }

    /// <summary>
    /// Handles the password sign-in button. It stores the entered credentials, tries an offline
    /// then an online MC login, checks the session and certificates, and falls back to the legacy
    /// Login with the plain-text password when that is still allowed and nothing has succeeded.
    /// afterClick then closes the dialog or resets state.
    /// </summary>
    private void btnSignin_Click(object sender, EventArgs e)
    {
        var f = (frmLogin)((Button)sender).FindForm();

        // A debug marker turns off every legacy path for this attempt and in the saved settings.
        if (Utilities.IsDebugModeFromMarker())
        {
            tryPMAccess = false;
            MCSettings.isPMAccess = false;
            isPMAccess = false;
        }

        if (f.txtPW.Text == "" || f.txtUN.Text == "")
            Message("Please enter a username and password.");
        else
        {
            client.user.mcId = f.txtUN.Text;
            // Only the encrypted form is kept on the client. The legacy fallback below reads the
            // plain text straight from the box.
            client.user.encipheredPassword = Crypto.EncryptString(f.txtPW.Text);

            f.SetBusy(true);
            SetStatus("Logging in...");
            // The MC logins are tried only when the saved legacy flag is off. A success clears
            // tryPMAccess so the legacy Login is not attempted.
            if (!isPMAccess)
            {
                SetStatus("MyMitavan Offline Login");
                if (client.OfflineLogin(false, SoftwareName) == false)
                {
                    SetStatus("MyMitavan Online Login");
                    if (client.OnlineLogin() == false)
                    {
                        SetStatus("MyMitavan Online login failed.");
                        tryPMAccess = AllowPmAccessFallback();
                    }
                    else
                    {
                        SetStatus("MyMitavan Online login succeeded.");
                        tryPMAccess = false;
                    }
                }
                else
                {
                    SetStatus("MyMitavan Offline login succeeded.");
                    tryPMAccess = false;
                }
            }

            // Session and certificate checks run only after an MC login succeeded, or when the
            // legacy path was already ruled out. Each failure re-enables the fallback when
            // AllowPmAccessFallback permits it.
            if (tryPMAccess == false)
            {
                SetStatus("Validating session...");
                isValid = CheckSingleSession();
                if (isValid == false) tryPMAccess = AllowPmAccessFallback();
                if (!isPMAccess && isValid && ShouldValidateCertificates())
                {
                    SetStatus("Validating Certificates...");
                    isValid = client.ValidateCertificates();
                    if (!isValid)
                    {
                        tryPMAccess = AllowPmAccessFallback();
                    }
                }
            }

            if (AllowPmAccessFallback() && tryPMAccess && isValid == false)
            {
                SetStatus("Attempting to login with Legacy Login...");
                // Blocks on the async legacy check. A success marks both the instance and the
                // saved settings as legacy access, and that choice then steers AfterLogin.
                if (pmlogin.VerifyUserNamePassword(SoftwareId, client.user.mcId, f.txtPW.Text).Result)
                {
                    isValid = true;
                    MCSettings.isPMAccess = true;
                    isPMAccess = true;
                }
                else
                {
                    SetStatus("Legacy Failed. Please try again.");
                    MCSettings.isPMAccess = false;
                    isPMAccess = false;
                }
            }

            afterClick();
        }
    }

    /// <summary>
    /// Finishes a sign-in attempt. On success AfterLogin loads data and sets DialogResult OK so the
    /// modal dialog closes. On failure the session's error text is shown and every legacy flag is
    /// cleared, so the next attempt starts with the MC path.
    /// </summary>
    private void afterClick()
    {
        // The expired-certificate notice is shown only for a failed MC attempt in which the legacy
        // fallback was still allowed.
        if (!isValid && !isPMAccess && tryPMAccess)
        {
            if (client.extensionInfo != null && client.extensionInfo.Sc ==
                LicenseService.CertificateStatus.cCertificateExpired) client.ShowExpired();
        }

        if (isValid)
        {
            if (AfterLogin() == true)
            {
                SetStatus("Login Success!");
                frm.DialogResult = DialogResult.OK;
            }

            frm.HideStatus();
        }
        else
        {
            if (sessionInfo()?.errorMessage.Length > 0) SetStatus(sessionInfo().errorMessage.ToString());
            tryPMAccess = false;
            MCSettings.isPMAccess = false;
            isPMAccess = false;
        }

        frm.SetBusy(false);
    }

    /// <summary>
    /// Tries a login without UI only when the user has logged in before and chose to stay logged
    /// in. The legacy path passes empty credentials to its check, and the MC path uses the offline
    /// login. Each success runs AfterLogin, with the MC path in offline mode.
    /// </summary>
    private bool AutoLogin()
    {
        Console.WriteLine("AutoLogin: " + AutoLoginPermitted());
        if (AutoLoginPermitted())
        {
            if (isPMAccess && AllowPmAccessFallback())
            {
                SetStatus("Using Legacy to Log in");

                if (pmlogin.VerifyUserNamePassword(SoftwareId, "", "").Result)
                {
                    MCSettings.isPMAccess = true;

                    if (!AfterLogin()) return false;
                    return true;
                }

                SetStatus("Failed logging into Legacy account");
                MCSettings.isPMAccess = false;
            }
            else
            {
                SetStatus("Using MyMitavan to Log in");

                // The offline login is followed by AfterLogin(true), which validates certificates
                // without fetching profile or briefcase data.
                var result = client.OfflineLogin(true, SoftwareName);
                Console.WriteLine("OfflineLogin Result: " + result);
                if (result)
                {
                    if (!AfterLogin(true)) return false;
                    return true;
                }

                SetStatus("Failed logging into MyMitavan account");
            }
        }

        return false;
    }

    /// <summary>
    /// Always raises LoginStatusChanged, so headless callers still see progress. The form is
    /// updated only when it exists, and DoEvents lets it repaint during the synchronous work around
    /// each call.
    /// </summary>
    private void SetStatus(string status)
    {
        TriggerLoginStatusChanged(status);
        if (frm == null) return;
        frm.SetStatus(status);
        Application.DoEvents();
    }

    /// <summary>
    /// The message box is skipped in the server role, which has no interactive user.
    /// </summary>
    private void Message(string message)
    {
        TriggerLoginStatusChanged(message);
        if (!isServer) MessageBox.Show(message);
    }

    private void TriggerLoginStatusChanged(string message)
    {
        var args = new LoginStatusChangedEventArgs(message);
        LoginStatusChanged?.Invoke(this, args);
    }

    private void BeforeLogin()
    {
        if (client != null)
        {
            client.LogOut();
            client.Clear();
        }
    }

    /// <summary>
    /// Loads data after a successful login. Online, it records that the user has logged in (which
    /// turns on AutoLogin and Login's session check next time), loads the profile from the legacy
    /// Login or the MC client, and refreshes the briefcase when the cache is older than six hours.
    /// Offline, it only validates certificates. It returns false only when profile loading or
    /// offline certificate validation fails.
    /// </summary>
    private bool AfterLogin(bool isOffline = false)
    {
        var success = false;
        if (isOffline == false)
        {
            MCSettings.mcLoggedInOnce = true;
            MCSettings.mcWasLoggedIn = true;
            MCSettings.SaveXML();

            SetStatus("Getting Profile Data...");
            if (isPMAccess)
            {
                // The legacy branch builds the profile, session, extension and expiry data by hand
                // from the legacy Login's fields and tables.
                client.user.profileInfo.uid = pmlogin.UserId;
                client.user.profileInfo.firstName = pmlogin.FirstName;
                client.user.profileInfo.lastName = pmlogin.LastName;
                client.user.profileInfo.company = pmlogin.CompanyName;
                client.user.profileInfo.companyId = pmlogin.CompanyId;
                client.user.profileInfo.country = "";
                client.user.profileInfo.TestEnterprises = (from x in pmlogin.dtCatalogTesting.AsEnumerable()
                    select Convert.ToInt32(x["EnterpriseId"])).ToList();

                // The legacy photo, or the default image, is written to a fixed temp file that
                // userImagePath points at.
                var tempFile = Path.GetTempPath() + "pmlogin.png";
                client.user.profileInfo.userImagePath = new Uri(tempFile);
                if (pmlogin.UserPhoto != null)
                    WriteImage(pmlogin.UserPhoto, tempFile);
                else
                    WriteImage(Resources.nouser, tempFile);

                client.user.profileInfo.dtUserSoftware = pmlogin.dtUserSoftware;
                client.user.profileInfo.dtCompanySoftware = pmlogin.dtCompanySoftware;
                client.user.profileInfo.dtCompanySettings = pmlogin.dtCompanySettings;
                client.user.profileInfo.dtSoftwareFiles = pmlogin.dtSoftwareFiles;

                client.user.profileInfo.isPMAdmin = pmlogin.isPMAdmin;
                client.user.profileInfo.isCompanyAdmin = pmlogin.isCompanyAdmin;
                client.user.profileInfo.isProjectSpecLicensed = pmlogin.isProjectSpecLicensed;
                client.user.profileInfo.isSupport = pmlogin.isSupport;

                client.sessionInfo = new MCSessionInfo();
                client.sessionInfo.DataSecurityStamp = pmlogin.DataSecurityStamp;
                client.sessionInfo.sessionIdBuffer = new StringBuilder(pmlogin.ss);
                client.sessionInfo.dataCollected = true;

                client.user.profileInfo.profileData = new Dictionary<string, Dictionary<string, string>>();
                foreach (var row in pmlogin.dtUserSoftware.AsEnumerable())
                {
                    if (row.Field<string>("Name") == null) continue;

                    // Keys come from the lowercased name with spaces removed: a row named "Spec
                    // Tool" gives "spectool:extension:spectool", mapped to its SoftwareId.
                    var tmpKey = row.Field<string>("Name").ToLower().Replace(" ", "");
                    var tmpValue = row.Field<string>("SoftwareId");

                    var key = tmpKey + ":extension:" + tmpKey;

                    var dic = new Dictionary<string, string>();
                    dic.Add(key, tmpValue);

                    client.user.profileInfo.profileData.Add(key, dic);
                }

                // The row whose SoftwareId matches this application supplies the package name and
                // expiration.
                var dtSoftware = pmlogin.dtUserSoftware.AsEnumerable()
                    .Where(x => x.Field<string>("SoftwareId") == SoftwareId.ToString()).FirstOrDefault();
                var extensionId = new ExtensionId();
                extensionId.SoftwareId = SoftwareId;
                extensionId.Pkg = dtSoftware["Name"].ToString();
                extensionId.description = extensionId.Pkg;
                var extensionState = new ExtensionState();
                extensionState.Enabled = true;
                client.extensionInfo = new MCExtensionInfo(extensionId, extensionState);

                // License seconds are the time from now to the expiration; an expiration two days
                // ahead gives 172,800. Certificate seconds are the time from the last sign-in to
                // fourteen days from now, and a value of zero or below marks the certificate
                // expired.
                var exp = (DateTime)dtSoftware["Expiration"];
                var diff = exp - DateTime.UtcNow;
                var lastLogin = pmlogin.LastSignIn;
                var diff2 = DateTime.UtcNow.AddDays(14) - lastLogin;

                client.extensionInfo.SecsUntilCertificateExpire = Convert.ToInt32(diff2.TotalSeconds);
                client.extensionInfo.SecsUntilLicenseExpire = Convert.ToInt32(diff.TotalSeconds);

                if (client.extensionInfo.SecsUntilCertificateExpire <= 0)
                    client.extensionInfo.Sc = LicenseService.CertificateStatus.cCertificateExpired;
                else
                    client.extensionInfo.Sc = LicenseService.CertificateStatus.cCertificateOk;
            }
            else
            {
                if (client.GetProfileData() == false)
                {
                    Message("Failed to get profile data.");
                    return false;
                }
            }

            SetStatus("Getting Briefcase Data...");
            // The timestamp is written before the fetch and reset to DateTime.MinValue on failure,
            // so a failed fetch is retried on the next login rather than waiting out the six
            // hours.
            if (MCSettings.BriefcaseCache < DateTime.UtcNow.AddHours(-6))
            {
                MCSettings.BriefcaseCache = DateTime.UtcNow;
                MCSettings.SaveXML();

                if (!isPMAccess)
                {
                    if (client.GetBriefcaseData() == false)
                    {
                        SetStatus("Failed to get briefcase data.");
                        MCSettings.BriefcaseCache = DateTime.MinValue;
                        MCSettings.SaveXML();
                    }
                }
                else
                {
                    // Legacy access rebuilds the briefcase from the legacy notifications, giving
                    // each post a random temp image path and a fallback URL when it has none.
                    client.briefcaseInfo = new MyMitavanBriefcase();
                    NotificationsList = new List<MyMitavanBriefcasePost2>();
                    briefcaseInfo().Posts = new List<MyMitavanBriefcasePost>();
                    briefcaseInfo().UpdateTime = DateTime.Now;
                    briefcaseInfo().isCached = false;

                    var posts = pmlogin.NotificationsList ?? new List<MyMitavanBriefcasePost2>();
                    Console.WriteLine("Getting Legacy Notifications");
                    Console.WriteLine("Total Notifications: " + posts.Count);
                    foreach (var post in posts)
                    {
                        var post2 = new MyMitavanBriefcasePost();
                        post2.FirstName = post.Username;
                        post2.LastName = "";
                        post2.Title = post.Title;
                        post2.Text = post.Text;
                        post2.Timestamp = post.Date;
                        post2.GroupName = post.App;
                        post2.ImagePath = $"{Path.GetTempPath()}{Guid.NewGuid()}.png";
                        if (post.PostUrl != null)
                            post2.PostUrl = post.PostUrl;
                        else
                            post2.PostUrl = "https://login.legacy-portal.example";
                        post2.Image = ImageUtil.Base64ToBmp(post.UserPhoto) ?? Resources.nouser;
                        WriteImage(post2.Image, post2.ImagePath); //Don't really need to write, but may someday
                        briefcaseInfo().Posts.Add(post2);

                        post.Message = RemoveHtmlTags(post.Text);
                        NotificationsList.Add(post);
                    }
                }
            }
            else
            {
                // A briefcase still within the six hours leaves success true, which
                // GetNotifications takes as leave to read the cached files instead of fetching.
                success = true;
            }
        }
        else
        {
            // Offline mode should still validate the SSL certificates we will use later.
            if (!isPMAccess && ShouldValidateCertificates())
            {
                SetStatus("Validating Certificates...");
                if (!client.ValidateCertificates(true))
                    return false;
            }

            success = true;
        }

        // success becomes GetNotifications' isCached argument: true after an offline login or a
        // fresh cache, false after a new fetch or a failed one.
        Notifications = GetNotifications(success);
        return true;
    }

    /// <summary>
    /// Both saved flags must be set: at least one completed online login and the stay-logged-in
    /// choice.
    /// </summary>
    private bool AutoLoginPermitted()
    {
        var result = MCSettings.mcLoggedInOnce && MCSettings.mcStayLoggedIn;
        return result;
    }

    private bool ShouldValidateCertificates()
    {
        return authenticationMode == AuthenticationMode.SessionPlusCertificate;
    }

    /// <summary>
    /// The legacy fallback needs both no debug marker and the SessionPlusCertificate mode.
    /// </summary>
    private bool AllowPmAccessFallback()
    {
        if (Utilities.IsDebugModeFromMarker())
            return false;

        return authenticationMode == AuthenticationMode.SessionPlusCertificate;
    }

    /// <summary>
    /// Gives the client an empty session object only when it has none, so an existing one is never
    /// replaced.
    /// </summary>
    private void EnsureSessionInfoFromCache()
    {
        if (client == null || client.sessionInfo != null)
            return;

        client.sessionInfo = new MCSessionInfo();
    }

    /// <summary>
    /// Signs out of whichever backend holds the session and returns its result, or false when none
    /// is set up. With clearpassword it first removes the license file, the saved password, every
    /// login flag and both current and old notification caches, so the next start cannot log in
    /// automatically.
    /// </summary>
    public async Task<bool> Logout(bool clearpassword = false)
    {
        SetStatus("Logging out...");

        if (clearpassword)
        {
            MCSettings.DeleteLicenseFile();
            MCSettings.ResetMCEncipheredPassword();
            MCSettings.mcWasLoggedIn = false;
            MCSettings.mcLoggedInOnce = false;
            MCSettings.isPMAccess = false;
            MCSettings.isSSO = false;
            MCSettings.SaveXML();

            //Delete notifications cache
            if (File.Exists(NotificationsHtml)) File.Delete(NotificationsHtml);
            if (File.Exists(NotificationsJson)) File.Delete(NotificationsJson);

            //Backwards compat to delete old Notifications.html / json files in temp folder.
            if (File.Exists(OldNotificationsHtml)) File.Delete(OldNotificationsHtml);
            if (File.Exists(OldNotificationsJson)) File.Delete(OldNotificationsJson);
        }

        if (isPMAccess)
        {
            isPMAccess = false;
            // The flag is cleared before the legacy sign-out, so later calls take the MC branch.
            if (pmlogin != null) return await pmlogin.SessionSignOut();
        }
        else
        {
            if (client != null) return client.LogOut(clearpassword);
        }

        return false;
    }

    public string McId()
    {
        return client.McId();
    }

    public MCSessionInfo sessionInfo()
    {
        return client.sessionInfo;
    }

    /// <summary>
    /// The legacy path blocks on its own check. The MC path returns true only when ValidateSession
    /// reports a logged-in status, and also posts a status message.
    /// </summary>
    public bool CheckSingleSession()
    {
        if (isPMAccess)
        {
            return pmlogin.CheckSingleSession().Result;
        }

        var result = false;
        LicenseService.SessionStatus sc = client.ValidateSession();
        if (sc == LicenseService.SessionStatus.cSessionStatusLoggedin)
        {
            Console.WriteLine("Logged in");
            SetStatus("Logged in");
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Reloads the profile and returns whether that worked. TestEnterprises is copied first and
    /// restored when the reload fails or throws, so a failed refresh never leaves a partial list.
    /// With no client, user or profile it returns false without doing anything.
    /// </summary>
    public bool RefreshProfileData()
    {
        if (client?.user?.profileInfo == null)
        {
            return false;
        }

        var profileData = client.user.profileInfo;
        var previousTestEnterprises = profileData.TestEnterprises?.ToList() ?? new List<int>();

        try
        {
            SetStatus("Refreshing Profile Data...");

            if (isPMAccess)
            {
                if (!pmlogin.VerifyUserNamePassword(SoftwareId, "", "").Result)
                {
                    return false;
                }

                profileData.TestEnterprises = pmlogin.dtCatalogTesting?.AsEnumerable()
                    .Select(x => Convert.ToInt32(x["EnterpriseId"]))
                    .ToList() ?? new List<int>();

                return true;
            }

            // The list starts empty, so after a successful call it holds only what GetProfileData
            // left in it.
            profileData.TestEnterprises = new List<int>();
            if (client.GetProfileData())
            {
                return true;
            }

            profileData.TestEnterprises = previousTestEnterprises;
            return false;
        }
        catch
        {
            profileData.TestEnterprises = previousTestEnterprises;
            return false;
        }
    }

    public MCProfileInfo profileInfo()
    {
        return client.user.profileInfo;
    }

    public MCExtensionInfo extensionInfo()
    {
        return client.extensionInfo;
    }

    public MyMitavanBriefcase briefcaseInfo()
    {
        return client.briefcaseInfo;
    }

    public void GotoMyAccount()
    {
        client.GotoMyAccount();
    }

    public void GotoMarketplacePage()
    {
        client.GotoMarketplacePage();
    }

    public void GotoMyDashboard()
    {
        client.GotoMyDashboard();
    }

    public void RefreshNotifications()
    {
        Notifications = GetNotifications();
    }

    /// <summary>
    /// Null until TriggerUpdateFailedAlert has created the local alert.
    /// </summary>
    public string NotificationAlertIconBase64
    {
        get { return localUpdateFailedAlert?.UserPhoto; }
    }

    /// <summary>
    /// Reads the update icon from the Resources folder beside the executable as Base64. A missing
    /// file or a load error gives an empty string.
    /// </summary>
    private string GetUpdateFailedAlertIconBase64()
    {
        try
        {
            var iconPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "UpdateIcon.ico");
            if (File.Exists(iconPath))
            {
                using (var icon = new Icon(iconPath))
                using (var bitmap = icon.ToBitmap())
                {
                    return ImageUtil.BitmapToBase64(bitmap);
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("Unable to load UpdateIcon.ico: " + ex.Message);
        }

        return string.Empty;
    }

    /// <summary>
    /// Replaces any earlier local alert with a new one for the given app and rewrites the
    /// notification HTML at once. A blank message is ignored.
    /// </summary>
    public void TriggerUpdateFailedAlert(string message, string app = "Spec", string postUrl = "")
    {
        if (string.IsNullOrWhiteSpace(message))
            return;

        localUpdateFailedAlert = new MyMitavanBriefcasePost2
        {
            Id = 0,
            Title = app + " Update Failed",
            Message = message,
            Text = message,
            Username = "",
            CompanyName = "",
            PostUrl = postUrl,
            UserPhoto = GetUpdateFailedAlertIconBase64(),
            Date = DateTime.Now,
            App = app,
            Email = ""
        };

        ApplyLocalUpdateAlert(writeHtmlFile: true);
    }

    /// <summary>
    /// Computed once when the type is first used. The AppData paths are current and the temp-folder
    /// paths are older locations, kept only for migration and cleanup.
    /// </summary>
    public static string NotificationsHtml = PMPointer.GetAppDataFolder() + @"\Notifications.html";
    public static string NotificationsJson = PMPointer.GetAppDataFolder() + @"\Notifications.json";
    public static string OldNotificationsHtml = PMPointer.GetTempFolder() + @"\Notifications.html";
    public static string OldNotificationsJson = PMPointer.GetTempFolder() + @"\Notifications.json";

    public string Notifications { get; set; }
    public List<MyMitavanBriefcasePost2> NotificationsList { get; set; }

    public string NotificationsURL { get; set; }

    /// <summary>
    /// Returns the notification HTML. It first moves any old temp-folder cache to AppData, then
    /// either rebuilds the lists from the JSON cache or fetches new posts, adds the local alert and
    /// rewrites both files. Errors are logged and swallowed, and the result is the HTML file's text
    /// when it exists, else the last known Notifications, else an empty string.
    /// </summary>
    private string GetNotifications(bool isCached = false)
    {
        Console.WriteLine("Getting Notifications...");
        NotificationsURL = NotificationsHtml;

        if (!File.Exists(NotificationsHtml))
        {
            if (File.Exists(OldNotificationsHtml))
            {
                //Need to fix backwards compatibility issue where we stored HTML / JSON in temp folders.
                File.Copy(OldNotificationsHtml, NotificationsHtml, true);
                File.Delete(OldNotificationsHtml);

                if (File.Exists(OldNotificationsJson))
                {
                    File.Copy(OldNotificationsJson, NotificationsJson, true);
                    File.Delete(OldNotificationsJson);
                }
            }
            else
            {
                //If all else fails - notifications aren't saved for whatever reason, so reload.
                isCached = false;
            }
        }

        // Cleared on every call, since the cached and new paths both append to it.
        NotificationsList = new List<MyMitavanBriefcasePost2>();

        if (briefcaseInfo() == null)
        {
            client.briefcaseInfo = new MyMitavanBriefcase();
            NotificationsList = new List<MyMitavanBriefcasePost2>();
            briefcaseInfo().Posts = new List<MyMitavanBriefcasePost>();
            briefcaseInfo().isCached = isCached;
        }

        try
        {
            // This path is reached only when the HTML file exists or has just been migrated,
            // because a missing file forced isCached to false above.
            if (isCached)
            {
                return GetCachedNotifications(NotificationsJson, NotificationsHtml);
            }

            GetNewNotifications();
            // The alert goes into the lists before serialising and WriteHTML, so it is written to
            // both files.
            ApplyLocalUpdateAlert(writeHtmlFile: false);

            Console.WriteLine("Serialize Briefcase Posts");
            var jsonOutput = JsonConvert.SerializeObject(NotificationsList);
            Console.WriteLine("Write JSON File");
            File.WriteAllText(NotificationsJson, jsonOutput);
            Console.WriteLine("Write HTML File");
            briefcaseInfo().WriteHTML(NotificationsHtml);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error: " + ex.ToString());
        }

        if (File.Exists(NotificationsHtml))
        {
            Notifications = File.ReadAllText(NotificationsHtml);
            return Notifications;
        }

        return Notifications ?? string.Empty;
    }

    /// <summary>
    /// Puts the local alert at the top of NotificationsList and of the briefcase posts. Any earlier
    /// entry with the same title and app, compared case-insensitively, is removed first, so
    /// repeated calls keep one copy. With no briefcase only the list is updated.
    /// </summary>
    private void ApplyLocalUpdateAlert(bool writeHtmlFile)
    {
        if (localUpdateFailedAlert == null)
            return;

        if (NotificationsList == null)
        {
            NotificationsList = new List<MyMitavanBriefcasePost2>();
        }

        NotificationsList.RemoveAll(post =>
            post != null &&
            string.Equals(post.Title, localUpdateFailedAlert.Title, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(post.App, localUpdateFailedAlert.App, StringComparison.OrdinalIgnoreCase));

        NotificationsList.Insert(0, localUpdateFailedAlert);

        var myBriefcase = briefcaseInfo();
        if (myBriefcase == null)
        {
            return;
        }

        if (myBriefcase.Posts == null)
        {
            myBriefcase.Posts = new List<MyMitavanBriefcasePost>();
        }

        myBriefcase.Posts.RemoveAll(post =>
            post != null &&
            string.Equals(post.Title, localUpdateFailedAlert.Title, StringComparison.OrdinalIgnoreCase) &&
            string.Equals(post.GroupName, localUpdateFailedAlert.App, StringComparison.OrdinalIgnoreCase));

        myBriefcase.Posts.Insert(0, new MyMitavanBriefcasePost
        {
            Title = localUpdateFailedAlert.Title,
            Text = ConvertToHtml(localUpdateFailedAlert.Text),
            GroupName = localUpdateFailedAlert.App,
            Timestamp = localUpdateFailedAlert.Date,
            PostUrl = localUpdateFailedAlert.PostUrl,
            Image = ImageUtil.Base64ToBmp(localUpdateFailedAlert.UserPhoto) ?? Resources.nouser
        });

        // Only callers outside a full rebuild write the HTML here; GetNotifications writes it
        // itself afterwards.
        if (writeHtmlFile)
        {
            myBriefcase.WriteHTML(NotificationsHtml);
            Notifications = File.Exists(NotificationsHtml) ? File.ReadAllText(NotificationsHtml) : Notifications;
        }
    }

    /// <summary>
    /// For MC access it fetches the briefcase first, and a failure resets the cache timestamp and
    /// adds nothing. Legacy access uses the briefcase AfterLogin built. Each post is copied into
    /// NotificationsList with tag-free Message text and a Base64 image.
    /// </summary>
    private void GetNewNotifications()
    {
        if (!isPMAccess && !client.GetBriefcaseData())
        {
            SetStatus("Failed to get briefcase data.");
            MCSettings.BriefcaseCache = DateTime.MinValue;
            MCSettings.SaveXML();
            return;
        }

        var myBriefcase = briefcaseInfo();
        if (myBriefcase?.Posts == null)
        {
            return;
        }

        if (briefcaseInfo() == null || briefcaseInfo().Posts == null)
        {
            return;
        }

        foreach (var p in myBriefcase.Posts)
        {
            var p2 = new MyMitavanBriefcasePost2();
            p2.Title = p.Title;
            p2.Message = RemoveHtmlTags(p.Text);
            p2.Text = p.Text;
            p2.Date = p.Timestamp;
            p2.App = p.GroupName;
            p2.Username = p.Name();
            p2.UserPhoto = ImageUtil.BitmapToBase64(p.Image);
            p2.PostUrl = p.PostUrl;
            p2.Email = "0";

            NotificationsList.Add(p2);
        }
    }

    /// <summary>
    /// Rebuilds the briefcase posts and NotificationsList from the JSON cache and returns the HTML
    /// file's text. A missing, empty or null-deserialising JSON gives no posts. Post text falls
    /// back to Message when Text is empty.
    /// </summary>
    private string GetCachedNotifications(string myJson, string myfile)
    {
        var notificationsList = new List<MyMitavanBriefcasePost2>();
        if (File.Exists(myJson))
        {
            string readText = File.ReadAllText(myJson);
            if (readText.Length > 0)
            {
                Console.WriteLine("Deserialize Cached Json");
                notificationsList = JsonConvert.DeserializeObject<List<MyMitavanBriefcasePost2>>(readText);
                if (notificationsList == null)
                {
                    notificationsList = new List<MyMitavanBriefcasePost2>();
                }
            }
        }

        foreach (var p in notificationsList)
        {
            var p2 = new MyMitavanBriefcasePost();
            p2.Title = p.Title;
            if (string.IsNullOrEmpty(p.Text))
                p2.Text = Regex.Replace(p.Message, @"[^\u0000-\u007F]", string.Empty);
            else
                p2.Text = Regex.Replace(p.Text, @"[^\u0000-\u007F]", string.Empty);

            // Only MC posts are turned into HTML with a link appended.
            if (!isPMAccess)
            {
                //This is just a patch and shouldn't be needed on the next release
                p2.Text = FormatNotifications(p2.Text, p.PostUrl);
            }

            p2.Timestamp = p.Date;
            p2.GroupName = p.App;
            p2.FirstName = p.Username;
            p2.LastName = "";
            p2.Image = ImageUtil.Base64ToBmp(p.UserPhoto) ?? Resources.nouser;
            p2.ImagePath = "";
            if (p.PostUrl != null)
                p2.PostUrl = p.PostUrl;
            else
            {
                if (isPMAccess) p2.PostUrl = "https://login.legacy-portal.example"; // force the pm login if isPMAccess is true
            }

            briefcaseInfo().Posts.Add(p2);

            if (string.IsNullOrEmpty(p.Text))
                p.Message = RemoveHtmlTags(p.Message);
            else
                p.Message = RemoveHtmlTags(p.Text);
            NotificationsList.Add(p);
        }

        return File.ReadAllText(myfile);
    }

    /// <summary>
    /// Returns the text as HTML from ConvertToHtml, with a right-aligned "View Post" link to
    /// posturl appended when one is given.
    /// </summary>
    private string FormatNotifications(string input, string posturl)
    {
        //1. Replace any embedded links that occur before anything else converted.
        string output = ConvertToHtml(input);

        //2. Attach the URL link if it's available. Really can only have 1 link
        if (!string.IsNullOrEmpty(posturl))
        {
            output += "<div style=\"text-align: right;\"><a href=\"" + posturl +
                      "\" target=\"_blank\">View Post</a></div>";
        }

        return output;
    }

    public static string ConvertToHtml(string text)
    {
        // Convert http and https URLs to hyperlinks
        var regex = @"(https?://[^\s]+)(\s*([^\n]*))";
        text = Regex.Replace(text, regex, match =>
        {
            var url = match.Groups[1].Value;
            var description = match.Groups[3].Value.Trim();
            var linkText = !string.IsNullOrEmpty(description) ? description : url;
            return $"<a href=\"{url}\" target=\"_blank\">{linkText}</a>";
        });

        // Convert mailto URLs to hyperlinks
        regex = @"(mailto?:[^\s]+)(\s*([^\n]*))";
        text = Regex.Replace(text, regex, match =>
        {
            var url = match.Groups[1].Value;
            var description = match.Groups[3].Value.Trim();
            var linkText = !string.IsNullOrEmpty(description) ? description : url;
            return $"<a href=\"{url}\" target=\"_blank\">{linkText}</a>";
        });

        // Convert newline characters to <br> elements (excluding those within <a> tags)
        text = Regex.Replace(text, @"\n(?!<a href)", "<br>");

        // Wrap the entire message in a <p> tag.
        text = "<p>" + text.Replace("<br><br><br>", "</p><p>").Trim() + "</p>";
        text = text.Replace("<br><br>", ""); //remove all double breaks
        text = text.Replace("<p><br>", "<p>").Replace("<br></p>", "</p>"); //remove break after <p> and before </p>

        // Remove <br> before </a>
        text = Regex.Replace(text, @"<br>\s*(</a>)", "$1");
        // Look for &bull; characters and put each on its own line with 4 spaces at the front.
        var bullRegex = @"\s*&bull;\s*";
        text = Regex.Replace(text, bullRegex,
            "<br><br>&nbsp;&nbsp;&nbsp;&nbsp;<strong>&bull;</strong>&nbsp;&nbsp;");

        return text;
    }

    #region Certificate interface

    public static bool CallWebMethod(MCWebServiceRequest request, bool includeSessionId = true)
    {
        // this function runs the cached web service methods ...
        if (includeSessionId)
        {
            // When the session id is included, the request is sent only while the client's session
            // is validated.
            if (!client.sessionValidated()) return false;
        }

        // The XML is sent under the request's id, which TryGetResponse later uses to collect the
        // reply.
        var ss = request.RequestToXml(client, includeSessionId).ToString();
        if (client.SendXmlRequest(request.requestId(), ss)) return true;

        return false;
    }

    /// <summary>
    /// Copies the client's XML reply for this request id into ResponseXml and returns true. A null
    /// request or no reply yet returns false.
    /// </summary>
    public static bool TryGetResponse(MCWebServiceRequest request)
    {
        if (request == null) return false;

        var reply = client.GetXmlRpcResponse(request.requestId());
        if (reply != null)
        {
            request.ResponseXml = reply;
            return true;
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Saves the image as PNG at filepath, deleting any existing file first. Errors are logged and
    /// not rethrown.
    /// </summary>
    private void WriteImage(Image img, string filepath)
    {
        try
        {
            if (File.Exists(filepath)) File.Delete(filepath);
            using (var b = new Bitmap(img)) b.Save(filepath, ImageFormat.Png);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error: " + ex.ToString());
        }
    }

    /// <summary>
    /// This and the following three methods pass straight through to the static client.
    /// </summary>
    public void ShowExpiring(int Days)
    {
        client.ShowExpiring(Days);
    }

    public void ShowExpired()
    {
        client.ShowExpired();
    }

    public void ShowExpiring()
    {
        client.ShowExpiring();
    }

    public void ShowCompanyServers()
    {
        client.ShowCompanyServers();
    }
}
