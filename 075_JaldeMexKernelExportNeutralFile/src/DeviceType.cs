using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace JaldeMex.Kernel.ExportNeutralFile
{
    /// <summary>
    /// None stands for the case where no listed device arrangement applies.
    /// </summary>
    internal enum DeviceType
    {
        OnlyCircuitBreaker,
        IntegratedRCD,
        SeparatedRCD,
        WithContactor,
        WithSoftStarter,
        WithThermalRelay,
        IntegratedSPD,
        SeparatedSPD,
        None
    }
}
