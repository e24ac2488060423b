namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    /// <summary>
    /// The values are explicit integers; keep them stable because the numbers may be stored or
    /// compared.
    /// </summary>
    public enum ComplexCreationTypeEnumeration: int
    {
        Undefined = 0,
        RealImaginaryComplex = 1,
        ModulusCosphiComplex = 2,
        RealCosphiComplex = 3,
    }
}
