/*
 * Three multi-value converters read the same four bound values and turn them into a display
 * number, a warning brush and a warning tooltip. Indices 0 to 2 hold AnalogDeviceDataItem
 * instances for the O3, N2 and dilution flows, and index 3 holds an auto-mode bool. Each converter
 * gives its default unless index 0 is an AnalogDeviceDataItem. In auto mode, with all three
 * devices present, the converters use all three; otherwise they look only at the first device.
 */
using System;
using System.Text;
using System.Windows.Data;
using Torrozo.Core.UI.ControlDataContext;
using System.Windows.Media;

namespace Torrozo.Core.UI.Converters
{
    public class MFC4ContentConvert : IMultiValueConverter
    {
        /// <summary>
        /// Returns an empty string when index 0 is not an AnalogDeviceDataItem; index 3 must be a
        /// boxed bool, or the cast throws.
        /// </summary>
        public object Convert(object[] FlowMOSourceDataList, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string newStrContent = "";

            AnalogDeviceDataItem mfcO3Data = FlowMOSourceDataList[0] as AnalogDeviceDataItem;
            AnalogDeviceDataItem mfcN2Data = FlowMOSourceDataList[1] as AnalogDeviceDataItem;
            AnalogDeviceDataItem mfcNDilData = FlowMOSourceDataList[2] as AnalogDeviceDataItem;

            if (mfcO3Data != null)
            {
                bool autoMode = (bool)FlowMOSourceDataList[3];

                // Auto mode only counts when both other devices are present; otherwise the code
                // falls back to the first device's raw feedback.
                if (autoMode && (mfcN2Data != null) && (mfcNDilData != null))
                {
                    if (mfcO3Data == null)
                        return newStrContent;
                    double oz = mfcO3Data.FeedBack;
                    double n2 = mfcN2Data.FeedBack;
                    double ndil = mfcNDilData.FeedBack;
                    // Computes oz * n2 / (oz + ndil). With oz 2, n2 50 and ndil 8, the sum is 10
                    // and the result of 10 shows as 10.0. With oz 1, n2 3 and ndil 2, the result
                    // is 1 and shows as 1.00.
                    double injectSum = oz + ndil;
                    // A zero sum would divide by zero, so the converter shows 0.00 instead; the
                    // comparison is exact, so only a sum of exactly zero takes this branch.
                    if (injectSum == 0.0f)
                    {
                        newStrContent = "0.00";
                    }
                    else
                    {
                        double convcResult = oz * n2 / injectSum;
                        newStrContent = convcResult >= 10.0 ? convcResult.ToString("0.0") : convcResult.ToString("0.00");
                    }
                }
                else
                {
                    // Fewer decimals as the value grows: 12345.6 shows as 12346, 25.34 as 25.3 and
                    // 3.456 as 3.46.
                    if (mfcO3Data == null)
                        newStrContent = "-";
                    else if (mfcO3Data.FeedBack >= 10000)
                        newStrContent = mfcO3Data.FeedBack.ToString("F0");
                    else if (mfcO3Data.FeedBack >= 10)
                        newStrContent = mfcO3Data.FeedBack.ToString("0.0");
                    else
                        newStrContent = mfcO3Data.FeedBack.ToString("0.00");
                }
            }            
          
            return newStrContent;
        }

        /// <summary>
        /// Conversion back to the devices is not supported; null is returned.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class MFC4ColorConvert : IMultiValueConverter
    {
        /// <summary>
        /// Starts transparent for no warning; any checked device with IsWarning sets red, and later
        /// checks can only set red again, never clear it.
        /// </summary>
        public object Convert(object[] FlowMOSourceDataList, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush newColor = Brushes.Transparent;

            AnalogDeviceDataItem mfcO3Data = FlowMOSourceDataList[0] as AnalogDeviceDataItem;
            AnalogDeviceDataItem mfcN2Data = FlowMOSourceDataList[1] as AnalogDeviceDataItem;
            AnalogDeviceDataItem mfcNDilData = FlowMOSourceDataList[2] as AnalogDeviceDataItem;

            if (mfcO3Data != null)
            {
                bool autoMode = (bool)FlowMOSourceDataList[3];

                // In auto mode, a warning on any one of the three devices turns the brush red.
                if (autoMode && (mfcN2Data != null) && (mfcNDilData != null))
                {
                    if (mfcO3Data.IsWarning)
                    {
                        newColor = Brushes.Red;
                    }
                    if (mfcN2Data.IsWarning)
                    {
                        newColor = Brushes.Red;
                    }
                    if (mfcNDilData.IsWarning)
                    {
                        newColor = Brushes.Red;
                    } 
                }
                else
                {
                    // Outside auto mode, or when a partner device is missing, only the first
                    // device's warning counts.
                    if ((mfcO3Data != null) && (mfcO3Data.IsWarning))
                    {
                        newColor = Brushes.Red;
                    }
                }
            }           

            return newColor;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class MFC4ToolTipConvert : IMultiValueConverter
    {
        /// <summary>
        /// Adds one line per warning device with its id, name (设备名) and flow (流量) to one decimal; a
        /// flow of 12.34 reads 12.3.
        /// </summary>
        public object Convert(object[] FlowMOSourceDataList, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            StringBuilder newToolTip = new StringBuilder();

            AnalogDeviceDataItem mfcO3Data = FlowMOSourceDataList[0] as AnalogDeviceDataItem;
            AnalogDeviceDataItem mfcN2Data = FlowMOSourceDataList[1] as AnalogDeviceDataItem;
            AnalogDeviceDataItem mfcNDilData = FlowMOSourceDataList[2] as AnalogDeviceDataItem;

            if (mfcO3Data != null)
            {
                bool autoMode = (bool)FlowMOSourceDataList[3];

                // Picks devices the same way as the colour converter, so the tooltip lines match
                // the red state.
                if (autoMode && (mfcN2Data != null) && (mfcNDilData != null))
                {
                    if (mfcO3Data.IsWarning)
                    {
                        newToolTip.AppendLine($"mfc:{mfcO3Data.DeviceId},设备名:{mfcO3Data.DeviceName} 报警! 流量：{mfcO3Data.FeedBack.ToString("F1")}");
                    }
                    if (mfcN2Data.IsWarning)
                    {
                        newToolTip.AppendLine($"mfc:{mfcN2Data.DeviceId},设备名:{mfcN2Data.DeviceName} 报警! 流量：{mfcN2Data.FeedBack.ToString("F1")}");
                    }
                    if (mfcNDilData.IsWarning)
                    {
                        newToolTip.AppendLine($"mfc:{mfcNDilData.DeviceId},设备名:{mfcNDilData.DeviceName} 报警! 流量：{mfcNDilData.FeedBack.ToString("F1")}");
                    }
                }
                else
                {
                    if ((mfcO3Data != null) && (mfcO3Data.IsWarning))
                    {
                        newToolTip.AppendLine($"mfc:{mfcO3Data.DeviceId},设备名:{mfcO3Data.DeviceName} 报警! 流量：{mfcO3Data.FeedBack.ToString("F1")}");
                    }
                }
            }           

            // Returns the StringBuilder object rather than a string; it is empty when nothing
            // warns.
            return newToolTip;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
