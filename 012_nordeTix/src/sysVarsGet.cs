/*
 * Typed read wrappers over GetSystemVariable. Each one fetches a single variable by name and
 * unboxes it to the type it is stored as. The integer readers unbox to short and then widen to
 * int, because an unbox needs the exact boxed type. If a variable is stored as another type, the
 * cast throws InvalidCastException rather than converting. isModelSpace builds on the current-tab
 * reader with a plain string comparison.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    public class SysVarsGet
    {
        public static int getAttMode()
        {
            // A direct (int) cast of a boxed short would throw, so the value is unboxed as short
            // and then widened to int.
            return (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("attMode");
        }

        public static string getCLayer()
        {
            // A cast from object to string accepts null but throws if the stored value is not a
            // string.
            return (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("cLayer");
        }

        public static string getCTab()
        {
            return (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("cTab");
        }

        public static int getDbMod()
        {
            return (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("dbmod");
        }

        public static string getDwgName()
        {
            return (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("dwgname");
        }

        public static string getDwgPrefix()
        {
            return (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("dwgprefix");
        }

        public static int getDwgTitled()
        {
            return (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("dwgtitled");
        }

        public static int getOrthoMode()
        {
            return (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("orthoMode");
        }

        public static int getOsMode()
        {
            return (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("osmode");
        }

        public static int getPickBox()
        {
            return (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("pickbox");
        }

        public static string getProgram()
        {
            return (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("program");
        }

        public static string getSaveName()
        {
            return (string)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("savename");
        }

        public static Point2d getScreenSize()
        {
            // This unboxes straight to Point2d, so the variable must hold that struct.
            return (Point2d)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("screensize");
        }

        public static int getViewMode()
        {
            return (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("viewmode");
        }

        public static Point3d getViewCtr()
        {
            return (Point3d)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("viewctr");
        }

        /// <summary>
        /// The value is unboxed as double with no conversion from other numeric types.
        /// </summary>
        public static double getViewSize()
        {
            return (double)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("viewsize");
        }

        public static Point3d getVsMax()
        {
            return (Point3d)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("vsmax");
        }

        public static Point3d getVsMin()
        {
            return (Point3d)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("vsmin");
        }

        public static bool isModelSpace()
        {
            // The comparison is exact and case-sensitive. Any layout tab name, or "model" in
            // another case, returns false.
            if(getCTab() == "Model") return true;
            return false;
        }
    }
}
