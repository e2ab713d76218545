/*
 * Extension methods converting a string to int, long, double or its first character; numeric ones
 * delegate to Convert, so null gives 0 and malformed text throws.
 */
#region

using System.Linq;
using System;
using System.Runtime.CompilerServices;

#endregion

namespace PartPreview;

internal static class StringExt
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ToInt32(this string value)
    {
        return Convert.ToInt32(value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static long ToInt64(this string value)
    {
        return Convert.ToInt64(value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static double ToDouble(this string value)
    {
        return Convert.ToDouble(value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static char ToChar(this string value)
    {
        var c = value.ToCharArray();
        // An empty string gives '\0', the default char, instead of throwing.
        return c.FirstOrDefault();
    }
}
