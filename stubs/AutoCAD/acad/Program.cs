// Stand-in of the AutoCAD host program: acad.exe [drawing] /b script.scr runs the script through ScriptHost
// (in the AutoCAD stand-in library), with a message loop for the forms the plug-ins show.
using System;

namespace Acad
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            return Autodesk.AutoCAD.ApplicationServices.ScriptHost.Run(args);
        }
    }
}
