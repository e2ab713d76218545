using System.Windows.Forms;
namespace CILibraryforAutoCADSetup
{
	// The application's main form (My.MyProject.Forms.frmMain); every start path of Module1.UpdateApp exits before it shows.
	public class frmMain : Form
	{
		public frmMain()
		{
			Name = "frmMain";
			Text = "CI Library for AutoCAD";
			StartPosition = FormStartPosition.CenterScreen;
		}
	}
}
