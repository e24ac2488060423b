using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View;
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// RcdCurve Object in protectionCurveModule
    /// </summary>
    public class RcdCurve : ProtectionElement
    {
        /// <summary>
        /// Registered with no change callback, so assigning a new value triggers no extra behaviour
        /// in this class.
        /// </summary>
        public static readonly DependencyProperty CurveSettingsProperty = DependencyProperty.Register("CurveSettings",
                                                typeof(HMIRcdCurveSettings), typeof(RcdCurve), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        ///<summary>Member variable for the outline path of the curve.</summary>
        private Path strokePath;
        /// <summary>
        /// Read-only and chosen once in the constructor, so the label colour of an RCD curve never
        /// changes on mouse-over.
        /// </summary>
        private readonly Brush labelColor;


        /// <summary>
        /// Gets the Setting of Rcd 
        /// </summary>
        public RcdFunctionSetting RcdSettingProperty { get; set; }

        /// <summary>
        /// Gets the curve settings of the selected ProtectedEquipment
        /// </summary>
        public HMIRcdCurveSettings CurveSettings
        {
            get { return (HMIRcdCurveSettings)GetValue(CurveSettingsProperty); }
            set { SetValue(CurveSettingsProperty, value); }
        }

        #region Properties

        /// <summary>
        /// A list of individual curve points which represents the RCD curve
        /// </summary>
        public List<Point> CurvePoints { get; protected set; }

        /// <summary>
        ///The path used to draw the outline of the curve.
        /// </summary>
		public Path StrokePath { get { return strokePath; } set { strokePath = value; } }
		
        /// <summary>
        /// Thickness of the line used to draw the protection curve
        /// </summary>
        public double Thickness { get; set; }


        public Brush LabelColor
        {
            get { return labelColor; }
        }

        #endregion // Properties





        #region Constructors

        /// <summary>
        /// Creates a new instance of RcdCurve.
        /// </summary>
        /// <param name="leftTop">Top left point of the curve</param>
        /// <param name="leftBottom">Bottom left point of the curve</param>
        /// <param name="rightBottom">Bottom right point of the curve</param>
        /// <param name="strokeColor">Color of the curve</param>
        /// <param name="name">The name of the curve.</param>
        /// <param name="rcdSettings">RCD settings of upstream device or switch board function setting</param>
        /// <param name="isUpstreamCurve">True if the curve belongs to the upstream device</param>
        public RcdCurve(System.Windows.Point leftTop, System.Windows.Point leftBottom, System.Windows.Point rightBottom,
            System.Windows.Media.Color strokeColor, String name, RcdFunctionSetting rcdSettings, bool isUpstreamCurve)
            : base(name)
        {

            // The curve always has exactly three points in this order: top left, bottom left,
            // bottom right, which form an L shape.
            List<System.Windows.Point> tmpPointList = new List<Point>();
            tmpPointList.Add(leftTop);
            tmpPointList.Add(leftBottom);
            tmpPointList.Add(rightBottom);
            CurvePoints = tmpPointList;
            strokePath = new Path();
            strokePath.Stroke = new SolidColorBrush(strokeColor);
            Thickness = 2;
            strokePath.StrokeThickness = Thickness;
            strokePath.StrokeLineJoin = PenLineJoin.Round;
            RcdSettingProperty = rcdSettings;
            // Built from the same RcdFunctionSetting instance that is stored in
            // RcdSettingProperty.
            CurveSettings = new HMIRcdCurveSettings(RcdSettingProperty);

            // Upstream curves get a white label and all other curves a black one; no other colour
            // is ever used.
            if (isUpstreamCurve)
                labelColor = new SolidColorBrush(Colors.White);
            else
                labelColor = new SolidColorBrush(Colors.Black);
        }

        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Clear this object for GC.
        /// <para /> clear the curve settings.
        /// </summary>
        public virtual void Clear()
        {
            // Only the sensitivity and tempo settings are cleared; the points and stroke are left
            // in place.
            if (CurveSettings != null)
            {
                if( CurveSettings.SensitivitySetting != null)
                    CurveSettings.SensitivitySetting.Clear();
                if( CurveSettings.TempoSetting != null)
                    CurveSettings.TempoSetting.Clear();
            }
        }

        #endregion
    }
}
