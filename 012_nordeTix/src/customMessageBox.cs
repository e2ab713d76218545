/*
 * Shows cuMessageBox modally over the AutoCAD main window with the caller's message, title and
 * button labels, and returns "1", "2" or "0". The DialogResult goes unused because Button_id
 * carries the choice.
 */
using System.Windows.Forms;

namespace nordeTix {
	public class customMessageBox {
		public static string customMessageBoxMethod(string txtMessage, string txtTitle, string btn1Title, string btn2Title) {
			cuMessageBox mMsgBx = new cuMessageBox();
			mMsgBx.lblMessage.Text = txtMessage;
			mMsgBx.Text = txtTitle;
			mMsgBx.btn1.Text = btn1Title;
			mMsgBx.btn2.Text = btn2Title;
			mMsgBx.StartPosition = FormStartPosition.CenterParent;
			DialogResult dr = Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, mMsgBx, false);
			string buttonId = mMsgBx.Button_id;
			mMsgBx.Dispose();
			return buttonId;
		}
	}
}
