/*
 * File helpers that report failures through WriteErrorLog on the given viewport instead of
 * throwing. CreateFolder and DeleteFile catch their exceptions, while GetFilesize lets errors from
 * FileInfo propagate to the caller.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Control;
using System.Windows.Forms;
using static PartPreview.modCommon;

namespace PartPreview;

public static class modFile {
    // Create Folder
    public static void CreateFolder(ref Design vp, string myfolder) {
        try {
            if ( !Directory.Exists(myfolder) ) {
                // This is a Debug entry, so it is recorded only when the isDebug setting is on.
                WriteErrorLog(vp, "Creating folder at " + myfolder, PMErrorType.Debug);

                _ = Directory.CreateDirectory(myfolder);
            }
        }
        catch ( Exception ex ) {
            // This uses the default Exception type, so a failure also increases the viewport's
            // error label count.
            WriteErrorLog(vp, "Creating temp folder - " + ex);
        }
    }

    // Delete File
    public static void DeleteFile(ref Design vp, string myfilename, bool errormsg = true) {
        try {
            if ( File.Exists(myfilename) ) {
                File.Delete(myfilename);
                Application.DoEvents();
            }
        }
        catch ( Exception ex ) {
            // Passing errormsg as false makes deletion failures completely silent.
            if ( errormsg ) {
                WriteErrorLog(vp, "DeleteFile - " + ex.ToString());
            }
        }
    }

    // Get file size in KB
    public static long GetFilesize(string myfile) {
        FileInfo fi = null;

        fi = new FileInfo(myfile);
        // Integer division truncates the size, so 1500 bytes gives 1 and 1023 bytes gives 0.
        // Length throws if the file does not exist.
        return fi.Length / 1024L;
    }
}
