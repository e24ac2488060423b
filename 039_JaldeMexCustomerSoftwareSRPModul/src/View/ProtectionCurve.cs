using System;
using System.Collections.Generic;
using System.Windows;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View;
using System.ComponentModel;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// ProtectionCurve Object in protectionCurveModule
    /// </summary>
    public class ProtectionCurve : ProtectionPathElement, INotifyPropertyChanged
    {
        #region Member Variables

        ///<summary>Member variable for the outline path of the curve.</summary>
        private Path strokePath;
        /// <summary>Member variable for the color of the curve label.</summary>
        private Brush labelColor;
        /// <summary>
        /// Label brush applied while the pointer is over the curve; it is fixed at construction and
        /// never replaced.
        /// </summary>
        private readonly Brush mouseOverLabelColor;
        /// <summary>
        /// Label brush applied when the pointer leaves, and also the starting value of LabelColor.
        /// </summary>
        private readonly Brush mouseNotOverLabelColor;

        #endregion // Member Variables
        #region Static Members

        /// <summary>
        /// Registered with no change callback, so assigning CurveSettings only stores the value;
        /// nothing here reacts to it.
        /// </summary>
        public static readonly DependencyProperty CurveSettingsProperty = DependencyProperty.Register("CurveSettings",
                                                                typeof(ProtectionCurveSettings), typeof(ProtectionCurve), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        #endregion //static members
        #region Properties

        public ProtectionCurveSettings CurveSettings
        {
            get { return (ProtectionCurveSettings)GetValue(CurveSettingsProperty); }
            set { SetValue(CurveSettingsProperty, value); }
        }

        /// <summary>
        ///The path used to draw the outline of the curve.
        /// </summary>
        public Path StrokePath { get { return strokePath; } set { strokePath = value; } }

        public Brush LabelColor
        {
            get { return labelColor; }
            set
            {
                // Raises PropertyChanged only when a different brush reference is assigned, so
                // repeated mouse-enter events do not re-notify bindings.
                if (labelColor != value)
                {
                    labelColor = value;
                    // Copying the delegate to a local first means a handler removed between the
                    // null check and the call cannot cause a null invocation.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                        handler(this, new PropertyChangedEventArgs("LabelColor"));
                }
            }
        }
        
        /// <summary>
        /// Thickness of the line used to draw the protection curve
        /// </summary>
        
        public double Thickness {get; set;}

        #endregion // Properties

        #region Constructors

        public ProtectionCurve(IEnumerable<System.Windows.Point> originalHightpoints, IEnumerable<System.Windows.Point> originalLowpoints,
            System.Windows.Media.Color fillColor, System.Windows.Media.Color strokeColor, String name,
            ProtectionFunctionSetting curveSettingsProperty, 
            MVRelayProtectionFunctionSetting mvRelaycurveSettingsProperty,
            Brush mouseOverLabelColor, Brush mouseNotOverLabelColor)
            : base(0.2, name)
        {
            //Create the outline path for the curve.
            OriginalHightPoints = new List<System.Windows.Point>(originalHightpoints);    //record the high ajust curve points
            // Both point sets are copied into new lists, so later changes to the caller's
            // sequences do not alter this curve.
            OriginalLowPoints = new List<System.Windows.Point>(originalLowpoints);        //record the low ajust curve points

            strokePath = new Path();
            strokePath.Stroke = new SolidColorBrush(strokeColor);
            // Thickness is set before being copied to the stroke; changing Thickness afterwards
            // does not update StrokeThickness.
            Thickness = 1;
            strokePath.StrokeThickness = Thickness;
            strokePath.StrokeLineJoin = PenLineJoin.Round;
            //Prepare the inner portion of the curve for filling.
            Path.StrokeLineJoin = PenLineJoin.Round;
            Path.Fill = new SolidColorBrush(fillColor);
            // Opacity is set on the fill brush itself rather than on the Path, so the outline in
            // strokePath keeps full opacity.
            Path.Fill.Opacity = FillOpacity;
            this.mouseOverLabelColor = mouseOverLabelColor;
            this.mouseNotOverLabelColor = mouseNotOverLabelColor;
            // Sets the field directly so no PropertyChanged event is raised while the object is
            // still being built.
            labelColor = mouseNotOverLabelColor;
            // Both function settings are passed even though either may describe the device;
            // ProtectionCurveSettings decides which applies.
            CurveSettings = new ProtectionCurveSettings(curveSettingsProperty, mvRelaycurveSettingsProperty);

        }

        #endregion // Constructors

        /// <summary>
        /// Clear this object for GC.
        /// </summary>
        public override void Clear()
        {
            // Base cleanup runs first, then each of the five settings that is non-null is cleared;
            // null settings are skipped.
            base.Clear();
            if (CurveSettings != null)
            {
                if (CurveSettings.IrCurveSetting != null)
                    CurveSettings.IrCurveSetting.Clear();
                if (CurveSettings.TrCurveSetting != null)
                    CurveSettings.TrCurveSetting.Clear();
                if (CurveSettings.IsdCurveSetting != null)
                    CurveSettings.IsdCurveSetting.Clear();
                if (CurveSettings.IinstCurveSetting != null)
                    CurveSettings.IinstCurveSetting.Clear();
                if (CurveSettings.TinstCurveSetting != null)
                    CurveSettings.TinstCurveSetting.Clear();

            }
        }
        /// <summary>
        /// Handle mouse enter - change the color of the text
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            
            // Changing the brush fires PropertyChanged, which is how a bound label picks up the
            // highlight colour.
            LabelColor = mouseOverLabelColor;
        }
    /// <summary>
        /// Handle mouse leave - change the color of the text
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            
            // Restores the label to the colour it had when the curve was constructed.
            LabelColor = mouseNotOverLabelColor;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

}
