/*
 * Declares an object overrule whose every override passes straight to the base ObjectOverrule. As
 * a result, opening, closing, cancelling, erasing, copying, cloning and disposing an overruled
 * object behave as they would without it. A single static instance and a static flag are kept
 * here, but this class itself never registers the instance or reads the flag.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

namespace prideRa
{
    public class TestObjectOverrule : ObjectOverrule
    {
        public static TestObjectOverrule theOverrule = new TestObjectOverrule();

        public static bool overruling = false;

        public override void Cancel(DBObject dbObject)
        {
            base.Cancel(dbObject);
        }

        public override object Clone()
        {
            return base.Clone();
        }

        public override void Close(DBObject dbObject)
        {
            base.Close(dbObject);
        }

        public override void CopyFrom(RXObject source)
        {
            base.CopyFrom(source);
        }

        protected override void DeleteUnmanagedObject()
        {
            base.DeleteUnmanagedObject();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        public override void Erase(DBObject dbObject, bool erasing)
        {
            base.Erase(dbObject, erasing);
        }

        public override void Open(DBObject dbObject, OpenMode mode)
        {
            base.Open(dbObject, mode);
        }
    }
}
