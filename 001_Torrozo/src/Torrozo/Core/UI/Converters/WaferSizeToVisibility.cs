/*
 * Converter that hides an element only when the bound value, with "WS" removed, parses as the
 * integer 0; every other case shows it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.UI.Converters
{
    public class WaferSizeToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object retVal;

            try
            {
                int outValue;
                // "WS0" gives Collapsed, "WS8" gives Visible, and unparsable text such as "abc"
                // also gives Visible.
                if (int.TryParse(value.ToString().Replace("WS", ""), out outValue))
                {
                    if (outValue == 0)
                        retVal = Visibility.Collapsed;
                    else
                        retVal = Visibility.Visible;
                }
                else
                    retVal = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // A null value throws in ToString; the exception is logged and the element stays
                // visible.
                LOG.Write(ex);
                retVal = Visibility.Visible;
            }

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
