namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum CableConductorArrangement : int
    {
        /// <summary>
        /// Member names are used as XML attribute values in the 43F lookup, so renaming breaks that
        /// lookup.
        /// </summary>
        in_trefoil = 0,
        flat_touching = 1,
        flat_spaced = 2,
        Flat = 3,
        No = 4,
        Spaced = 5,
        Touching = 6,
        Trefoil = 7,
    }
}
