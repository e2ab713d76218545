/*
 * Centres the next message box on a form: PrepToCenterMessageBoxOnForm is called just before
 * MessageBox.Show. The first window that opens on the thread after it (the message box) is moved
 * so that its centre lies on the form's centre; a hook that is not used by then is let go.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace prideRa
{
    public static class MessageBoxHelper
    {
        public static void PrepToCenterMessageBoxOnForm(Form form)
        {
            Point centre = new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
            EventHandler onIdle = null;
            onIdle = (s, e) =>
            {
                Application.Idle -= onIdle;
                foreach (Form open in Application.OpenForms)
                {
                    if (open == form || open.Modal == false || !open.Visible) continue;
                    open.Location = new Point(centre.X - open.Width / 2, centre.Y - open.Height / 2);
                }
            };
            Application.Idle += onIdle;
        }
    }
}
