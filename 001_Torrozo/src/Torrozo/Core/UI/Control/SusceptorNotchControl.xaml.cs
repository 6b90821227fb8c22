/*
 * Shows a single susceptor notch as a text box that holds the notch's display number and is
 * coloured by susceptor status, wafer type and wafer status. The parent control sets these values,
 * calls Update, and receives clicks through MouseDownCallback. Hover highlighting and clicks
 * respond only while IsActive is set. Text changes are checked for a whole number, and the border
 * of the text box template turns red when the check fails.
 */
using Torrozo.Core.Equipment.SusceptorDefine;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Torrozo.Core.UI.Control
{
    public partial class SusceptorNotchControl : UserControl
    {
        public static readonly DependencyProperty DisplayIndexProperty =
        DependencyProperty.Register("DisplayIndex", typeof(int), typeof(SusceptorNotchControl), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Starts as NotKnowOrError until the parent copies the susceptor status in its Update.
        /// </summary>
        public static readonly DependencyProperty CurrentSusceptorStatusProperty =
        DependencyProperty.Register("CurrentSusceptorStatus", typeof(SusceptorStatus), typeof(SusceptorNotchControl), new FrameworkPropertyMetadata(SusceptorStatus.NotKnowOrError, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty CurrentWaferStatusProperty =
        DependencyProperty.Register("CurrentWaferStatus", typeof(WaferStatus), typeof(SusceptorNotchControl), new FrameworkPropertyMetadata(WaferStatus.NotExist, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty CurrentWaferTypeProperty =
        DependencyProperty.Register("CurrentWaferType", typeof(WaferType), typeof(SusceptorNotchControl), new FrameworkPropertyMetadata(WaferType.NotExist, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsActiveProperty =
        DependencyProperty.Register("IsActive", typeof(bool), typeof(SusceptorNotchControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsReadonlyProperty =
        DependencyProperty.Register("IsReadonly", typeof(bool), typeof(SusceptorNotchControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Set by the parent and called on mouse down with this control and a Shift flag; nothing
        /// is called while it is null or the control is inactive.
        /// </summary>
        public Action<SusceptorNotchControl, bool> MouseDownCallback;

        /// <summary>
        /// 1-based notch number, which the parent uses as a slot index after subtracting 1.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// True when the current text is non-blank and parses as an int; "12" passes, while "1a"
        /// and " " fail.
        /// </summary>
        public bool IsInputValid { get; private set; }

        public int DisplayIndex
        {
            get { return (int)GetValue(DisplayIndexProperty); }
            set { SetValue(DisplayIndexProperty, value); }
        }

        public SusceptorStatus CurrentSusceptorStatus
        {
            get { return (SusceptorStatus)GetValue(CurrentSusceptorStatusProperty); }
            set { SetValue(CurrentSusceptorStatusProperty, value); }
        }
        public WaferStatus CurrentWaferStatus
        {
            get { return (WaferStatus)GetValue(CurrentWaferStatusProperty); }
            set { SetValue(CurrentWaferStatusProperty, value); }
        }
        public WaferType CurrentWaferType
        {
            get { return (WaferType)GetValue(CurrentWaferTypeProperty); }
            set { SetValue(CurrentWaferTypeProperty, value); }
        }
        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
        public bool IsReadonly
        {
            get { return (bool)GetValue(IsReadonlyProperty); }
            set { SetValue(IsReadonlyProperty, value); }
        }


        public SusceptorNotchControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes the display number into the text box and picks the background from the brush
        /// table, and so undoes any hover colour.
        /// </summary>
        public void Update()
        {
            textBoxWafer.Text = DisplayIndex.ToString();
            textBoxWafer.Background = SusceptorBrush.GetNotchBackgroundBrush(CurrentSusceptorStatus, CurrentWaferType, CurrentWaferStatus);
        }

        /// <summary>
        /// Every render repaints from the current properties, so any change to an AffectsRender
        /// property refreshes the text and colour.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Update();
        }

        private void textBoxWafer_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!IsActive)
                return;

            // Only empty notches get the hover brush, so occupied notches keep their wafer colour.
            if (CurrentWaferType == WaferType.NotExist)
                textBoxWafer.Background = SusceptorBrush.OnEnteringBrush;
        }

        private void textBoxWafer_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!IsActive)
                return;

            // Leaving resets to EmptyBrush rather than recomputing the brush table, so the next
            // Update may give a different colour.
            if (CurrentWaferType == WaferType.NotExist)
                textBoxWafer.Background = SusceptorBrush.EmptyBrush;
        }

        private void textBoxWafer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsActive && MouseDownCallback != null)
            {
                // Shift counts only while IsReadonly is true; otherwise the flag passed is always
                // false.
                MouseDownCallback(this, IsReadonly && (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)));
            }

            // Leaving the event unhandled lets the text box process the mouse press as usual.
            e.Handled = false;
        }

        private void textBoxWafer_TextChanged(object sender, TextChangedEventArgs e)
        {
            int displayIdx;
            this.IsInputValid = !string.IsNullOrWhiteSpace(textBoxWafer.Text) && int.TryParse(textBoxWafer.Text, out displayIdx);

            // handle border color
            var border = this.FindFirstVisualChild<Rectangle>(textBoxWafer, "rectangle1");
            // The rectangle exists only once the template is applied, so early text changes skip
            // the border update.
            if (border != null)
                border.Stroke = new SolidColorBrush(this.IsInputValid ? Colors.Black : Colors.Red);
        }

        /// <summary>
        /// Depth-first search of the visual tree under obj for the first element of type T whose
        /// Name equals childName; returns null if none is found.
        /// </summary>
        T FindFirstVisualChild<T>(DependencyObject obj, string childName)
        where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child is T t && child.GetValue(FrameworkElement.NameProperty).ToString() == childName)
                {
                    return t;
                }
                else
                {
                    // Recurses into each child that does not match, so a match deeper in an
                    // earlier child wins over a later sibling.
                    T childOfChild = FindFirstVisualChild<T>(child, childName);
                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }
            }
            return null;
        }
    }
}
