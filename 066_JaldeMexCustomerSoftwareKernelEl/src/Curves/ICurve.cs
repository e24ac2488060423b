using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Interface describing a curve
    /// </summary>
    public interface ICurve
    {
        #region events
        /// <summary>
        /// Event fired when the Curve is entirely modified but not Generated.
        /// </summary>
        event System.EventHandler<System.EventArgs> Changed;

        /// <summary>
        /// Event fired when the Curve is generated.
        /// </summary>
        event System.EventHandler Generated;
        #endregion

        #region properties

        /// <summary>
        /// Verification of a threshold in the regeneration of the curve
        /// </summary>
        bool WarnOnChanged { get; set; }

        /// <summary>
        /// Returns the collection which defines the low curve, above Location points defined in fragments
        /// </summary>
        List<Point> LowPointCollection { get; }

        /// <summary>
        /// Returns the collection which defines the high curve, above Location points defined in fragments
        /// </summary>
        List<Point> HighPointCollection { get; }


        /// <summary>
        /// Returns the collection which defines the low curve, above Location points defined in fragments, scaled with x and y factors
        /// </summary>
        List<Point> LowPointCollectionScaled(double xScale, double yScale = 1);

        /// <summary>
        /// Returns the collection which defines the high curve, above Location points defined in fragments, scaled with x and y factors
        /// </summary>
        List<Point> HighPointCollectionScaled(double xScale, double yScale = 1);

        /// <summary>
        /// Gets the protection function setting of the curve
        /// </summary>
        ProtectionFunctionSetting ProtectionFunctionSetting { get; }

        /// <summary>
        /// Gets the MV Relay protection function setting of the curve
        /// </summary>
        MVRelayProtectionFunctionSetting MVRelayProtectionFunctionSetting { get; }

        #endregion

        #region methods

        /// <summary>
        /// Calculates the upper Isd
        /// </summary>
        double CalculateUpperIsd();

        /// <summary>
        /// Generates the points collections 
        /// </summary>
        void Generate();
        #endregion
    }
}
