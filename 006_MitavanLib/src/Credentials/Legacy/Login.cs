/*
 * Signs a desktop user in against a cloud database or, when there is no network or the license is
 * offline-only, against locally cached settings, and publishes the resulting user, company,
 * license, server and notification data through public fields and DataTables.
 * VerifyUserNamePassword drives the work: it sets the process-wide Globals mode flags, checks the
 * stored last-run time, runs OfflineCheck, then either fills fields from the cached PMUser or
 * opens a ProjectCloudContext, loads grants, notifications, servers and test catalogs, records a
 * login row, rewrites the cache and checks expiry. CheckSingleSession and SessionSignOut reuse
 * user, UserId, settings and lastLoginId left by a login, so they must run after it. Message
 * writes every notice to a log file and, depending on mode, shows it or raises LoginErrored.
 */
namespace Mitavan.Lib.Credentials.Legacy {
    using Mitavan.Lib.Credentials.Legacy.Models;
    using Mitavan.Lib.Credentials.UI;
    using Mitavan.Lib.Images;
    using Mitavan.Lib.UI;
    using Microsoft.EntityFrameworkCore;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.Json;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    public class Login
    {
        /// <summary>
        /// Database user loaded by the last online login; null before that and in offline mode,
        /// which makes CheckSingleSession return false.
        /// </summary>
        private AspNetUser user;
        /// <summary>
        /// Locally cached license entry for SoftwareId, read at login; OfflineCheck refuses to
        /// continue offline without it and the offline branch takes the expiry date from it.
        /// </summary>
        private PMApp _app;
        /// <summary>
        /// Local settings store created at the start of each VerifyUserNamePassword call and set to
        /// null by both sign-out methods, so ClearPW, CheckSingleSession and ShowExpiring need a
        /// login call first.
        /// </summary>
        private clsSettings settings;
        /// <summary>
        /// Cached user read at login start; an online login replaces it with a fresh PMUser built
        /// from the database user.
        /// </summary>
        private PMUser user_settings;
        public string UserId;
        public string Email;
        public string FirstName;
        public string LastName;
        public string CompanyName;
        public int CompanyId;
        /// <summary>
        /// One row per software grant of this user (Id, Name, Expiration, SoftwareId), built by
        /// GetCompaniesSoftwares and filtered by SoftwareId to decide whether the user may run this
        /// software.
        /// </summary>
        public DataTable dtUserSoftware;
        public DataTable dtSoftwareFiles;
        public DataTable dtCompanySoftware;
        /// <summary>
        /// Columns Id and EnterpriseId; filled from AspNetUserTests online, or from the cached list
        /// offline with ids numbered 1, 2, 3 in cache order.
        /// </summary>
        public DataTable dtCatalogTesting;
        /// <summary>
        /// One row per company server; SetPMPointer binds its picker to this table, and an empty
        /// table selects the single-site path.
        /// </summary>
        public DataTable dtCompanySettings;
        public bool isCompanyAdmin;
        public bool isPMAdmin;
        public bool isSupport;
        public string Notifications;
        public string NotificationsURL;
        public List<MyMitavanBriefcasePost2> NotificationsList;
        public string ActiveCatalogs;
        public string ServerAddress;
        public int ServerPort;
        public string DataPath;
        public string PrintTemplates;
        public string AppSettings;
        public int SoftwareId;
        public string SoftwareName; //this is the software name we're running as
        private string SoftwareDisplayName; //this is the software name we're authorized
        public Image UserPhoto;
        public bool isProjectSpecLicensed;
        public string DataSecurityStamp;
        /// <summary>
        /// Set by CheckInternet from network availability; when true, CheckSingleSession and
        /// SessionSignOut skip the server.
        /// </summary>
        private bool isOffline = false;
        /// <summary>
        /// Set by OfflineCheck when the cached Id and SS are both "-1"; such a license never checks
        /// the network and always takes the offline branch.
        /// </summary>
        private bool isOfflineLicense = false;
        public string ss;
        public DateTime LastSignIn;
        public string Error;
        /// <summary>
        /// Id of the AspNetLogins row written by SetLastLogin; SessionSignOut marks that row signed
        /// out, and it stays 0 when offline or when SoftwareId is 0.
        /// </summary>
        private int lastLoginId = 0;
        /// <summary>
        /// Result of the current login; reset to false at the start so a failed or throwing attempt
        /// never reports an earlier success, and also passed on by Message when it raises
        /// LoginErrored.
        /// </summary>
        private bool isAuth = false;
        /// <summary>
        /// HtmlFileStream waits this many milliseconds between attempts; with 50 tries a locked
        /// file is retried for at most 49 waits, about 4.9 seconds, before the error is rethrown.
        /// </summary>
        private static readonly int FILE_ACCESS_INTERVAL = 100;
        private static readonly int FILE_ACCESS_NUM_TRIES = 50;
        private static readonly int SHARING_VIOLATION_HRESULT = -2147024864;
        /// <summary>
        /// LoginCompleted carries isAuth and a message; it fires at the end of the offline branch
        /// and of a completed online pass, but not on early refusals or caught exceptions.
        /// </summary>
        public event EventHandler<LoginCompleteEventArgs> LoginCompleted;
        public event EventHandler<LoginCompleteEventArgs> LoginErrored;
        /// <summary>
        /// Raised during online login once test catalogs and the data path are set, before the
        /// last-login row and the expiry check.
        /// </summary>
        public event EventHandler CatalogsActiveCompleted;

        public Login() { }

        /// <summary>
        /// Convenience overload for callers without typed credentials; both strings reach
        /// ProjectCloudContext as empty.
        /// </summary>
        public async Task<bool> VerifyUserNamePassword(int softwareId)
        {
            return await VerifyUserNamePassword(softwareId, "", "");
        }

        /// <summary>
        /// Returns true only when the user is allowed to run softwareId now. Early refusals clear
        /// cached credentials through ClearPW and return false without LoginCompleted; any
        /// exception is logged, the license file is deleted and false is returned. SoftwareId 0
        /// skips the software, session, server, path, last-login and expiry steps and is authorized
        /// once the user and company load.
        /// </summary>
        public async Task<bool> VerifyUserNamePassword(int softwareId, string userName = "", string passWord = "")
        {
            isAuth = false;
            try
            {
                //set this variable from outside in case we don't know 100% of the softwareId
                SoftwareId = softwareId;

                // The process name decides the mode for software id 903 below and is kept as
                // SoftwareName.
                SoftwareName = Process.GetCurrentProcess().ProcessName;

                // Only id 903 can turn on server or setup mode, chosen by process name; every
                // other id clears both flags. These Globals flags later suppress dialogs, the
                // single-session check, path prompts and notifications, and send messages to
                // LoginErrored instead of message boxes.
                if (SoftwareId == 903)
                {
                    if (SoftwareName == "DataWarehouse")
                    {
                        Globals.isServer = true;
                        Globals.isSetup = false;
                    }
                    else if (SoftwareName == "SetupSettings" || SoftwareName == "DataWarehouseTray")
                    {
                        Globals.isServer = false;
                        Globals.isSetup = true;
                    }
                    else
                    {
                        Globals.isServer = false;
                        Globals.isSetup = false;
                    }
                }
                else
                {
                    Globals.isServer = false;
                    Globals.isSetup = false;
                }

                settings = new clsSettings(false);
                // Parsed with the invariant culture; a value that does not parse throws into the
                // outer catch, which deletes the license file.
                DateTime lastrun = DateTime.Parse(settings.GetLastRun(), CultureInfo.InvariantCulture);
                TimeSpan _ts = DateTime.UtcNow - lastrun;
                // TimeSpan.Days truncates toward zero, so only a stored last run at least one full
                // day in the future refuses the login: a clock set back 2 days gives Days -2 and
                // deletes the license file, while one set back 10 hours gives Days 0 and passes.
                if (_ts.Days < 0)
                {
                    Message("Last run time is invalid. Try to sign in again.", true);
                    if (settings != null)
                    {
                        settings.DeleteLicenseFile();
                    }
                    return isAuth;
                }
                else
                {
                    // Stamping now means the next start compares against this run, so moving the
                    // clock back after this point is caught next time.
                    settings.SetLastRun();
                }

                // Loaded before OfflineCheck because it reads the cached Id and SS to detect an
                // offline license or a first sign-in.
                user_settings = settings.GetUser();
                ss = user_settings.SS;
                DataSecurityStamp = user_settings.DataSS;
                UserId = user_settings.Id;
                _app = settings.GetApp(SoftwareId);                
                // A failed OfflineCheck ends the login unless the license is offline-only, in
                // which case control falls through to the offline branch anyway.
                if (!OfflineCheck())
                {
                    if (!this.isOfflineLicense)
                    {
                        return isAuth;
                    }
                }
                
                // Offline branch: identity comes from the cache, every role flag is false, there
                // is no photo, and the notification text is a generated local HTML page.
                if (this.isOfflineLicense || this.isOffline)
                {
                    //Gather information about the current user
                    Message("Offline Mode", false);
                    UserId = user_settings.Id;
                    Email = user_settings.Username;
                    FirstName = user_settings.FirstName;
                    LastName = user_settings.LastName;
                    this.isPMAdmin = false;
                    this.isCompanyAdmin = false;
                    this.isSupport = false;
                    UserPhoto = null;
                    CompanyId = user_settings.CompanyId;
                    CompanyName = user_settings.CompanyName;
                    DataSecurityStamp = user_settings.DataSS;
                    Notifications = GetOfflineNotifications();
                    dtCatalogTesting = new DataTable();
                    dtCatalogTesting.Columns.Add("Id");
                    dtCatalogTesting.Columns.Add("EnterpriseId");
                    // Offline rows are numbered from 1 in cache order because the cache keeps only
                    // EnterpriseId values.
                    int cnt = 0;
                    if (user_settings.CatalogTesting != null)
                    {
                        foreach (string tst in user_settings.CatalogTesting)
                        {
                            cnt = cnt + 1;
                            dtCatalogTesting.Rows.Add(cnt, tst);
                        }
                    }

                    // Authorization needs a non-empty cached ss and a cached app entry; otherwise
                    // isAuth stays false, yet LoginCompleted still fires with false.
                    if (ss != "") //Offline key in the registry
                    {
                        if (_app != null)
                        {
                            DateTime expire = _app.ExpireDate;
                            DateTime serverDate = DateTime.UtcNow;
                            // Offline, the expiry date is compared with the local UTC clock,
                            // unlike Authorize, which uses the database server's clock.
                            isAuth = this.CompareDates(expire, serverDate);
                        }
                    }

                    TriggerCompleteEvent(isAuth, "Login Completed");
                    return await Task.FromResult<bool>(isAuth);
                }

                //Connect to the non-host database of the selected server
                Console.WriteLine("VerifyUserNamePassword for Legacy");
                // The context is disposed at the end of this block, so every database step of the
                // online path must happen inside it.
                using (ProjectCloudContext db = new ProjectCloudContext(SoftwareId, userName, passWord))
                {

                    Error = db.Error;
                    // CloseMe set by the context ends the login: cached credentials are cleared
                    // and false is returned with no message here.
                    if (db.CloseMe)
                    {
                        ClearPW();
                        return false;
                    }

                    user = db.User;
                    if (user == null)
                    {
                        this.Message("Error during log in.", false);
                        ClearPW();
                        return false;
                    }

                    //Gather information about the current user
                    UserId = user.Id;
                    Email = user.Email;
                    FirstName = user.FirstName;
                    LastName = user.LastName;
                    isPMAdmin = isRole("Admin");
                    isCompanyAdmin = isRole("Manager");
                    isSupport = isRole("Support");
                    // Null photo bytes give a null UserPhoto.
                    UserPhoto = ByteToImage(user.UserPhoto);
                    DataSecurityStamp = user.DataSecurityStamp;

                    // Only the first company of the user is used; a user with none is refused.
                    AspNetCompany company = user.Companies.FirstOrDefault();
                    if (company != null)
                    {
                        CompanyName = company.Name;
                        CompanyId = company.Id;
                    }
                    else
                    {
                        Message("Your account is not associated to a company. Please contact support.", true);
                        ClearPW();
                        return false;
                    }

                    if (user.LockoutEnabled)
                    {
                        Message("You've been locked out of your account.", true);
                        ClearPW();
                        return false;
                    }

                    // Besides returning the company's entry for SoftwareId, this builds
                    // dtUserSoftware and dtSoftwareFiles, so it must run before the grant check
                    // below and before Authorize.
                    AspNetCompaniesSoftware myCompanySoftware = GetCompaniesSoftwares(company);
                    if (myCompanySoftware == null)
                    {
                        // A null entry is tolerated only for SoftwareId 0, which keeps the later
                        // uses of myCompanySoftware, all guarded by SoftwareId != 0, from seeing
                        // null.
                        if (SoftwareId != 0)
                        {
                            this.Message("This software is unauthorized for this company.", true);
                            ClearPW();
                            return false;
                        }
                    }

                    // The user also needs a personal grant row for this software; a company
                    // license alone is not enough.
                    DataRow[] allowed = dtUserSoftware.Select("SoftwareId=" + SoftwareId.ToString());
                    if (allowed.Count() == 0)
                    {
                        if (SoftwareId != 0)
                        {
                            this.Message("This software is unauthorized for this user.", true);
                            ClearPW();
                            return false;
                        }
                    }

                    if (SoftwareId != 0)
                    {
                        //Single session check
                        if (!Globals.isServer && !Globals.isSetup)
                        {
                            // If the account was not signed out and its stamp differs from the
                            // context's ss, a new stamp is issued, so a session elsewhere
                            // comparing its cached stamp in CheckSingleSession sees a mismatch.
                            // Otherwise the signed-out markers are cleared.
                            if (user.SignedOut == false && user.SecurityStamp != db.ss)
                            {
                                user.SecurityStamp = Guid.NewGuid().ToString("D");
                            }
                            else
                            {
                                user.SignedOut = false;
                                user.SignedOutDate = null;
                            }
                        }
                    }

                    // Setup mode loads no notifications, so NotificationsList stays as it was.
                    if (!Globals.isSetup)
                    {
                        GetNotifications(db, company);
                    }

                    if (SoftwareId != 0)
                    {
                        // Company Servers
                        GetCompanyServers(company);
                    }


                    //Users 
                    GetTestCatalogs();

                    //Software set data path
                    if (SoftwareId != 0)
                    {
                        // Only an interactive client is asked for a data path; server and setup
                        // processes never see the dialog.
                        if (!Globals.isServer && !Globals.isSetup)
                        {
                            SetPMPointer();
                        }
                    }

                    if (this.CatalogsActiveCompleted != null)
                    {
                        this.CatalogsActiveCompleted(this, EventArgs.Empty);
                    }

                    if (SoftwareId != 0)
                    {
                        // SetLastLogin
                        SetLastLogin(db, myCompanySoftware.Id);
                        LastSignIn = DateTime.UtcNow;
                    }


                    //Update local settings
                    user_settings = new PMUser();
                    user_settings.Id = user.Id;
                    user_settings.SS = user.SecurityStamp;
                    user_settings.DataSS = user.DataSecurityStamp;
                    user_settings.Username = user.UserName;
                    user_settings.FirstName = user.FirstName;
                    user_settings.LastName = user.LastName;
                    user_settings.CompanyId = CompanyId;
                    user_settings.CompanyName = CompanyName;
                    ArrayList arr = new ArrayList();
                    foreach (DataRow dr in dtCatalogTesting.Rows)
                    {
                        arr.Add(dr["EnterpriseId"].ToString());
                    }
                    // Only EnterpriseId values are cached, which is why the offline branch
                    // renumbers the ids.
                    user_settings.CatalogTesting = arr.ToArray(typeof(string)) as string[];
                    settings.SetUser(user_settings);


                    if (SoftwareId != 0)
                    {
                        // Authorize also writes every granted app's expiry to local settings for
                        // later offline starts.
                        isAuth = this.Authorize(db);
                    }
                    else
                    {
                        isAuth = true;
                    }

                    // Runs after Authorize, so an exception in any earlier step leaves the
                    // context's pending changes unsaved.
                    db.SaveChanges();

                }
            }
            catch (Exception ex)
            {
                // The license file is deleted on any exception, including parse failures in the
                // settings, and false is returned without LoginCompleted.
                Message(String.Format("Error during login. Please restart application. - {0}", ex.ToString()), true); //if app settings throws an error, this will be called as well as "Ok, delete this xml"
                if (settings != null)
                {
                    settings.DeleteLicenseFile();
                }
                return isAuth;
            }
            // Reached after a full online pass; LoginCompleted reports false here when Authorize
            // refused an expired or missing license.
            TriggerCompleteEvent(isAuth, "Login Completed");
            return await Task.FromResult<bool>(isAuth);
        }

        /// <summary>
        /// In server mode the context's error becomes a LoginErrored event carrying its isAuth;
        /// otherwise it is logged and shown in a box.
        /// </summary>
        private void _LoginErrored(object sender, ProjectCloudContext.LoginErrorEventArgs e)
        {
            if (Globals.isServer)
            {
                TriggerErrorEvent(e.isAuth, e.Message);
            }
            else
            {
                Message(e.Message, true);
            }
        }

        /// <summary>
        /// Both triggers build a fresh LoginCompleteEventArgs and invoke the handlers only if any
        /// are attached.
        /// </summary>
        private void TriggerCompleteEvent(bool isAuth, string msg)
        {

            LoginCompleteEventArgs e = new LoginCompleteEventArgs();
            e.isAuth = isAuth;
            e.Message = msg;
            LoginCompleted?.Invoke(this, e);
        }

        private void TriggerErrorEvent(bool isAuth, string msg)
        {

            LoginCompleteEventArgs e = new LoginCompleteEventArgs();
            e.isAuth = isAuth;
            e.Message = msg;
            LoginErrored?.Invoke(this, e);
        }

        /// <summary>
        /// Opens and disposes a context with empty credentials only to see whether construction
        /// throws; an exception is shown in a box and gives false.
        /// </summary>
        public bool TestConnection()
        {
            //Check that the datasource is reachable
            try
            {
                using (ProjectCloudContext db = new ProjectCloudContext(SoftwareId, "", ""))
                {

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the server's stamp for UserId differs from the locally cached SS,
        /// meaning another sign-in replaced it; ClearPW then runs. Offline modes, CloseMe, a
        /// missing user and any exception all give false, so the caller never treats an unreachable
        /// server as a lost session. The work runs synchronously and is wrapped in a completed
        /// task.
        /// </summary>
        public Task<bool> CheckSingleSession()
        {

            string otherGUID;
            string myGUID;

            try
            {
                if (isOffline) { return Task.FromResult<bool>(false); }
                if (isOfflineLicense) { return Task.FromResult<bool>(false); }

                using (ProjectCloudContext db = new ProjectCloudContext(SoftwareId, "", ""))
                {
                    if (db.CloseMe || user == null)
                    {
                        ClearPW();
                        return Task.FromResult<bool>(false);
                    }
                    // If no row matches UserId, user becomes null and reading SecurityStamp below
                    // throws, which the catch turns into a logged message and false.
                    user = db.AspNetUsers.Where(u => u.Id == UserId).FirstOrDefault();
                }

                otherGUID = this.user.SecurityStamp;
                myGUID = this.settings.GetUser().SS;
                // Example: this machine cached stamp A; a later login elsewhere found the account
                // not signed out and issued stamp B, so A != B and this session is told to end.
                if (myGUID != otherGUID)
                {
                    ClearPW();
                    return Task.FromResult<bool>(true);
                }

            }
            catch (Exception ex)
            {
                Message("Unable to reach server during single session check. Error: " + ex.ToString(), false);
            }

            return Task.FromResult<bool>(false);

        }

        /// <summary>
        /// Adds a company server row that has only a data path and a name, with empty address and
        /// templates and port 0; returns false after showing the exception text.
        /// </summary>
        public bool AddDataServer(int company_id, string data_path, string name)
        {

            try
            {
                using (ProjectCloudContext db = new ProjectCloudContext(SoftwareId, "", ""))
                {
                    AspNetCompanySetting newServer = new AspNetCompanySetting()
                    {
                        CompanyId = company_id,
                        ServerAddress = "",
                        ServerPort = 0,
                        DataPath = data_path,
                        PrintTemplates = "",
                        Name = name
                    };

                    db.AspNetCompanySettings.Add(newServer);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Message(ex.ToString(), true);
                return false;
            }
            return true;
        }

         



        /// <summary>
        /// Runs only while the stored multi-user flag is -1, meaning no choice was stored yet. With
        /// company servers it shows a picker over dtCompanySettings, saves the chosen data path or
        /// the default one and stores flag 1; with none it shows the single-site form and stores 0.
        /// Exceptions are shown in a box and leave the flag unchanged.
        /// </summary>
        private void SetPMPointer() 
        {
            try
            {
                if (PMPointer.GetMultiUser() == -1)
                {
                    if (dtCompanySettings.Rows.Count != 0)
                    {
                        //Multiple Sites
                        frmCompanyServers frm = new frmCompanyServers();
                        // DisplayMember and ValueMember name columns created in GetCompanyServers.
                        frm.cboServers.DataSource = dtCompanySettings;
                        frm.cboServers.DisplayMember = "Name";
                        frm.cboServers.ValueMember = "Id";

                        // Makes the dialog topmost so it is not hidden behind other windows during
                        // login.
                        Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);

                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            PMPointer.SaveDataPath(frm.txtData.Text);
                        }
                        else
                        {
                            PMPointer.SaveDataPath(PMPointer.GetDefaultDataPath);
                        }

                        PMPointer.SaveMultiUser(1);
                    }
                    else
                    {
                        //Single Site
                        frmProjectSpec frm = new frmProjectSpec();
                        Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);
                        // Only Cancel saves the default path here; any other result leaves path
                        // saving to the form itself.
                        if (frm.ShowDialog() == DialogResult.Cancel)
                        {
                            // Use default data path
                            PMPointer.SaveDataPath(PMPointer.GetDefaultDataPath);
                        }
                        PMPointer.SaveMultiUser(0);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Finds this user's newest AspNetLogins row for the company software on this machine name,
        /// inserting a new row when none exists and updating it otherwise, and keeps the row id in
        /// lastLoginId for SessionSignOut.
        /// </summary>
        private void SetLastLogin(ProjectCloudContext db, int CompanySoftwareId)
        {
            AspNetLogin lastLogin;
            string MACAddress = GetMacAddress();
            string systemName = Environment.MachineName;
            // OS is the product name plus " x64" or " x86".
            string OS = GetOSName() + " " + GetOSArchitecture();
            string SoftwareVersion = GetSoftwareVersion();
            string PMAccessVersion = GetPMAccessVersion();

            // Users can run an application in the same system usually, but it is possible for one user to 
            // to run the app on more than one system.
            lastLogin = user.AspNetLogins
                .Where(u => u.CompanySoftwareId == CompanySoftwareId && u.SystemName == systemName && u.UserId == UserId)
                .OrderByDescending(u => u.LastRun).FirstOrDefault();
            // When the DataPath was "", this was a remote user, but datapath can be set to ""
            if (DataPath == null || DataPath == "")
            {
                DataPath = PMPointer.GetDataPath();
            }

            if (lastLogin == null)
            {
                //Never signed in on this system
                var sql = "INSERT INTO [dbo].[AspNetLogins] ([UserId],[CompanySoftwareId],[LastRun],[MAC],[SystemName],[OS],[SignedOut],[SignedOutDate],[SoftwareVersion],[PMAccessVersion],[DataPath]) OUTPUT INSERTED.Id VALUES (@P0, @P1, getdate(), @P2, @P3, @P4, 0, NULL, @P5, @P6, @P7)";
                var parameterList = new List<object> { UserId, CompanySoftwareId, MACAddress, systemName, OS, SoftwareVersion, PMAccessVersion, DataPath };
                var parameters = parameterList.ToArray();
                // FirstOrDefault yields 0 if the insert returns no row, which leaves lastLoginId
                // at 0.
                int pk_id = db.Database.SqlQueryRaw<int>(sql, parameters).AsEnumerable().FirstOrDefault();
                lastLoginId = pk_id;
            }
            else
            {
                if (lastLogin.SystemName != systemName)
                {
                    //Signed into another system
                    var sql = "INSERT INTO [dbo].[AspNetLogins] ([UserId],[CompanySoftwareId],[LastRun],[MAC],[SystemName],[OS],[SignedOut],[SignedOutDate],[SoftwareVersion],[PMAccessVersion],[DataPath]) OUTPUT INSERTED.Id VALUES (@P0, @P1, getdate(), @P2, @P3, @P4, 0, NULL, @P5, @P6, @P7)";
                    var parameterList = new List<object> { UserId, CompanySoftwareId, MACAddress, systemName, OS, SoftwareVersion, PMAccessVersion, DataPath };
                    var parameters = parameterList.ToArray();
                    int pk_id = db.Database.SqlQueryRaw<int>(sql, parameters).AsEnumerable().FirstOrDefault();
                    lastLoginId = pk_id;
                }
                else
                {
                    //Already signed into this system                    
                    var sql = "UPDATE [dbo].[AspNetLogins] SET [LastRun]=getdate(),[MAC]=@P0,[SystemName]=@P1,[OS]=@P2,[SignedOut]=0,[SignedOutDate]=NULL,[SoftwareVersion]=@P3,[PMAccessVersion]=@P4,[DataPath]=@P5 WHERE [Id]=@P6";
                    var parameterList = new List<object> { MACAddress, systemName, OS, SoftwareVersion, PMAccessVersion, DataPath, lastLogin.Id };
                    var parameters = parameterList.ToArray();
                    int result = db.Database.ExecuteSqlRaw(sql, parameters);
                    lastLoginId = lastLogin.Id;
                }
            }

        }

        /// <summary>
        /// Rebuilds the table from the database user, replacing any cached entries from an earlier
        /// login.
        /// </summary>
        private void GetTestCatalogs()
        {
            dtCatalogTesting = new DataTable();
            dtCatalogTesting.Columns.Add("Id");
            dtCatalogTesting.Columns.Add("EnterpriseId");
            foreach (AspNetUserTest userTest in user.AspNetUserTests)
            {
                dtCatalogTesting.Rows.Add(userTest.Id, userTest.EnterpriseId);
            }
        }

        /// <summary>
        /// Builds dtCompanySettings from the company's server rows. An interactive client with no
        /// servers, whose stored multi-user flag is 1, is asked whether to set a warehouse up, and
        /// a yes opens the setup web page through the shell.
        /// </summary>
        private void GetCompanyServers(AspNetCompany company)
        {
            dtCompanySettings = new DataTable();
            dtCompanySettings.Columns.Add("Id");
            dtCompanySettings.Columns.Add("CompanyId");
            dtCompanySettings.Columns.Add("ServerAddress");
            dtCompanySettings.Columns.Add("ServerPort");
            dtCompanySettings.Columns.Add("DataPath");
            dtCompanySettings.Columns.Add("PrintTemplates");
            dtCompanySettings.Columns.Add("Name");

            foreach (AspNetCompanySetting cs in company.AspNetCompanySettings)
            {
                dtCompanySettings.Rows.Add(cs.Id, cs.CompanyId, cs.ServerAddress, cs.ServerPort, cs.DataPath, cs.PrintTemplates, cs.Name);
            }

            //Post Servers Message
            if (!Globals.isServer && !Globals.isSetup)
            {
                if (dtCompanySettings.Rows.Count == 0)
                {
                    if (PMPointer.GetMultiUser() == 1)
                    {
                        if (MessageBox.Show("Your company doesn't have CI Library Warehouse setup. Do you want to set up CI Library Warehouse now?", "Mitavan Library Platform", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Process p = new Process();
                            p.StartInfo.FileName = "https://login.lanlevel.com";
                            p.StartInfo.UseShellExecute = true;
                            p.Start();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the company, user and file tables and returns the company's entry whose
        /// SoftwareId equals SoftwareId, or null. isProjectSpecLicensed is reset and then set when
        /// any grant of this user is software id 301. Only grants whose UserId equals UserId are
        /// listed, so UserId must be set first.
        /// </summary>
        private AspNetCompaniesSoftware GetCompaniesSoftwares(AspNetCompany company)
        {

            List<AspNetCompaniesSoftware> companySoftwares = company.AspNetCompaniesSoftwares.ToList();

            isProjectSpecLicensed = false;

            dtCompanySoftware = new DataTable();
            dtCompanySoftware.Columns.Add("Id");
            dtCompanySoftware.Columns.Add("Name");
            dtCompanySoftware.Columns.Add("Expiration", typeof(System.DateTime));
            dtCompanySoftware.Columns.Add("Licenses");

            dtUserSoftware = new DataTable();
            dtUserSoftware.Columns.Add("Id");
            dtUserSoftware.Columns.Add("Name");
            dtUserSoftware.Columns.Add("Expiration", typeof(System.DateTime));
            dtUserSoftware.Columns.Add("SoftwareId");

            dtSoftwareFiles = new DataTable();
            dtSoftwareFiles.Columns.Add("SoftwareId");
            dtSoftwareFiles.Columns.Add("Name");
            dtSoftwareFiles.Columns.Add("URL");
            dtSoftwareFiles.Columns.Add("isPrereq");
            dtSoftwareFiles.Columns.Add("Sort");
            dtSoftwareFiles.Columns.Add("SilentArg");
            dtSoftwareFiles.Columns.Add("isDataRelated");

            IEnumerable<AspNetSoftwaresFile> files;

            foreach (AspNetCompaniesSoftware cs in companySoftwares)
            {

                dtCompanySoftware.Rows.Add(cs.Id, cs.Software.Alias, cs.Expires, cs.Licenses);
                foreach (AspNetUserSoftware us in cs.AspNetUserSoftwares.Where(u => u.UserId == UserId))
                {
                    dtUserSoftware.Rows.Add(us.Id, us.CompanySoftware.Software.Alias, us.CompanySoftware.Expires, us.CompanySoftware.SoftwareId);

                    // Only entries that are both active and files are listed, one row per file for
                    // each granted software.
                    files = us.CompanySoftware.Software.AspNetSoftwaresFiles.Where(x => x.IsActive && x.IsFile);
                    foreach (AspNetSoftwaresFile f in files)
                    {
                        dtSoftwareFiles.Rows.Add(us.CompanySoftware.SoftwareId, us.CompanySoftware.Software.Alias, f.FilePath, f.IsPrereq, f.Sort, f.SilentArg, f.IsDataRelated);
                    }

                    //If this user is licensed for ProjectSpec then set the flag for future queries
                    if (us.CompanySoftware.SoftwareId == 301)
                    {
                        isProjectSpecLicensed = true;
                    }

                }
            }

            AspNetCompaniesSoftware myCompanySoftware = companySoftwares.Where(s => s.SoftwareId == SoftwareId).FirstOrDefault();

            return myCompanySoftware;
        }

        /// <summary>
        /// Collects up to 5 newest entries from each of three sources, so at most 15, grouped as
        /// global, company, then software, each group newest first and not merged by date. An
        /// exception is shown in a box and leaves whatever was already added.
        /// </summary>
        private void GetNotifications(ProjectCloudContext db, AspNetCompany company)
        {
            Console.WriteLine("GetNotifications for Legacy");
            try
            {
                NotificationsList = new List<MyMitavanBriefcasePost2>();

                //Notifications (All)
                List<AspNetNotification> AllNotifications = db.AspNetNotifications.OrderByDescending(s => s.Date).Take(5).ToList();
                List<AspNetCompaniesNotification> CompanyNotifications = company.AspNetCompaniesNotifications.OrderByDescending(s => s.Date).Take(5).ToList();
                // Software notifications are filtered by the current SoftwareId, so SoftwareId
                // must be set before this runs.
                List<AspNetSoftwaresNotification> SoftwareNotifications = db.AspNetSoftwaresNotifications.Where(s => s.SoftwareId == SoftwareId).OrderByDescending(s => s.Date).Take(5).ToList();

                Console.WriteLine("AllNotifications Count: " + AllNotifications.Count.ToString());
                Console.WriteLine("CompanyNotifications Count: " + CompanyNotifications.Count.ToString());
                Console.WriteLine("SoftwareNotifications Count: " + SoftwareNotifications.Count.ToString());

                foreach (AspNetNotification n in AllNotifications)
                {
                    MyMitavanBriefcasePost2 myNotification = new MyMitavanBriefcasePost2();
                    myNotification.Id = n.Id;
                    myNotification.Title = n.Title;
                    myNotification.Message = n.Message;
                    myNotification.Text = n.Message;
                    myNotification.Username = "";
                    myNotification.CompanyName = company.Name;
                    myNotification.UserPhoto = ImageUtil.BitmapToBase64(Mitavan.Lib.Properties.Resources.nouser);
                    myNotification.Date = n.Date;
                    myNotification.App = "Everyone";
                    myNotification.PostUrl = "https://login.lanlevel.com";
                    myNotification.Email = "0";
                    NotificationsList.Add(myNotification);
                }

                foreach (AspNetCompaniesNotification cn in CompanyNotifications)
                {
                    MyMitavanBriefcasePost2 myNotification = new MyMitavanBriefcasePost2();
                    myNotification.Id = cn.Id;
                    myNotification.Title = cn.Title;
                    myNotification.Message = cn.Message;
                    myNotification.Text = cn.Message;
                    myNotification.Username = "";
                    myNotification.CompanyName = company.Name;
                    myNotification.UserPhoto = ImageUtil.BitmapToBase64(Mitavan.Lib.Properties.Resources.nouser);
                    myNotification.Date = cn.Date;
                    myNotification.App = "Company";
                    myNotification.PostUrl = "https://login.lanlevel.com";
                    myNotification.Email = "0";
                    NotificationsList.Add(myNotification);
                }

                foreach (AspNetSoftwaresNotification sn in SoftwareNotifications)
                {
                    MyMitavanBriefcasePost2 myNotification = new MyMitavanBriefcasePost2();
                    myNotification.Id = sn.Id;
                    myNotification.Title = sn.Title;
                    myNotification.Message = sn.Message;
                    myNotification.Text = sn.Message;
                    myNotification.Username = "";
                    myNotification.CompanyName = company.Name;
                    myNotification.UserPhoto = ImageUtil.BitmapToBase64(Mitavan.Lib.Properties.Resources.nouser);
                    myNotification.Date = sn.Date;
                    myNotification.App = "Software";
                    myNotification.PostUrl = "https://login.lanlevel.com";
                    myNotification.Email = "0";
                    NotificationsList.Add(myNotification);
                }

                Console.WriteLine("Notifications Count: " + NotificationsList.Count.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }


        }

        /// <summary>
        /// Builds a one-row table, renders it with WriteHTML, keeps the file path in
        /// NotificationsURL and returns the file's text; a read failure is logged and an empty
        /// string returned.
        /// </summary>
        private string GetOfflineNotifications()
        {
            DataTable dtNotifications = new DataTable();
            dtNotifications.Columns.Add("Id");
            dtNotifications.Columns.Add("Title");
            dtNotifications.Columns.Add("Message");
            dtNotifications.Columns.Add("Username");
            dtNotifications.Columns.Add("CompanyName");
            dtNotifications.Columns.Add("UserPhoto", typeof(System.Byte[]));
            dtNotifications.Columns.Add("Date", typeof(System.DateTime));
            dtNotifications.Columns.Add("Email");
            dtNotifications.Columns.Add("App");

            // The null photo becomes DBNull in the row, so WriteHTML falls back to the default
            // image.
            dtNotifications.Rows.Add(1, "Offline Mode", "You are in offline mode.", "Mitavan", "Mitavan", null, DateTime.UtcNow.Date, "Support@LanleVel.com", "Offline Users");

            this.NotificationsURL = this.WriteHTML(dtNotifications);

            string html = "";
            try
            {
                html = File.ReadAllText(this.NotificationsURL);
            }
            catch (Exception ex)
            {
                Message(ex.ToString(), false);
            }
            return html;
        }

        /// <summary>
        /// Blanks Id, SS and DataSS in the cached user while keeping name and company; with Id and
        /// SS empty, the next start without network is treated as never signed in.
        /// </summary>
        private void ClearPW()
        {
            PMUser usr = settings.GetUser();
            usr.DataSS = "";
            usr.SS = "";
            usr.Id = "";
            settings.SetUser(usr);

        }

        /// <summary>
        /// Uses the first grant row for SoftwareId, compares its expiry with the database server's
        /// clock and saves every grant's expiry locally first, so later offline starts have dates
        /// for all granted apps.
        /// </summary>
        private bool Authorize(ProjectCloudContext db)
        {

            DataRow[] allowed = dtUserSoftware.Select("SoftwareId=" + SoftwareId.ToString());

            if (allowed.Count() == 0)
            {
                Message("This software is unauthorized for this user.", false);
                ClearPW();
                return false;
            }

            // Remembered as the authorized display name of the software.
            SoftwareDisplayName = allowed[0]["Name"].ToString();

            //Server date
            IQueryable<DateTime> serverDates = db.Database.SqlQueryRaw<DateTime>("SELECT getdate();");
            // First throws if the query returns no row; the caller's catch then deletes the
            // license file.
            DateTime serverDate = serverDates.AsEnumerable().First();

            //Set for datatable format
            DateTime expire = DateTime.Parse(allowed[0]["Expiration"].ToString(), CultureInfo.InvariantCulture);

            //Store date locally in case of internet issues in the future
            foreach (DataRow dr in dtUserSoftware.Rows)
            {
                PMApp app = new PMApp();
                app.Id = Convert.ToInt32(dr["SoftwareId"].ToString());
                app.Name = dr["Name"].ToString();
                app.ExpireDate = DateTime.Parse(dr["Expiration"].ToString(), CultureInfo.InvariantCulture);
                settings.AddApp(app, false);
            }

            return CompareDates(expire, serverDate);

        }

        /// <summary>
        /// Classifies the license by whole days left, where TimeSpan.Days truncates toward zero.
        /// Example: 10 hours before or after expiry both give 0, shown as expiring today and
        /// allowed; 1 day 2 hours past gives -1, shown as expired, credentials cleared and false
        /// returned; 1 to 30 days left shows a reminder; more than 30 is silent. Only a negative
        /// result refuses.
        /// </summary>
        private bool CompareDates(DateTime expire, DateTime serverDate)
        {

            TimeSpan ts = expire - serverDate;

            if (ts.Days == 0)
            {
                // Dialogs are modal and shown only in client mode; server mode only logs the
                // count.
                if (!Globals.isServer)
                {
                    frmExpired frm = new frmExpired();
                    frm.label1.Text = "Your License Expires Today!";
                    frm.label6.Text = "License Expiring";
                    frm.button1.Text = "Continue";
                    frm.Text = "License Expiring";
                    frm.BringToFront();
                    Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);
                    frm.ShowDialog();
                }
                else
                {
                    Message(String.Format("Expired: {0} Days Ago", ts.Days.ToString()), false);
                }

                return true;

            }
            else if (ts.Days < 0)
            {
                if (!Globals.isServer)
                {
                    frmExpired frm = new frmExpired();
                    Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);
                    frm.BringToFront();
                    frm.ShowDialog();
                }
                else
                {
                    Message(String.Format("Expired: {0} Days Ago", ts.Days.ToString()), false);
                }
                // An expired license clears the cached credentials, so the offline branch cannot
                // reuse them.
                ClearPW();
                return false;

            }
            else if (ts.Days > 30)
            {
                //who cares
            }
            else
            {
                //Check to see if they click Remind Me Later a few days ago
                if (!Globals.isServer)
                {
                    ShowExpiring(ts);
                }
                else
                {
                    Message(String.Format("Expiring in: {0} Days Left", ts.Days.ToString()), false);
                }

                return true;
            }
            return true;
        }


        /// <summary>
        /// True when any role on the database user has exactly this name; an exception is shown and
        /// reads as no role.
        /// </summary>
        private bool isRole(string role)
        {

            try
            {
                var hasRole = user.Roles.Where(u => u.Name == role).FirstOrDefault();
                if (hasRole != null)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Message(ex.ToString(), true);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Offline modes return true without contacting the server. A cached SS of "-2" or server
        /// mode only clears local credentials; otherwise a new stamp invalidates cached stamps
        /// elsewhere, the account and the row in lastLoginId are marked signed out, and settings is
        /// dropped so a new login is needed before other methods use it. An exception returns false
        /// and leaves settings in place.
        /// </summary>
        public async Task<bool> SessionSignOut()
        {
            try
            {
                if (isOffline) { return true; }
                if (isOfflineLicense) { return true; }

                using (ProjectCloudContext db = new ProjectCloudContext(SoftwareId, "", ""))
                {
                    // This reads user_settings, which a completed online login has replaced with
                    // the database user's data.
                    if (user_settings.SS == "-2" || Globals.isServer)
                    {
                        ClearPW();
                        return true;
                    }

                    user = db.User;

                    user.SecurityStamp = Guid.NewGuid().ToString("D");
                    user.SignedOut = true;
                    user.SignedOutDate = DateTime.UtcNow;
                    // With lastLoginId still 0 no row matches, and the update changes nothing.
                    var sql = "UPDATE [dbo].[AspNetLogins] SET [SignedOut]=1,[SignedOutDate]=getdate() WHERE [Id]=@P0";
                    var parameterList = new List<object> { lastLoginId };
                    var parameters = parameterList.ToArray();
                    int result = db.Database.ExecuteSqlRaw(sql, parameters);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Message(ex.ToString(), true);
                return false;
            }

            ClearPW();
            settings = null;
            return true;
        }

        /// <summary>
        /// Local-only sign-out for server processes: clears cached credentials and drops settings
        /// without touching the database.
        /// </summary>
        public bool ServerSessionSignOut()
        {
            ClearPW();
            settings = null;
            return true;
        }

        /// <summary>
        /// Opens the file read-write with no sharing. A sharing violation is retried after a pause,
        /// while any other IO error, or a violation on the last try, is rethrown to WriteHTML.
        /// </summary>
        private FileStream HtmlFileStream(string path)
        {
            for (int numTries = 0; numTries < Login.FILE_ACCESS_NUM_TRIES; numTries++)
            {
                FileStream fs = null;
                try
                {
                    fs = new FileStream(path, FileMode.OpenOrCreate,
                                        FileAccess.ReadWrite, FileShare.None);
                    return fs;
                }
                catch (IOException ex)
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                    if (Marshal.GetHRForException(ex) != Login.SHARING_VIOLATION_HRESULT || numTries == Login.FILE_ACCESS_NUM_TRIES - 1)
                    {
                        throw;
                    }

                    Thread.Sleep(Login.FILE_ACCESS_INTERVAL);
                }
            }

            return null;
        }

        /// <summary>
        /// Writes Notifications_{SoftwareId}.html into the temp folder, for example
        /// Notifications_903.html, and returns that path even on failure. Write errors delete the
        /// partial file and rethrow to the outer handlers: a FormatException also clears
        /// credentials and deletes the license file, and any other error is only logged.
        /// </summary>
        private string WriteHTML(DataTable dt)
        {

            string tmpPath = PMPointer.GetTempFolder();
            string tmpFile = tmpPath + string.Format("\\Notifications_{0}.html", SoftwareId);

            try
            {
                try
                {
                    using (var stream = HtmlFileStream(tmpFile))
                    {
                        // Position 0 and length 0 truncate an existing file, since OpenOrCreate
                        // keeps old content.
                        stream.Position = 0;
                        stream.SetLength(0);
                        // leaveOpen is true so disposing the writer flushes it without closing the
                        // stream; the outer using closes it.
                        using (var writer = new StreamWriter(stream, Encoding.UTF8, 128, true))
                        {
                            writer.WriteLine("<!DOCTYPE html><style>");
                            writer.WriteLine("body { text-align: left; font-family: Sans-serif; font-size: 14px; line-height: 1.5; margin: 0px; background: #f0f0f0; }");
                            writer.WriteLine("p { margin: 1em 0; }");
                            writer.WriteLine(".card { margin: 10px; background: #fdfefe; border-radius: 4px; font-size: 14px;}");
                            writer.WriteLine(".card-content-inner { padding: 16px 16px 8px 16px; position: relative; }");
                            writer.WriteLine(".card-content-inner>p:first-child { margin-top: 0;}");
                            writer.WriteLine(".card-content-inner>p:last-child { margin-bottom: 0;}");
                            writer.WriteLine(".card-content-inner img { max-width: 100%; height: auto; }");
                            writer.WriteLine(".card-footer { border-radius: 0 0 2px 2px; font-size: 12px; color: #757575; position: relative; padding: 5px 16px; box-sizing: border-box; display: -webkit-box; display: -ms-flexbox; display: -webkit-flex; display: flex; -webkit-box-pack: justify; -ms-flex-pack: justify; -webkit-justify-content: space-between; justify-content: space-between; -webkit-box-align: center; -ms-flex-align: center; -webkit-align-items: center; align-items: center; }");
                            writer.WriteLine(".card-header { display: block; padding: 10px 10px 5px 10px; }");
                            writer.WriteLine(".user-name { margin-left: 50px; font-size: 14px; font-weight: 600; }");
                            writer.WriteLine(".user-companyname { margin-left: 50px; font-size: 13px; color: #757575; }");
                            writer.WriteLine(".profilepic2 { -ms-interpolation-mode: bicubic !important; image-rendering: optimizeQuality !important; max-height: 35px; min-height: 35px; width: auto; height: auto; border-radius: 50%; border: 3px solid rgba(0,0,0,.14); box-sizing: content-box; float: left; }");
                            writer.WriteLine("</style><body>");

                            int lv = 0;
                            foreach (System.Data.DataRow dr in dt.Rows)
                            {
                                lv++;

                                // Rows without photo bytes use the default remote image.
                                string img = "https://login.lanlevel.com/images/nouser.png";

                                if (dr["UserPhoto"] != DBNull.Value)
                                {
                                    // Photo bytes are embedded as a base64 data URI, so the page
                                    // needs no separate image file.
                                    string base64 = Convert.ToBase64String((byte[])dr["UserPhoto"]);
                                    img = String.Format("data:image/jpg;base64,{0}", base64);
                                }

                                // The date is written with the invariant long-date pattern "D"; a
                                // Date value that cannot be converted throws the FormatException
                                // handled below.
                                writer.WriteLine("<div class='card'><div class='card-header'><img src='" + img + "' class='profilepic2' /><div class='user-name'>" + dr["Title"]?.ToString() + "</div><div class='user-companyname'>" + Convert.ToDateTime(dr["Date"], CultureInfo.InvariantCulture).ToString("D", CultureInfo.InvariantCulture) + "</div></div><hr noshade style='margin: 5px 0px 0px 0px; height: 2px; border: none; color: #f0f0f0; background-color: #f0f0f0;'><div class='card-content'><div class='card-content-inner'>" + dr["Message"].ToString() + "</div></div><hr noshade style='margin: 5px 0px 0px 0px; height: 2px; border: none; color: #f0f0f0; background-color: #f0f0f0;'><div class='card-footer'><div></div></div>	</div>");

                            }

                            writer.WriteLine("</body></html>");
                        }
                    }
                }
                catch (Exception)
                {
                    // Remove the partially written file
                    try
                    {
                        if (File.Exists(tmpFile))
                        {
                            File.Delete(tmpFile);
                        }
                    }
                    catch
                    {
                    }
                    throw;
                }

            }
            catch (FormatException ex)
            {
                Message("Unable to read date/time format. Restart to application to try again. Error: " + ex.ToString(), true);
                ClearPW();
                if (settings != null)
                {
                    settings.DeleteLicenseFile();
                }
            }
            catch (Exception ex)
            {
                Message(ex.ToString(), true);
            }
            return tmpFile;
        }

        /// <summary>
        /// Marks an offline-only license when the cached Id and SS are both "-1". With a network
        /// available it returns true at once. Without one it needs a previous sign-in, then, for
        /// normal licenses, a last check within 14 days, and always a cached app entry. Example:
        /// last check 3 days ago leaves 11 days and shows a warning; 15 days ago gives -1 and
        /// refuses.
        /// </summary>
        private bool OfflineCheck()
        {
            if (user_settings.Id == "-1" && user_settings.SS == "-1")
            {
                this.isOfflineLicense = true;
            }

            if (!CheckInternet())
            {
                //No internet -> Allow for 14 days
                if (user_settings.Id == "" && user_settings.SS == "")
                {
                    Message("You have not signed in before. Connect to the internet before use.", true);
                    return false;
                }

                string LastCheck = settings.GetLastCheck();
                // An unparseable stored value throws into the catch of VerifyUserNamePassword.
                DateTime LastCheckDate = DateTime.Parse(LastCheck, CultureInfo.InvariantCulture);

                if (!isOfflineLicense)
                {
                    if (LastCheck == DateTime.MinValue.ToString())
                    {
                        Message("An internet connection is not available. Connect to the internet before first use.", true);
                        return false;
                    }

                    TimeSpan ts = DateTime.UtcNow - LastCheckDate;
                    // Despite its name this holds days remaining: 14 minus whole days since the
                    // last successful check.
                    int daysSinceCheck = 14 - ts.Days;

                    if (daysSinceCheck < 0)
                    {
                        Message("An internet connection is not available. Connect to the internet before use.", true);
                        return false;
                    }
                    else if (daysSinceCheck <= 14)
                    {
                        Message("An internet connection is not available. You have " + daysSinceCheck.ToString() + " days to connect to the internet.", true);
                    }
                }


                // Reached by offline-only licenses too, so they also need a cached app entry for
                // this software.
                if (_app == null)
                {
                    Message("No license information is available for this software. Make sure you are connected to the internet before use.", true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Offline-only licenses always report no network without checking. Otherwise only local
        /// interface availability is tested, not whether the server is reachable, and each success
        /// restarts the 14-day grace window in OfflineCheck.
        /// </summary>
        private bool CheckInternet()
        {
            if (isOfflineLicense)
            {
                return false;
            }

            bool isNetwork = NetworkInterface.GetIsNetworkAvailable();

            if (isNetwork)
            {
                settings.SetLastCheck(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                isOffline = false;
                return true;
            }
            else
            {
                Message("NetworkInterface.GetIsNetworkAvailable is false", false);
                isOffline = true;
                return false;
            }
        }

        /// <summary>
        /// Physical address of the first interface that is up and not loopback, as hex digits
        /// without separators; null when no interface qualifies.
        /// </summary>
        private string GetMacAddress()
        {
            var macAddr =
                    (
                        from nic in NetworkInterface.GetAllNetworkInterfaces()
                        where nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        select nic.GetPhysicalAddress().ToString()
                    ).FirstOrDefault();
            return macAddr;
        }

        /// <summary>
        /// Tries the 32-bit registry view of the Windows version key first and then the native one,
        /// and reports ProductName, or "Unknown Operating System" when absent.
        /// </summary>
        private string GetOSName()
        {
            string productKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows NT\CurrentVersion";
            Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.Registry.LocalMachine;
            using Microsoft.Win32.RegistryKey prodKey = localKey.OpenSubKey(productKey) ?? localKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
            string name = "Unknown Operating System";
            if (prodKey.GetValue("ProductName") != null)
            {
                name = prodKey.GetValue("ProductName").ToString();
                //Doesn't always tell the right version of Windows.
                if (isWindows11())
                {
                    // Windows 11 systems can still report a "Windows 10" product name, so the
                    // build number decides the label.
                    name = name.Replace("Windows 10", "Windows 11");
                }
            }
            return name;
        }

        private bool isWindows11()
        {
            string productKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows NT\CurrentVersion";
            Microsoft.Win32.RegistryKey localKey = Microsoft.Win32.Registry.LocalMachine;
            using Microsoft.Win32.RegistryKey prodKey = localKey.OpenSubKey(productKey) ?? localKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
            string buildNumberString = (string)prodKey.GetValue("CurrentBuild");
            int buildNumber = int.Parse(buildNumberString);
            // Build 22000 and later is treated as Windows 11.
            return buildNumber >= 22000;
        }

        private string GetOSArchitecture()
        {
            string arch = "x86";
            if (Environment.Is64BitOperatingSystem)
            {
                arch = "x64";
            }
            return arch;
        }

        /// <summary>
        /// The version source depends on SoftwareId: for 250 the parent folder name without its
        /// "app-" prefix, so "app-1.2.3" gives "1.2.3"; for 501 the text of Version.txt beside this
        /// library; for 405, 406 and 425 a fixed "0.0.00"; otherwise the entry assembly's file
        /// version. Any error is shown in a box and returns whatever was set so far.
        /// </summary>
        private string GetSoftwareVersion()
        {
            string version = "0.0.00";
            string assemblyPath = "";
            try
            {

                if (SoftwareId == 250)
                {
                    assemblyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    string parent = Directory.GetParent(assemblyPath).Name;
                    version = parent.Replace("app-", "");
                }
                else if (SoftwareId == 501)
                {
                    assemblyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    version = File.ReadAllText(string.Format("{0}\\Version.txt", assemblyPath));
                }
                else if (SoftwareId == 406 || SoftwareId == 425 || SoftwareId == 405) //used to be 405, DBx Loader. duplicate id
                {
                    version = "0.0.00";
                }
                else
                {
                    assemblyPath = System.Reflection.Assembly.GetEntryAssembly().Location;
                    FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);
                    // Build and private parts are joined with no separator: 2.1.5 with private
                    // part 7 gives "2.1.57".
                    version = String.Format("{0}.{1}.{2}{3}", fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart, fileVersionInfo.FilePrivatePart);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot get version number of calling application. " + ex.ToString());
            }
            return version;
        }

        /// <summary>
        /// Same version format as above, taken from this library's own assembly.
        /// </summary>
        private string GetPMAccessVersion()
        {
            string assemblyPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assemblyPath);
            string version = String.Format("{0}.{1}.{2}{3}", fileVersionInfo.FileMajorPart, fileVersionInfo.FileMinorPart, fileVersionInfo.FileBuildPart, fileVersionInfo.FilePrivatePart);
            return version;
        }

        private Image ByteToImage(byte[] byteArray)
        {
            if (byteArray != null)
            {
                using (var ms = new MemoryStream(byteArray))
                using (var img = Image.FromStream(ms))
                {
                    // Copying into a new Bitmap lets the stream be disposed, since an Image from
                    // Image.FromStream needs its stream open for its lifetime.
                    return new Bitmap(img);
                }
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Shows the reminder when now is at or after the stored remind-me time; a missing app
        /// entry counts as never reminded. OK postpones the next reminder by one day through
        /// AddApp.
        /// </summary>
        private void ShowExpiring(TimeSpan ts)
        {
            DateTime expire_remind;
            try
            {
                expire_remind = settings.GetApp(SoftwareId).ExpireRemindMe;
            }
            catch
            {
                // A null app entry throws on property access and lands here, so the reminder is
                // shown.
                expire_remind = DateTime.MinValue;
            }

            if (DateTime.UtcNow.CompareTo(expire_remind) >= 0)
            {
                frmReminder frm = new frmReminder();
                frm.label3.Text = ts.Days.ToString() + " Days Left";
                frm.BringToFront();
                Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    PMApp app = settings.GetApp(SoftwareId);
                    app.ExpireRemindMe = DateTime.UtcNow.AddDays(1);
                    settings.AddApp(app, true);
                }
            }
        }

        /// <summary>
        /// These public helpers open their forms modelessly with Show, unlike the modal dialogs
        /// used during login.
        /// </summary>
        public void ShowExpired()
        {
            frmExpired frm = new frmExpired();
            Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);
            frm.Show();
        }

        public void ShowExpiring()
        {
            frmReminder frm = new frmReminder();
            Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);
            frm.Show();
        }

        public void ShowCompanyServers()
        {
            frmCompanyServers frm = new frmCompanyServers();
            Globals.SetWindowPos(frm.Handle, Globals.HWND_TOPMOST, 0, 0, 0, 0, Globals.TOPMOST_FLAGS);
            frm.Show();
        }

        /// <summary>
        /// Appends a UTC-stamped line to a log file under the user's roaming application data, or
        /// under common application data in server or setup mode, creating the folder first. Write
        /// failures are ignored. When ShowMessage is true, client mode shows a box and server mode
        /// raises LoginErrored with the current isAuth.
        /// </summary>
        public void Message(string mymessage, bool ShowMessage = false)
        {

            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\LanleVel";
            if (Globals.isServer || Globals.isSetup)
            {
                dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\LanleVel";
            }

            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            try
            {
                using (var tw = File.AppendText(dir + "\\" + "PMAccess.log"))
                {
                    tw.WriteLine("{0} ---- {1}", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), mymessage);
                }
            }
            catch
            {
                //Do nothing - Common App Data File - No access
            }

            if (!Globals.isServer)
            {
                if (ShowMessage)
                {
                    MessageBox.Show(mymessage, "PMAccess");
                }
            }
            else
            {
                if (ShowMessage)
                {
                    this.TriggerErrorEvent(isAuth, mymessage);
                }
            }

        }

        /// <summary>
        /// gzip is disposed before ToArray so the compressed footer is written first; leaveOpen
        /// keeps the memory stream usable for ToArray. On error the input is returned unchanged.
        /// </summary>
        private byte[] CompressBytes(byte[] raw)
        {
            try
            {
                using (MemoryStream memory = new MemoryStream())
                {
                    using (GZipStream gzip = new GZipStream(memory, CompressionMode.Compress, true))
                    {
                        gzip.Write(raw, 0, raw.Length);
                    }
                    return memory.ToArray();
                }
            }
            catch (Exception ex)
            {
                Message(ex.Message, true);
                return raw;
            }
        }

        /// <summary>
        /// Input without the gzip header is returned as is, and a decompression error also returns
        /// the input, so callers always get bytes back.
        /// </summary>
        private byte[] DecompressBytes(byte[] zip)
        {
            try
            {
                if (!isGZip(zip))
                {
                    return zip;
                }
                using (var msi = new MemoryStream(zip))
                using (var mso = new MemoryStream())
                {
                    using (var gs = new GZipStream(msi, CompressionMode.Decompress, true))
                    {
                        gs.CopyTo(mso);
                    }
                    return mso.ToArray();
                }
            }
            catch (Exception ex)
            {
                Message(ex.Message, true);
                return zip;
            }
        }

        private bool isGZip(byte[] arr)
        {
            // Bytes 31 and 139 are the two-byte magic number that starts every gzip stream; arrays
            // shorter than two bytes are never treated as gzip.
            return arr.Length >= 2 && arr[0] == 31 && arr[1] == 139;
        }

    }
}
