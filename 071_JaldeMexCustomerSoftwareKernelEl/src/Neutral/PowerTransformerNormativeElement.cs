using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary />
    public abstract class PowerTransformerNormativeElement : NormativeElementReader
    {
        /// <summary>Protected constructor </summary>
        protected PowerTransformerNormativeElement() : base()
        {
            // The concrete subclass decides how a power demand maps to a rated transformer power;
            // this base only fixes the table folder.
            Folder = "PowerTransformerSizing\\";
        }

        /// <summary>
        /// Reads the power transformer rated power.
        /// </summary>
        /// <param name="userPowerRms">The user power in kVA.</param>
        /// <param name="powerTransformerVoltageType">Type of the high voltage area.</param>
        /// <param name="powerTransformerInsulation">The insulation type of the power transformer.</param>
        /// <param name="powerTransformerPolarity">The power transformer polarity.</param>
        /// <returns>the power transformer rated power (kVA).</returns>
        public abstract double ReadNormativePower(double userPowerRms, PowerTransformerVoltageType powerTransformerVoltageType, MvLvPowerTransformerInsulation powerTransformerInsulation, PolarityEnumeration powerTransformerPolarity);
    }
}
