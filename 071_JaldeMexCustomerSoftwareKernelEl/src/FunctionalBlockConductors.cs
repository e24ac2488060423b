using System;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Has no zero member, so default(FunctionalBlockConductors) is not a named value; bits match
    /// CableConductors without PEN.
    /// </summary>
    [Flags]
    public enum FunctionalBlockConductors : int
    {
        PE=0X01,
        P1=0X02,
        P2=0X04,
        P3=0X08,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "N")]
        N=0X10,
    }
}
