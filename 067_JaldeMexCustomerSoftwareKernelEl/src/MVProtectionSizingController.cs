using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Cleo for MV protection.
    /// </summary>
    public abstract class MVProtectionSizingController : SizingController
    {
        /// <summary>
        /// The sizing result for MV Protection.
        /// </summary>
        public new MVProtectionSizingResult ComponentSizingResult
        {
            get
            {
                // The 'as' cast returns null when the stored result is not an
                // MVProtectionSizingResult.
                return base.ComponentSizingResult as MVProtectionSizingResult;
            }
            set
            {
                base.ComponentSizingResult = value;
            }
        }
    }
}
