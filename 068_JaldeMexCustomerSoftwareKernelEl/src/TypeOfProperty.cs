namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// Tells whether a manually chosen equipment property holds text or a number.
    /// </summary>
    public enum TypeOfProperty
    {
        StringType,
        DoubleType
    }
}
