/*
 * Runs a WPF login helper: it reads command-line switches into Globals, then exits for help or
 * logout, tries a refresh-token login with retries, or else falls back to opening authentication
 * directly or showing LoginWindow. A successful refresh is passed to the launching application
 * through Globals.SendMessageToLauncherAsync as a '|'-separated key=value string. A background
 * watchdog closes the process once the parent given by --pid exits. Every exit path goes through
 * RequestShutdown, which can be called from non-UI threads. Unhandled exceptions on the dispatcher
 * and the AppDomain are only logged.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace BriveRio
{
    public partial class App : Application
    {
        /// <summary>
        /// Start timestamp with six fractional-second digits. It is taken in the constructor, so it
        /// marks construction rather than the later moment when logging is set up.
        /// </summary>
        private string startTime;

        public App()
        {
            startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.ffffff");

            // Both handlers are attached before OnStartup runs, so exceptions thrown while parsing
            // arguments are logged too.
            DispatcherUnhandledException += App_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_HandleUnhandledExceptions;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Logging happens only after parsing, so any --loggingDir value has already been
            // passed to Logger.InitLogger before the start line is written.
            string argsDebugMessage = ParseArgs(e.Args, out var logout, out var help);
            if (!string.IsNullOrEmpty(argsDebugMessage))
            {
                // AssemblyName.Version can be null, so a fallback string keeps the log line well
                // formed.
                string version = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "unknown";
                Logger.Log("Configura Authentication Client started at " + startTime + ". Version=" + version);
                Logger.Log(argsDebugMessage);
            }

            // Help, whether asked for or implied by an empty argument list, ends the process
            // before the watchdog or any login work starts.
            if (help)
            {
                RequestShutdown();
                return;
            }

            StartIsParentRunningWatchdog();
            // The task is not awaited, and StartupFlowAsync catches its own exceptions and
            // requests shutdown on failure.
            StartupFlowAsync(logout, help);
        }

        /// <summary>
        /// Decides the outcome in a fixed order: logout, refresh-token login, exit in offline mode,
        /// browser auth without the window, and finally the interactive LoginWindow. Every branch
        /// before the last two requests shutdown, while those two leave the process running for the
        /// user to sign in.
        /// </summary>
        private async Task StartupFlowAsync(bool logout, bool help)
        {
            try
            {
                // Logout is the only mode checked here, so every other combination of switches
                // counts as a login attempt.
                bool newLogin = !logout;
                string? refreshToken = Globals.LoadRefreshToken();
                bool hasRefreshToken = !string.IsNullOrWhiteSpace(refreshToken);

                if (newLogin)
                {
                    Logger.Log($"Attempting to login. offlineLogin={Globals.OfflineLogin}, hasRefreshToken={hasRefreshToken}");
                }
                else if (logout)
                {
                    Logger.Log($"Attempting to logout. hasRefreshToken={hasRefreshToken}");
                }

                if (logout)
                {
                    // Logout only deletes the stored refresh token. No call is made to the auth
                    // service, and the process shuts down whether or not a token existed.
                    if (AuthClient.Client != null || hasRefreshToken)
                    {
                        if (hasRefreshToken)
                        {
                            Globals.DeleteRefreshToken();
                            Logger.Log("Logging out. Clearing refresh token.");
                        }
                    }
                    RequestShutdown();
                    return;
                }

                bool invalidRefreshToken = false;
                bool refreshSucceeded = false;

                // Try to login using refresh token
                if (hasRefreshToken)
                {
                    if (AuthClient.Client == null)
                    {
                        Logger.LogError($"RefreshToken failed to initialize Auth0 client");
                    }
                    else
                    {
                        // At most two attempts: the first gets an 8 s timeout and the second 15 s.
                        // A failed connection check, a null result, an exception or a rejected
                        // launcher message moves on to the next attempt at once, with no delay. An
                        // invalid_grant error stops the loop.
                        for (int i = 0; i < 2; i++)
                        {
                            int seconds = i > 0 ? 15 : 8;
                            Logger.Log($"Attempt {i + 1} at refreshing token.");

                            try { 
                                // Connectivity is checked first, so an offline machine skips the
                                // refresh call instead of waiting out its timeout.
                                if (!(await AuthClient.CheckAuth0Connection()))
                                {
                                    Logger.LogError("Could not connect to Auth0 when trying to refresh token");
                                    continue;
                                }

                                // Timeout
                                using var cts = new System.Threading.CancellationTokenSource();
                                // The token cancels after the per-attempt timeout. The
                                // cancellation surfaces as OperationCanceledException and is
                                // logged below as a timeout.
                                cts.CancelAfter(TimeSpan.FromSeconds(seconds));

                                var refreshResult = await AuthClient.Client.RefreshTokenAsync(refreshToken!, AuthClient.extraParameters(), cts.Token);
                                if (refreshResult == null)
                                {
                                    Logger.LogError("RefreshTokenAsync failed. refreshResult is null");
                                    continue;
                                }

                                if (!refreshResult.IsError)
                                {
                                    var accessToken = refreshResult.AccessToken;
                                    var idToken = refreshResult.IdentityToken; // Unused
                                    var tokenLifetime = refreshResult.ExpiresIn;

                                    if (!String.IsNullOrEmpty(accessToken))
                                    {
                                        Logger.LogNote("Refresh token valid. Retrieved new access token");

                                        // The same refresh token is written back, keyed by the
                                        // current --userId value.
                                        if (Globals.SaveRefreshToken(Globals.UserId, refreshToken!))
                                        {
                                            Logger.Log("Refresh token successfully saved.");
                                        }
                                        else
                                        {
                                            Logger.LogError("Failed to save refresh token");
                                        }

                                        // The launcher receives, for example,
                                        // userId=u1|accessToken=…|tokenLifetime=3600, where
                                        // tokenLifetime is the ExpiresIn value of the refresh
                                        // result.
                                        if (await Globals.SendMessageToLauncherAsync($"userId={Globals.UserId}|accessToken={accessToken}|tokenLifetime={tokenLifetime}"))
                                        {
                                            Logger.Log("Application login completed successfully. launchApplication=" + Globals.LaunchApplicationName);

                                            RequestShutdown();
                                            refreshSucceeded = true;
                                            return;
                                        }
                                        else
                                        {
                                            // A false return falls through to the next loop
                                            // iteration, so the whole refresh is tried once more.
                                            Logger.LogError("Login failed on application side when logging in using refresh token. launchApplication=" + Globals.LaunchApplicationName);
                                        }
                                    }
                                    else
                                    {
                                        Logger.LogError("Access token is null/empty!");
                                    }
                                } 
                                else
                                {
                                    var error = refreshResult.Error;
                                    // Errors other than invalid_grant are only logged, and the
                                    // loop retries.
                                    Logger.LogError($"RefreshTokenAsync failed. refreshResult error=" + error);

                                    // Save info that refresh failed because the refresh token is no longer valid so it will not attempt to login with refresh token upon application startup again
                                    if (String.Equals(error, "invalid_grant", StringComparison.OrdinalIgnoreCase))
                                    {
                                        Logger.LogError("Refresh token no longer valid. Deleting refresh token.");
                                        Globals.DeleteRefreshToken();
                                        invalidRefreshToken = true;
                                        // The token is already deleted, so further attempts would
                                        // fail. Setting the flag makes the offline branch below
                                        // skip the connection-error message.
                                        break;
                                    }
                                }
                            }
                            catch (OperationCanceledException toEx)
                            {
                                Logger.LogError($"Refreshing token timed out.");
                                Logger.Log($"[" + toEx.GetType().Name + "]: " + toEx.Message);
                                // Retry loop
                            }
                            catch (Exception ex)
                            {
                                Logger.LogError($"Exception occurred while refreshing token.");
                                Logger.Log(ex);
                                // Retry loop
                            }
                        }
                    }

                    // In offline mode a transient failure, or a client that failed to initialize,
                    // sends a connection error to the launcher instead of showing any UI.
                    if (!invalidRefreshToken && !refreshSucceeded && Globals.OfflineLogin)
                    {
                        Logger.LogError("Failed to refresh token (not invalid grant). Assuming Configura Authentication Client is offline and sending connection error to application.");
                        await Globals.SendMessageToLauncherAsync("connectionError=Failed to connect to Auth0.");
                        RequestShutdown();
                        return;
                    }
                }

                // Offline login if no refresh token on startup, network outage during refresh, or if refresh token is no longer valid
                if (Globals.OfflineLogin)
                {
                    // Offline mode reaches this point only when no token was stored or it was just
                    // found invalid, and the process exits without sending anything to the
                    // launcher.
                    RequestShutdown();
                    return;
                }

                if (Globals.SkipLoginWindow)
                {
                    // Authentication opens without a WebView (null is passed). No shutdown is
                    // requested here, so the process keeps running.
                    await Globals.OpenAuth(null, Globals.Signup);
                    return;
                }

                // Interactive path: messages from the window's page drive the authentication,
                // closing and shutdown from here on.
                var window = new LoginWindow();
                window.Show();
            } 
            catch (Exception ex)
            {
                // Any unexpected failure in the flow ends the process rather than leaving it
                // running with no window.
                Logger.Log(ex);
                RequestShutdown();
            }
        }

        void CurrentDomain_HandleUnhandledExceptions(object sender, UnhandledExceptionEventArgs args)
        {
            // Logs exceptions from any thread that reach the AppDomain. The runtime still
            // terminates the process afterwards.
            Exception? e = (Exception?)args.ExceptionObject;
            if (e != null)
            {
                Logger.LogError("Unhandled exception");
                Logger.Log(e);
            }
        }

        /// <summary>
        /// Covers exceptions thrown on the UI dispatcher. Handled is left unchanged.
        /// </summary>
        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs args)
        {
            Exception? e = args.Exception;
            if (e != null)
            {
                Logger.LogError("Unhandled exception");
                Logger.Log(e);
            }
        }

        /// <summary>
        /// Without a positive --pid there is no watchdog, and the process lives until another path
        /// shuts it down.
        /// </summary>
        public void StartIsParentRunningWatchdog()
        {
            int parentPid = Globals.LaunchPid;
            if (parentPid <= 0)
            {
                return;
            }
            Task.Run(() =>
            {
                try
                {
                    // GetProcessById throws when the parent has already exited, and the catch
                    // still leads to shutdown, so a missing parent also ends this process.
                    using (Process parent = Process.GetProcessById(parentPid))
                    {
                        parent.WaitForExit();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
                RequestShutdown();
            });
        }

        /// <summary>
        /// Can be called from the watchdog's thread-pool thread as well as from the UI thread. Any
        /// failure falls back to Environment.Exit, so a shutdown request always ends the process
        /// one way or another.
        /// </summary>
        public void RequestShutdown()
        {
            try
            {
                Logger.Log("Closing Configura Authentication Client.");
                var app = Current;
                // Current is null when no WPF Application exists, so the process exits directly.
                if (app == null)
                {
                    Environment.Exit(0);
                    return;
                }
                // Shutdown has to run on the dispatcher thread. Calls from other threads are
                // queued with BeginInvoke and are not waited for.
                if (app.Dispatcher.CheckAccess())
                {
                    app.Shutdown();
                    return;
                }

                app.Dispatcher.BeginInvoke(new Action(app.Shutdown));
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Each switch is padded to 25 characters. PadRight never truncates, so longer entries such
        /// as the --clssettings line run straight into their description.
        /// </summary>
        private static void ShowHelpText()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Usage: BriveRio.exe [commandline arguments]");
            sb.AppendLine();
            sb.AppendLine("Arguments:");
            sb.AppendLine("--login".PadRight(25) + "Perform full login flow.");
            sb.AppendLine("--signup".PadRight(25) + "Calls authorize signup. This will also log you in.");
            sb.AppendLine("--offlineLogin".PadRight(25) + "Try to login with refresh token.");
            sb.AppendLine("--logout".PadRight(25) + "Logout of Auth0.");
            sb.AppendLine("--skipLoginWindow".PadRight(25) + "Skips the login window entirely and fires the system browser immediately.");
            sb.AppendLine("--pid <pid>".PadRight(25) + "PID of application that launched BriveRio.");
            sb.AppendLine("--userId <id>".PadRight(25) + "User ID of the user launching BriveRio.");
            sb.AppendLine("--iconUri <path>".PadRight(25) + "Path/URI of custom branding icon.");
            sb.AppendLine("--versionId <version>".PadRight(25) + "Display name of the app version using BriveRio.");
            sb.AppendLine("--appName <name>".PadRight(25) + "Name of application launching BriveRio. Used for connecting to pipe and branding.");
            sb.AppendLine("--language <language>".PadRight(25) + "Locale to override language. Otherwise will use window settings.");
            sb.AppendLine("--p/–proxy <proxy settings file path>".PadRight(25) + "Will be used to read proxy settings. CET has this in a txt file so might be different for Spec.");
            sb.AppendLine("--loggingDir <logging directory path>".PadRight(25) + "Directory path to write BriveRio logs to");
            sb.AppendLine("--clssettings <cls settings.xml file path>".PadRight(25) + "This xml is generated by the LSC. BriveRio will try and retrieve the auth0 tenant domain, auth0 client id, and myconfigura server from this file.");
            sb.AppendLine("--help".PadRight(25) + "Show this help information.");
            CustomMessageBox.Show(sb.ToString(), "Usage");
        }

        /// <summary>
        /// Returns a log text listing every argument parsed, or null when help is shown for an
        /// empty argument list. It sets logout and help through out parameters and writes all other
        /// switches straight into Globals, Logger, Translator and MitavanProxy.
        /// </summary>
        public static string? ParseArgs(string[] args, out bool logout, out bool help)
        {
            logout = false;
            help = false;

            // Show help text if Debugger not attached and no args
            if (!Debugger.IsAttached && args.Length == 0)
            {
                ShowHelpText();
                help = true;
                return null;
            }

            string? key, value;
            var sb = new StringBuilder();
            sb.AppendLine("Args:");

            for (int i = 0; i < args.Length; i++)
            {
                value = null;
                key = null;
                // Splits on the first '=' only: "--pid=1234" gives key "--pid" and value "1234",
                // and "a=b=c" gives value "b=c". A separate argument such as "--pid 1234" leaves
                // the value null, and "1234" is then treated as an unknown key.
                var split = args[i].Split(new[] { '=' }, 2);

                key = split[0];

                if (split.Length > 1)
                {
                    value = split[1];
                }

                sb.Append($"i={i+1}, k={key}");

                // Empty values are left out of the log line, so "--userId=" and "--userId" look
                // the same in the log.
                if (!string.IsNullOrEmpty(value))
                {
                    sb.Append($", v={value}");
                }

                sb.Append($"\n");

                // Keys are matched exactly and case-sensitively, and unknown keys are only logged.
                // Later switches override earlier ones, so "--logout --login" ends with logout
                // false.
                switch (key)
                {
                    case "--help":
                        ShowHelpText();
                        help = true;
                        // Returns at once, so switches after --help are neither applied nor
                        // logged.
                        return sb.ToString();
                    case "--login":
                        logout = false;
                        break;
                    case "--offlineLogin":
                        logout = false;
                        Globals.OfflineLogin = true;
                        break;
                    case "--logout":
                        logout = true;
                        break;
                    case "--skipLoginWindow":
                        Globals.SkipLoginWindow = true;
                        break;
                    case "--signup":
                        Globals.Signup = true;
                        break;
                    case "--proxy":
                    case "-p":
                        Globals.UseWebProxy = true;
                        MitavanProxy.ReadProxySettings(value);
                        break;
                    case "--versionId":
                        Globals.VersionId = value;
                        break;
                    case "--pid":
                        // A missing or non-numeric value leaves LaunchPid unchanged.
                        if (int.TryParse(value, out var pid)) Globals.LaunchPid = pid;
                        break;
                    case "--iconUri":
                        Globals.IconUri = value;
                        break;
                    case "--loggingDir":
                        Logger.InitLogger(value);
                        break;
                    case "--userId":
                        Globals.UserId = value;
                        break;
                    case "--appName":
                        Globals.LaunchApplicationName = value;
                        break;
                    case "--language":
                        Translator.Language = value;
                        break;
                    case "--clssettings":
                        Globals.ClsSettingsPath = value;
                        break;
                    default:
                        break;
                }

            }

            return sb.ToString();
        }
    }
}
