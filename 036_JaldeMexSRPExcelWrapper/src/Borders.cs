using System;

namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Flags values are powers of two so sides combine, e.g. Left | Top = 5.
    /// </summary>
    [Flags]
    public enum Borders
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }
}
