namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Tripping curve parameter symbol
    /// </summary>
    public enum ParameterSymbol
    {
        /// <summary>
        /// Values are implicit and follow declaration order, so inserting a symbol shifts the
        /// integer of every later one.
        /// </summary>
        K0,
        K,
        T,
        Kt,
        Kasv,
        Kash,
        Es,
        K1,
        Alpha,
        Kad,
        Kb,
        Kc,
        Ta,
        Tcnst,
        KAsVinf,
        KAsVsup,
        KAsh,
        KAsv,
        KT
    }
}
