using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mitavan.Lib
{
    /// <summary>
    /// Reads and writes one key of a section in an INI file (sections and keys compared without case).
    /// </summary>
    public static class INI
    {
        public static string Read(string file, string key, string section)
        {
            if (!File.Exists(file)) return string.Empty;
            string current = null;
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) { current = line.Substring(1, line.Length - 2).Trim(); continue; }
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return string.Empty;
        }

        public static void Write(string file, string key, string value, string section)
        {
            var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            int sectionAt = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
            if (sectionAt < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int end = lines.FindIndex(sectionAt + 1, l => l.Trim().StartsWith("["));
                if (end < 0) end = lines.Count;
                int keyAt = lines.FindIndex(sectionAt + 1, end - sectionAt - 1, l => l.Contains("=")
                    && string.Equals(l.Substring(0, l.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase));
                if (keyAt >= 0) lines[keyAt] = key + "=" + value;
                else lines.Insert(end, key + "=" + value);
            }
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(file, lines);
        }
    }
}
