using System;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Flags values are distinct bits, so conductors combine; for example P1 | P2 | P3 | N is 0x1E.
    /// </summary>
    [Flags]
        public enum CableConductors : int
    {
        None=0X00,
        PE=0X01,
        P1=0X02,
        P2=0X04,
        P3=0X08,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "N")]
        N=0X10,
        PEN=0X20,
        Phase1 = P1,
        Phase2 = P2,
        Phase3 = P3,
        Neutral = N,
        Both = PEN,
        Phase = 0x800,
        Penmax = 0x1000,
        P1N = P1 | N,
        P1N_PE = P1 | N | PE,
        P1PEN = P1 | PEN,
        P2_PE = P1 | P2 | PE,
        P3N = P1 | P2 | P3 | N,
        P3N_PE = P1 | P2 | P3 | N | PE,
        P3_PE = P1 | P2 | P3 | PE,
        P3PEN = P1 | P2 | P3 | PEN,
        P2PE = 0x2000
    }
}
