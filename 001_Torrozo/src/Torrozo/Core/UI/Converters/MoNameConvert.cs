/*
 * Single-value converters turn an MOLineDataItem into a display name, a height, a Canvas top and a
 * brush. Height and top both scale MoRemainedPercentage linearly and clamp the result, so ratios
 * below 0 or above 1 pin to the ends of their range. Each expects the bound value to be an
 * MOLineDataItem, and a null value yields a fixed default.
 */
using System;
using System.Windows.Data;
using Torrozo.Core.UI.ControlDataContext;

namespace Torrozo.Core.UI.Converters
{
    public class MoNameConvert : IValueConverter
    {
        public object Convert(object MoLineData, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // 名字 ("name") is the placeholder shown while no line data is bound.
            string newStrNmae = "名字";

            if(MoLineData != null)
            {
                // Doubling each underscore keeps it literal where WPF treats a single underscore
                // as an access-key marker; a non-null value of another type makes the as-cast
                // null, and this line throws.
                newStrNmae = ((MoLineData as MOLineDataItem).DisplayName).Replace("_", "__");
            }            
          
            return newStrNmae;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class MoSourceHeightConvert : IValueConverter
    {
        public object Convert(object MoLineData, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null data shows the full height of 37.
            double newDoubleHeight = 37;

            if (MoLineData != null)
            {
                // Maps the ratio 0..1 to 4..37: 0.5 gives 4 + 16.5 = 20.5, 1.2 gives 43.6 and is
                // clamped to 37, and a negative ratio clamps to 4.
                newDoubleHeight = 4 + ((MoLineData as MOLineDataItem).MoRemainedPercentage) * 33;
                if (newDoubleHeight > 37)
                    newDoubleHeight = 37;
                if (newDoubleHeight < 4)
                    newDoubleHeight = 4;
            }

            return newDoubleHeight;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class MoSourceCanvasTopConvert : IValueConverter
    {
        public object Convert(object MoLineData, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null data uses 237, the same top as a full ratio.
            double newCanvasTop = 237;

            if (MoLineData != null)
            {
                // Maps 0..1 to 273..237, so the top moves up as the ratio grows; 0.5 gives 273 −
                // 18 = 255.
                newCanvasTop = 273 - ((MoLineData as MOLineDataItem).MoRemainedPercentage) * 36;
                if (newCanvasTop < 237)
                    newCanvasTop = 237;
                if (newCanvasTop > 273)
                    newCanvasTop = 273;
            }

            return newCanvasTop;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class MoColorConvert : IValueConverter
    {
        public object Convert(object MoLineData, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Pink marks a remaining-weight alarm; green is used otherwise and also for null data.
            System.Windows.Media.SolidColorBrush tempBrush = System.Windows.Media.Brushes.Green;

            if (MoLineData != null)
            {
                if ((MoLineData as MOLineDataItem).IsMoRemainedWeightAlarm)
                {
                    tempBrush = System.Windows.Media.Brushes.Pink;
                }
                else
                {
                    tempBrush = System.Windows.Media.Brushes.Green;
                }
            }

            return tempBrush;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
