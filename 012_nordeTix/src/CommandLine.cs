/*
 * Runs AutoCAD commands from code through Editor.Command, each argument answering the next
 * prompt: any command, PURGE of all unused named objects, and UNDO Mark / Back.
 */
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    public class CommandLine
    {
        public static void Command(params object[] args)
        {
            Application.DocumentManager.MdiActiveDocument.Editor.Command(args);
        }

        public static void Purge()
        {
            Command("_.-PURGE", "_All", "*", "_No");
        }

        public static void UndoMark()
        {
            Command("_.UNDO", "_Mark");
        }

        /// <summary>
        /// Undoes back to the last UndoMark.
        /// </summary>
        public static void Undo()
        {
            Command("_.UNDO", "_Back");
        }
    }
}
