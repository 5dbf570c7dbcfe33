/*
 * Turns an enum value into display text, preferring its DescriptionAttribute over the member name.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace FensaNix.Helpers
{
    public static class EnumHelper
    {
        public static string GetEnumDescription(Enum value)
        {
            // Looks up the field named after the value, so PhaseReason.HUMAN_ERROR gives "Human
            // Error", while a member without the attribute returns its own name.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            DescriptionAttribute[] attributes =
                                (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
}
