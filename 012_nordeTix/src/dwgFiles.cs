/*
 * Keeps a backup of a drawing before it is overwritten: plan.dwg is copied (or, with move, moved)
 * to plan.bak beside it, replacing an older backup. Nothing happens when the drawing does not
 * exist.
 */
using System.IO;

namespace nordeTix
{
    public class dwgFiles
    {
        public static bool makeDwgBak(string dwgFile, bool move)
        {
            FileInfo fi = new FileInfo(dwgFile);
            if (!fi.Exists) return false;
            string bak = Path.ChangeExtension(fi.FullName, ".bak");
            if (File.Exists(bak)) File.Delete(bak);
            if (move) fi.MoveTo(bak); else fi.CopyTo(bak);
            return true;
        }
    }
}
