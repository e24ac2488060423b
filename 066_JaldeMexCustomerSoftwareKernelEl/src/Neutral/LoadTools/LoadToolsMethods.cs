using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.LoadTools
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using Exceptions;

    /// <summary>
    ///This static class contains LoadTools methods that are to be used by Load and LoadComputedLoadData objects       
    /// </summary>
    public static class LoadToolsMethods
    {
        /// <summary>
        /// Returns the number of phases used by load, according to its polarity. 
        /// </summary>
        /// 
        /// <param name="thePolarity">the polarity of the load</param>
        public static int GetPhaseNumber(PolarityEnumeration thePolarity)
        {
            // Polarities not listed here give 0.
            var phaseNumber = 0;

            switch (thePolarity)
            {
                // The polarities the components carry, with or without neutral.
                case PolarityEnumeration.ThreePhases:
                    phaseNumber = 3;
                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                    phaseNumber = 3;
                    break;
                case PolarityEnumeration.TwoPhases:
                    phaseNumber = 2;
                    break;
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    phaseNumber = 1;
                    break;
            }

            return phaseNumber;
        }

        /// <summary>
        /// Updates an electrical property according to its new value or throws a PowerUpdateException if the electrical property is unable to store the value. 
        /// Prevents the notification sending if the value is unchanged
        /// </summary>
        /// <param name="doubleElectricalProperty">The electrical property to update</param>
        /// <param name="newValue">The new value that might updates the electrical property</param>
        public static void UpdatePropertyOrThrowException(DoubleElectricalProperty doubleElectricalProperty, double newValue)
        {
            // Exact comparison, so an equal value sends no change notification.
            if (doubleElectricalProperty.Value != newValue)
            {
                try
                {
                    doubleElectricalProperty.Value = newValue;
                }
                catch (ArgumentOutOfRangeException exception)
                {
                    // Only out-of-range failures are wrapped; other exceptions pass through.
                    throw new UpdatePowerException("Impossible to set Value", exception, doubleElectricalProperty);
                }
            }
        }
    }
}
