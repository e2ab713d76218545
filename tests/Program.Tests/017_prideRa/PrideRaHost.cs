using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Mitavan.Lib.Credentials;
using Forms = System.Windows.Forms;

namespace prideRa.Tests
{
    // Loads prideRa into the stand-in host once per test process and runs scripts, for every prideRa test class.
    public static class PrideRaHost
    {
        public static readonly string Plugin = typeof(prideRa.Commands).Assembly.Location;
        static bool loaded;
        public static string LoadOutput = "";

        // NETLOAD once; the sign-in the plug-in starts (on a pool thread, refused by the stand-in) is let finish.
        public static void Load()
        {
            if (loaded) return;
            loaded = true;
            bool first = MyPlugin.login == null;
            LoadOutput = Capture(() => { ScriptHost.Run(null, new[] { "NETLOAD", Plugin }); if (first) WaitFor(MyPlugin.login); });
        }

        // Waits for a sign-in to complete, closing its windows on their own thread; this thread sleeps without pumping:
        // Mono's WinForms breaks when two threads pump at once.
        public static void WaitFor(Login login)
        {
            if (login == null) return;
            bool done = false;
            login.LoginCompleted += (s, e) => done = true;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done && clock.ElapsedMilliseconds < 60000)
            {
                foreach (var f in Forms.Application.OpenForms.Cast<Forms.Form>().ToArray())
                    if (f.InvokeRequired) f.BeginInvoke((Action)(() => { if (f.Modal) f.DialogResult = Forms.DialogResult.Cancel; f.Close(); }));
                System.Threading.Thread.Sleep(200);
            }
        }

        // The catalog palette keeps the catalogs and parts it read first: it is made afresh, on the data of the test that calls
        // this, by the next command that needs it (as in a new session).
        public static void NewCatalogPalette()
        {
            Type palette = typeof(prideRa.Commands).Assembly.GetType("prideRa.CatalogPalette");
            var paletteSet = (Autodesk.AutoCAD.Windows.PaletteSet)palette.GetField("psPaletteSet").GetValue(null);
            if (paletteSet != null) paletteSet.Visible = false;
            palette.GetField("psPaletteSet").SetValue(null, null);
            prideRa.CatalogPaletteControl.catalogReaderControl1 = null;
        }

        // The catalog palette made (CatInit) and searching by part number, as its search menu sets it: under Mono a new
        // settings store gave the catalog reader an empty search mode, in which a part-number search finds nothing.
        public static void PaletteSearchingByPartNumber()
        {
            Run(null, "CatInit");
            prideRa.CatalogPaletteControl.catalogReaderControl1.SearchByPart();
        }

        // 008's test catalog data (enterprise Acme, id 1, code ACM; catalog 10) made in dir with its catalog named TST, the
        // part SQL given run on the catalog, and made the data path; the Action puts the data path and Active_Catalogs.xml back.
        public static Action TstCatalog(string dir, string partSql)
        {
            string old = Mitavan.Lib.PMPointer.GetDataPath(), active = Mitavan.Lib.PMPointer.GetCatalogsActivePath();
            byte[] saved = File.Exists(active) ? File.ReadAllBytes(active) : null;
            Directory.CreateDirectory(dir);
            Program.Tests.EnterpriseManagerControl.CatalogData.Make(dir);
            foreach (string db in new[] { "master.db", Path.Combine("1", "Catalogs", "10.db") })
                using (var c = new System.Data.SQLite.SQLiteConnection("Data Source=" + Path.Combine(dir, db) + (db == "master.db" ? "" : ";Password=CATALOG_DB_PASSWORD")))
                using (var cmd = new System.Data.SQLite.SQLiteCommand("UPDATE CAT_INFO SET CAT_CODE = 'TST'" + (db == "master.db" ? "" : "; " + partSql), c))
                {
                    c.Open();
                    cmd.ExecuteNonQuery();
                }
            var catalogs = new System.Data.DataSet();
            catalogs.ReadXml(active, System.Data.XmlReadMode.ReadSchema);
            catalogs.Tables["cat"].Rows[0]["CAT_CODE"] = "TST";
            catalogs.WriteXml(active, System.Data.XmlWriteMode.WriteSchema);
            Mitavan.Lib.PMPointer.SaveDataPath(dir);
            return () =>
            {
                Mitavan.Lib.PMPointer.SaveDataPath(old);
                if (saved != null) File.WriteAllBytes(active, saved); else File.Delete(active);
            };
        }

        public static string Run(string drawing, params string[] script)
        {
            Load();
            return Capture(() => ScriptHost.Run(drawing, new[] { "NETLOAD", Plugin }.Concat(script)));
        }

        // Calls a static method of a prideRa class that the tests cannot name (internal or private): the work a gated command does past the licence check.
        public static object Call(string type, string method, params object[] args)
        {
            var m = typeof(prideRa.Commands).Assembly.GetType("prideRa." + type, true)
                .GetMethod(method, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            try { return m.Invoke(null, args); }
            catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
        }

        static string Capture(Action a)
        {
            var output = new StringWriter();
            TextWriter old = Console.Out;
            Console.SetOut(output);
            try { a(); }
            finally { Console.SetOut(old); }
            return output.ToString();
        }
    }
}
