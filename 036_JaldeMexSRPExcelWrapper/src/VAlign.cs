namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Center shares -4108 with HAlign.Center; None is zero.
    /// </summary>
    public enum VAlign
    {
        Top = -4160,
        Center = -4108,
        Bottom = -4107,
        None = 0,

    }
}
