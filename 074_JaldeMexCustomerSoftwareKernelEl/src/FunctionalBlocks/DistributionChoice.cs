using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    /// <summary>
    /// Serializable, so renaming or reordering members can break data saved earlier.
    /// </summary>
    [Serializable]
    public enum DistributionChoice
    {
        Busbar,
        Bts,
        BtsRising,
        BtsLighting,
        Busway = 4,
        Cable = 5,
        Source = 6,
        Transformer = 7
    }

    public interface IHasFirstLVSwitchgear
    {
        Interconnection FirstLVSwitchgearItem { get; set; }
    }

    public interface IHasFirstLVWiringSystem
    {
        Interconnection FirstLVWiringSystemItem { get; set; }
    }

    public interface IHasSecondLVSwitchgear
    {
        Interconnection SecondLVSwitchgearItem { get; set; }
    }

    public interface IHasSecondLVWiringSystem
    {
        Interconnection SecondLVWiringSystemItem { get; set; }
    }
}
