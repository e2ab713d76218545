// Stand-in of AutoCAD's COM registration (part of the AutoCAD stand-in host): AutoCAD names its current version's ProgID
// under HKEY_CLASSES_ROOT\AutoCAD.Application\CurVer and registers its application object (Autodesk.AutoCAD.Interop) where
// Marshal.GetActiveObject finds it. Mono has no running object table (GetActiveObject throws NotImplementedException), so
// at start the host writes CurVer into Mono's registry and patches GetActiveObject in its own process with Harmony to
// answer the stand-in's application object for AutoCAD's ProgIDs; any other ProgID goes on to Mono as before.
// CurVer is written as a per-user registration is on Windows, under HKEY_CURRENT_USER\Software\Classes (Mono's user
// store, which any user can write); Windows merges those keys into HKEY_CLASSES_ROOT, Mono does not, so Registry.GetValue
// is patched too: a HKEY_CLASSES_ROOT key found in the user's classes answers from there, any other goes on to Mono.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop;
using HarmonyLib;
using Microsoft.Win32;

namespace Autodesk.AutoCAD.Interop
{
    // The application object and its preferences: the display colours (model space black, layouts white, as OLE colours)
    // and the support path (the host's own folder).
    sealed class HostApplication : AcadApplication, AcadPreferences, AcadPreferencesFiles, AcadPreferencesDisplay
    {
        internal static readonly HostApplication Instance = new HostApplication();
        public AcadPreferences Preferences => this;
        public AcadPreferencesFiles Files => this;
        public AcadPreferencesDisplay Display => this;
        public string SupportPath { get; set; } = Path.GetDirectoryName(typeof(HostApplication).Assembly.Location);
        public uint GraphicsWinModelBackgrndColor { get; set; } = 0x000000;
        public uint GraphicsWinLayoutBackgrndColor { get; set; } = 0xFFFFFF;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    static class ComAttach
    {
        const string ProgId = "AutoCAD.Application";
        static bool patched;

        internal static void Register()
        {
            if (Type.GetType("Mono.Runtime") == null) return;
            // Written once, as AutoCAD's setup does.
            string key = UserClasses + ProgId + @"\CurVer", curVer = ProgId + "." + Core.Application.Version.ToString(2);
            if (!curVer.Equals(Registry.GetValue(key, "", null))) Registry.SetValue(key, "", curVer);
            if (patched) return;
            patched = true;
            var harmony = new Harmony("acadstub.comattach");
            harmony.Patch(AccessTools.Method(typeof(Marshal), nameof(Marshal.GetActiveObject), new[] { typeof(string) }),
                prefix: new HarmonyMethod(typeof(ComAttach), nameof(GetActiveObject)));
            harmony.Patch(AccessTools.Method(typeof(Registry), nameof(Registry.GetValue)), prefix: new HarmonyMethod(typeof(ComAttach), nameof(GetClassesRootValue)));
        }

        const string ClassesRoot = @"HKEY_CLASSES_ROOT\", UserClasses = @"HKEY_CURRENT_USER\Software\Classes\";

        // Harmony's prefix: HKEY_CLASSES_ROOT as Windows merges it, the user's classes before the machine's.
        static bool GetClassesRootValue(string keyName, string valueName, ref object __result)
        {
            if (keyName == null || !keyName.StartsWith(ClassesRoot, StringComparison.OrdinalIgnoreCase)) return true;
            __result = Registry.GetValue(UserClasses + keyName.Substring(ClassesRoot.Length), valueName, null);
            return __result == null;
        }

        // Harmony's prefix: AutoCAD's ProgIDs (with or without the version) answer the application object.
        static bool GetActiveObject(string progID, ref object __result)
        {
            if (progID == null || !progID.StartsWith(ProgId, StringComparison.OrdinalIgnoreCase)) return true;
            __result = HostApplication.Instance;
            return false;
        }
    }
}
