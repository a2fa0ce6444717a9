/*
 * Returns an enum value's Description attribute text, or the value's name when it has none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Security.Library
{
    public static class Extension
    {
        public static string GetDescription(this Enum value)
        {
            return value.GetType()
                .GetField(value.ToString())
                .GetCustomAttribute(typeof(DescriptionAttribute)) is DescriptionAttribute attribute ? attribute.Description : value.ToString();
        }
    }
}
