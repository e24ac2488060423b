namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.BrazilCenelec.Utilities
{ 
    using InternationalIec.Utilities;

    /// <summary>
    /// Provide the read accessor of all Electric equipment declarations for Brazil.
    /// </summary>
    [System.Serializable]
    public class ElectricalResourcesFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory
    {
        /// <summary>
        /// Protected constructor: instances come only from derived types or reflection, not from
        /// direct construction.
        /// </summary>
        protected ElectricalResourcesFactory()
        {
        }
    }
}
