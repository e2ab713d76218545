/*
 * The host's product registry key (HKCU), the same path psPreferences builds for its dialog
 * positions: Software\Autodesk\AutoCAD\R<version>.0\ACAD-1001:409.
 */
namespace prideRa
{
    public static class pInvoke
    {
        public static string GetProductKey()
        {
            return @"Software\Autodesk\AutoCAD\R" + nordeTix.Methods.acadVersion().ToString() + ".0\\ACAD-1001:409";
        }
    }
}
