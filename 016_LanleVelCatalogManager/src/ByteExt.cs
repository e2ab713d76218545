/*
 * Extension methods that turn a byte or long into a bool through Convert.ToBoolean, so any nonzero
 * value, such as 2, gives true and only zero gives false.
 */
using System;

namespace LanleVel.CatalogManager
{
    internal static class ByteExt
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static bool ToBool(this byte value) { return Convert.ToBoolean(value); }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static bool ToBool(this long value) { return Convert.ToBoolean(value); }
    }
}
