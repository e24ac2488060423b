namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

    /// <summary>
    /// Checks a cable's relative voltage drop at a given sizing current against its allowed maximum
    /// and stores the rounded drop on the cable.
    /// </summary>
    public class VoltageDropCheckerForSizing
    {
        private readonly Cable _cableToSize;
        private readonly CableSizingWishes _cableSizingWishes;
        private readonly ConductorResult _conductorResult;

        public VoltageDropCheckerForSizing(CableSizingWishes cableSizingWishes, ConductorResult conductorResult)
        {
            _cableSizingWishes = cableSizingWishes;
            _conductorResult = conductorResult;
            _cableToSize = cableSizingWishes.CableToSize;
        }


        public bool CheckVoltageDrop(double iSize)
        {
            double voltageDrop = CalculateVoltageDrop(iSize);
            // The pass/fail comparison uses the unrounded drop, so a stored value that equals the
            // limit after rounding can still belong to a failed check.
            bool result = voltageDrop <= _cableToSize.DeltaUMax.Value;
            // Stored rounded to three decimals and written whether or not the check passes, so a
            // failing drop stays visible on the cable.
            _cableToSize.VoltageDrop = Math.Round( voltageDrop, 3);
            return result;
        }

        private double CalculateVoltageDrop(double iSize)
        {
            double calculateVoltageDrop = CalculateVoltageDrop(
                    _conductorResult,
                    _cableSizingWishes.Polarity,
                    _cableSizingWishes.CosPhi,
                    iSize,
                    _cableToSize.Vr.Value);

            return calculateVoltageDrop;
        }

        /// <summary>
        /// Uses the conductor's resistance and reactance with cos phi and polarity to get an
        /// absolute drop, then divides it by the given voltage to get a relative value.
        /// </summary>
        public static double CalculateVoltageDrop(ConductorResult conductorResult,
                                                        PolarityEnumeration polarity,
                                                        double cosPhi,
                                                        double iSize,
                                                        double voltage)
        {
            double resistance = conductorResult.Resistance;
            double reactance = conductorResult.Reactance;

            double relativeVoltageDrop =
                    VoltageDropCalculator.CalculateRelativeVoltageDrop(
                            VoltageDropCalculator.CalculateVoltageDropForSizing(
                                    polarity,
                                    resistance,
                                    cosPhi,
                                    reactance,
                                    iSize),
                         voltage);

            return relativeVoltageDrop;
        }
    }
}
