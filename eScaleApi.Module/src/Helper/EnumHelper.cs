/*
 * Extension method that returns the text of an enum value's Description attribute, or the value's
 * own name when that field has no such attribute.
 */
using System;
using System.ComponentModel;

namespace eScaleApi.Module.Helper
{
    public static class EnumHelper
    {
         public static string GetEnumDescription(this Enum value)
         {
            System.Reflection.FieldInfo fi =
                value.GetType().GetField(value.ToString());

            DescriptionAttribute attribute =
                (DescriptionAttribute)Attribute.GetCustomAttribute(
                fi, typeof(DescriptionAttribute));

            // For example, SendType.Goods has no Description attribute, so this returns "Goods".
            return attribute == null ? value.ToString() : attribute.Description;
         }
    }
}
