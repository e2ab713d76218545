/*
 * Reads and writes Windows INI files ("[Section]" lines, then "key=value" lines), the way
 * GetPrivateProfileString and WritePrivateProfileString do: section and key names are matched
 * without regard to case, values are trimmed, lines starting with ';' are comments, a missing file
 * or entry gives the default, and a write adds the section or key where it is missing (creating
 * the file).
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Common
{
    public class IniFile
    {
        public string path;

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        public string GetString(string section, string key, string defaultValue)
        {
            if (!File.Exists(path)) return defaultValue;
            string currentSection = null;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";")) continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                else if (currentSection != null && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(eq + 1).Trim();
                }
            }
            return defaultValue;
        }

        public int GetInteger(string section, string key, int defaultValue)
        {
            int value;
            if (int.TryParse(GetString(section, key, null), out value)) return value;
            return defaultValue;
        }

        public void WriteString(string section, string key, string value)
        {
            // As WritePrivateProfileString: no folder, no file, and no error.
            if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path)))) return;
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int sectionLine = -1;
            int insertAt = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (sectionLine >= 0) break;
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                    {
                        sectionLine = i;
                        insertAt = i + 1;
                    }
                }
                else if (sectionLine >= 0)
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && !line.StartsWith(";") && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(path, lines.ToArray());
                        return;
                    }
                    if (line.Length > 0) insertAt = i + 1;
                }
            }
            if (sectionLine < 0)
            {
                lines.Add("[" + section + "]");
                insertAt = lines.Count;
            }
            lines.Insert(insertAt, key + "=" + value);
            File.WriteAllLines(path, lines.ToArray());
        }

        public void WriteInteger(string section, string key, int value)
        {
            WriteString(section, key, value.ToString());
        }
    }

    public class Ini
    {
        private const int bufferSize = 255;

        /// <summary>
        /// The value in a 255-character buffer, as GetPrivateProfileString fills it: the text
        /// (at most 254 characters) followed by '\0' characters, so callers split on '\0'. A
        /// missing entry gives a buffer of '\0' only.
        /// </summary>
        public static string IniReadValue(string path, string section, string key)
        {
            string value = new IniFile(path).GetString(section, key, "");
            if (value.Length > bufferSize - 1) value = value.Substring(0, bufferSize - 1);
            return value.PadRight(bufferSize, '\0');
        }
    }
}
