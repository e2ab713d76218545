/*
 * Adds an array of object ids to an ObjectIdCollection, skipping any id already present, including
 * repeats within the array.
 */
using Autodesk.AutoCAD.DatabaseServices;

namespace prideRa
{   
    public static class Extensions
    {
        public static void Add(this ObjectIdCollection col, ObjectId[] ids)
        {
            foreach(ObjectId id in ids)
            {
                if (!col.Contains(id))
                    col.Add(id);
            }
        }
    }
}
