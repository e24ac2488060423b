namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Member names are used as displayed values, so renaming them changes stored strings.
    /// </summary>
    public enum LoadDetailEnum
    {
        kW,
        kVA,
        A,
    }
}
