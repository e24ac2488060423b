using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// define behavior for all device link to Iec that want to have a possibility to offer overload protection proposition.
    /// </summary>
    public interface IWantOverloadProtectionChoiceAvaillable
    {
        /// <summary>
        /// Gets the BooleanElectricalProperty WantOverloadProtection, that permit to user to choose or not break overload current to cable.
        /// </summary>
        BooleanElectricalProperty GlobalWantOverloadProtection { get; }

        /// <summary>
        /// Gets if the device can offer protection against fire
        /// </summary>
        bool CanHaveProtectionAgainstFire { get; }

        /// <summary>
        /// Gets the CurrentAdjustementMultiplierFactor which correspond to the adjustement factor that the device use while adding overload protection
        /// </summary>
        double OverloadFactorForNonThermalProtectionUsage { get; }
    }
}
