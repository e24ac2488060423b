/*
 * Immutable pair of a feeder current and its protection type, stored per Guid in
 * BtsSizingWishes.FeederCurrents and scanned there for the largest current.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class FeederInfo
    {
        public FeederInfo(double current, BtsProtectionFeederType protectionType)
        {
            Current = current;
            ProtectionType = protectionType;
        }

        public double Current { get; private set; }
        public BtsProtectionFeederType ProtectionType { get; private set; }
    }
}
