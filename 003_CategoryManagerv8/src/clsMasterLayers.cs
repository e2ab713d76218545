using System.Windows.Forms;

namespace CategoryManager.v8
{
    public class clsMasterLayers
    {
        // Shows the Category Manager; on Load View hands back the files of the layers to thaw (display)
        // and to freeze (current).
        public bool LoadCategoryManager(ref string display, ref string current)
        {
            using (var frm = new frmMain())
            {
                if (frm.ShowDialog() != DialogResult.OK)
                    return false;
            }
            display = modVars.Temp_File_Thawed;
            current = modVars.Temp_File_Frozen;
            return true;
        }
    }
}
