/*
 * Registers three panel manufacturers in an INI file under the common application data folder,
 * using the Windows profile-string API. WriteINI builds the path and hands it to
 * WritePanelManufacturers. That method reads the MANUFACTURERS entry count and skips any code
 * already listed. For each new code it bumps NUMENTRIES, writes the numbered entry, then writes a
 * settings section and a layers section named after the code. Every read and write goes through
 * small wrappers over the two kernel32 calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace prideRa
{
    public class ConfigurationWriter
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder result, int size, string filePath);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int WritePrivateProfileString(string section, string key, string value, string filePath);

        public static void WriteINI()
        {
            // Write to buildpnl.ini
            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LanleVel");
            string buildpnlIniPath = Path.Combine(appDataFolder, "buildpnl.ini");

            // Write panel manufacturer details to buildpnl.ini
            WritePanelManufacturers(buildpnlIniPath);
        }

        private static void WritePanelManufacturers(string buildpnlPath)
        {
            // Define panel data
            (string Code, string ThickCode, string SyladsCode, string SymbolDesignator, string AttributeTag)[] panels = new[]
            {
                ("HHN", "2", "-HC", "-HC", "C"),
                ("TLE", "4", "-TE", "-TE", "I"),
                ("TDI", "4", "-TI", "-TI", "I")
            };

            // A missing key yields the default "0", so a new file starts at zero; a non-numeric
            // stored value makes int.Parse throw.
            int manufacturerCount = GetProfileInt(buildpnlPath, "MANUFACTURERS", "NUMENTRIES", 0);

            foreach (var panel in panels)
            {
                // Check if manufacturer already exists
                if (!ManufacturerExists(buildpnlPath, "MANUFACTURERS", manufacturerCount, panel.Code))
                {
                    // The count is raised before writing, so the new code lands at the key equal
                    // to the new count: with 2 existing entries, HHN goes under key "3" and
                    // NUMENTRIES becomes "3". Raising the local count also lets the next existence
                    // check scan the entry just added.
                    manufacturerCount++;
                    WriteProfileString(buildpnlPath, "MANUFACTURERS", "NUMENTRIES", manufacturerCount.ToString());
                    WriteProfileString(buildpnlPath, "MANUFACTURERS", manufacturerCount.ToString(), panel.Code);

                    // Every new manufacturer gets "33" layers, which WritePanelDetails turns into
                    // 33 numbered layer keys.
                    WritePanelDetails(buildpnlPath, panel.Code, panel.ThickCode, panel.SyladsCode, panel.SymbolDesignator, panel.AttributeTag, "33");
                }
            }
        }

        private static bool ManufacturerExists(string file, string section, int count, string manufacturer)
        {
            // Keys "0" through count inclusive are scanned; a missing key reads back as the empty
            // default, which cannot equal a non-empty code.
            for (int i = 0; i <= count; i++)
            {
                if (GetProfileString(file, section, i.ToString(), "") == manufacturer)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Writes fixed graphic, text and bounds values plus the passed codes into a section named
        /// after the manufacturer, then a separate "&lt;code&gt; - LAYERS" section.
        /// </summary>
        private static void WritePanelDetails(string filePath, string manufacturer, string panelThk, string syladsCode, string symbolDesignator, string attributeTAG, string numLayers)
        {
            WriteProfileString(filePath, manufacturer, "PanelGraphic", "Panels_201");
            WriteProfileString(filePath, manufacturer, "PanelGraphicColor", "Red");
            WriteProfileString(filePath, manufacturer, "PanelText", "Pnltext_221");
            WriteProfileString(filePath, manufacturer, "PanelTextColor", "White");
            WriteProfileString(filePath, manufacturer, "PanelThk", panelThk);
            WriteProfileString(filePath, manufacturer, "SyladsCode", syladsCode);
            WriteProfileString(filePath, manufacturer, "TxtHeight", "6");
            WriteProfileString(filePath, manufacturer, "SymbolDesignator", symbolDesignator);
            WriteProfileString(filePath, manufacturer, "AttributeTAG", attributeTAG);
            WriteProfileString(filePath, manufacturer, "LowerX", "-40.0");
            WriteProfileString(filePath, manufacturer, "UpperX", "40.0");
            WriteProfileString(filePath, manufacturer, "LowerY", "-40.0");
            WriteProfileString(filePath, manufacturer, "UpperY", "40.0");
            WriteProfileString(filePath, manufacturer, "TxtPosition", "2.0");

            // Writing layers
            WriteProfileString(filePath, $"{manufacturer} - LAYERS", "NumLayers", numLayers);
            // The bound comes from parsing numLayers, so "33" writes keys 1 to 33 with values
            // Layer1 to Layer33.
            for (int i = 1; i <= int.Parse(numLayers); i++)
            {
                WriteProfileString(filePath, $"{manufacturer} - LAYERS", i.ToString(), $"Layer{i}");
            }
        }

        private static int GetProfileInt(string filePath, string section, string key, int defaultValue)
        {
            StringBuilder result = new StringBuilder(255);
            // The returned character count is ignored; values longer than the 255-character buffer
            // come back truncated.
            GetPrivateProfileString(section, key, defaultValue.ToString(), result, 255, filePath);
            return int.Parse(result.ToString());
        }

        private static string GetProfileString(string filePath, string section, string key, string defaultValue)
        {
            StringBuilder result = new StringBuilder(255);
            GetPrivateProfileString(section, key, defaultValue, result, 255, filePath);
            return result.ToString();
        }

        private static void WriteProfileString(string filePath, string section, string key, string value)
        {
            // The section is created if absent, and an existing key is overwritten.
            WritePrivateProfileString(section, key, value, filePath);
        }
    }
}
