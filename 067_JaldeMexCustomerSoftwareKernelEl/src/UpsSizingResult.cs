namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Outcome of a UPS sizing: a unit was either found or not found.
    /// </summary>
    public enum UpsSizingResult
    {
        Ok = 0,
        NoSolutionFound = 1
    }
}
