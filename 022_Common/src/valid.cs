/*
 * Validity checks: a string with at least one character, a finite number, an existing file or
 * folder.
 */
using System.IO;

namespace Common
{
    public class valid
    {
        public static bool str(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        public static bool dbl(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        public static bool file(string path)
        {
            return str(path) && File.Exists(path);
        }

        public static bool folder(string path)
        {
            return str(path) && Directory.Exists(path);
        }
    }
}
