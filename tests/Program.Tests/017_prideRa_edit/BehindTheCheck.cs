using System.Reflection;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using CoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace prideRa.EditTests
{
    // A test-side command (the tests NETLOAD their own assembly) that runs, inside the host's command, the prideRa method a
    // licence-gated command calls once its check passes: the script names it ("PsReopt.PsReoptBlock"), the next lines answer
    // its prompts. The check itself is neither set nor passed.
    public static class BehindTheCheck
    {
        [CommandMethod("prideRaBehindTheCheck")]
        public static void Run()
        {
            string name = CoreApp.DocumentManager.MdiActiveDocument.Editor.GetString("Method: ").StringResult;
            int dot = name.LastIndexOf('.');
            typeof(prideRa.Commands).Assembly.GetType("prideRa." + name.Substring(0, dot))
                .GetMethod(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, System.Type.EmptyTypes, null)
                .Invoke(null, null);
        }
    }
}
