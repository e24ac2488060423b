using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Flags; EnergyAndHarmonic equals Energy | Harmonic (2 + 4 = 6), and Power is the next bit, 8.
    /// </summary>
    [Flags]
    [Serializable]
    public enum SwitchgearMesure
    {
        None = 0,
        Current = 1,
        Energy = 2,
        Harmonic = 4,
        EnergyAndHarmonic = 6,
        Power = 8
    }
}
