using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen.Utilities
{
    [CoverageExclude]
    public class ElectricalEquipmentSizingFactory : EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory
    {
        /// <summary>
        /// This override is what makes sizing use the Netherlands F3 factors instead of the
        /// international ones.
        /// </summary>
        public override ElectricalEquipmentSizing.CableSizingNormativeElement CreateCableSizingNormativeElement()
        {
            return new CableSizingNormativeElement();
        }
    }
}
