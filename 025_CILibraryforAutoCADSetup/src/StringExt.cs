/*
 * Returns the first character of a string as a char.
 */
using System.Linq;
using System.Runtime.CompilerServices;

namespace CILibraryforAutoCADSetup
{
    internal static class StringExt
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static char ToChar(string value)
        {
            var chars = value.ToCharArray();
            // An empty string gives '\0', and a null string throws at ToCharArray above.
            return chars.FirstOrDefault();
        }
    }
}
