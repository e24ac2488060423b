namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Values are passed through as raw integers, so keep them unchanged.
    /// </summary>
    public enum BorderThickness
    {
        Thin = 2,
        Medium = -4138,
        Thick = 4,
        None = 0,
    }
}
