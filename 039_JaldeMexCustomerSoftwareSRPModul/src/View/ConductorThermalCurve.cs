using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Data;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// ConductorThermalCurve Object in protectionCurveModule
    /// </summary>
    public class ConductorThermalCurve : ProtectionElement
    {
        ///<summary>Member variable for the outline path of the curve.</summary>
        private Path strokePath;

        #region Properties

        public ThermalCurveSetting ThermalCurveSetting { get; set; }

        /// <summary>
        /// A list of individual curve points which represents montage long-time thermal curve 
        /// </summary>
        public List<System.Windows.Point> CurvePoints { get; protected set; }

        /// <summary>
        ///The path used to draw the outline of the curve.
        /// </summary>
		public Path StrokePath { get { return strokePath; } set { strokePath = value; } }
		
        /// <summary>
        /// Thickness of the line used to draw the protection curve
        /// </summary>
        public double Thickness { get; set; }
        /// <summary>
        /// Set only by the constructor and never changed afterwards.
        /// </summary>
        public string ParameterName { get; private set; }
        #endregion // Properties

        #region Constructors
        /// <summary>
        /// Creates a new instance of ConductorThermalCurve.
        /// </summary>
        /// <param name="curvePoints">Points of the curve</param>
        /// <param name="strokeColor">Color of the curve</param>
        /// <param name="name">The name of the curve.</param>
        /// <param name="cableSettings">Cable settings of the curve</param>
        /// <param name="parameterName">Name of the parameter</param>
        public ConductorThermalCurve(IEnumerable<System.Windows.Point> curvePoints,
            System.Windows.Media.Color strokeColor, String name,CableSettings cableSettings, string parameterName)
            : base(name)
        {
            // The points are copied into a new list, so later changes to the caller's sequence do
            // not affect this curve.
            CurvePoints = new List<System.Windows.Point>(curvePoints);
            strokePath = new Path();
            strokePath.Stroke = new SolidColorBrush(strokeColor);
            // Thermal curves are drawn two units thick, twice the width of a protection device
            // outline.
            Thickness = 2;
            strokePath.StrokeThickness = Thickness;
            strokePath.StrokeLineJoin = PenLineJoin.Round;
            ParameterName = parameterName;
            // Only the name, K and S of the cable are kept; cableSettings must not be null or this
            // line throws.
            ThermalCurveSetting = new ThermalCurveSetting(cableSettings.Name, cableSettings.K, cableSettings.S);
        }

        #endregion // Constructors

        #region Methods
        /// <summary>
        /// Clear this object for GC.
        /// <para /> Nothing to release here; the points stay available.
        /// </summary>
        public virtual void Clear()
        {
        }
        
        #endregion
    }
}
