using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    [Serializable]
    public enum ContactorChoice : int
    {
        /// <summary>
        /// Contactor is zero, so an unset field defaults to Contactor.
        /// </summary>
        Contactor = 0,
        Nothing = 1,
    }
}
