using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes
{
    /// <summary>
    /// Interface for FuseProtectionChoice.
    /// </summary>
    public interface IFuseProtectionChoice
    {
        /// <summary>
        /// Gets or sets the Fuse technology.
        /// </summary>
        /// <value>The Fuse technology.</value>
        string FuseTechnology { get; set; }

        /// <summary>
        /// Gets or sets the Fuse type.
        /// </summary>
        /// <value>The Fuse type.</value>
        string FuseType { get; set; }

        /// <summary>
        /// Gets or sets the Fuse size.
        /// </summary>
        /// <value>The Fuse size.</value>
        string FuseSize { get; set; }

        /// <summary>
        /// Gets or sets the fuse rating.
        /// </summary>
        /// <value>The fuse rating.</value>
        double FuseRating { get; set; }
    }
}
