using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mitavan.Lib.UI
{
    /// <summary>
    /// Error report dialog: the message, a comment box, the attachment and the log file; "Send" (OK) submits the report.
    /// </summary>
    public class frmLogger : Form
    {
        public TextBox txtMessage;
        public TextBox txtComment;
        public LinkLabel llblAttachment;
        public LinkLabel llblLogFile;
        private Button btnSend;
        private Button btnClose;
        private readonly string logFile;

        public frmLogger(string logFile)
        {
            this.logFile = logFile;
            txtMessage = new TextBox { Name = "txtMessage", Location = new Point(12, 12), Size = new Size(400, 80), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            txtComment = new TextBox { Name = "txtComment", Location = new Point(12, 100), Size = new Size(400, 60), Multiline = true, Text = "What were you doing before this issue occurred?" };
            llblAttachment = new LinkLabel { Name = "llblAttachment", Location = new Point(12, 168), AutoSize = true };
            llblLogFile = new LinkLabel { Name = "llblLogFile", Location = new Point(12, 188), AutoSize = true, Text = System.IO.Path.GetFileName(logFile ?? "") };
            btnSend = new Button { Name = "btnSend", Text = "Send", Location = new Point(256, 214), DialogResult = DialogResult.OK };
            btnClose = new Button { Name = "btnClose", Text = "Close", Location = new Point(337, 214), DialogResult = DialogResult.Cancel };
            llblAttachment.LinkClicked += (s, e) => { if (llblAttachment.Tag is string file) Utilities.StartProcess(file); };
            llblLogFile.LinkClicked += (s, e) => { if (!string.IsNullOrEmpty(this.logFile)) Utilities.StartProcess(this.logFile); };
            txtComment.Enter += (s, e) => { if (txtComment.Text == "What were you doing before this issue occurred?") txtComment.Text = ""; };
            Controls.AddRange(new Control[] { txtMessage, txtComment, llblAttachment, llblLogFile, btnSend, btnClose });
            AcceptButton = btnSend;
            CancelButton = btnClose;
            ClientSize = new Size(424, 248);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "frmLogger";
            Text = "Error";
        }
    }
}
