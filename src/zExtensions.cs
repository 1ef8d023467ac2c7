/*
 * Collapses each run of whitespace into one replacement string, e.g. "a \t b" with "_" gives
 * "a_b", and converts an object to T through Convert.ChangeType, where null gives default(T).
 */
using System;
using System.Text.RegularExpressions;


public static class zExtensions
{
    private static readonly Regex whitespace = new Regex(@"\s+");
    public static string ReplaceWhitespace(this string input, string replacement)
    {
        return whitespace.Replace(input, replacement);
    }

    public static T ChangeType<T>(this object obj)
    {
        if (obj != null)
        {
            return (T)Convert.ChangeType(obj, typeof(T));
        }

        return default(T);
    }
}
