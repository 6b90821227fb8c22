/*
 * Converter that yields true when the bound value is zero and false for any other value or any
 * failure.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.UI.Converters
{
    public class enum2BoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isNotEnable;

            try
            {
                // Unboxing to int accepts a boxed int or an int-based enum; null or other types
                // throw, are logged and give false.
                if ((int) value == 0)
                    isNotEnable = true;
                else
                    isNotEnable = false;
            }
            catch (Exception ex)
            {
                LOG.Write(ex);
                isNotEnable = false;
            }

            return isNotEnable;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
