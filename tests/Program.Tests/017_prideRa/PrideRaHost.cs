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
