/*
 * Login is a facade over one MCOverlord instance. It exposes the user's profile, session,
 * extension and notification data as read-through properties and forwards UI and navigation
 * actions. VerifyUserNamePassword subscribes to the overlord's status changes, runs initMyMitavan
 * and raises LoginCompleted with the outcome, deleting the license file when login fails.
 * SessionSignOut unsubscribes and then logs out. Software names fall back from extension info to
 * the package-to-software table and then to a fixed text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.Ribbon;
using Mitavan.Lib.Credentials.UI;

namespace Mitavan.Lib.Credentials
{
    public class Login
    {
        /// <summary>
        /// Created in the constructor and never replaced. Every property below queries it again on
        /// each access instead of caching values.
        /// </summary>
        private MCOverlord mylogin = null;
        public string ServerAddress;
        public int ServerPort;
        public string DataPath;
        public string PrintTemplates;
        public string Error;

        public Login()
        {
            mylogin = new MCOverlord();
        }

        public delegate void LoginCompleteEventHandler(object sender, LoginCompleteEventArgs e);
        public delegate void LoginErroredEventHandler(object sender, LoginCompleteEventArgs e);
        public delegate void LoginStatusChangedEventHandler(object sender, LoginStatusChangedEventArgs e);

        public event LoginCompleteEventHandler LoginCompleted;
        public event LoginErroredEventHandler LoginErrored;
        public event LoginStatusChangedEventHandler LoginStatusChanged;

        /// <summary>
        /// These profile-backed getters dereference profileInfo() directly, so they need it to be
        /// non-null; UserPhoto is the only one that checks.
        /// </summary>
        public string UserId { get { return mylogin.profileInfo().uid; } }
        public string Email { get { return mylogin.McId(); } }
        public string FirstName { get { return mylogin.profileInfo().firstName; } }
        public string LastName { get { return mylogin.profileInfo().lastName; } }
        public string CompanyName { get { return mylogin.profileInfo().company; } }
        public int CompanyId { get { return mylogin.profileInfo().companyId; } }
        public DataTable dtUserSoftware { get { return mylogin.profileInfo().dtUserSoftware; } }
        public DataTable dtSoftwareFiles { get { return mylogin.profileInfo().dtSoftwareFiles; } }
        public DataTable dtCompanySoftware { get { return mylogin.profileInfo().dtCompanySoftware; } }
        public DataTable dtCatalogTesting 
        { 
            get 
            { 
                // A new table is built on every get. Id is a 1-based sequence taken from the row
                // count before each Add; enterprises [17, 42] give rows (1, 17) and (2, 42).
                DataTable testDt = new DataTable();
                testDt.Columns.Add("Id", typeof(int));
                testDt.Columns.Add("EnterpriseId", typeof(int));
                foreach (int testid in mylogin.profileInfo().TestEnterprises)
                {
                    DataRow testdr = testDt.NewRow();
                    testdr["Id"] = testDt.Rows.Count + 1;
                    testdr["EnterpriseId"] = testid;
                    testDt.Rows.Add(testdr);
                }
                return testDt;
            } 
        }

        public DataTable dtCompanySettings { get { return mylogin.profileInfo().dtCompanySettings; } }
        public bool isCompanyAdmin { get { return mylogin.profileInfo().isCompanyAdmin; } }
        public bool isPMAdmin { get { return mylogin.profileInfo().isPMAdmin; } }
        public bool isSupport { get { return mylogin.profileInfo().isSupport; } }
        public string Notifications { get { return mylogin.Notifications; } }
        public List<MyMitavanBriefcasePost2> NotificationsList { get { return mylogin.NotificationsList; } }
        public string NotificationsURL { get { return mylogin.NotificationsURL; } }
        public int SoftwareId { get { return mylogin.SoftwareId; } }
        public string SoftwareName
        {
            get
            {
                // Fallback order: extension Pkg, then the "pkg" column of the matching table row,
                // then "software-" plus the id. Example: with a blank Pkg and no matching row,
                // SoftwareId 12 yields "software-12".
                MCExtensionInfo extensionInfo = mylogin.extensionInfo();
                if (extensionInfo != null && !string.IsNullOrWhiteSpace(extensionInfo.Pkg))
                {
                    return extensionInfo.Pkg;
                }

                string resolvedPkg = ResolveSoftwareMetadataName(false);
                if (!string.IsNullOrWhiteSpace(resolvedPkg))
                {
                    return resolvedPkg;
                }

                return $"software-{SoftwareId}";
            }
        }
        public string SoftwareDisplayName
        {
            get
            {
                // Same order as SoftwareName but uses extension Name and the table's "name"
                // column, and ends with the fixed "MyMitavan".
                MCExtensionInfo extensionInfo = mylogin.extensionInfo();
                if (extensionInfo != null && !string.IsNullOrWhiteSpace(extensionInfo.Name))
                {
                    return extensionInfo.Name;
                }

                string resolvedName = ResolveSoftwareMetadataName(true);
                if (!string.IsNullOrWhiteSpace(resolvedName))
                {
                    return resolvedName;
                }

                return "MyMitavan";
            }
        }
        public Image UserPhoto 
        { 
            get 
            {
                MCProfileInfo profile = mylogin.profileInfo();
                if (profile != null)
                {
                    // The null-conditional gives a null path when the profile has no image path,
                    // which leads to the placeholder image.
                    string userImagePath = profile.userImagePath?.LocalPath;
                    if (userImagePath != null && File.Exists(userImagePath))
                    {
                        // Reading the bytes into memory first means the returned image does not
                        // keep the file open; each get decodes a new Image.
                        return Image.FromStream(new MemoryStream(File.ReadAllBytes(userImagePath)));
                    }
                }
                return Properties.Resources.nouser;
            } 
        }
        public bool isProjectSpecLicensed { get { return mylogin.profileInfo().isProjectSpecLicensed; } }
        /// <summary>
        /// Gives an empty string rather than null when there is no session or no stamp.
        /// </summary>
        public string DataSecurityStamp { get { return mylogin.sessionInfo()?.DataSecurityStamp ?? string.Empty; } }

        public MCProfileInfo ProfileInfo { get { return mylogin.profileInfo(); } }
        public MCExtensionInfo ExtensionInfo { get { return mylogin.extensionInfo(); } }
        public MCSessionInfo SessionInfo { get { return mylogin.sessionInfo(); } }
        public MyMitavanBriefcase BriefcaseInfo { get { return mylogin.briefcaseInfo(); } }

        public async Task<bool> VerifyUserNamePassword(int softwareId)
        {
            return await VerifyUserNamePassword(softwareId, "", "", AuthenticationMode.SessionPlusCertificate);
        }

        public async Task<bool> VerifyUserNamePassword(int softwareId, AuthenticationMode authMode)
        {
            return await VerifyUserNamePassword(softwareId, "", "", authMode);
        }

        public async Task<bool> VerifyUserNamePassword(int softwareId, string userName = "", string passWord = "", AuthenticationMode authMode = AuthenticationMode.SessionPlusCertificate)
        {
            // Remove then add keeps a single subscription across repeated logins, so each status
            // message is forwarded once.
            mylogin.LoginStatusChanged -= new MCOverlord.LoginStatusChangedEventHandler(Login_LoginStatusChanged);
            mylogin.LoginStatusChanged += new MCOverlord.LoginStatusChangedEventHandler(Login_LoginStatusChanged);

            // On failure, subscribers receive LoginCompleted with isAuth false before the license
            // file is deleted.
            if (!mylogin.initMyMitavan(softwareId, userName, passWord, authMode))
            {
                TriggerCompleteEvent(false, "Login Failed");
                MCSettings.DeleteLicenseFile();
                // initMyMitavan runs on the caller's thread, so the returned task is already
                // complete when this method returns.
                return await Task.FromResult(false);
            }
            TriggerCompleteEvent(true, "Login Completed");
            return await Task.FromResult(true);
        }

        // Resolve software metadata for the current software id from the package-to-software table.
        private string ResolveSoftwareMetadataName(bool useDisplayName)
        {
            // Returns an empty string when the table is null or empty or when no row matches,
            // which makes both callers fall back.
            DataTable packagesToSoftware = MCSettings.PackageToSoftware();
            if (packagesToSoftware == null || packagesToSoftware.Rows == null || packagesToSoftware.Rows.Count == 0)
            {
                return string.Empty;
            }

            foreach (DataRow row in packagesToSoftware.Rows)
            {
                if (row == null)
                {
                    continue;
                }

                int rowSoftwareId;
                // Rows whose "id" does not parse as an int, or names another software, are
                // skipped; the first matching row wins.
                if (!int.TryParse(row["id"]?.ToString(), out rowSoftwareId) || rowSoftwareId != SoftwareId)
                {
                    continue;
                }

                if (useDisplayName)
                {
                    // A DBNull cell converts to an empty string here, so the caller falls back
                    // just as it does when no row matches.
                    return row["name"]?.ToString() ?? string.Empty;
                }

                return row["pkg"]?.ToString() ?? string.Empty;
            }

            return string.Empty;
        }

        public void TriggerCompleteEvent(bool isAuth, string msg)
        {
            LoginCompleteEventArgs e = new LoginCompleteEventArgs();
            e.isAuth = isAuth;
            e.Message = msg;
            Console.WriteLine($"Triggering Login Complete Event: isAuth: {isAuth} Message: {msg}");
            // With no subscribers the null-conditional skips the call, and only the console line
            // is produced.
            LoginCompleted?.Invoke(this, e);
        }

        private void TriggerErrorEvent(bool isAuth, string msg)
        {
            // Reuses LoginCompleteEventArgs, so completion and error subscribers read the same
            // isAuth and Message fields.
            LoginCompleteEventArgs e = new LoginCompleteEventArgs();
            e.isAuth = isAuth;
            e.Message = msg;
            Console.WriteLine($"Triggering Login Error Event: isAuth: {isAuth} Message: {msg}");
            LoginErrored?.Invoke(this, e);
        }

        private void TriggerLoginStatusChanged(string message)
        {
            LoginStatusChangedEventArgs e = new LoginStatusChangedEventArgs(message);
            Console.WriteLine("Triggering Login Status Changed Event: " + message);
            LoginStatusChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Handles login status changes from MCOverlord and re-triggers at the Login level.
        /// </summary>
        private void Login_LoginStatusChanged(object sender, LoginStatusChangedEventArgs e)
        {
            TriggerLoginStatusChanged(e.StatusMessage);
        }

        /// <summary>
        /// Verifies with the server that we're the only session right now.
        /// </summary>
        public Task<bool> CheckSingleSession()
        {
            // The overlord check runs synchronously, and its result is wrapped in an already
            // completed task.
            return Task.FromResult<bool>(this.mylogin.CheckSingleSession());
        }

        /// <summary>
        /// Refreshes the user profile data.
        /// </summary>
        public bool RefreshProfileData()
        {
            return mylogin.RefreshProfileData();
        }

        public bool AddDataServer(int company_id, string data_path, string name)
        {
            return true;
        }

        public async Task<bool> SessionSignOut()
        {
            // Unsubscribing before Logout means status messages raised during logout are not
            // forwarded as LoginStatusChanged.
            mylogin.LoginStatusChanged -= new MCOverlord.LoginStatusChangedEventHandler(Login_LoginStatusChanged);
            return await mylogin.Logout(true);
        }

        private void ShowExpiring(int Days)
        {
            mylogin.ShowExpiring(Days);
        }
        public void ShowExpired()
        {
            mylogin.ShowExpired();
        }
        public void ShowExpiring()
        {
            mylogin.ShowExpiring();
        }
        public void ShowCompanyServers()
        {
            mylogin.ShowCompanyServers();
        }
        public void GotoMyAccount()
        {
            mylogin.GotoMyAccount();
        }
        public void GotoMarketplacePage()
        {
            mylogin.GotoMarketplacePage();
        }
        public void GotoMyDashboard()
        {
            mylogin.GotoMyDashboard();
        }
        public void RefreshNotifications()
        {
            mylogin.RefreshNotifications();
        }
        public void TriggerUpdateFailedAlert(string message, string app = "Spec", string postUrl = "")
        {
            mylogin.TriggerUpdateFailedAlert(message, app, postUrl);
        }
        public string NotificationAlertIconBase64 { get { return mylogin.NotificationAlertIconBase64; } }
    }

    /// <summary>
    /// Carries the outcome for both LoginCompleted and LoginErrored: isAuth tells whether
    /// authentication succeeded, and Message holds the text.
    /// </summary>
    public class LoginCompleteEventArgs : EventArgs
    {
        public bool isAuth { get; set; }
        public string Message { get; set; }

        public LoginCompleteEventArgs()
        {
        }
    }

}
