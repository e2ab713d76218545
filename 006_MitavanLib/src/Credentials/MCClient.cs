/*
 * Wraps the native license service for one software id: login, session validation, certificate
 * checks, profile data and XML requests, plus opening account web pages and showing license
 * dialogs. Every service call first goes through PrepareServiceCall, which resets lastRC and
 * lastSC and initializes the service once; the call then records its service and session codes in
 * those two fields for callers to inspect. Several native calls are polled up to 20 times, with
 * 500 ms pauses, until they return data. A session must be validated before SessionId returns a
 * value and web page addresses carry it. Validation happens through ValidateSession, or through
 * ValidateCertificates, which falls back to the stored session id. Login flags and the saved
 * enciphered password are shared with MCSettings.
 */
using Mitavan.Lib.Credentials.Legacy;
using Mitavan.Lib.Credentials.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials
{
    public class MCClient
    {
        /// <summary>
        /// Set by the first PrepareServiceCall so the service is initialized once per client;
        /// because it is public, clearing it forces another initialize on the next call.
        /// </summary>
        public bool isInitialized = false;
        public MCUser user;
        public MCSessionInfo sessionInfo;
        public MCExtensionInfo extensionInfo;        
        /// <summary>
        /// Used by ValidateCertificates to find the package row to validate.
        /// </summary>
        private int SoftwareId;


        /// <summary>
        /// Null until a GetBriefcaseData call succeeds, and replaced only by a successful call.
        /// </summary>
        public MyMitavanBriefcase briefcaseInfo;
        /// <summary>
        /// Keyed by user id, and each entry holds a single image path with its bitmap. It is
        /// created lazily by UpdateProfilePicturesForPosts, and this class never removes entries.
        /// </summary>
        private Dictionary<int, Dictionary<string, Bitmap>> imageCache;
        /// <summary>
        /// Hold the service and session codes from the most recent call. After a method returns
        /// false, read them to tell a service failure from a wrong password or an unknown session.
        /// </summary>
        public LicenseService.ServiceStatus lastRC;
        public LicenseService.SessionStatus lastSC;

        /// <summary>
        /// Stores the software id and always creates a user object, even when mcId and the password
        /// are null.
        /// </summary>
        public MCClient(int softwareId, string mcId = null, string encipheredPassword = null, bool setProxy = true)
        {
            this.SoftwareId = softwareId;
            user = new MCUser(mcId, encipheredPassword);
        }


        public string McId()
        {
            return user != null? user.mcId : null;
        }

        /// <summary>
        /// Resets the last recorded RC and SC
        /// </summary>
        public void ResetLastRCSC()
        {
            // Starts every call from failure and unknown, so codes from an earlier call are never
            // reported as the result of this one.
            this.lastRC = LicenseService.ServiceStatus.cErrServiceFail;
            this.lastSC = LicenseService.SessionStatus.cSessionStatusUnknown;
        }

        public void Clear()
        {
            user.Clear();
            // sessionInfo is cleared in place rather than set to null.
            if (sessionInfo != null)
            {
                sessionInfo.Clear();
            }
        }

        public string SessionId()
        {
            // An id is returned only once a session is marked dataCollected. That happens after a
            // successful ValidateSession or a successful ValidateCertificates.
            if (sessionInfo != null && sessionInfo.dataCollected)
                return sessionInfo.sessionIdBuffer.ToString();    // ISO-8859-1
            else
                return null;
        }

        public bool sessionValidated()
        {
            return (sessionInfo != null && sessionInfo.dataCollected);
        }

        public bool Online()
        {
            if (sessionInfo != null)
            {
                // Queries the service with fresh buffers instead of sessionInfo's, so the stored
                // session is left untouched. Only a return code equal to 1 counts as online.
                MCSessionInfo info = new MCSessionInfo();
                int rc, sc;
                    rc = LicenseService.LSCValidateSession(out sc, info.sessionIdBuffer, info.sessionIdBufferSize, info.hijackerBuffer, info.hijackerBufferSize);
                return (rc == 1);
            }
            else
                return false;
        }

        /// <summary>
        /// Always returns true in this code, yet every caller still checks the result.
        /// </summary>
        private bool PrepareServiceCall()
        {
            ResetLastRCSC();
            if (!isInitialized)
            {
                LicenseService.LSCInitialize(null);                
                isInitialized = true;
            }
            return true;
        }

        /// <summary>
        /// Tries to login with mc_id and password cached by mirror. Application can setup cached password with SetEncipheredMcPassword first.
        /// </summary>
        public bool OfflineLogin(bool useCachedPassword = false, string SoftwareName = "")
        {
            Console.WriteLine("Offline Login");
            Console.WriteLine("useCachedPassword: " + useCachedPassword.ToString());
            if (!PrepareServiceCall())
                return false;
            // With the flag set, the user's stored enciphered password is loaded first, so the
            // comparison below uses that cached value.
            if (useCachedPassword)
                user.LoadEncipheredPassword();

            // Offline login succeeds only when three things hold: the password saved by the last
            // successful OnlineLogin exists, the user's enciphered password is non-empty, and the
            // two are exactly equal. Every other path records ServiceOk with WrongPassword.
            if (null != MCSettings.mcPassword)
            {
                string pwd = MCSettings.mcPassword;
                if (null != user.encipheredPassword)
                {
                    string encipheredPasswordBuf = user.encipheredPassword;
                    if (string.IsNullOrEmpty(encipheredPasswordBuf) || string.IsNullOrEmpty(pwd))
                    {
                        lastRC = LicenseService.ServiceStatus.cErrServiceOk;
                        lastSC = LicenseService.SessionStatus.cSessionStatusWrongPassword;
                        return false;
                    }
                    if (encipheredPasswordBuf == pwd)
                    {
                        // The matched enciphered value is what gets sent. CallLSCLogin decrypts it
                        // and uses token login when MCSettings.isSSO is set.
                        int rc = CallLSCLogin(this.McId(), pwd, MCSettings.isSSO, SoftwareName);
                        this.lastRC = (LicenseService.ServiceStatus)rc;
                        // A server-connect error also counts as success here, so this login can
                        // pass without reaching the server.
                        if ((this.lastRC == LicenseService.ServiceStatus.cErrServiceOk) || (this.lastRC == LicenseService.ServiceStatus.cErrServiceServerConnect))
                        {
                            this.lastSC = LicenseService.SessionStatus.cSessionStatusLoggedin;
                            MCSettings.mcIdLast = McId();
                            return true;
                        }
                        else
                        {
                            // Any other service error is reported as a wrong password rather than
                            // as its service code.
                            this.lastRC = LicenseService.ServiceStatus.cErrServiceOk;
                            this.lastSC = LicenseService.SessionStatus.cSessionStatusWrongPassword;
                        }
                    }
                    else
                    {
                        lastRC = LicenseService.ServiceStatus.cErrServiceOk;
                        lastSC = LicenseService.SessionStatus.cSessionStatusWrongPassword;
                    }
                }
                else
                {
                    lastRC = LicenseService.ServiceStatus.cErrServiceOk;
                    lastSC = LicenseService.SessionStatus.cSessionStatusWrongPassword;
                }
            }
            else
            {
                lastRC = LicenseService.ServiceStatus.cErrServiceOk;
                lastSC = LicenseService.SessionStatus.cSessionStatusWrongPassword;
            }
            
            return false;
        }

        /// <summary>
        /// Login to Mitavan server using mc_id and password when online.
        /// This call will fail if password is not yet set, the caller will need to call SetMcPassword().
        /// </summary>
        public bool OnlineLogin()
        {
            if (!PrepareServiceCall())
                return false;
            Console.WriteLine("Online Login");
            // Uses the in-memory enciphered password; null means no password has been set on the
            // user.
            string password = this.user.encipheredPassword;
            if (null != password)
            {
                int rc = this.CallLSCLogin(this.user.mcId, password);
                this.lastRC = (LicenseService.ServiceStatus)rc;
                // Only ServiceOk succeeds here, unlike OfflineLogin, which also accepts a connect
                // error.
                if (this.lastRC == LicenseService.ServiceStatus.cErrServiceOk)
                {
                    this.lastSC = LicenseService.SessionStatus.cSessionStatusLoggedin;
                    MCSettings.mcIdLast = this.McId();
                    // Saving the enciphered password here is what a later OfflineLogin compares
                    // against.
                    MCSettings.mcPassword = this.user.encipheredPassword;
                    return true;
                }
                // A failed login does not set lastSC, so at this point it still holds the unknown
                // value from PrepareServiceCall.
                Console.WriteLine("failed: "  + lastRC.ToString()+";"+lastSC.ToString()+";"+McId());
            }
            else
            {
                Console.WriteLine("Enciphered Password not found");
                this.lastRC = LicenseService.ServiceStatus.cErrServiceOk;
                this.lastSC = LicenseService.SessionStatus.cSessionStatusWrongPassword;
            }
            return false;
        }

        /// <summary>
        /// Logs out from the Mitavan server. Optionally clears the stored password and cached notifications.
        /// </summary>
        public bool LogOut(bool clearpassword = false)
        {
            if (!PrepareServiceCall())
                return false;

            // The logout code alone decides the return value. The local cleanup below runs whether
            // or not the logout succeeded.
            int rc = LicenseService.LSCLogout();
            this.lastRC = (LicenseService.ServiceStatus)rc;
            // Resets the stored login, access and SSO flags, saves the settings, then deletes the
            // current and old notification files that exist.
            if (clearpassword)
            {
                MCSettings.ResetMCEncipheredPassword();
                MCSettings.mcWasLoggedIn = false;
                MCSettings.mcLoggedInOnce = false;
                MCSettings.isPMAccess = false;
                MCSettings.isSSO = false;
                MCSettings.SaveXML();

                if (File.Exists(MCOverlord.NotificationsHtml))
                {
                    File.Delete(MCOverlord.NotificationsHtml);
                }

                if (File.Exists(MCOverlord.NotificationsJson))
                {
                    File.Delete(MCOverlord.NotificationsJson);
                }

                if (File.Exists(MCOverlord.OldNotificationsHtml))
                {
                    File.Delete(MCOverlord.OldNotificationsHtml);
                }

                if (File.Exists(MCOverlord.OldNotificationsJson))
                {
                    File.Delete(MCOverlord.OldNotificationsJson);
                }
            }

            // On every logout the license file is deleted and in-memory credentials are cleared,
            // with or without clearpassword.
            MCSettings.DeleteLicenseFile();
            Clear();

            return (this.lastRC == LicenseService.ServiceStatus.cErrServiceOk);
        }

        /// <summary>
        /// Decrypts the stored value just before the call. With SSO it is sent as a token together
        /// with the software name; otherwise it is sent as a plain password.
        /// </summary>
        private int CallLSCLogin(string mcId, string encipheredPassword, bool isSSO = false, string SoftwareName ="")
        {
            int rc = -1;
            if (isSSO)
            {
                rc = LicenseService.LSCLoginWithToken(mcId, Crypto.DecryptString(encipheredPassword), SoftwareName);
            }
            else
            {
                rc = LicenseService.LSCLogin(mcId, Crypto.DecryptString(encipheredPassword));
            }
            // Every login attempt blocks the calling thread for 800 ms after the service returns,
            // whatever the result.
            System.Threading.Thread.Sleep(800);
            return rc;
        }

        /// <summary>
        /// Validates that current client has a valid Session. ssid and hijacker is then retrieved that later can be used to start a WebBrowser session.
        /// </summary>
        public LicenseService.SessionStatus ValidateSession()
        {
            if (!PrepareServiceCall())
                return LicenseService.SessionStatus.cSessionStatusUnknown;
            // A new sessionInfo replaces the previous one on each call; dataCollected is set below
            // only when validation succeeds.
            sessionInfo = new MCSessionInfo();
            int rc, sc;
            rc = _LSCValidateSession(out sc, sessionInfo.sessionIdBuffer, sessionInfo.sessionIdBufferSize, sessionInfo.hijackerBuffer, sessionInfo.hijackerBufferSize, out sessionInfo.errorMessage, out sessionInfo.errorURL);
            this.lastRC = (LicenseService.ServiceStatus)rc;
            this.lastSC = (LicenseService.SessionStatus)sc;


            // Only ServiceOk together with LoggedIn marks the session as collected and saves it.
            // The session status is returned either way.
            if ((this.lastRC == LicenseService.ServiceStatus.cErrServiceOk) && (this.lastSC == LicenseService.SessionStatus.cSessionStatusLoggedin))
            {
                sessionInfo.dataCollected = true;
                sessionInfo.SaveInfo();
                return this.lastSC;
            }
            else return this.lastSC;
        }

        /// <summary>
        /// Retries up to 20 times, pausing 500 ms after each attempt that leaves the session id
        /// empty, so a session that never appears costs about 10 seconds. rc and status come from
        /// the last attempt.
        /// </summary>
        public int _LSCValidateSession(out int status, StringBuilder sessionIdBuf, int sessionIdBufSize, StringBuilder infoBuf, int infoBufSize, out StringBuilder errorMessage, out StringBuilder errorURL)
        {
            int rc;
            int limiter = 0;
            // Emptied first so that the length test measures only what this call wrote.
            sessionIdBuf.Clear();
            do
            {
                rc = LicenseService.LSCValidateSession(out status, sessionIdBuf, sessionIdBufSize, infoBuf, infoBufSize);
                limiter += 1;
                if (sessionIdBuf.Length == 0)
                {
                    System.Threading.Thread.Sleep(500);
                }
            } while (sessionIdBuf.Length == 0 && limiter < 20);

            int bufferSize = 512;
            StringBuilder errorMessage_ = new StringBuilder(bufferSize);
            StringBuilder errorURL_ = new StringBuilder(bufferSize);

            // Login response details are fetched only when the debug marker is present and the
            // status is known. Otherwise both outputs are empty builders with a capacity of 512.
            if (Utilities.IsDebugModeFromMarker())
            {
                if (status != (int)LicenseService.SessionStatus.cSessionStatusUnknown)
                {
                    int erSize;
                    LicenseService.LSCGetLoginResponseInfo(out erSize, errorMessage_, bufferSize, errorURL_, bufferSize);
                }
            }
            errorMessage = errorMessage_;
            errorURL = errorURL_;
            return rc;
        }

        /// <summary>
        /// Uses a size-then-fetch pattern: the first call only reports the data size, and the
        /// second fills a buffer of that capacity.
        /// </summary>
        public bool GetProfileData()
        {
            Console.WriteLine("GetProfileData");
            if (!PrepareServiceCall())
                return false;
            int timestamp = 0;
            int size;
            // Both calls pass null packages, an empty agent and timestamp 0. This first call
            // passes no buffer, so only the size comes back.
            int rc = _LSCGetProfileData(null, "", out size, null, timestamp);
            this.lastRC = (LicenseService.ServiceStatus)rc;
            bool result = false;
            // A size still zero after all retries means there is no data, and false is returned
            // without a second call.
            if ((this.lastRC == LicenseService.ServiceStatus.cErrServiceOk) && (size != 0))
            {
                StringBuilder strings = new StringBuilder(size);
                rc = LicenseService.LSCGetProfileData(null, "", out size, strings, timestamp);
                this.lastRC = (LicenseService.ServiceStatus)rc;
                if (this.lastRC == LicenseService.ServiceStatus.cErrServiceOk)
                {
                    // The result is whatever the user object's update reports for the parsed
                    // key/value pairs.
                    result = user.UpdateProfileInfo(ParseMap(strings.ToString()));
                }
            }
            return result;
        }

        /// <summary>
        /// Retries while size is zero, up to 20 attempts with 500 ms pauses. lastRC follows each
        /// attempt, and GetProfileData overwrites it afterwards.
        /// </summary>
        public int _LSCGetProfileData(string pkgs, string agent, out int size, StringBuilder strings, int timestamp)
        {
            size = 0;

            int rc;
            int limiter = 0;
            do
            {
                rc = LicenseService.LSCGetProfileData(pkgs, agent, out size, strings, timestamp);
                this.lastRC = (LicenseService.ServiceStatus)rc;
                limiter += 1;
                if (size == 0)
                {
                    System.Threading.Thread.Sleep(500);
                }
            } while (size == 0 && limiter < 20);

            return rc;
        }

        /// <summary>
        /// Records are a key ended by char 3, then a value ended by char 4. For example, a, char 3,
        /// x, char 4, b, char 3, y, char 4 gives a→x and b→y. A repeated key keeps its last value,
        /// and a trailing record missing either separator is dropped.
        /// </summary>
        private Dictionary<string, string> ParseMap(string data)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            while (data.Length > 0)
            {
                if (data.IndexOf((char)3) == -1)
                    break;
                string key = data.Substring(0, data.IndexOf((char)3));
                // Skips past the key and its separator; the value step below does the same.
                data = data.Substring(key.Length + 1);

                if (data.IndexOf((char)4) == -1)
                    break;
                string val = data.Substring(0, data.IndexOf((char)4));
                data = data.Substring(val.Length + 1);

                map[key] = val;
            }
            return map;
        }

        /// <summary>
        /// Checks availability of cert from package so that we know that at least one extension was paid by this user
        /// </summary>
        public bool ValidateCertificates(bool ShowWarnings = false)
        {
            if (!PrepareServiceCall())
                return false;

            // Only the software id, the package and the name are filled in on this id.
            var CertId = new ExtensionId();

            CertId.SoftwareId = SoftwareId;

            // The package table must contain a row whose id equals the software id. The first
            // match supplies the package and name, and no match throws.
            DataRow[] rows = MCSettings.PackageToSoftware().Select($"id = {SoftwareId}");

            if (rows.Length > 0)
            {
                CertId.Pkg = rows[0]["pkg"].ToString();
                CertId.description = rows[0]["name"].ToString();
            }
            else
            {
                // Handle the case where no row is found
                throw new Exception("Package ID not found in the table.");
            }

            ExtensionState State = new ExtensionState();
            State.Id = CertId;
            State.Enabled = false;

            extensionInfo = new MCExtensionInfo(CertId, State);

            // False means the certificate status was still unknown after all retries, and it is
            // handled like a failed check.
            if (_LSCValidateExtension(extensionInfo))
            {
                // After a successful check with no session object, a session is built from the
                // stored session id and marked collected, so SessionId and page addresses can use
                // it.
                if (sessionInfo == null)
                {
                    sessionInfo = new MCSessionInfo();
                    sessionInfo.sessionIdBuffer = new StringBuilder(MCSettings.mcSessionId);
                    sessionInfo.dataCollected = true;

                }

                // Any status other than CertificateOk disables the extension, clears the
                // remembered login flags and saves them before returning false.
                if (extensionInfo.Sc != LicenseService.CertificateStatus.cCertificateOk)
                {
                    extensionInfo.State.Enabled = false;
                    MCSettings.mcLoggedInOnce = false;
                    MCSettings.mcWasLoggedIn = false;
                    MCSettings.SaveXML();

                    if (ShowWarnings)
                    {
                        ShowExpired();
                    }

                    return false;
                }
                else
                {
                    // When warnings are requested, two blocking dialogs may follow: an offline
                    // dialog if CertificateExpiring is set, and an expiring dialog if 30 or fewer
                    // days remain on the license. For example, 2,000,000 seconds is about 23 days
                    // and shows the dialog.
                    extensionInfo.State.Enabled = true;

                    if (ShowWarnings)
                    {
                        if (extensionInfo.CertificateExpiring)
                        {
                            ShowOffline(extensionInfo.DaysTilCertificateExpire);
                        }
                    }

                    if (ShowWarnings)
                    {
                        if (extensionInfo.DaysTilLicenseExpire <= 30)
                        {

                            ShowExpiring(extensionInfo.DaysTilLicenseExpire);
                        }
                    }



                    return true;
                }
            }
            else
            {
                extensionInfo.State.Enabled = false;

                MCSettings.mcLoggedInOnce = false;
                MCSettings.mcWasLoggedIn = false;
                MCSettings.SaveXML();
                if (ShowWarnings)
                {
                    ShowExpired();

                }
                return false;
            }
        }

        /// <summary>
        /// Fills the extension info from the service on each attempt. It retries up to 20 times
        /// with 500 ms pauses while the certificate status, compared as a session status number,
        /// equals the unknown session status, and returns true once it differs.
        /// </summary>
        public bool _LSCValidateExtension(MCExtensionInfo _extensionInfo)
        {
            int rc;
            int limiter = 0;
            do
            {
                rc = LicenseService.LSCValidateExtension(_extensionInfo.Pkg, out int sc, out int secondsUntilCertificateExpire, out int secondsUntilLicenseExpire);

                _extensionInfo.SecsUntilCertificateExpire = secondsUntilCertificateExpire;
                _extensionInfo.SecsUntilLicenseExpire = secondsUntilLicenseExpire;
                _extensionInfo.Sc = (LicenseService.CertificateStatus)sc;
                this.lastRC = (LicenseService.ServiceStatus)rc;
                // lastSC receives the certificate status by casting, so here it holds a
                // certificate code rather than a session code.
                this.lastSC = (LicenseService.SessionStatus)_extensionInfo.Sc;
                limiter += 1;
                if (this.lastSC == LicenseService.SessionStatus.cSessionStatusUnknown)
                {
                    System.Threading.Thread.Sleep(500);
                }
            } while ((int)lastSC == (int)LicenseService.SessionStatus.cSessionStatusUnknown && limiter < 20);           

            if (lastSC == LicenseService.SessionStatus.cSessionStatusUnknown)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public string myMitavanHostAddress()
        {
            string myMitavanHostAddress = "my.mitavan.example";
            return myMitavanHostAddress;
        }

        /// <summary>
        /// Replaces every "my." in the host with subDomain; for example, host my.a.b with "docs."
        /// gives docs.a.b. A host without "my." yields a fixed default host instead.
        /// </summary>
        public string mitavanWebPageHostAddress(string subDomain = "www.")
        {
            string myMitavanHostAddress = this.myMitavanHostAddress();

            // Check if the host address contains "my."
            if (myMitavanHostAddress.Contains("my."))
            {
                string mitavanWebPageHostAddress = myMitavanHostAddress.Replace("my.", subDomain);
                return mitavanWebPageHostAddress;
            }
            else
            {
                // Handle a case where the domain doesn't include "my."
                return "www.mitavan.example";
            }
        }
        public string mitavanWebPageHostAddress()
        {
            var retval = this.mitavanWebPageHostAddress("www.");
            return retval;
        }

        public string myMitavanUrl()
        {
            string url = "https://" + myMitavanHostAddress();
            return url;
        }

        public string mitavanWebPageUrl(string subDomain = "www.")
        {
            string url = "https://" + mitavanWebPageHostAddress(subDomain);
            return url;
        }

        public string MyMitavan()
        {
            return myMitavanUrl();
        }

        public void ForgotPassword()
        {
            // Opens the page through the system's default handler. No session id is added, unlike
            // the dashboard and account pages.
            string url = myMitavanUrl() + "/index.pl?page=frontpage&section=recoverpassword";            

            Process process = new Process();
            process.StartInfo.FileName = url;
            process.StartInfo.UseShellExecute = true; // Ensures that the system handles opening the URL
            process.Start();
        }

        public void CreateNewAccount()
        {
            // Opens through the shell like the other page methods, also without a session id.
            string url = myMitavanUrl() + "/index.pl?page=trial";

            Process process = new Process();
            process.StartInfo.FileName = url;
            process.StartInfo.UseShellExecute = true; // Ensures that the system handles opening the URL
            process.Start();
        }

        public void GotoMyDashboard()
        {
            string url = myMitavanUrl() + "/index.pl?page=dashboard";

            // Appends the session id only when a validated session exists; otherwise the page
            // opens without it.
            url = AddSessionIdToAddress(url);

            Process process = new Process();
            process.StartInfo.FileName = url;
            process.StartInfo.UseShellExecute = true; // Ensures that the system handles opening the URL
            process.Start();
        }

        public void GotoMyAccount()
        {
            string url = myMitavanUrl() + "/index.pl?page=myaccount";

            url = AddSessionIdToAddress(url);

            Process process = new Process();
            process.StartInfo.FileName = url;
            process.StartInfo.UseShellExecute = true; // Ensures that the system handles opening the URL
            process.Start();
        }

        public void GotoMarketplacePage()
        {
           // This page uses a fixed host rather than the one derived from myMitavanHostAddress.
           string url = $"https://www.mitavan.example/marketplace/";

            url = AddSessionIdToAddress(url);

            Process process = new Process();
            process.StartInfo.FileName = url;
            process.StartInfo.UseShellExecute = true; // Ensures that the system handles opening the URL
            process.Start();
        }


        /// <summary>
        /// Builds the same kind of session-bearing address as the page openers but returns it
        /// instead of opening it.
        /// </summary>
        public string GetUrlToMyExtensionsPage()
        {
            string url = myMitavanUrl() + "/index.pl?page=mysettings&section=licenses";

            url = AddSessionIdToAddress(url);

            return url;
        }

        /// <summary>
        /// Uses '&amp;' when the address already has a query and '?' otherwise. For example, an
        /// address ending in ?page=trial gets &amp;ssid=&lt;id&gt; appended, while the marketplace
        /// address gets ?ssid=&lt;id&gt;.
        /// </summary>
        private string AddSessionIdToAddress(string address)
        {
            if (SessionId() != null)
            {
                char separator = address.Contains("?") ? '&' : '?';
                return $"{address}{separator}ssid={SessionId()}";
            }

            return address;
        }

        /// <summary>
        /// Any exception is logged and reported as false. briefcaseInfo is replaced only after both
        /// the web call and its response succeed.
        /// </summary>
        public bool GetBriefcaseData()
        {
            try
            {
                Console.WriteLine("GetBriefcaseData");
                var call = new MCCallGetMyMitavanNotes();
                if (MCOverlord.CallWebMethod(call, true))
                {
                    if (MCOverlord.TryGetResponse(call))
                    {
                        call.afterResponseLoaded();
                        this.briefcaseInfo = new MyMitavanBriefcase();
                        briefcaseInfo.Posts = call.Posts;
                        briefcaseInfo.UpdateTime = call.UpdateTime;
                        briefcaseInfo.isCached = false;
                        // Must run after Posts is assigned, because it walks briefcaseInfo.Posts.
                        UpdateProfilePicturesForPosts();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Each post gets its own Bitmap copy of the cached image, so the cached bitmap is never
        /// handed out directly.
        /// </summary>
        private void UpdateProfilePicturesForPosts()
        {

            if (imageCache == null)
            {
                imageCache = new Dictionary<int, Dictionary<string, Bitmap>>();
            }

            foreach (var post in briefcaseInfo.Posts)
            {
                var userId = post.Uid;
                if (post.Uid == 0)  // N2K generated news do not have profile pictures
                {
                    continue;
                }
                if (imageCache.ContainsKey(userId))
                {
                    // Access the dictionary containing the image path and bitmap
                    post.Image = new Bitmap(imageCache[userId].Values.FirstOrDefault());
                    post.ImagePath = imageCache[userId].Keys.FirstOrDefault();
                    continue;
                }
                else
                {
                    // A failed or imageless fetch caches nothing, so the next post from the same
                    // user triggers another fetch.
                    var call = new MCCallGetProfilePicture(userId);
                    if (MCOverlord.CallWebMethod(call, true))
                    {
                        if (MCOverlord.TryGetResponse(call))
                        {
                            call.afterResponseLoaded();
                            if (call.image != null)
                            {
                                // Create a dictionary where post.ImagePath is the key and post.Image is the value
                                var imageData = new Dictionary<string, Bitmap>
                                {
                                    { call.imagepath, call.image }
                                };

                                // Cache the dictionary in imageCache
                                imageCache[userId] = imageData;
                                post.Image = new Bitmap(imageCache[userId].Values.FirstOrDefault());
                                post.ImagePath = imageCache[userId].Keys.FirstOrDefault();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the reminder form with the day count and shows it modally above other windows. The
        /// dialog result is not acted on.
        /// </summary>
        public void ShowExpiring(int Days)
        {
            frmReminder f = new frmReminder();

            f.label3.Text = Days.ToString() + " Days Left";
            f.label2.Text = "Contact Mitavan to renew your license.";
            f.BringToFront();
            Globals.SetWindowPos(f.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);

            if (f.ShowDialog() == DialogResult.OK)
            {

            }
        }

        /// <summary>
        /// Reuses the reminder form with offline texts, hides the second button and moves the first
        /// to (128, 14) before showing it modally.
        /// </summary>
        public void ShowOffline(int Days)
        {
            frmReminder f = new frmReminder();

            f.Text = "Offline";
            f.label1.Text = "You are running offline.";
            f.label3.Text = Days.ToString() + " Days Left";
            f.label2.Text = "Connect your computer to the internet.";
            f.label6.Text = $"Running Offline";

            f.button2.Visible = false;
            f.button1.Location = new Point(128, 14);

            f.BringToFront();
            Globals.SetWindowPos(f.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);

            f.ShowDialog();
        }

        public void ShowExpired()
        {
            frmExpired f = new frmExpired();

            Globals.SetWindowPos(f.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);

            f.ShowDialog();
        }

        /// <summary>
        /// Shows the reminder form with its own default texts and no day count.
        /// </summary>
        public void ShowExpiring()
        {
            frmReminder f = new frmReminder();

            Globals.SetWindowPos(f.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);

            f.ShowDialog();
        }
        public void ShowCompanyServers()
        {
            frmCompanyServers f = new frmCompanyServers();

            Globals.SetWindowPos(f.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);

            f.ShowDialog();
        }

        /// <summary>
        /// Sends the XML text as UTF-8 bytes under the given id. The response is read later with
        /// GetXmlRpcResponse using the same id.
        /// </summary>
        public bool SendXmlRequest(string id, string xmlRequest)
        {
            if (!PrepareServiceCall())
                return false;
            byte[] xmlRequestBytes = System.Text.Encoding.UTF8.GetBytes(xmlRequest);
            int rc = LicenseService.LSCCallMyCXml(id, xmlRequestBytes);
            this.lastRC = (LicenseService.ServiceStatus)rc;
            return (this.lastRC == LicenseService.ServiceStatus.cErrServiceOk);
        }

        public string GetXmlRpcResponse(string id)
        {
            if (!PrepareServiceCall())
                return null;
            int rc, size = 0;
            StringBuilder result = null;
            // Mode 0 asks only for the response size, with no buffer supplied.
            rc = _LSCGetMyCXmlSize(id, out size, result);
            this.lastRC = (LicenseService.ServiceStatus)rc;
            if ((this.lastRC == LicenseService.ServiceStatus.cErrServiceOk) && (size != 0))
            {
                // Mode 1 fetches the text into a buffer sized from the first call; a null or
                // failed result returns null.
                rc = _LSCGetMyCXmlResult(id, size, out result);
                this.lastRC = (LicenseService.ServiceStatus)rc;
                if ((this.lastRC == LicenseService.ServiceStatus.cErrServiceOk) && (result != null))
                {
                    return result.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Retries up to 20 times with 500 ms pauses until the buffer holds text. The HTTP method
        /// and status code outputs are discarded.
        /// </summary>
        public int _LSCGetMyCXmlResult(string id, int size, out StringBuilder xmlResponse)
        {
            int rc;
            int limiter = 0;
            xmlResponse = new StringBuilder(size);
            int httpMethod = 0;
            int statusCode = 0;

            do
            {
                rc = LicenseService.LSCGetMyCXmlResult(id, 1, out size, xmlResponse, out httpMethod, out statusCode);
                limiter += 1;
                if (xmlResponse.Length == 0)
                {
                    System.Threading.Thread.Sleep(500);
                }
            } while (xmlResponse.Length == 0 && limiter < 20);

            return rc;
        }

        /// <summary>
        /// Retries until the service reports a non-zero size, up to 20 attempts with 500 ms pauses;
        /// the last attempt's code is returned.
        /// </summary>
        public int _LSCGetMyCXmlSize(string id, out int size, StringBuilder xmlResponse)
        {
            int rc;
            int limiter = 0;
            do
            {
                int httpMethod = 0;
                int statusCode = 0;
                rc = LicenseService.LSCGetMyCXmlResult(id, 0, out size, xmlResponse, out httpMethod, out statusCode);
                limiter += 1;
                if (size == 0)
                {
                    System.Threading.Thread.Sleep(500);
                }
            } while (size == 0 && limiter < 20);

            return rc;
        }
    }
}
