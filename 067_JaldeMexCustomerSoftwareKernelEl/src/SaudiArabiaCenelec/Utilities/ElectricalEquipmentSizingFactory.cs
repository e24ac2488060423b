namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.SaudiArabiaCenelec.Utilities
{
    /// <summary>
    /// Saudi Arabia uses the EuropeCenelec controllers, with its own cable sizing controller.
    /// </summary>
    public class ElectricalEquipmentSizingFactory : EuropeCenelec.Utilities.ElectricalEquipmentSizingFactory
    {
        /// <summary>
        /// Returns the Saudi Arabia cable controller.
        /// </summary>
        public override Neutral.CableSizingController CreateCableSizingController()
        {
            return new CableSizingController();
        }
    }
}
