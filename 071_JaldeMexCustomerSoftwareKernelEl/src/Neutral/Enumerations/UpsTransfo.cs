namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// Enumeration of the possible Ups transfo.
    /// </summary>
    public enum UpsTransfo
    {
        /// <summary>
        /// NoTransformer is 0 and therefore the default.
        /// </summary>
        NoTransformer = 0,
        WithTransformer = 1
    }
}
