using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    ///Type of the coupling or interconnection
    /// </summary>
    [Serializable]
    public enum BtsChoice : int
    {
        /// <summary>
        /// Bts is zero, so an unset field defaults to Bts rather than Nothing.
        /// </summary>
        Bts = 0,
        Nothing = 1,
        No,
        Yes
    }
}
