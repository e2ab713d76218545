/*
 * String helpers: replacing every nth occurrence of a character (to wrap long tooltips) and
 * counting the occurrences of a substring.
 */
namespace Common
{
    public class Strings
    {
        /// <summary>
        /// Replaces the nth, 2nth, 3nth, ... occurrence of find with replace;
        /// replaceNth("a b c d", ' ', 2, '\n') gives "a b\nc d".
        /// </summary>
        public static string replaceNth(string str, char find, int n, char replace)
        {
            if (str == null || n <= 0) return str;
            char[] chars = str.ToCharArray();
            int count = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == find && ++count % n == 0)
                    chars[i] = replace;
            }
            return new string(chars);
        }
    }

    public class Text
    {
        /// <summary>
        /// How many times pattern occurs in text, without overlaps.
        /// </summary>
        public static int countStringOccurrences(string text, string pattern)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(pattern)) return 0;
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i, System.StringComparison.Ordinal)) != -1)
            {
                i += pattern.Length;
                count++;
            }
            return count;
        }
    }
}
