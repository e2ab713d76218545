using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.Ribbon;
using Mitavan.Lib.Credentials;
using Mitavan.Lib.Credentials.UI;
using Mitavan.Lib.UI;
using Xunit;

namespace Program.Tests.MitavanLib
{
    public class FormTests
    {
        private class TutorialForm : DefaultForm
        {
            public Button btnOK = new Button { Name = "btnOK", Text = "OK" };
            public TutorialForm(string name) { Name = name; Controls.Add(btnOK); }
        }

        static Control Callout(Form form) => form.Controls.Cast<Control>().FirstOrDefault(c => c.GetType().Name == "TutorialCalloutForm" && c.Visible);

        static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();

        // DefaultForm starts the form's tutorial (Tutorials\<program>.<form>.xml beside the program) when it loads,
        // once per tutorial version: when it was run to its end it does not start again. The program here is the host
        // (acad.exe, run in a domain of its own whose folder holds the tutorial); the form is then shown in that domain.
        // The domain stays loaded: unloading it closed WinForms' X display for the tests that follow.
        [Fact]
        public void DefaultForm_starts_its_tutorial_on_load_until_it_was_completed()
        {
            string bin = Path.GetDirectoryName(typeof(FormTests).Assembly.Location);
            string acad = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/AutoCAD/bin/acad.exe"));
            string name = "TutorialForm" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string xml = Path.Combine(bin, "Tutorials", "acad." + name + ".xml");
            string script = Path.Combine(Path.GetTempPath(), name + ".scr");
            Directory.CreateDirectory(Path.GetDirectoryName(xml));
            File.WriteAllText(xml, "<tutorial id='t' version='3'><step id='a' targetKey='btnOK'><title>Press OK</title><body>It saves.</body></step></tutorial>");
            File.WriteAllText(script, "");
            var domain = AppDomain.CreateDomain(name, null, new AppDomainSetup { ApplicationBase = bin });
            try
            {
                domain.ExecuteAssembly(acad, new[] { "/b", script });
                domain.SetData("form", name);
                domain.DoCallBack(ShowTutorialForm);
                Assert.Equal("Press OK|closed|not shown again", domain.GetData("result"));
            }
            finally { File.Delete(xml); File.Delete(script); }
        }

        static void ShowTutorialForm()
        {
            string name = (string)AppDomain.CurrentDomain.GetData("form"), result;
            using (var form = new TutorialForm(name))
            {
                form.Show();
                Application.DoEvents();
                var callout = Callout(form);
                result = callout == null ? "no tutorial" : All(callout).OfType<Label>().First().Text;
                All(callout).OfType<Button>().Single(b => b.Text == "Next").PerformClick();
                Application.DoEvents();
                result += Callout(form) == null ? "|closed" : "|still shown";
            }
            using (var again = new TutorialForm(name))
            {
                again.Show();
                Application.DoEvents();
                result += Callout(again) == null ? "|not shown again" : "|shown again";
            }
            AppDomain.CurrentDomain.SetData("result", result);
        }

        // The ribbon's login button opens the profile drop-down (sign out raises OnLogout); the bell lists the notifications,
        // here from the notifications file's JSON, which needs no sign-in.
        [Fact]
        public void Ribbon_login_and_notifications_buttons_show_their_drop_downs()
        {
            using (var form = new C1RibbonForm())
            {
                var ribbon = new C1Ribbon();
                form.Controls.Add(ribbon);
                var loginButton = new LoginButton();
                var bell = new NotificationsButton();
                ribbon.Items.Add(bell);
                ribbon.Items.Add(loginButton);
                bool loggedOut = false;
                loginButton.OnLogout += (s, e) => loggedOut = true;
                loginButton.LoadUserProfile("Spec", "user@example.com", "user@example.com", null);
                bell.LoadNotifications("[{\"Title\":\"Spec Update Failed\",\"Message\":\"Catalog ABC could not be updated.\",\"Date\":\"2026-12-01T00:00:00\"}]");
                form.Show();
                Application.DoEvents();
                var strip = (ToolStrip)ribbon.Controls[0];

                strip.Items["LoginButton"].PerformClick();
                var profile = Application.OpenForms.OfType<frmProfile>().Single();
                Assert.True(profile.Visible);
                Assert.Contains(All(profile), c => c.Name == "lblSoftware" && c.Text == "Spec");
                All(profile).OfType<Button>().Single(b => b.Name == "btnLogout").PerformClick();
                Assert.True(loggedOut);
                Assert.False(profile.Visible);

                strip.Items["NotificationsButton"].PerformClick();
                var notes = Application.OpenForms.OfType<frmNotifications>().Single();
                Assert.True(notes.Visible);
                var row = notes.lvNotifications.Items.Cast<ListViewItem>().Single();
                Assert.Equal("Spec Update Failed", row.SubItems[1].Text);
                Assert.Equal("Catalog ABC could not be updated.", row.SubItems[2].Text);
                notes.Close();
                profile.Close();
            }
        }
    }
}
