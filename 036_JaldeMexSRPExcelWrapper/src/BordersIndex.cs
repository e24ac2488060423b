namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Edge numbers are fixed codes, not a sequence; None is zero.
    /// </summary>
    public enum BordersIndex
    {
        EdgeLeft = 7,
        EdgeTop = 8,
        EdgeBottom = 9,
        EdgeRight = 10,
        None = 0,
    }
}
