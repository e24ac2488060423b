namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// A protection device linked to a surge arrester, given by its link id and rating.
    /// </summary>
    [Serializable]
    public class AssociatedProtection
    {
        public long CBLinkId { get; set; }
        public double Rating { get; set; }

        public AssociatedProtection()
        {
        }
    }
}
