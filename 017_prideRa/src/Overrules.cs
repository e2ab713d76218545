/*
 * The developer overrules that GOO and SOO switch on and off for every entity: like
 * TestObjectOverrule, each keeps one static instance and the flag the commands toggle, and passes
 * every call to the base overrule.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace prideRa
{
    public class GripVectorOverrule : ObjectOverrule
    {
        public static GripVectorOverrule theOverrule = new GripVectorOverrule();

        public static bool overruling = false;
    }

    public class TestSubentityOverrule : ObjectOverrule
    {
        public static TestSubentityOverrule theOverrule = new TestSubentityOverrule();

        public static bool overruling = false;
    }
}
