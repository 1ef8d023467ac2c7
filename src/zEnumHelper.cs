/*
 * Maps enum values to and from the text of their DescriptionAttribute by reflecting over the
 * fields of T. Both directions read the same attributes, and the class keeps no state.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

public class zEnumHelper<T>
{
    /// <summary>
    /// Gets the description of the specified enum value.
    /// </summary>
    /// <param name="enumValue">The enum value.</param>
    /// <param name="defDesc">If there is no value, this string returns.</param>
    /// <returns>The description of the enum value.</returns>
    public static string GetDescription(T enumValue, string defDesc)
    {
        // The field is looked up by the value's name, so a value with no named member, such as an
        // undefined number or a combined flags value, finds no field and returns defDesc.
        FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());

        if (null != fi)
        {
            object[] attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), true);

            if (attributes != null && attributes.Length > 0)
            {
                return ((DescriptionAttribute)attributes[0]).Description;
            }
        }

        return defDesc;
    }

    /// <summary>
    /// Gets the description of the specified enum value.
    /// </summary>
    /// <param name="enumValue">The enum value.</param>
    /// <returns>The description of the enum value.</returns>
    public static string GetDescription(T enumValue)
    {
        return GetDescription(enumValue, string.Empty);
    }

    /// <summary>
    /// Gets the specific value from the specific description of the specified enum value.
    /// </summary>
    /// <param name="description">The description of enum value</param>
    /// <returns></returns>
    public static T FromDescription(string description)
    {
        Type enumType = typeof(T);
        // Fields are scanned in reflection order, and the first whose description matches exactly
        // and case-sensitively wins; with no match, default(T) is returned, which for an enum is
        // its zero value even if no member has it.
        foreach (FieldInfo field in enumType.GetFields())
        {
            object[] objs = field.GetCustomAttributes(typeof(DescriptionAttribute), true);
            if (objs != null && objs.Length > 0)
            {
                foreach (object obj in objs)
                {
                    if (((DescriptionAttribute)obj).Description.Equals(description))
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }
        }

        return default(T);
    }
}
