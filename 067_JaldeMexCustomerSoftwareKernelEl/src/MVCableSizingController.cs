using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Cleo for MV cable.
    /// </summary>
    public abstract class MVCableSizingController : SizingController
    {
        /// <summary>
        /// The sizing result for MV cable.
        /// </summary>
        public new MVCableSizingResult ComponentSizingResult
        {
            get
            {
                // The 'as' cast returns null when the stored result is not an MVCableSizingResult.
                return base.ComponentSizingResult as MVCableSizingResult;
            }
            set
            {
                base.ComponentSizingResult = value;
            }
        }
    }
}
