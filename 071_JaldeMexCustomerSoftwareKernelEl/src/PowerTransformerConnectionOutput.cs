using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Empty is 0 and the default; member names are kept in lower case, hence the suppressed naming
    /// warnings.
    /// </summary>
    public enum PowerTransformerConnectionOutput
    {
        Empty,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "d")]
        d=1,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
        y=2,
        yn=3,
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "z")]
        z=4,
        zn=5,
        Wye,
        Zig_Zag_Wye,
        Delta,
        Double_Delta,
        Autotransformer,
    }
}
