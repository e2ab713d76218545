// Runs a script in the stand-in host in-process and answers what it printed; makes small drawings for the runs.
using System;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Program.Tests.psCommon
{
    internal static class Acad
    {
        internal static string Run(string drawing, params string[] script)
        {
            TextWriter was = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { ScriptHost.Run(drawing, script); }
            finally { Console.SetOut(was); }
            return output.ToString();
        }

        // A drawing with the entities on the layers named beside them (layers made as needed); answers the entities' handles.
        internal static string Drawing(out string[] handles, params (Entity e, string layer)[] entities)
        {
            string path = Path.Combine(Path.GetTempPath(), "ps-" + Guid.NewGuid().ToString("N") + ".dwg");
            handles = new string[entities.Length];
            using (var db = new Database(true, true))
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                    var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                    for (int i = 0; i < entities.Length; i++)
                    {
                        if (!lt.Has(entities[i].layer))
                        {
                            var l = new LayerTableRecord { Name = entities[i].layer };
                            lt.Add(l);
                            tr.AddNewlyCreatedDBObject(l, true);
                        }
                        ms.AppendEntity(entities[i].e);
                        entities[i].e.Layer = entities[i].layer;
                        tr.AddNewlyCreatedDBObject(entities[i].e, true);
                        handles[i] = entities[i].e.Handle.ToString();
                    }
                    tr.Commit();
                }
                db.SaveAs(path, DwgVersion.Current);
            }
            return path;
        }

        internal static T Get<T>(string handle) where T : DBObject
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
                return (T)tr.GetObject(db.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0), OpenMode.ForRead);
        }

        internal static Line Line(double x1, double y1, double x2, double y2) => new Line(new Point3d(x1, y1, 0), new Point3d(x2, y2, 0));
    }
}
