/*
 * Opens a new message in the user's mail program through Simple MAPI (MAPI32.DLL MAPISendMail)
 * with the attached files, subject and body filled in; the user picks the recipients and sends
 * it. Where no MAPI mail program is installed the popup fails and the error is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Common
{
    public class Email
    {
        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;

        private readonly List<string> attachments = new List<string>();

        public bool AddAttachment(string path)
        {
            attachments.Add(path);
            return true;
        }

        public int SendMailPopup(string subject, string body)
        {
            MapiMessage msg = new MapiMessage();
            msg.subject = subject;
            msg.noteText = body;
            IntPtr files = IntPtr.Zero;
            int fileSize = Marshal.SizeOf(typeof(MapiFileDesc));
            try
            {
                if (attachments.Count > 0)
                {
                    files = Marshal.AllocHGlobal(attachments.Count * fileSize);
                    for (int i = 0; i < attachments.Count; i++)
                    {
                        MapiFileDesc fd = new MapiFileDesc();
                        fd.position = -1;
                        fd.path = attachments[i];
                        fd.name = Path.GetFileName(attachments[i]);
                        Marshal.StructureToPtr(fd, new IntPtr(files.ToInt64() + i * fileSize), false);
                    }
                    msg.fileCount = attachments.Count;
                    msg.files = files;
                }
                int result = MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                // 0 is success and 1 is the user cancelling.
                if (result > 1)
                    System.Windows.Forms.MessageBox.Show("MAPISendMail failed: error " + result, "Email");
                return result;
            }
            catch (Exception ex)
            {
                Methods.Message(ex);
                return -1;
            }
            finally
            {
                if (files != IntPtr.Zero)
                {
                    for (int i = 0; i < attachments.Count; i++)
                        Marshal.DestroyStructure(new IntPtr(files.ToInt64() + i * fileSize), typeof(MapiFileDesc));
                    Marshal.FreeHGlobal(files);
                }
            }
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr sess, IntPtr hwnd, MapiMessage message, int flg, int rsv);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }
    }
}
