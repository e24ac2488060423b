namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    using System;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

    /// <summary>
    /// Chosen medium-voltage cable. The internal constructor keeps creation inside this assembly,
    /// in practice through the factory.
    /// </summary>
    [Serializable]
    public class MVCableSolution : Solution
    {
        internal MVCableSolution()
        {
        }

        public double CrossSectionArea { get; set; }

        public double RatedVoltage { get; set; }

        public int ConductorNumber { get; set; }

        public double RatedCurrent { get; set; }

        public double IccMax { get; set; }

        public string Designation { get; set; }

        public DistributedConstantConductorCore ConductorCore { get; set; }

        public MVCableLiveConductorType LiveConductorType { get; set; }

        /// <summary>
        /// Left empty, so the component is not changed here.
        /// </summary>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
    }
}
