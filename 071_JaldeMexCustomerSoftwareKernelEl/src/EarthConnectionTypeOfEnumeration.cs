namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum EarthConnectionTypeOfEnumeration : int
    {
        /// <summary>
        /// EquipotentialBounding is zero, so an unset field reads as bonded.
        /// </summary>
        EquipotentialBounding = 0,
        None = 1,
        Earthed = 2,
        AccordingToProject = 3,
        Unknown = 8
    }
}
