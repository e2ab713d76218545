using System;
using System.Collections.Generic;
using System.Diagnostics; // for Process
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace BriveRio
{
    /// <summary>
	/// Global static objects.
	/// </summary>
	public static class Globals
    {
        /// <summary>
        /// The process ID of this module's launch application.
        /// </summary>
        public static int LaunchPid
        {
            get { return _launchPid; }
            set
            {
                if (_launchPid != value)
                {
                    _launchPid = value;
                }
            }
        }
        private static int _launchPid = -1;


        /// <summary>
        /// The user ID reported by the launch application.
        /// </summary>
        public static string UserId
        {
            get { return _userId; }
            set
            {
                if (_userId != value)
                {
                    _userId = value;
                }
            }
        }
        private static string _userId = null;


        /// <summary>
        /// The website the launch application is getting the icon from.
        /// </summary>
        public static string IconUri
        {
            get { return _iconUri; }
            set
            {
                if (_iconUri != value)
                {
                    _iconUri = value;
                }
            }
        }
        private static string _iconUri = null;


        /// <summary>
        /// The version id the launch application is launching.
        /// </summary>
        public static string VersionId
        {
            get { return _versionId; }
            set
            {
                if (_versionId != value)
                {
                    _versionId = value;
                }
            }
        }
        private static string _versionId = null;


        /// <summary>
        /// The application the launch application is attempting to launch.
        /// </summary>
        public static string LaunchApplicationName
        {
            get { return _launchAppName; }
            set
            {
                if (_launchAppName != value)
                {
                    _launchAppName = value;
                }
            }
        }
        private static string _launchAppName = null;


        /// <summary>
        /// The language to display text in.
        /// </summary>
        public static string Locale
        {
            get { return _locale; }
            set
            {
                if (_locale != value)
                {
                    _locale = value;
                }
            }
        }
        private static string _locale = null;


        /// <summary>
        /// The Auth0 domain.
        /// </summary>
        public static string Auth0Domain
        {
            get { return _auth0Domain; }
            set
            {
                if (_auth0Domain != value)
                {
                    _auth0Domain = value;
                }
            }
        }
        private static string _auth0Domain = null;


        /// <summary>
        /// The Auth0 client ID.
        /// </summary>
        public static string Auth0ClientId
        {
            get { return _auth0ClientId; }
            set
            {
                if (_auth0ClientId != value)
                {
                    _auth0ClientId = value;
                }
            }
        }
        private static string _auth0ClientId = null;


        /// <summary>
        /// The Auth0 audience.
        /// </summary>
        public static string Auth0Audience
        {
            get { return _auth0Audience; }
            set
            {
                if (_auth0Audience != value)
                {
                    _auth0Audience = value;
                }
            }
        }
        private static string _auth0Audience = null;


        /// <summary>
        /// Whether or not to perform an offline login.
        /// </summary>
        public static bool OfflineLogin
        {
            get { return _offlineLogin; }
            set
            {
                if (_offlineLogin != value)
                {
                    _offlineLogin = value;
                }
            }
        }
        private static bool _offlineLogin = false;


        /// <summary>
        /// The path to the PKI Settings.yaml.
        /// </summary>
        public static string ClsSettingsPath
        {
            get { return _clsSettingsPath; }
            set
            {
                if (_clsSettingsPath != value)
                {
                    _clsSettingsPath = value;
                }
            }
        }
        private static string _clsSettingsPath = null;


        /// <summary>
        /// Whether or not to use the web proxy settings found in Host/Proxy.yaml.
        /// </summary>
        public static bool UseWebProxy
        {
            get { return _useWebProxy; }
            set
            {
                if (_useWebProxy != value)
                {
                    _useWebProxy = value;
                }
            }
        }
        private static bool _useWebProxy = false;


        /// <summary>
        /// If true, do not show this window. False, show this window.
        /// </summary>
        public static bool SkipLoginWindow
        {
            get { return _skipLoginWindow; }
            set
            {
                if (_skipLoginWindow != value)
                {
                    _skipLoginWindow = value;
                }
            }
        }
        private static bool _skipLoginWindow = false;


        /// <summary>
        /// This value is set from passed in argument `--signup`.
        /// </summary>
        public static bool Signup
        {
            get { return _signup; }
            set
            {
                if (_signup != value)
                {
                    _signup = value;
                }
            }
        }
        private static bool _signup = false;


        /// <summary>
        /// Checks if the given process ID is running in Windows.
        /// </summary>
        public static bool IsProcessRunning(int pid)
        {
            try
            {
                Process process = Process.GetProcessById(pid);
                return !process.HasExited;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Writes the message to the launch application via a named pipe. This is
        /// asynchronous so that if the launch application does not release the pipe
        /// synchronously, this client will not become deadlocked.
        ///
        /// @return true if successful, false otherwise.
        /// </summary>
        public static async Task<bool> SendMessageToLauncherAsync(string message, bool waitForResponse=false)
        {
            // Do not attempt to send the message if the PID hasn't been set.
            if (Globals.LaunchPid <= 0)
            {
                return true;
            }

            // Do not attempt to send the message if the PID of the application that launched
            // this process is no longer running.
            if (!Globals.IsProcessRunning(Globals.LaunchPid))
            {
                return true;
            }

            // Do not attempt to send the message if the launch application is not set.
            if (string.IsNullOrEmpty(Globals.LaunchApplicationName))
            {
                return true;
            }

            // Create the expected pipe name. Then create a pipe client and attempt
            // to connect to the server.
            string pipeName = Constants.ApplicationPipeName + "." + Globals.LaunchApplicationName + "." + Globals.LaunchPid;
            try
            {
                // Do this async so that if the pipe server is not released synchronously, this
                // client will not become deadlocked waiting for it be released.
                using (NamedPipeServerStream server = new NamedPipeServerStream(
                    pipeName, PipeDirection.InOut, 1,
                    PipeTransmissionMode.Message, PipeOptions.Asynchronous))
                {
                    // If after 30 seconds the connection has not been established, timeout and return false.
                    using (CancellationTokenSource cts = new CancellationTokenSource(30000))
                    {
                        try
                        {
                            await server.WaitForConnectionAsync(cts.Token).ConfigureAwait(false);
                        }
                        catch (OperationCanceledException)
                        {
                            Logger.LogError("Connection timed out. Unable to connect token pipe to pipeName=" + pipeName);
                            return false;
                        }

                        // Pipe should be connected, attempt to write to the named pipe and then disconnect.
                        UnicodeEncoding enc = new UnicodeEncoding(bigEndian: false, byteOrderMark: false);
                        using (StreamWriter w = new StreamWriter(server, enc, 1024, leaveOpen: true))
                        {
                            w.AutoFlush = true;
                            w.NewLine = "\n"; // send to launcher with LF instead of CRLF
                            await w.WriteLineAsync(message);
                            Logger.Log("Successfully wrote token to pipe. pipeName=" + pipeName);
                        }

                        // If requested, wait for the application to reply.
                        if (waitForResponse)
                        {
                            using (StreamReader r = new StreamReader(server, enc, false, 1024, leaveOpen: true))
                            {
                                string res = await r.ReadLineAsync();
                                Logger.Log("Reply received from pipe. reply=" + res);
                                if (res == "loginSuccess")
                                {
                                    return true;
                                }
                                return false;
                            }
                        }

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Exception occurred when trying to connect to pipe. pipeName=" + pipeName);
                Logger.Log(e);
                return false;
            }
        }

        /// <summary>
        /// Builds and returns a JSON string that contains every static string property
        /// from the Translations class as key:value pairs.
        /// </summary>
        public static string FetchTranslationsForHtml()
        {
            string currentYear = GetCopyrightYear();
            Dictionary<string, string> translations = typeof(Translations)
                .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string))
                .ToDictionary(
                    p => p.Name,
                    p => Translator.Localized(p.Name).Replace("{0000}", currentYear).Replace("\r\n", "\n").Replace("\n", "<br>")
                );
            var message = new
            {
                type = "set-translations",
                translations = translations,
                language = System.Globalization.CultureInfo.CurrentUICulture.Name
            };
            return System.Text.Json.JsonSerializer.Serialize(message);
        }

        /// <summary>
        /// Gets the copyright year to use in the footer of HTML pages.
        /// It will be the current year if it detects it is a reasonable number,
        /// or the last write time of this executable.
        /// </summary>
        internal static string GetCopyrightYear()
        {
            int year = DateTime.UtcNow.Year;
            if (year < 2020 || year > 2050)
            {
                year = System.IO.File.GetLastWriteTimeUtc(
                                System.Reflection.Assembly.GetExecutingAssembly().Location
                              ).Year;
            }
            return year.ToString();
        }

        /// <summary>
        /// Opens a browser window to perform Auth0 login.
        /// </summary>
        /// <param name="webView">The CoreWebView2 instance to send events.</param>
        /// <param name="signup">True if user wants to sign up, false otherwise.</param>
        public static async Task OpenAuth(Microsoft.Web.WebView2.Core.CoreWebView2 webView, bool signup)
        {
            Logger.Log("Attempting to open Auth0 in system browser");
            bool hasWebView = webView != null;

            // Check that the client is good to go.
            if (AuthClient.Client == null)
            {
                // Tell the user we couldn't initialize the client.
                Logger.LogError("OpenAuth failed to initialize Auth0 client");
                if (hasWebView)
                {
                    webView.PostWebMessageAsJson("{\"type\":\"auth-error-show-2\",\"message\":\"Auth0 failed to initialize\"}");
                    return;
                }
                if (Globals.SkipLoginWindow)
                {
                    // Attempt silent login without opening a browser window, close this module.
                    // User will have to login independently.
                    if (Application.Current is App app)
                    {
                        app.RequestShutdown();
                    }
                }
            }

            // Make sure the client can connect to Auth0.
            if (!await AuthClient.CheckAuth0Connection())
            {
                // Connection not valid, tell the user.
                Logger.LogError("Could not connect to Auth0 when trying to log in");
                if (hasWebView)
                {
                    webView.PostWebMessageAsJson("{\"type\":\"auth-error-show-1\",\"message\":\"No internet connection\"}");
                    return;
                }
                if (Globals.SkipLoginWindow)
                {
                    // Attempt silent login without opening a browser window, close this module.
                    // User will have to login independently.
                    if (Application.Current is App app)
                    {
                        app.RequestShutdown();
                    }
                }
                return;
            }

            // let frontend know to start the timer
            if (hasWebView)
            {
                webView.PostWebMessageAsJson("{\"type\":\"auth-start\", \"timeoutSeconds\":" + Constants.RedirectTimeoutDuration + "}");
            }

            using var cts = new CancellationTokenSource();
            cts.CancelAfter(TimeSpan.FromSeconds(Constants.RedirectTimeoutDuration));

            // This will open the system browsers and wait for the user to sign-in.
            Duende.IdentityModel.OidcClient.LoginResult? loginResult = null;
            try
            {
                var extraParams = new Dictionary<string, string>(AuthClient.extraParameters());
                if (signup)
                {
                    extraParams.Add("screen_hint", "signup");
                }
                Logger.Log($"Attempting to login. signup={signup}, silent={Globals.SkipLoginWindow}");
                loginResult = await AuthClient.Client.LoginAsync(extraParams, cts.Token);
            }
            catch (OperationCanceledException oce)
            {
                Logger.LogError("Timed out occurred when trying to login.");
                Logger.Log($"[{oce.GetType().Name}]: {oce.Message}");
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }
            if (hasWebView)
            {
                // Bring PKI Login app to front
                BringAppToFrontAsync(500);
            }

            // We have either succeeded in obtaining auth result or not.
            if (loginResult == null || loginResult.IsError)
            {
                // Handle login error
                StringBuilder errorMessage = new StringBuilder();
                errorMessage.Append($"Auth0 login failed. loginResult=({loginResult})");
                if (loginResult != null)
                {
                    errorMessage.Append(", login error=" + loginResult.Error + ", login errorDescription=" + loginResult.ErrorDescription);
                }
                Logger.LogError(errorMessage.ToString());

                if (hasWebView)
                {
                    string returnString = "{\"type\":\"auth-error-show-1\",\"message\":\"" + System.Text.Json.JsonEncodedText.Encode(loginResult?.Error ?? string.Empty).ToString() + "\"}";
                    webView.PostWebMessageAsJson(returnString);
                }
                else if (Globals.SkipLoginWindow)
                {
                    // Attempt silent login without opening a browser window, close this module.
                    // User will have to login independently.
                    if (Application.Current is App app)
                    {
                        app.RequestShutdown();
                    }
                }
                return;
            }

            // Log in was successful, retrieve the information.
            string? email          = loginResult.User.FindFirst("email")?.Value;
            string? accessToken    = loginResult.AccessToken;
            string? idToken        = loginResult.IdentityToken;
            string? refreshToken   = loginResult.RefreshToken;
            int tokenLifetime      = 0;
            if (loginResult.TokenResponse != null)
            {
                tokenLifetime = loginResult.TokenResponse.ExpiresIn;
            }

            if (!string.IsNullOrEmpty(accessToken))
            {
                Logger.LogNote("Auth0 login success (" + email + ")");

                if (hasWebView)
	            {
                    webView.PostWebMessageAsJson("{\"type\":\"app-login-progress\"}");
                }


                // Fully sending the credentials to the launch application is a synchronous operation.
                // Wait until the pipe is released before cleaning up this window and writing the refresh token to the Credential Manager.
                if (await SendMessageToLauncherAsync($"userId={email}|accessToken={accessToken}|tokenLifetime={tokenLifetime}", waitForResponse: true))
                {
                    // Save the refresh token in the CredentialManager.
                    if (!string.IsNullOrEmpty(refreshToken))
                    {
                        if (SaveRefreshToken(email, refreshToken))
                        {
                            Logger.Log("Refresh token successfully saved.");
                        }
                        else
                        {
                            Logger.LogError("Failed to save refresh token");
                        }
                    }
                    else
                    {
                        Logger.LogWarning("Did not receive refresh token.");
                    }

                    Logger.Log("Application login completed successfully. launchApplication=" + Globals.LaunchApplicationName);
                    if (hasWebView)
	                {
                        if (Application.Current is App app)
                        {
                            app.RequestShutdown();
                        }
                    }
                }
                else
                {
                    Logger.LogError("Login failed on application side during Auth0 token retrieval step. launchApplication=" + Globals.LaunchApplicationName);
                    if (hasWebView)
                    {
                        // Handle login error
                        string? returnString = "{\"type\":\"auth-error-show-1\",\"message\":\"" + loginResult?.Error + "\"}";
                        webView.PostWebMessageAsJson(returnString);
                    }
                }

                if (Globals.SkipLoginWindow)
                {
                    // Attempt silent login without opening a browser window, close this module.
                    // User will have to login independently.
                    if (Application.Current is App app)
                    {
                        app.RequestShutdown();
                    }
                }
            }
        }

        public static async Task BringAppToFrontAsync(int delayMs)
        {
            await Task.Delay(delayMs);
            BringAppToFront();
        }

        public static void BringAppToFront()
        {
            var window = Application.Current?.MainWindow;
            if (window == null)
	        {
                return;
            }
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            // Show, Activate and pop to top
            window.Topmost = true;
            window.Topmost = false;
            window.Show();
            window.Activate();
        }

        public static void CloseMainWindow()
        {
            var window = Application.Current! is { } a ? a.MainWindow : null;
            if (window == null)
            {
                return;
            }
            window.Close();
        }

        /// <summary>
        /// Constructs the expected application key given to CredentialManagement.
        ///
        /// The expected format is 'AppName_VersionId', or 'AppName' when no version id is set.
        /// </summary>
        public static string? GetCredentialManagerKey()
        {
            // The expected format is 'AppName_VersionId'.
            if (string.IsNullOrEmpty(Globals.LaunchApplicationName))
            {
                Logger.LogWarning("Credential manager key is empty.");
                return null;
            }
            StringBuilder key = new StringBuilder();
            key.Append(Globals.LaunchApplicationName);
            if (!string.IsNullOrEmpty(VersionId))
            {
                key.Append("_");
                key.Append(VersionId);
            }
#if DEBUG
            key.Append("_");
            key.Append("Debug");
#endif
            Logger.Log("Credential manager key=" + key);

            return key.ToString();
        }

        /// <summary>
        /// Attempts to load the refresh token from the Credential Manager.
        ///
        /// Returns the refresh Auth0 refresh token if found, or `null` if not found.
        /// </summary>
        public static string? LoadRefreshToken()
        {
            // Null user can't have a refresh token.
            if (Globals.UserId == null)
            {
                return null;
            }

            Logger.Log("Loading refresh token.");
            // Get the 'AppName_VersionId' key to use for CredentialManager
            string? credKey = GetCredentialManagerKey();
            if (string.IsNullOrEmpty(credKey))
            {
                return null;
            }

            // Check if there is an entry for the current user. If no, return null.
            var credentials = CredentialManager.Load(credKey, Globals.UserId);
            if (credentials == null)
            {
                return null;
            }
            return credentials.Value.password; // Auth0 refresh token
        }

        /// <summary>
        /// Attempts to delete the refresh token from the Credential Manager for the
        /// logged in user.
        ///
        /// Return true if successful or already deleted, false otherwise.
        /// </summary>
        public static bool DeleteRefreshToken()
        {
            // Null user can't have a refresh token.
            if (Globals.UserId == null)
            {
                return false;
            }

            Logger.Log("Deleting refresh token.");
            // Get the 'AppName_VersionId' key to use for CredentialManager
            string? credKey = GetCredentialManagerKey();
            if (string.IsNullOrEmpty(credKey))
            {
                return false;
            }

            return CredentialManager.Delete(credKey, Globals.UserId);
        }

        /// <summary>
        /// Writes the given refresh token to the Credential Manager for the
        /// logged in user.
        ///
        /// Return true if successful, false otherwise.
        /// </summary>
        public static bool SaveRefreshToken(string user, string refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken))
            {
                return false;
            }
            if (string.IsNullOrEmpty(user))
            {
                return false;
            }

            Logger.Log("Saving refresh token.");
            // Get the 'AppName_VersionId' key to use for CredentialManager
            string? credKey = GetCredentialManagerKey();
            if (!string.IsNullOrEmpty(credKey))
            {
                CredentialManager.Save(credKey, user, user, refreshToken);
                return true;
            }
            return false;
        }
    }
}
