namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Explicit values 0 to 3; HVAC is the default. Keep the numbers fixed when adding an
    /// application.
    /// </summary>
    public enum VSDApplicationTypeOf
    {
        /// <summary>
        /// HVAC
        /// </summary>
        HVAC = 0,
        /// <summary>
        /// OEM 
        /// </summary>
        OEM = 1,
        /// <summary>
        /// Factory automatisation
        /// </summary>
        FA = 2,
        /// <summary>
        /// Document Archiving
        /// </summary>
        DA = 3,
        Constant,
        Handling,
        Normal,
        Quadratic
    }
}
