namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// Explicit values 0 to 5; Other is 5.
    /// </summary>
    public enum RcdFunctionnalBlock
    {
        Terminal_Load = 0,
        Socket = 1,
        Motor = 2,
        MLVS_Busbar = 3,
        MLVS_Source = 4,
        Other = 5,
        AUX = 6,
        AUX_AND_TERMINAL = 7,
        BloEclairages = 8,
        BloPrises = 9,
        BloSourceRef = 10,
        BloTerminal = 11,
        INCOMER = 12,
        TERMINAL = 13,
        UNDEFINED = 14,
        InputOption = 15,
        OutputOption = 16,
        Lowest = 17,
        Second = 18,
        Third = 19
    }
}
