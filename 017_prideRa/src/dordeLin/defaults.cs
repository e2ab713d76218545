/*
 * Holds shared static settings for jamb drawing: a registry key path, the current jamb switch and
 * sizes, and preset width and depth lists.
 */
using System;

namespace dordeLin
{
    internal class defaults
    {
        public static string softwareName = "doorWindowJambs";
        /// <summary>
        /// Built once at type initialisation as Software\, company name, \, softwareName.
        /// </summary>
        public static string regFolder = String.Concat(@"Software\", psCommon.Methods.companyName, @"\", softwareName);

        public static bool drawJambs = true;
        public static double jambWidth = 0;
        public static double jambDepth = 0;

        public static double[] defaultJambWidths = { 1, 1.5, 2, 2.5, 3 };
        public static double[] defaultJambDepths = { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5, 5, 5.5, 6 };
    }
}
