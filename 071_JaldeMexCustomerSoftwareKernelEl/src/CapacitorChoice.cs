namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    [System.Serializable]
    public enum CapacitorChoice : int
    {
        /// <summary>
        /// Capacitor is zero, so an unset field defaults to Capacitor rather than Nothing.
        /// </summary>
        Capacitor = 0,
        Nothing = 1,
        Fixed = 2
    }
}
