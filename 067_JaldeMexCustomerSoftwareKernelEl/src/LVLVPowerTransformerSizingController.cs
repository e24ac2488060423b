namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using System.Collections.Generic;

    /// <summary>
    /// Base portion of all transformer sizing controllers.
    /// </summary>
    public abstract class LVLVPowerTransformerSizingController
    {
        /// <summary>
        /// Sizing algorithm
        /// </summary>
        /// <param name="lvPowerTransformer"> device to be sized. </param>
        /// <returns>sizing result</returns>
        public abstract PowerTransformerSizingResult Sizing(LVLVPowerTransformer lvPowerTransformer, double maxCurrentMaxDemanded);

        /// <summary>
        /// Biggest transformer solution list found in catalog
        /// </summary>
        public List<LVLVTransformerSolution> TransformerSolutions { get; set; }

        /// <summary>
        /// TransformerSolution going to be use for subsequent calculation or part of the result
        /// </summary>
        public LVLVTransformerSolution TransformerSolution { get; set; }

        /// <summary>
        /// Returns the largest catalogue transformer for the device, separate from sizing against a
        /// demanded current.
        /// </summary>
        public abstract PowerTransformerSizingResult GetBiggestTransformer(LVLVPowerTransformer powerTransformer);
    }
}
