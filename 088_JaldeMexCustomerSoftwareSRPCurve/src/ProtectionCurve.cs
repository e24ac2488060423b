#region Usings

using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// A class that represents the curve.
    /// </summary>
    public class ProtectionCurve
    {

        #region Constructor

        /// <summary>
        /// Protection curve class constructor.
        /// </summary>
        public ProtectionCurve()
        {
            // All three are created empty here so callers never see null even when filling the
            // curve fails.
            highPoints = new List<ProtectionCurvePoint>();
            lowPoints = new List<ProtectionCurvePoint>();
            settings = new ProtectionFunctionSettings();
        }

        #endregion

        #region Properties

        /// <summary>
        /// A collection of points with highs values
        /// </summary>
        public List<ProtectionCurvePoint> HighPoints
        {
            // The list itself is returned, so callers can change it directly.
            get
            {
                return highPoints;
            }
        }


        /// <summary>
        /// A collection of points with lows values
        /// </summary>
        public List<ProtectionCurvePoint> LowPoints
        {
            get
            {
                return lowPoints;
            }
        }

        /// <summary>
        /// Changes to these values are what UpdateSolutionParameter sends back to the kernel
        /// solution.
        /// </summary>
        public ProtectionFunctionSettings Settings
        {
            get
            {
                return settings;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// List that contains high points.
        /// </summary>
        private List<ProtectionCurvePoint> highPoints;

        /// <summary>
        /// List that contains low points.
        /// </summary>
        private List<ProtectionCurvePoint> lowPoints;

        /// <summary>
        /// Created once per curve and never replaced.
        /// </summary>
        private ProtectionFunctionSettings settings;
        

        #endregion

    }

}
