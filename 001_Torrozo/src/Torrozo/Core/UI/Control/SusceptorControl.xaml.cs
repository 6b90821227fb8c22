/*
 * Draws a circular susceptor as a contour ellipse with one notch control per configured notch, and
 * keeps each notch's wafer type in step with the bound Susceptor's WaferTypeArray. The layout
 * panel always holds the ellipse at child 0 and notch controls from child 1 on, and every loop
 * over the children relies on that order. OnRender rebuilds the children only when the susceptor
 * type changes and otherwise refreshes them through Update. The public bulk methods and the notch
 * click callback change WaferTypeArray directly, so the array is the state shared between this
 * control and its notches.
 */
using Torrozo.Core.Equipment.SusceptorDefine;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;

namespace Torrozo.Core.UI.Control
{
    /// <summary>
    /// Interaction logic for SusceptorControl.xaml
    /// </summary>
    public partial class SusceptorControl : UserControl
    {
        /// <summary>
        /// Last susceptor the children were built for; OnRender compares its Type with the bound
        /// value to decide whether to rebuild, and null forces a rebuild on the next valid render.
        /// </summary>
        private Susceptor _susceptorInfo;
        /// <summary>
        /// While true, Update leaves the contour fill alone so the brush set by StartShining is not
        /// replaced by the status brush.
        /// </summary>
        private bool _isShining = false;

        /// <summary>
        /// Wafer type written into a slot when it is filled by SetAllHasWafer, RevertWaferType or a
        /// click on an empty notch.
        /// </summary>
        public WaferType DefaultWaferType { get; set; }

        /// <summary>
        /// AffectsRender makes assigning a new Susceptor trigger OnRender, which is where the
        /// children are built or refreshed.
        /// </summary>
        public static readonly DependencyProperty SusceptorInfoProperty =
        DependencyProperty.Register("SusceptorInfo", typeof(Susceptor), typeof(SusceptorControl), new FrameworkPropertyMetadata(new Susceptor(), FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsActiveProperty =
        DependencyProperty.Register("IsActive", typeof(bool), typeof(SusceptorControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Defaults to true and is copied onto every notch in OnRender and DrawNotchControls; the
        /// notches then decide on their own whether Shift is honoured.
        /// </summary>
        public static readonly DependencyProperty IsReadonlyProperty =
        DependencyProperty.Register("IsReadonly", typeof(bool), typeof(SusceptorControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));


        public SusceptorControl()
        {
            InitializeComponent();
        }

        public Susceptor SusceptorInfo
        {
            get { return (Susceptor)GetValue(SusceptorInfoProperty); }
            set { SetValue(SusceptorInfoProperty, value); }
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

        /// <summary>
        /// Paints the contour (child 0) with the given brush and records whether that fill must
        /// survive later Update calls; passing false lets the next render restore the status
        /// colour.
        /// </summary>
        public void StartShining(SolidColorBrush brush, bool isShining)
        {
            if (layout.Children != null && layout.Children.Count > 0)
            {
                (layout.Children[0] as Ellipse).Fill = brush;
            }

            _isShining = isShining;
        }

        /// <summary>
        /// Retypes only the occupied slots, so empty ones stay empty, and then makes the new type
        /// the default for later fills.
        /// </summary>
        public void UpdateWaferType(WaferType waferType)
        {            
            // The bound is the smaller of the array length and the notch count, so a longer array
            // keeps its extra slots unchanged.
            for (int index = 0; index < SusceptorInfo.WaferTypeArray.Length && index < SusceptorInfo.Config.Notches.Count; index++)
            {
                if (SusceptorInfo.WaferTypeArray[index] != WaferType.NotExist)
                    SusceptorInfo.WaferTypeArray[index] = waferType;
            }

            // Starts at 1 to skip the contour ellipse; notch Index is 1-based, so notch 1 reads
            // slot 0.
            for (int index = 1; index < layout.Children.Count; index++)
            {
                SusceptorNotchControl nc = layout.Children[index] as SusceptorNotchControl;
                nc.CurrentWaferType = SusceptorInfo.WaferTypeArray[nc.Index - 1];  
                nc.Update();
            }

            DefaultWaferType = waferType;
        }

        /// <summary>
        /// Fills every slot within the notch count with DefaultWaferType, overwriting any existing
        /// type.
        /// </summary>
        public void SetAllHasWafer()
        {
            for (int index = 0; index < SusceptorInfo.WaferTypeArray.Length && index < SusceptorInfo.Config.Notches.Count; index++)
            {
                SusceptorInfo.WaferTypeArray[index] = DefaultWaferType;
            }

            for (int index = 1; index < layout.Children.Count; index++)
            {
                SusceptorNotchControl nc = layout.Children[index] as SusceptorNotchControl;
                nc.CurrentWaferType = SusceptorInfo.WaferTypeArray[nc.Index - 1];
                nc.Update();
            }
        }

        public void SetAllNoWafer()
        {
            for (int index = 0; index < SusceptorInfo.WaferTypeArray.Length && index < SusceptorInfo.Config.Notches.Count; index++)
            {
                SusceptorInfo.WaferTypeArray[index] = WaferType.NotExist;
            }

            for (int index = 1; index < layout.Children.Count; index++)
            {
                SusceptorNotchControl nc = layout.Children[index] as SusceptorNotchControl;
                nc.CurrentWaferType = SusceptorInfo.WaferTypeArray[nc.Index - 1];
                nc.Update();
            }
        }

        /// <summary>
        /// if wafer type is empty, change to other
        /// </summary>
        public void RevertWaferType()
        {
            for (int index = 0; index < SusceptorInfo.WaferTypeArray.Length && index < SusceptorInfo.Config.Notches.Count; index++)
            {
                // Toggles each slot: with DefaultWaferType A, the array [NotExist, B] becomes [A,
                // NotExist].
                SusceptorInfo.WaferTypeArray[index] = (SusceptorInfo.WaferTypeArray[index] == WaferType.NotExist) ? DefaultWaferType : WaferType.NotExist;
            }

            for (int index = 1; index < layout.Children.Count; index++)
            {
                SusceptorNotchControl nc = layout.Children[index] as SusceptorNotchControl;
                nc.CurrentWaferType = SusceptorInfo.WaferTypeArray[nc.Index - 1];
                nc.Update();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
           // A null susceptor, an empty Id or a missing Config shows nothing and clears the cache,
           // so the next valid value is drawn from scratch.
           if (SusceptorInfo == null || SusceptorInfo.Id.Equals(Guid.Empty) || SusceptorInfo.Config == null)
            {
                layout.Children.Clear();
                _susceptorInfo = null;
            }
            else
            {
                // Rebuilding happens only on a type change; a new Susceptor of the same type
                // reuses the existing children, and _susceptorInfo still refers to the earlier
                // object.
                if (_susceptorInfo == null || _susceptorInfo.Type != SusceptorInfo.Type)
                {
                    layout.Children.Clear();
                    DrawContour();
                    DrawNotchControls();
                    _susceptorInfo = SusceptorInfo;
                }

                // Runs on every valid render so that status and wafer changes reach the notches
                // even when nothing was rebuilt.
                Update();

                layout.Width = _susceptorInfo.Config.Diameter;
                layout.Height = _susceptorInfo.Config.Diameter;
            }

            // Keeps each notch's read-only flag in step with IsReadonly on every render.
            for (int index = 1; index < layout.Children.Count; index++)
            {
                (layout.Children[index] as SusceptorNotchControl).IsReadonly = IsReadonly;
            }
        }

        /// <summary>
        /// Copies wafer type and susceptor status into each notch and, unless shining, colours the
        /// contour by status: any status above Standby uses its status brush, anything else uses
        /// the background brush.
        /// </summary>
        private void Update()
        {
            for (int index = 1; index < layout.Children.Count; index++)
            {
                SusceptorNotchControl nc = layout.Children[index] as SusceptorNotchControl;
                nc.CurrentWaferType = SusceptorInfo.WaferTypeArray[nc.Index - 1];
                nc.CurrentSusceptorStatus = SusceptorInfo.Status;
                nc.Update();
            }

            if (!_isShining && layout.Children.Count > 0 && layout.Children[0].GetType() == typeof(Ellipse))
            {
                var ellipse = layout.Children[0] as Ellipse;
                ellipse.Fill = (SusceptorInfo != null && SusceptorInfo.Status > SusceptorStatus.Standby) ? SusceptorBrush.GetBrush(SusceptorInfo.Status) : SusceptorBrush.BackgroundBrush;
            }
        }

        /// <summary>
        /// Adds the contour as child 0; it must be added before the notches because the other
        /// methods find it by position.
        /// </summary>
        private void DrawContour()
        {
            Ellipse ellipse = new Ellipse()
            {
                Fill = (SusceptorInfo != null && SusceptorInfo.Status > SusceptorStatus.Standby) ? SusceptorBrush.GetBrush(SusceptorInfo.Status) : SusceptorBrush.BackgroundBrush,
                Stroke = SusceptorBrush.StrokeBrush,
                Width = SusceptorInfo.Config.Diameter,
                Height = SusceptorInfo.Config.Diameter,
                Opacity = 1
            };

            layout.Children.Add(ellipse);
        }

        /// <summary>
        /// Creates one notch control per configured notch, all of size NotchDiameter, and wires a
        /// click handler that toggles that notch's slot.
        /// </summary>
        private void DrawNotchControls()
        {
            double dimension = SusceptorInfo.Config.NotchDiameter;

            foreach (var notch in SusceptorInfo.Config.Notches)
            {
                double x = notch.X;
                double y = notch.Y;

                SusceptorNotchControl nc = new SusceptorNotchControl()
                {
                    Width = dimension,
                    Height = dimension,
                    Index = notch.Index,
                    DisplayIndex = notch.DisplayIndex,
                    IsActive = IsActive,
                    IsReadonly = IsReadonly,
                    MouseDownCallback = (nodeControl, isShiftDown) =>
                    {
                        // A click on an empty notch fills it with DefaultWaferType, and a click on
                        // an occupied one empties it; the control and WaferTypeArray are updated
                        // together.
                        if (nodeControl.CurrentWaferType == WaferType.NotExist)
                        {
                            nodeControl.CurrentWaferType = DefaultWaferType;
                            // The flag is true only when Shift is held and the notch is read-only,
                            // and in that case the new wafer is marked Unoccupied.
                            if (isShiftDown)
                                nodeControl.CurrentWaferStatus = WaferStatus.Unoccupied;

                            SusceptorInfo.WaferTypeArray[nodeControl.Index - 1] = DefaultWaferType;
                        }
                        else
                        {
                            nodeControl.CurrentWaferType = WaferType.NotExist;
                            nodeControl.CurrentWaferStatus = WaferStatus.NotExist;

                            SusceptorInfo.WaferTypeArray[nodeControl.Index - 1] = WaferType.NotExist;
                        }
                    }
                };

                // Notch coordinates are relative to the centre, with Y used for the horizontal
                // offset and X for the vertical one; with Diameter 300, NotchDiameter 40 and notch
                // X 50, Y -20, Left is -20 + 150 - 20 = 110 and Top is 50 + 150 - 20 = 180.
                nc.SetValue(Canvas.LeftProperty, y + SusceptorInfo.Config.Diameter / 2 - SusceptorInfo.Config.NotchDiameter / 2);
                nc.SetValue(Canvas.TopProperty, x + SusceptorInfo.Config.Diameter / 2 - SusceptorInfo.Config.NotchDiameter / 2);

                layout.Children.Add(nc);
            }
        }
    }
}
