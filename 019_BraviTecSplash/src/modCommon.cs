/*
 * Wraps the Windows private-profile API to read and write keys in INI files.
 */
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualBasic;

namespace BraviTecSplash
{

    static class modCommon
    {
        /// <summary>
        /// The ANSI entry point with VB by-ref string marshalling, which Read_INI relies on by
        /// passing every string by ref.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, StringBuilder lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
        public static string Read_INI(string INIFile, string Section, string Key, string sDefault)
        {
            // The API copies at most Capacity - 1 characters, so a value longer than 255
            // characters comes back cut short.
            StringBuilder temp = new StringBuilder(256);
            int i = GetPrivateProfileString(ref Section, ref Key, ref sDefault, temp, temp.Capacity, ref INIFile);
            // i is the number of characters copied. Zero, whether from a missing key or from an
            // empty default, gives an empty string.
            if (i > 0)
            {
                return temp.ToString().Substring(0, i);
            }
            return string.Empty;
        }
        /// <summary>
        /// Per the Windows API, a null Key deletes the whole section and a null Value deletes only
        /// that key.
        /// </summary>
        public static bool Write_INI(string INIFile, string Section, string Key, string Value)
        {
            return WritePrivateProfileString(Section, Key, Value, INIFile);
        }
    }
}
