using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Inputs for choosing residual-current sensitivity and break time. Voltage is the circuit
    /// voltage and ISize is the general upstream protection.
    /// </summary>
    public interface ISensitivityAndBreaktimeNormativeInfo
    {
        bool IsTerminal { get; }

        RcdFunctionnalBlock FromFunctionnalBlock { get; }
        bool HasAdditionnalProtection { get; }
        SystemEarthingArrangementEnumeration Sea { get; }
        double Voltage { get; } // Le voltage du cicrcuit
        double PhaseNeutralVoltage { get; }
        double DefaultCurrent { get; }
        double ISize { get; }   // La protection générale en amonnt.
    }
}
