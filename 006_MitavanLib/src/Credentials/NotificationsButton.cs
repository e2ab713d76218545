/*
 * Shows and hides a notifications popup form beneath a ribbon button and keeps the button's bell
 * icon in step with the login or the theme. The first click finds the owning ribbon, the ribbon
 * item matching this button's Name and the ribbon's parent form, then hooks that form's move,
 * resize, activate and focus-loss events. Those handlers reuse the ribbon and item saved by the
 * click to move or hide the popup. Both icon methods clear and refill IconSet, so whichever of
 * SetDarkMode and ApplyNotificationIcon runs last decides the icon shown.
 */
using System;
using System.Drawing;
using C1.Win.Ribbon;
using Mitavan.Lib.Credentials.UI;
using Mitavan.Lib.Images;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using NLog.LayoutRenderers.Wrappers;
using System.ComponentModel;
using System.Web;

namespace Mitavan.Lib.Credentials
{
    public class NotificationsButton : RibbonButton
    {
        /// <summary>
        /// Created once in the constructor and reused, so hiding keeps its contents and each later
        /// Show brings back the same form.
        /// </summary>
        private frmNotifications notifications;
        /// <summary>
        /// Set on each click and read by the form event handlers, which are attached only by a
        /// click, so these are filled before any handler runs.
        /// </summary>
        private C1Ribbon rib;
        private RibbonItem ri;
        private Rectangle rec;
        private Form frm;
        private IContainer components = null;

        public NotificationsButton() : base()
        {
            InitializeComponent();

            notifications = new frmNotifications();
        }
        
        private void NotificationsButton_Click(object sender, EventArgs e)
        {
            
            rib = (C1Ribbon)OwnerControl;
            if (rib == null) return;
            
            ri = rib.GetItemByName(Name);

            frm = (Form)rib.Parent;
            // Removing before adding keeps each handler attached once on this form however many
            // times the button is clicked; without it every click would add another copy.
            frm.LocationChanged -= new EventHandler(frm_LocationChanged);
            frm.SizeChanged -= new EventHandler(frm_SizeChanged);
            frm.Activated -= new EventHandler(frm_GotFocus);
            frm.LostFocus -= new EventHandler(frm_GotFocus);

            frm.LocationChanged += new EventHandler(frm_LocationChanged);
            frm.SizeChanged += new EventHandler(frm_SizeChanged);

            // Activating the parent form, or the form losing focus, hides an open popup.
            frm.Activated += new EventHandler(frm_GotFocus);
            frm.LostFocus += new EventHandler(frm_GotFocus);

            if (notifications.Visible)
            {
                notifications.Hide();
            }
            else
            {
                // Positions the popup before showing it, so it does not first appear at a stale
                // location.
                frm_LocationChanged(null, null);
                notifications.Show(OwnerControl);
            }
            
        }

        #region Event: Form Location Changed
        private void frm_LocationChanged(object sender, EventArgs e)
        {
            rec = rib.GetItemBounds(ri);
            Point p = rib.PointToScreen(rec.Location);
            // Aligns the popup's right edge with the button's right edge and its top with the
            // button's bottom. For example, a button at screen (500, 40) sized 32x32 with a popup
            // 300 wide gives (500-300+32, 40+32) = (232, 72).
            notifications.Location = new Point(p.X - notifications.Width + rec.Width, p.Y + rec.Height);
        }

        private void frm_SizeChanged(object sender, EventArgs e)
        {
            frm_LocationChanged(null, null);
        }

        private void frm_GotFocus(object sender, EventArgs e)
        {
            if (notifications.Visible)
            {
                notifications.Hide();
            }
        }
        #endregion
        public void LoadNotifications(Login mylogin)
        {
            notifications.LoadNotifications(mylogin);
            ApplyNotificationIcon(mylogin);
        }

        /// <summary>
        /// Unlike the Login overload, this leaves the button icon unchanged.
        /// </summary>
        public void LoadNotifications(string json)
        {
            notifications.LoadNotifications(json);
        }

        // Dark Mode
        public void SetDarkMode(bool darkMode)
        {
            IconSet.Clear();

            var color = darkMode ? Color.White : Color.Black;

            var bitmap32 = Properties.Resources.bell;
           

            IconSet.Add(new C1.Framework.C1BitmapIcon(null, new Size(32, 32), Color.Transparent, ImageUtil.RecolorIcon(bitmap32, color)));
            IconSet.Add(new C1.Framework.C1BitmapIcon(null, new Size(16, 16), Color.Transparent, ImageUtil.RecolorIcon(bitmap32, color)));
        }

        // Apply Notifaction Icon
        private void ApplyNotificationIcon(Login mylogin)
        {
            // without an alert icon the current icon stays
            if (mylogin == null || string.IsNullOrWhiteSpace(mylogin.NotificationAlertIconBase64)) return;

                var sideLoadImage = ImageUtil.Base64ToImage(mylogin.NotificationAlertIconBase64);

                if (sideLoadImage == null)
                {
                    return;
                }

                // IconSet is cleared only after a usable image is decoded, so a failed decode
                // keeps the current icons.
                IconSet.Clear();

                IconSet.Add(new C1.Framework.C1BitmapIcon("updatewarn64", new Size(64, 64), Color.Transparent, sideLoadImage));
                IconSet.Add(new C1.Framework.C1BitmapIcon("updatewarn32", new Size(32, 32), Color.Transparent, sideLoadImage));
                IconSet.Add(new C1.Framework.C1BitmapIcon("updatewarn16", new Size(16, 16), Color.Transparent, sideLoadImage));
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "NotificationsButton";
            this.Click += new EventHandler(NotificationsButton_Click);
            if (this.DesignMode)
            {
                IconSet.Clear();
                IconSet.Add(new C1.Framework.C1BitmapIcon("bell64", new Size(64, 64), Color.Transparent, Properties.Resources.bell64));
                IconSet.Add(new C1.Framework.C1BitmapIcon("bell64", new Size(32, 32), Color.Transparent, Properties.Resources.bell64));
                IconSet.Add(new C1.Framework.C1BitmapIcon("bell", new Size(16, 16), Color.Transparent, Properties.Resources.bell));
            }
        }
        #endregion
    }
}
