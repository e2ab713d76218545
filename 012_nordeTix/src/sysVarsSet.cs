/*
 * Write wrappers over SetSystemVariable. Every value is passed as a boxed int. The attribute-mode
 * shortcuts feed fixed values to setAttMode, and the ortho bool becomes 1 or 0. No range is
 * checked here, so SetSystemVariable alone decides which values are accepted and throws for the
 * rest.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

namespace nordeTix
{
    public class SysVarsSet
    {
        public static void setAttMode(int value)
        {
            // Any int passes through unchecked, boxed as int rather than short.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("attmode", value);
        }
        public static void setAttModeOff()
        {
            SysVarsSet.setAttMode(0);
        }
        public static void setAttModeNormal()
        {
            SysVarsSet.setAttMode(1);
        }
        public static void setAttModeOn()
        {
            SysVarsSet.setAttMode(2);
        }

        public static void setOsMode(int value)
        {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("osmode", value);
        }

        public static void setOrthoMode(bool on)
        {
            // true is written as 1 and false as 0.
            if (on) Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("orthoMode", 1); else Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("orthoMode", 0);
        }

        public static void setOrthoMode(int value)
        {
            // Unlike the bool overload, this passes any number through unchecked.
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("orthoMode",value );
        }

        public static void setOrthoModeOn()
        {
            SysVarsSet.setOrthoMode(true);
        }

        public static void setOrthoModeOff()
        {
            SysVarsSet.setOrthoMode(false);
        }
    }
}
