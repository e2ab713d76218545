/*
 * Reads preference objects, display colours and support paths from the running application through
 * COM. Every getter first looks up the current-version ProgID under the CurVer registry key,
 * attaches to the live instance with Marshal.GetActiveObject and then reads one property from its
 * Preferences. Nothing is cached, so each call repeats the registry lookup and the attach. The two
 * colour tests check the model-space background against fixed values by exact match, so any other
 * colour makes both return false.
 */
using Autodesk.AutoCAD.Interop;
using Microsoft.Win32;
using System;
using System.Security.Permissions;


namespace nordeTix
{
    [SecurityPermission(SecurityAction.LinkDemand,Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class Options
    {
        public static AcadPreferences getOptions()
        {
            // GetActiveObject throws a COMException when no instance of the ProgID is running.
            AcadApplication app = (AcadApplication)System.Runtime.InteropServices.Marshal.GetActiveObject(GetACAD_CurrentVersion());
            return app.Preferences;
        }

        public static AcadPreferencesFiles getOptionsFiles()
        {
            AcadApplication app = (AcadApplication)System.Runtime.InteropServices.Marshal.GetActiveObject(GetACAD_CurrentVersion());
            return app.Preferences.Files;
        }

        public static uint getBackgroundColorLayoutSpace()
        {
            AcadApplication app = (AcadApplication)System.Runtime.InteropServices.Marshal.GetActiveObject(GetACAD_CurrentVersion());
            return app.Preferences.Display.GraphicsWinLayoutBackgrndColor;
        }

        public static uint getBackgroundColorModelSpace()
        {
            AcadApplication app = (AcadApplication)System.Runtime.InteropServices.Marshal.GetActiveObject(GetACAD_CurrentVersion());
            return app.Preferences.Display.GraphicsWinModelBackgrndColor;
        }

        public static string getSupportPaths()
        {
            AcadApplication app = (AcadApplication)System.Runtime.InteropServices.Marshal.GetActiveObject(GetACAD_CurrentVersion());
            return app.Preferences.Files.SupportPath;
        }

        private static string GetACAD_CurrentVersion()
        {
            string app_name = "AutoCAD.Application";
            // The default value of CurVer holds the versioned ProgID, so the attach goes to
            // whichever version is registered as current.
            string result = GetString(@"HKEY_CLASSES_ROOT\" + app_name + @"\CurVer");
            return result;
        }

        private static string GetString(string keyName)
        {
            // The third argument is returned when the key exists but has no default value.
            string result = Registry.GetValue(keyName, "", "").ToString();
            return result;
        }

        public static uint getBackgroundColorPaperSpace()
        {
            // Paper space has no setting of its own here, so it reads the layout background.
            return Options.getBackgroundColorLayoutSpace();
        }

        public static bool isBackgroundColorModelSpaceBlack()
        {
            uint clrModelSpace = getBackgroundColorModelSpace();
            if (clrModelSpace == 0) return true;
            return false;
        }

        public static bool isBackgroundColorModelSpaceWhite()
        {
            uint clrModelSpace = getBackgroundColorModelSpace();
            // Only this exact value counts, so a near-white colour returns false.
            if (clrModelSpace == 16777215) return true;
            return false;
        }


    }
}
