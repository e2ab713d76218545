using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Mitavan.Lib.Credentials;
using Mitavan.Lib.Credentials.UI;
using Xunit;

namespace Program.Tests.MitavanLib
{
    public class LoginTests
    {
        // prideRa's start: the licence server (stand-in, always refuses) and the legacy database (not reachable) both refuse,
        // the login dialog is answered as a user would, and the login ends refused.
        [Fact]
        public void Login_from_the_start_is_refused()
        {
            var login = new Login();
            bool? completed = null;
            var statuses = new List<string>();
            login.LoginCompleted += (s, e) => completed = e.isAuth;
            login.LoginStatusChanged += (s, e) => statuses.Add(e.StatusMessage);

            int step = 0;
            bool busy = false;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var frm = Application.OpenForms.OfType<frmLogin>().FirstOrDefault();
                foreach (var other in Application.OpenForms.Cast<Form>().Where(f => !(f is frmLogin)).ToList()) other.Close();
                if (frm == null || busy) return;
                busy = true;
                if (step++ == 0)
                {
                    frm.txtUN.Text = "user@example.com";
                    frm.txtPW.Text = "secret";
                    frm.btnSignin.PerformClick();
                }
                else
                {
                    frm.Close();
                }
                busy = false;
            };
            timer.Start();
            bool ok = login.VerifyUserNamePassword(250).Result;
            timer.Stop();

            Assert.False(ok);
            Assert.False(completed);
            Assert.Contains("MyMitavan Online login failed.", statuses);
            Assert.Contains("Legacy Failed. Please try again.", statuses);

            // The licence dialogs as the code shows them, then sign-out clears the remembered sign-in.
            JobTests.Answer<Mitavan.Lib.Credentials.Legacy.frmExpired>(() => login.ShowExpired(), f => { statuses.Add(f.Text); f.Close(); });
            JobTests.Answer<Mitavan.Lib.Credentials.Legacy.frmReminder>(() => login.ShowExpiring(),
                f => { statuses.Add(f.Text); f.Controls.Find("button1", true).OfType<Button>().Single().PerformClick(); });
            Assert.Equal(new[] { "License Expired", "License Expiring" }, statuses.Skip(statuses.Count - 2));
            MCSettings.mcLoggedInOnce = true;
            Assert.True(login.SessionSignOut().Result);
            Assert.False(MCSettings.mcLoggedInOnce);
        }

        // A single-sign-on sign-in sets isSSO and saves the settings (MCOverlord); the next start reads the flag back from
        // the settings file, so its auto-login signs in with the token again.
        [Fact]
        public void Single_sign_on_flag_is_kept_in_the_settings_file()
        {
            MCSettings.Initialize();
            MCSettings.DeleteLicenseFile(); // a new settings file
            MCSettings.isSSO = true;
            MCSettings.SaveXML();
            MCSettings.Initialize();
            Assert.True(MCSettings.isSSO);
            MCSettings.isSSO = false;
            MCSettings.SaveXML();
        }
    }
}
