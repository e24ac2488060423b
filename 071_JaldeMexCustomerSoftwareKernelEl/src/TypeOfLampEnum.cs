namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// List of available lamp types 
    /// </summary>
    public enum TypeOfLampEnum
    {
        /// <summary>
        /// Standard incandescent
        /// </summary>
        StandardIncandescent,

        /// <summary>
        /// Halogen incandescent
        /// </summary>
        HalogenIncandescent,

        /// <summary>
        /// Fluorescent with electronic ballast
        /// </summary>
        FluorescentWithElectronicBallast,

        /// <summary>
        /// Electronic fluocompact
        /// </summary>
        ElectronicFluocompact,

        /// <summary>
        /// High pressure sodium vapour
        /// </summary>
        HighPressureSodiumVapour,

        /// <summary>
        /// Standard low pressure sodium vapour
        /// </summary>
        StandardLowPressureSodiumVapour,

        /// <summary>
        /// High pressure mercury vapour
        /// </summary>
        HighPressureMercuryVapour, //2_Image must be the same as MetalHalideLampType and their values list

        /// <summary>
        /// Metal iodine
        /// </summary>
        MetalIodide,

        /// <summary>
        /// Fluorescent with ferromagnetic ballast
        /// </summary>
        FluorescentWithFerromagneticBallast,

        /// <summary>
        /// LED module with electronic driver
        /// </summary>
        LEDModuleWithElectronicDriver
        //_End 2
    }
}
