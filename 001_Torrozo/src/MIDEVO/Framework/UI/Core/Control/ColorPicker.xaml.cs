/*
 * Keeps a selected color as a two-way bindable dependency property and offers every named color of
 * the WPF Colors class as a bindable list. It also keeps a second bindable flag that tells whether
 * the latest assignment actually changed the color. Both callbacks of the selected-color property
 * write that flag: the coercion step runs first and the change callback runs after it, so the flag
 * follows each assignment.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MIDEVO.Framework.UI.Core.Control
{
    /// <summary>
    /// Interaction logic for ColorPicker.xaml
    /// </summary>
    public partial class ColorPicker : UserControl
    {
        /// <summary>
        /// Pairs a color with the name of the Colors property it was read from, for display in the
        /// list.
        /// </summary>
        public class ColorItem
        {
            public string Name { get; set; }
            public Color Color { get; set; }
        }

        /// <summary>
        /// Created in the constructor before InitializeComponent, so XAML bindings that read it
        /// during initialization find a collection rather than null.
        /// </summary>
        public ObservableCollection<ColorItem> AvailableColors { get; private set; }

        public ColorPicker()
        {
            AvailableColors = new ObservableCollection<ColorItem>();
            InitializeComponent();
            LoadColors();
        }

        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register(
                nameof(SelectedColor),
                typeof(Color),
                typeof(ColorPicker),
                new FrameworkPropertyMetadata(
                    Colors.Black,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    PropertyChangedCallback,
                    CoerceSelectedColor));

        public static readonly DependencyProperty IsColorChangedProperty =
            DependencyProperty.Register(
                nameof(IsColorChanged),
                typeof(bool),
                typeof(ColorPicker),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Runs on every assignment, before WPF compares values, and reads the color currently held
        /// to set the flag. Assigning Black while Black is held sets it false, and Black to Red
        /// sets it true. The value itself passes through unchanged.
        /// </summary>
        private static object CoerceSelectedColor(DependencyObject d, object baseValue)
        {
            if (!(d is ColorPicker colorPicker))
                return baseValue;

            try
            {
                // 直接比较颜色值是否变化
                Color oldValue = (Color)colorPicker.GetValue(SelectedColorProperty);
                Color newValue = (Color)baseValue;

                // SetCurrentValue, unlike SetValue, changes the flag without replacing a binding
                // set on it.
                colorPicker.SetCurrentValue(IsColorChangedProperty, oldValue != newValue);
            }
            catch (Exception)
            {
                // 如果属性访问失败，不影响强制转换
            }

            return baseValue;
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ColorPicker colorPicker))
                return;

            if (e.Property.Name == nameof(SelectedColor))
            {
                Color oldValue = (Color)e.OldValue;
                Color newValue = (Color)e.NewValue;
                colorPicker.SetCurrentValue(IsColorChangedProperty, oldValue != newValue);
            }
        }
        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public bool IsColorChanged
        {
            get => (bool)GetValue(IsColorChangedProperty);
            set => SetValue(IsColorChangedProperty, value);
        }

        private void LoadColors()
        {
            // 使用反射获取所有预定义的颜色
            var colorProperties = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static);
            foreach (var prop in colorProperties)
            {
                AvailableColors.Add(new ColorItem
                {
                    Name = prop.Name,
                    Color = (Color)prop.GetValue(null)
                });
            }
        }
    }
}
