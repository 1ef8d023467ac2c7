/*
 * Compares two byte arrays by content with the C runtime's memcmp over their common length, after
 * reference, null and length checks settle the simple cases.
 */
using System;
using System.Runtime.InteropServices;

public static class zByteArrayExtensions
{
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    static extern int memcmp(byte[] b1, byte[] b2, UIntPtr count);

    public static bool SequenceEqual(this byte[] b1, byte[] b2)
    {
        if (b1 == b2)
            return true;

        if (b1 == null || b2 == null || b1.Length != b2.Length)
            return false;

        return memcmp(b1, b2, new UIntPtr((uint)b1.Length)) == 0;
    }
}
