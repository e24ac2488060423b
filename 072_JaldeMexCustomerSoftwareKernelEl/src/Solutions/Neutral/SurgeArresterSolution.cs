namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

    /// <summary>
    /// Chosen surge arrester. Unlike the data class it keeps a single voltage and short-circuit
    /// value, and its protections are held as a list.
    /// </summary>
    [Serializable]
    public class SurgeArresterSolution : Solution
    {
        public long SpdId { get; set; }
        public string RangeName { get; set; }
        public string Designation { get; set; }
        public double Voltage { get; set; }
        public double Imax { get; set; }
        public double Isc { get; set; }
        public PolarityEnumeration Polarity { get; set; }
        public bool IsIT440Device { get; set; }
        public SurgeArresterType TypeOrClass { get; set; }
        public string ReferenceNumber { get; set; }
        public DisconnectorType DisconnectorType { get; set; }
        public string AdditionalInstructions { get; set; }
        /// <summary>
        /// Not created here, so it stays null until a caller assigns it.
        /// </summary>
        public List<AssociatedProtection> AssociatedProtections { get; set; }

        /// <summary>
        /// Left empty, so applying this solution does not change the component.
        /// </summary>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
    }
}
