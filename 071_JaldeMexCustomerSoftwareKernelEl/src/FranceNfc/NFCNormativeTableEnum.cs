namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc
{
    /// <summary>
    /// Undefined is 0 and NotApplicable is 1; table entries start at 2, so do not use the value as
    /// a table index.
    /// </summary>
    public enum NFCNormativeTableEnum
    {
        Undefined = 0,
        NotApplicable = 1,
        table52K = 2,
        table52L = 3,
        table52M = 4,
        table52N = 5,
        table52O = 6,
        table52P = 7,
        table52Q = 8,
        table52R = 9,
        table52S = 10,
        table52T = 11,
        BD = 12,
        BE = 13,
        T_2A = 14,
        T_2B = 15,
        N1 = 16,
        N2 = 17,
        N3 = 18,
        N7 = 19,
        N8 = 20,
        Table15 = 21,
        Table22 = 22,
    }
}
