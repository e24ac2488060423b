namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableInsulation : int
    {
        /// <summary>
        /// PR is zero, so an unset field reads as PR insulation.
        /// </summary>
        PR =0,
        Pvc = 1,
        Rubber70 = 2,
        Rubber85 =3,
        Halogenfree70 = 4,
        Halogenfree90 = 5,
        MineralWithPvc = 6,
        NakedMineral = 7,
        XLPE = 8,
        HepR70,
        HepR90,
        Pr
    }
}
