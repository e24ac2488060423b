using Polarity=JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.PolarityNormativeElement;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// Adds nothing to the neutral polarity element. It exists only as the international-standard
    /// type.
    /// </summary>
    public class PolarityNormativeElement : Polarity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolarityNormativeElement"/> class.
        /// </summary>
        protected internal PolarityNormativeElement()
        {
        }
    }
}
