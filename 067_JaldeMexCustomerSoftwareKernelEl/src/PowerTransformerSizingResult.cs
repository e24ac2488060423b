namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Outcome of a transformer sizing. The values other than Ok and NoSolutionFound separate a
    /// smaller-than-required result from a sizing that does not apply.
    /// </summary>
    public enum PowerTransformerSizingResult
    {
        Ok = 0,
        NoSolutionFound = 1,
        TransformerLesserThanRequired = 2,
        TransformerFoundButLesser = 3,
        TransformerSizingNotApplicable = 4
    }
}
