using System;
using PowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.PowerTransformerNormativeElement;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// Picks the standard transformer rating for a requested power.
    /// </summary>
    public class PowerTransformerNormativeElement : PowerTransformer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerTransformerNormativeElement"/> class.
        /// </summary>
        protected internal PowerTransformerNormativeElement()
        {
        }

        /// <summary>
        /// Reads the normative power.
        /// </summary>
        /// <param name="userPowerRms">The user power RMS.</param>
        /// <param name="powerTransformerVoltageType">Type of the power transformer voltage.</param>
        /// <param name="powerTransformerInsulation">The power transformer insulation.</param>
        /// <param name="powerTransformerPolarity">The power transformer polarity.</param>
        /// <returns></returns>
        public override double ReadNormativePower(
            double userPowerRms,
            PowerTransformerVoltageType powerTransformerVoltageType,
            MvLvPowerTransformerInsulation powerTransformerInsulation,
            PolarityEnumeration powerTransformerPolarity
            )
        {
            double return_value;

            // Table values are in thousands of the caller's unit, so the power is divided by 1000
            // and the result multiplied back. For example, 250000 gives 250, and a next rating of
            // 400 returns 400000.
            double powerRms = userPowerRms / 1000;
            return_value = 0;
            string xpath = "StandardPower";

            LoadTable(xpath);

            string xpathReturn = "PowerTransformerType[@value='";
            // Any other voltage type leaves return_value at 0, so the method returns 0.
            switch (powerTransformerVoltageType)
            {
                case PowerTransformerVoltageType.MVLV:
                    xpathReturn +=
                        powerTransformerVoltageType + "']/Insulation[@type='" + powerTransformerInsulation + "']";
                    return_value =
                        DetermineNextNormativeValue(xpathReturn, "value", powerRms);

                    break;

                case PowerTransformerVoltageType.LVLV:
                    PolarityEnumeration transformerPolarity = powerTransformerPolarity;
                    // LV/LV ratings have no separate three-phase-plus-neutral entry, so they share
                    // the three-phase row.
                    if (transformerPolarity == PolarityEnumeration.ThreePhasesNeutral)
                    {
                        transformerPolarity = PolarityEnumeration.ThreePhases;
                    }

                    xpathReturn += 
                        powerTransformerVoltageType + "']/Polarity[@type='" + transformerPolarity + "']";
                    return_value =
                        DetermineNextNormativeValue(xpathReturn, "value", powerRms);

                    break;
            }

            return_value *= 1000;
            return return_value;
        }
    }
}
