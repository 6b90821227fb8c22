/*
 * Holds shared colour brushes for drawing susceptor pockets and picks one from processing status,
 * wafer material or wafer status. GetNotchBackgroundBrush applies an order of precedence and then
 * falls back to the two GetBrush overloads, which map enum values onto the static brushes. Every
 * call returns one of the same static instances, so changing a brush's Color or reassigning a
 * field changes it everywhere it is used.
 */
using System.Windows.Media;
using Torrozo.Core.Equipment.SusceptorDefine;

namespace Torrozo.Core.UI.Control
{
    /// <summary>
    /// 基座Brush
    /// </summary>
    public class SusceptorBrush
    {
        /// <summary>
        /// 即将进入腔体的基座背景
        /// </summary>
        public static SolidColorBrush OnEnteringBrush = new SolidColorBrush(Colors.LightCyan);
        /// <summary>
        /// Load Module的背景色
        /// </summary>
        public static SolidColorBrush BackgroundBrush = new SolidColorBrush(Color.FromArgb(255, 163, 168, 181));
        /// <summary>
        /// 画笔颜色
        /// </summary>
        public static SolidColorBrush StrokeBrush = new SolidColorBrush(Colors.Black);

        /// <summary>
        /// 蓝宝石
        /// </summary>
        public static SolidColorBrush SapphireBrush = new SolidColorBrush(Color.FromRgb(252, 239, 239));
        /// <summary>
        /// 硅芯片
        /// </summary>
        public static SolidColorBrush SiliconChipBrush = new SolidColorBrush(Colors.White);
        /// <summary>
        /// 硅碳化
        /// </summary>
        public static SolidColorBrush SiliconCarbidBrush = new SolidColorBrush(Color.FromRgb(118, 140, 145));
        /// <summary>
        /// 钻石
        /// </summary>
        public static SolidColorBrush DiamondBrush = new SolidColorBrush(Colors.LightBlue);
        /// <summary>
        /// 陪片
        /// </summary>
        public static SolidColorBrush DummyBrush = new SolidColorBrush(Colors.Yellow);
        /// <summary>
        /// 空格
        /// </summary>
        public static SolidColorBrush EmptyBrush = new SolidColorBrush(Color.FromRgb(59, 59, 59));
        /// <summary>
        /// 未处理
        /// </summary>
        public static SolidColorBrush UnprocessedBrush = new SolidColorBrush(Colors.White);
        /// <summary>
        /// 处理中
        /// </summary>
        public static SolidColorBrush ProcessingBrush = new SolidColorBrush(Colors.Green);
        /// <summary>
        /// 已处理
        /// </summary>
        public static SolidColorBrush ProcessedBrush = new SolidColorBrush(Colors.Blue);
        /// <summary>
        /// 处理错误
        /// </summary>
        public static SolidColorBrush ErrorBrush = new SolidColorBrush(Colors.Red);

        /// <summary>
        /// 获取基座背景
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static SolidColorBrush GetBrush(SusceptorStatus status)
        {
            // Processing and Processing2 share the green brush, and Error and Skipped share the
            // red one; Empty and any value not listed fall through to EmptyBrush.
            switch (status)
            {
                case SusceptorStatus.Unprocessed:
                    return UnprocessedBrush;
                case SusceptorStatus.Processing:
                case SusceptorStatus.Processing2:
                    return ProcessingBrush;
                case SusceptorStatus.Processed:
                    return ProcessedBrush;
                case SusceptorStatus.Error:
                case SusceptorStatus.Skipped:
                    return ErrorBrush;

                case SusceptorStatus.Empty:
                default:
                    return EmptyBrush;
            }
        }
        /// <summary>
        /// 获取基座背景
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static SolidColorBrush GetBrush(WaferType type)
        {
            // Empty and any material not listed map to EmptyBrush, the same brush used for an
            // empty susceptor status.
            switch (type)
            {
                case WaferType.Sapphire:
                    return SapphireBrush;
                case WaferType.SiliconChip:
                    return SiliconChipBrush;
                case WaferType.SiliconCarbid:
                    return SiliconCarbidBrush;
                case WaferType.Diamond:
                    return DiamondBrush;
                case WaferType.Empty:
                default:
                    return EmptyBrush;
            }
        }

        /// <summary>
        /// 获取格背景颜色
        /// </summary>
        /// <param name="susceptorStatus"></param>
        /// <param name="waferType"></param>
        /// <param name="waferStatus"></param>
        /// <returns></returns>
        public static SolidColorBrush GetNotchBackgroundBrush(SusceptorStatus susceptorStatus, WaferType waferType, WaferStatus waferStatus)
        {
            // Precedence runs as follows: an empty wafer type wins over everything, then dummy
            // status, then material colour while the susceptor status is Empty, and otherwise the
            // processing-status colour. For example, Sapphire, Normal and Processing give
            // ProcessingBrush, while Sapphire, Normal and Empty give SapphireBrush.
            if (waferType == WaferType.Empty)
                return EmptyBrush;
            if (waferStatus == WaferStatus.Dummy)
                return DummyBrush;
            else if (susceptorStatus == SusceptorStatus.Empty)
                return GetBrush(waferType);
            else
                return GetBrush(susceptorStatus);
        }
    }
}
