namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Outcome of a capacitor sizing. Only Ok means a capacitor was selected. The NoSolutionFor
    /// values name the criterion that removed every candidate.
    /// </summary>
    public enum CapacitorSizingResult
    {
        Ok = 0,
        NoSolutionFound = 1,
        NoSizingRequired = 2,
        NoCapacitorFetchedFromDatabase = 3,
        NoSolutionForVoltage = 4,
        NoSolutionForFrequency = 5,
        NoSolutionForNature = 6,
        NoSolutionForType = 7
    }
}
