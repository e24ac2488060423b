namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Left, Center and Right are fixed negative codes; None is zero.
    /// </summary>
    public enum HAlign
    {
        Left = -4131,
        Center = -4108,
        Right = -4152,
        None = 0
    }
}
