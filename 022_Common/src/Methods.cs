/*
 * Shared helpers: array resizing, the HKCU recent-value lists the dialogs remember, and small
 * string and message helpers. A single remembered value is a string value named after the control
 * under HKEY_CURRENT_USER\regFolder. A recent list (readLast05/50, saveLast05/10/50) is a subkey
 * named after the control, holding the entries as values "0", "1", ... with the newest first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Common
{
    public class Methods
    {
        /// <summary>
        /// Returns a new one-dimensional array of the same element type holding the first
        /// min(old, new) elements; the rest keep the element type's default. The argument is left
        /// as it was, so callers assign the result back.
        /// </summary>
        public static Array ResizeArray(Array oldArray, int newSize)
        {
            Type elementType = oldArray.GetType().GetElementType();
            Array newArray = Array.CreateInstance(elementType, newSize);
            int preserveLength = Math.Min(oldArray.Length, newSize);
            if (preserveLength > 0)
                Array.Copy(oldArray, newArray, preserveLength);
            return newArray;
        }

        /// <summary>
        /// Two-dimensional form: columns first, then rows. The shared cells are kept, the array
        /// passed is replaced and also returned.
        /// </summary>
        public static T[,] ResizeArray<T>(ref T[,] original, int cols, int rows)
        {
            T[,] newArray = new T[rows, cols];
            int minRows = Math.Min(rows, original.GetLength(0));
            int minCols = Math.Min(cols, original.GetLength(1));
            for (int i = 0; i < minRows; i++)
                for (int j = 0; j < minCols; j++)
                    newArray[i, j] = original[i, j];
            original = newArray;
            return newArray;
        }

        public static string readLast(string regFolder, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regFolder))
            {
                if (key == null) return null;
                object value = key.GetValue(name);
                return value == null ? null : value.ToString();
            }
        }

        public static void saveLast(string regFolder, string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regFolder))
            {
                if (key != null) key.SetValue(name, value ?? "");
            }
        }

        public static void deleteRegistryKey(string regFolder, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regFolder, true))
            {
                if (key != null && key.GetValue(name) != null) key.DeleteValue(name, false);
            }
        }

        /// <summary>
        /// Deletes the subkey (with everything under it) that holds the recent list saved under
        /// name; nothing happens when there is none.
        /// </summary>
        public static void deleteRegistrySubKeys(RegistryKey key, string name)
        {
            if (key == null || !valid.str(name)) return;
            using (RegistryKey subKey = key.OpenSubKey(name))
            {
                if (subKey == null) return;
            }
            key.DeleteSubKeyTree(name);
        }

        public static string[] readLast05(string regFolder, string name) { return readLastList(regFolder, name, 5); }
        public static string[] readLast50(string regFolder, string name) { return readLastList(regFolder, name, 50); }

        public static void saveLast05(string regFolder, string name, string first, string[] values) { saveLastList(regFolder, name, first, values, 5); }
        public static void saveLast10(string regFolder, string name, string first, string[] values) { saveLastList(regFolder, name, first, values, 10); }
        public static void saveLast50(string regFolder, string name, string first, string[] values) { saveLastList(regFolder, name, first, values, 50); }

        public static void saveLast10(string regFolder, string name, string first, ListBox listBox)
        {
            List<string> values = new List<string>();
            foreach (object item in listBox.Items)
                if (item != null) values.Add(item.ToString());
            saveLastList(regFolder, name, first, values.ToArray(), 10);
        }

        private static string[] readLastList(string regFolder, string name, int max)
        {
            List<string> values = new List<string>();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regFolder + "\\" + name))
            {
                if (key != null)
                {
                    for (int i = 0; i < max; i++)
                    {
                        object value = key.GetValue(i.ToString());
                        if (value == null) break;
                        values.Add(value.ToString());
                    }
                }
            }
            return values.ToArray();
        }

        /// <summary>
        /// first goes to the top, followed by the earlier values in their order; empty entries and
        /// repeats are dropped and the list is cut to max entries.
        /// </summary>
        private static void saveLastList(string regFolder, string name, string first, string[] values, int max)
        {
            List<string> list = new List<string>();
            if (valid.str(first)) list.Add(first);
            if (values != null)
                foreach (string value in values)
                    if (valid.str(value) && !list.Contains(value) && list.Count < max)
                        list.Add(value);

            using (RegistryKey folder = Registry.CurrentUser.CreateSubKey(regFolder))
            {
                if (folder == null) return;
                deleteRegistrySubKeys(folder, name);
                using (RegistryKey key = folder.CreateSubKey(name))
                {
                    for (int i = 0; i < list.Count; i++)
                        key.SetValue(i.ToString(), list[i]);
                }
            }
        }

        public static string validateStrEndsWthBackslash(string str)
        {
            if (str != null && !str.EndsWith("\\")) str += "\\";
            return str;
        }

        /// <summary>
        /// The current time down to the millisecond, in characters a block name may hold.
        /// </summary>
        public static string dateTimeFormatted()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        public static void Message(Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
