/*
 * Runs when AutoCAD loads the extension and again on the ABOUTPS command. It shows a borderless,
 * topmost splash form over the AutoCAD main window for three seconds, then fills in an INI file
 * under the user's roaming application data, then starts an executable in the folder one level
 * above this assembly with the /s argument. The INI reads and writes go through modCommon.
 * Check_INI writes a key only when reading it returns an empty string, so values the user already
 * has are kept. The connector list and two recurse sections are deleted and rewritten on every
 * run.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;
using BraviTecSplash;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BraviTecSplash.SplashScreenTest
{
	public class Startup : IExtensionApplication
    {
        /// <summary>
        /// Shared by every INI call in this class; nothing here creates the folder under AppData.
        /// </summary>
        public static string psplacea = string.Format("{0}\\LanleVel\\PSPlaceA.ini", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

        public void Initialize()
        {
            Splash();
        }
        public void Terminate()
        {

        }
        public static void Splash()
        {
            frmSplash frmSplash1 = new frmSplash();

            var screen = Screen.FromControl(frmSplash1).WorkingArea;
            // Centres the form in the working area, then moves it 20 pixels lower. For example, a
            // 1040-pixel-tall area and a 491-pixel form give 520 - 245.5 = 274.5, which Math.Round
            // rounds to even as 274, so Top is area top + 294.
            frmSplash1.Top = screen.Top + (int)Math.Round((double)screen.Height / 2 - (double)frmSplash1.Height / 2) + 20;
            frmSplash1.Left = screen.Left + (int)Math.Round((double)screen.Width / 2 - (double)frmSplash1.Width / 2);

            frmSplash1.FormBorderStyle = FormBorderStyle.None;
            frmSplash1.TopMost = true;
            frmSplash1.ShowInTaskbar = false;

            Autodesk.AutoCAD.ApplicationServices.Application.ShowModelessDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, frmSplash1, false);
            // Paints the form at once so it is drawn before Sleep blocks this thread for three
            // seconds.
            frmSplash1.Update();
            System.Threading.Thread.Sleep(3000);
            frmSplash1.Close();

            InitializeSettings();

            // Both lines resolve to the parent of the folder holding this assembly, the same
            // lookup frmSplash uses for its version file.
            string squirrelPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string sMainFolder = Directory.GetParent(squirrelPath).FullName;

            try
            {
                System.Diagnostics.Process proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = Path.Combine(sMainFolder, "CI Library for AutoCAD.exe");
                proc.StartInfo.Arguments = "/s";
                proc.StartInfo.UseShellExecute = true;
                proc.StartInfo.WorkingDirectory = sMainFolder;
                proc.Start();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception pserr)
            {
                Interaction.MsgBox(pserr.ToString(), MsgBoxStyle.ApplicationModal, null);
            }
        }
        [CommandMethod("ABOUTPS")]
        public static void AboutPS()
        {
            Splash();
        }
        public static void InitializeSettings()
        {
            Check_INI("Sifout", "SifPath", Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            Check_INI("Prefs", "InstallText", "1");
            Check_INI("Prefs", "OverwriteOpt", "1");
            Check_INI("Prefs", "RememberPos", "1");
            Check_INI("Prefs", "RememberTags", "1");
            Check_INI("Prefs", "RememberWildCards", "1");
            Check_INI("Prefs", "PromptFunctionalOpt", "1");
            Check_INI("Prefs", "ConvertWithoutMatching2D", "0");
            Check_INI("Prefs", "ConvertAll", "0");
            Check_INI("PSPlace", "ActiveMfgLongName", "");
            Check_INI("PSPlace", "ActiveMfg", "");

            Check_INI("PSPlace", "ActiveMfgType", "");
            Check_INI("PSPlace", "PSInsertionScale", "1.0");
            // A null key makes WritePrivateProfileString delete the whole section, so the
            // connector list is rebuilt from parr each time rather than merged with older entries.
            modCommon.Write_INI(psplacea, "2Dto3D Connectors", null, null);
            string[] parr = new string[] { "HBN", "P", "U", "HC", "I", "TLE", "A47", "A26", "A70", "HFT" };
            int j = 1;
            // NumCon holds the count (10), and the entries are keyed 1 to 10 in array order.
            modCommon.Write_INI(psplacea, "2Dto3D Connectors", "NumCon", Conversions.ToString(parr.Count()));
            foreach (string p in parr)
            {
                modCommon.Write_INI(psplacea, "2Dto3D Connectors", Conversions.ToString(j), p);
                j = checked(j + 1);
            }
            // These two sections are removed outright, and nothing is written back into them.
            modCommon.Write_INI(psplacea, "RECURSE2 - DO NOT ALTER!", null, null);
            modCommon.Write_INI(psplacea, "SC RECURSE - DO NOT ALTER!", null, null);
        }
        public static void Check_INI(string section, string key, string value)
        {
            // A key that exists but holds an empty value counts as missing and is overwritten.
            if (Operators.CompareString(modCommon.Read_INI(psplacea, section, key, ""), "", false) == 0)
            {
                modCommon.Write_INI(psplacea, section, key, value);
            }
        }
    }
}
