namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// The power of ten a value is shown in: each member's value is the exponent, so a value in
    /// base units is multiplied by Math.Pow(10, (int)ratio).
    /// </summary>
    public enum Power10Ratio : int
    {
        Unit = 0,
        UnityRatio = 0,
        OneMillion = 6,
        One = 0,
        Pow3 = 3,
        Kilo = 3,
        Milli = -3,
        None = 0,
        Three = 3,
        Value = 0,
        k = 3,
        MINUS_THREE = -3,
        NONE = 0,
        Power_0 = 0,
        Power_minus3 = -3,
        Unity = 0,
        e0 = 0,
        unit = 0,
        KILO = 3,
        ONE = 0,
        NotUsed = 0
    }
}
