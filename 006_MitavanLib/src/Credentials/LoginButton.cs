/*
 * A ribbon button that shows the user's name and photo and opens a frmProfile popup just below
 * itself when clicked. It re-raises the popup's logout and refresh-notification events with the
 * button as sender. The click handler caches the ribbon, the ribbon item and the owning form, then
 * hooks the form's move and resize events to keep the popup lined up and its activate and
 * focus-loss events to hide it. LoadUserProfile fills both the button and the popup.
 */
using C1.Win.Ribbon;
using Mitavan.Lib.Credentials.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mitavan.Lib.Credentials
{
    public class LoginButton : C1.Win.Ribbon.RibbonButton
    {
        /// <summary>
        /// Created once in the constructor, shown and hidden on each click, and disposed together
        /// with the button.
        /// </summary>
        frmProfile profile;

        /// <summary>
        /// rib, ri and frm are set by the click handler and read by the positioning handlers. Those
        /// handlers are attached only inside the click handler, so the fields are set before they
        /// run.
        /// </summary>
        C1Ribbon rib;
        RibbonItem ri;
        System.Drawing.Rectangle rec;
        Form frm;
        public event EventHandler OnLogout;
        public event EventHandler OnRefreshNotifications;
        
        public LoginButton()
        {
            InitializeComponent();
            profile = new frmProfile();
            profile.OnLogout += new EventHandler(profile_OnLogout);
            profile.OnRefreshNotifications += new EventHandler(profile_OnRefreshNotifications);
        }

        /// <summary>
        /// Re-raises the popup's event with this button as sender, so subscribers never see the
        /// popup itself.
        /// </summary>
        void profile_OnLogout(object sender, EventArgs e)
        {
            if (OnLogout != null)
                OnLogout(this, new EventArgs());
        }
        void profile_OnRefreshNotifications(object sender, EventArgs e)
        {
            if (OnRefreshNotifications != null)
                OnRefreshNotifications(this, new EventArgs());
        }

        //Show my Profile Popup on login button click
        private void LoginButton_Click(object sender, EventArgs e)
        {
            // OwnerControl is null while the button is not hosted in a ribbon, and then the click
            // does nothing.
            rib = (C1Ribbon)this.OwnerControl;
            if (rib == null) return;
            ri = rib.GetItemByName(this.Name);
            // The cast requires the ribbon's direct parent to be a Form; any other parent throws
            // InvalidCastException.
            frm = (Form)rib.Parent;
            // Each handler is removed before it is added, so repeated clicks leave exactly one
            // subscription per event instead of stacking duplicates.
            frm.LocationChanged -= new EventHandler(frm_LocationChanged);
            frm.SizeChanged -= new EventHandler(frm_SizeChanged);
            frm.Activated -= new EventHandler(frm_GotFocus);
            frm.LostFocus -= new EventHandler(frm_GotFocus);
            frm.LocationChanged += new EventHandler(frm_LocationChanged);
            frm.SizeChanged += new EventHandler(frm_SizeChanged);
            frm.Activated += new EventHandler(frm_GotFocus);
            frm.LostFocus += new EventHandler(frm_GotFocus);
            if (profile.Visible)
            { // close if it is already open
                profile.Hide();
            }
            else
            {    // display it right away
                // The position is computed before Show so the popup opens already under the
                // button.
                frm_LocationChanged(null, null);
                profile.Show(OwnerControl);
            }
        }
        void frm_LocationChanged(object sender, EventArgs e)
        {
            // Right-aligns the popup with the button and places it just under it. Example: button
            // screen X 800, width 60, height 40, popup width 300 gives X 560 and Y equal to the
            // button's top plus 40.
            rec = rib.GetItemBounds(ri);
            System.Drawing.Point p = rib.PointToScreen(rec.Location);
            profile.Location = new System.Drawing.Point(p.X - profile.Width + rec.Width
                ,
                p.Y + rec.Height);
            
        }
        void frm_SizeChanged(object sender, EventArgs e)
        {
            frm_LocationChanged(null, null);
        }
        /// <summary>
        /// Attached to both Activated and LostFocus, so either event on the owning form closes an
        /// open popup.
        /// </summary>
        void frm_GotFocus(object sender, EventArgs e)
        {
            if (profile.Visible)
            {
                profile.Hide();
            }
        }
        /// <summary>
        /// When a photo is present, the same image is registered at 64, 32 and 16 pixels so the
        /// ribbon can choose a size; without a photo the existing icons stay unchanged.
        /// </summary>
        public void LoadUserProfile(Login mylogin)
        {
            this.Text = mylogin.FirstName + " " + mylogin.LastName;
            if (mylogin.UserPhoto!=null)
            {
                AllowImageScaling = true;
                IconSet.Clear();
                IconSet.Add(new C1.Framework.C1BitmapIcon(null, new System.Drawing.Size(64, 64),
                    System.Drawing.Color.Transparent, mylogin.UserPhoto));
                IconSet.Add(new C1.Framework.C1BitmapIcon(null, new System.Drawing.Size(32, 32),
                    System.Drawing.Color.Transparent, mylogin.UserPhoto));
                IconSet.Add(new C1.Framework.C1BitmapIcon(null, new System.Drawing.Size(16, 16),
                    System.Drawing.Color.Transparent, mylogin.UserPhoto));
            }
            profile.LoadProfile(mylogin);
        }

        public void LoadUserProfile(string softwarename, string username, string email, System.Drawing.Image photo)
        {
            this.Text = username;
            profile.LoadProfile(softwarename, email, photo);
        }

        #region Component Designer generated code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The button owns the popup, so disposing the button also disposes the popup.
            if (disposing && (profile != null))
            {
                profile.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "LoginButton";
            this.Text = "Login ...";
            this.Click += new System.EventHandler(this.LoginButton_Click);

        }

        #endregion


    }
}
