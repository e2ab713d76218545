/*
 * Holds static door and window jamb settings: a registry key path under the company name, a
 * drawJambs flag, the current jamb width and depth, and preset width and depth lists rising in 0.5
 * steps.
 */
namespace dordeLin
{
    class defaults
    {
        public static string softwareName = "doorWindowJambs";
        public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;
        public static bool drawJambs = true;
        public static double jambWidth = 0.0;
        public static double jambDepth = 0.0;

        public static double[] defaultJambWidths = { 1.0, 1.5, 2.0, 2.5, 3.0 };
        public static double[] defaultJambDepths = { 1.0, 1.5, 2.0, 2.5, 3.0, 3.5, 4.0, 4.5, 5.0, 5.5, 6.0 };
    }
}
