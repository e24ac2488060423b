using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Interface describing a specific curve dedicated to device tripping
    /// </summary>
    public interface ITrippingCurve : ICurve
    {
        #region properties
        /// <summary>
        /// Gets the parameter collection owned by the current tripping curve
        /// </summary>
        ParameterCollection ParameterCollection { get; }

        /// <summary>
        /// Returns the long tripping fragment as defined in the tripping curve library
        /// </summary>
        Fragment LongFragment { get; }


        /// <summary>
        /// Returns the short tripping fragment as defined in the tripping curve library
        /// </summary>
        Fragment ShortFragment { get; }

        /// <summary>
        /// Returns the instantenous tripping fragment as defined in the tripping curve library
        /// </summary>
        Fragment InstantenousFragment { get; }

        /// <summary>
        /// Gets the function fragment collection
        /// </summary>
        FragmentCollection FragmentCollection { get; }

        #endregion

        #region methods
        /// <summary>
        /// Returns whether the device tripping curve is always above the downstream device curve
        /// </summary>
        bool IsAlwaysAbove(Curve downstreamCurve);

        /// <summary>
        /// Returns the time delay (in s) corresponding to an input value of x (assuming a unit of measure for x is the same that in the libarry) 
        /// </summary>
        double GetTimeDelay(double x);

        /// <summary>
        /// Returns the low time delay (in s) corresponding to an input value of x (assuming a unit of measure for x is one of the unit of measure in the libarry) 
        /// </summary>
        double GetLowTimeDelay(double x);

        /// <summary>
        /// Returns the high time delay (in s) corresponding to an input value of x (assuming a unit of measure for x is one of the unit of measure in the libarry)
        /// </summary>
        double GetHighTimeDelay(double x);

        /// <summary>
        /// Update Fragments Parameter from curve
        /// </summary>
        /// <param name="locking">forced to true in order to avoid disparity between fragments and protection from equipement , user is not allowed to unlocked them</param>
        void UpdateFragmentParameters(bool locking);

        /// <summary>
        /// Update the switch parameters with the value read in library and also this value in the curve if this change is done manually.
        /// </summary>
        void ResetParameters();

        /// <summary>
        /// Calcul of Maximum Icc1s
        /// </summary>
        double MaximumIcc1s();

        /// <summary>
        /// Calcul of Maximum Icc at Breaking Time
        /// </summary>
        double MaximumIccAtBreakingTime(double BreakingTime);

        /// <summary>
        /// Readings of comparison curves to determine the minimum fusing time for short circuit
        /// </summary>
        double FuseTimeForShortCircuit(double shortCircuit);

        #endregion
    }
}
