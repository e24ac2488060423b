namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    public static class MinimumCableSection
    {
        /// <summary>
        /// Aluminium uses one minimum for both PE and PEN, while copper distinguishes them below.
        /// </summary>
        public const int MinimumAluminiumSectionForPE_PEN = 16;
        public const int MinimumCopperSectionForPE = 4;
        public const int MinimumCopperSectionForPEN = 10;
    }
}
