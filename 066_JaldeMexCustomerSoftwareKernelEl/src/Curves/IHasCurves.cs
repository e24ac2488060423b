namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System.Collections.Generic;

    /// <summary>
    /// Define behavior for components with curves
    /// </summary>
    public interface IHasCurves
    {
        /// <summary>
        /// Gets the list of tripping curves.
        /// </summary>
        List<ITrippingCurve> ANSI5051TrippingCurves { get; }

        /// <summary>
        /// Update tripping curves regarding the device parameters
        /// </summary>
        /// <returns>True: recalculation done, False: no recalculation</returns>
        bool UpdateParameter();

        /// <summary>
        /// Resets the tripping curve regarding the device parameterization and is called when the electric cable is changed
        /// </summary>
        /// <returns>True: succes, False: Failure</returns>
        bool ResetCurveParameter();

        /// <summary>
        /// Switch Protection curve
        /// </summary>
        ITrippingCurve SwitchProtectionCurve { get; }

        /// <summary>
        /// Gets the Downstream Discrimination Curve
        /// </summary>
        ICurve CurveUsedForDownDiscriminationDevice { get; }

        /// <summary>
        /// Gets the Upstream Discrimination Curve
        /// </summary>
        ICurve CurveUsedForUpDiscriminationDevice { get; }

        /// <summary>
        /// Gets the Direct Protection Curve
        /// </summary>
        ITrippingCurve CurveUsedForDirectProtectionBreakingTime { get; }

        /// <summary>
        /// Gets the Direct Indirect Protection Curve
        /// </summary>
        ITrippingCurve CurveUsedToVerifyNormativeRuleRegardingImSetting { get; }
    }
}
