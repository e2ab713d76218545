/*
 * Holds one process-wide logger in a static field, which stays null until something assigns it.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using appSets = prideRa.Properties.Settings;
using Mitavan.Lib;
namespace prideRa
{
    class Global
    {
        public static Logger logger;
    }
}
