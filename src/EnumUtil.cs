using System;
using System.Collections.Generic;
using System.ComponentModel;

/// <summary>
/// Enum helpers.
/// </summary>
public static class EnumUtil<T> where T : struct
{
    /// <summary>
    /// Every value with its [Description], or its name where it has none.
    /// </summary>
    public static Dictionary<T, string> GetDescriptions()
    {
        Dictionary<T, string> descriptions = new Dictionary<T, string>();
        foreach (T value in Enum.GetValues(typeof(T)))
        {
            string name = value.ToString();
            object[] attrs = typeof(T).GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false);
            descriptions[value] = attrs.Length > 0 ? ((DescriptionAttribute)attrs[0]).Description : name;
        }
        return descriptions;
    }
}
