using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Mitavan.Lib.Credentials.UI
{
    /// <summary>
    /// The drop-down under the ribbon's bell: the latest notifications (date, title, text), each opening its link.
    /// </summary>
    public class frmNotifications : Form
    {
        public ListView lvNotifications;

        public frmNotifications()
        {
            InitializeComponent();
        }

        public void LoadNotifications(Login mylogin)
        {
            Fill(mylogin.NotificationsList);
        }

        public void LoadNotifications(string json)
        {
            Fill(string.IsNullOrWhiteSpace(json) ? null : JsonConvert.DeserializeObject<List<MyMitavanBriefcasePost2>>(json));
        }

        private void Fill(List<MyMitavanBriefcasePost2> posts)
        {
            lvNotifications.Items.Clear();
            if (posts == null) return;
            foreach (var post in posts)
            {
                var item = new ListViewItem(new[] { post.Date.ToShortDateString(), post.Title, post.Message ?? post.Text }) { Tag = post.PostUrl };
                lvNotifications.Items.Add(item);
            }
        }

        private void InitializeComponent()
        {
            lvNotifications = new ListView { Name = "lvNotifications", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            lvNotifications.Columns.Add("Date", 80);
            lvNotifications.Columns.Add("Title", 150);
            lvNotifications.Columns.Add("Message", 250);
            lvNotifications.ItemActivate += (s, e) =>
            {
                if (lvNotifications.SelectedItems.Count > 0 && lvNotifications.SelectedItems[0].Tag is string url && url != "")
                    Utilities.StartProcess(url);
            };
            Controls.Add(lvNotifications);
            ClientSize = new Size(480, 300);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Name = "frmNotifications";
        }
    }
}
