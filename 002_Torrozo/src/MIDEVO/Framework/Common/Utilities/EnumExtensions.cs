/*
 * Returns the text of the DescriptionAttribute on an enum member, or null when the member has
 * none.
 */
using System;
using System.Linq;
using System.Reflection;

namespace MIDEVO.Framework.Common.Utilities
{
    public static class EnumExtensions
    {
        public static string ToDescription<T>(this T enumValue) where T : IConvertible
        {
            // T must be an enum type, and enumValue must be one of its named members. An unnamed
            // value makes GetName return null, and GetField then throws.
            string enumName = Enum.GetName(typeof(T), enumValue);
            FieldInfo field = typeof(T).GetField(enumName);

            var attribute = field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false).FirstOrDefault() as System.ComponentModel.DescriptionAttribute;
            return attribute != null ? attribute.Description : null;
        }
    }
}
