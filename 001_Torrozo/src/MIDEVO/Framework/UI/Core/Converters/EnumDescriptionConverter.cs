/*
 * Turns an enum value into display text for WPF bindings. It uses the text of a
 * DescriptionAttribute on the value's member when one is found, and otherwise the value's own
 * name. Conversion back always yields an empty string.
 */
using MIDEVO.Framework.Common.SubstrateTrackings;
using System;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Markup;

namespace MIDEVO.Framework.UI.Core.Converters
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;

    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Enum enumObj = (Enum)value;
            // A null source gives null, so the bound target shows nothing.
            if (enumObj == null)
            {
                return null;
            }
            string desc = GetEnumDescription(enumObj);
            // A null or empty description falls back to the value's name.
            return !string.IsNullOrEmpty(desc) ? desc : enumObj.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }

        //根据枚举值获取特性值
        private string GetEnumDescription(Enum enumObj)
        {
            if (enumObj == null)
            {
                return string.Empty;
            }
            // GetField finds nothing for combined flags or undefined numeric values, so the
            // value's text is returned then.
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());
            if (fieldInfo == null)
            {
                return enumObj.ToString();
            }
            object[] objAttrs = fieldInfo.GetCustomAttributes(false);

            if (objAttrs == null || objAttrs.Length == 0)
            {
                return enumObj.ToString();
            }

            // Only the first attribute on the member is checked. If it is some other attribute,
            // the result is null and Convert shows the name instead; a member marked only with
            // Description("Open") shows Open.
            System.ComponentModel.DescriptionAttribute da = objAttrs[0] as System.ComponentModel.DescriptionAttribute;
            return da?.Description;
        }
    }
}
