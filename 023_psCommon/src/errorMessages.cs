/*
 * Shows a modal message box that appends a fixed support-contact line to the caller's text, titled
 * with Methods.psName.
 */
using System.Windows.Forms;

namespace psCommon
{
    public static class errorMessages
    {
        public static void pmAlert(string prefix)
        {
            MessageBox.Show
            (string.Format
                ("{0}\n\nPlease contact LanleVel for support: (555) 010-0199)", prefix)
            , string.Format("{0} Error", Methods.psName)
            );
        }
    }
}
