/*
 * Shows a version label on the splash form, read when the form loads from a SquirrelVer file in
 * the parent of the assembly's folder. A mouse click closes the form.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BraviTecSplash
{
    public partial class frmSplash
    {
        public frmSplash()
        {
            // Handlers are attached before InitializeComponent; Load fires only when the form is
            // shown.
            Load += frmSplash_Load;
            MouseClick += frmSplash_MouseClick;
            InitializeComponent();
        }

        private void frmSplash_Load(object sender, EventArgs e)
        {
            string squirrelPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string sMainFolder = Directory.GetParent(squirrelPath).FullName;
            // Used only when SquirrelVer is absent; otherwise the file's whole text, including any
            // trailing newline, replaces it.
            string sVersion = "8.0.0.0";
            if (File.Exists(string.Format("{0}\\SquirrelVer", sMainFolder)))
            {
                sVersion = File.ReadAllText(string.Format("{0}\\SquirrelVer", sMainFolder));
            }
            lblVersion.Text = string.Format("Version: {0}", sVersion);
        }

        private void frmSplash_MouseClick(object sender, MouseEventArgs e)
        {
            Close();
        }
    }
}
