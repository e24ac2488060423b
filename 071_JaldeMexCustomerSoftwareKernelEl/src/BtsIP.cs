namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum BtsIP : int
    {
        /// <summary>
        /// Members are not in IP order, so numeric comparison does not rank protection levels.
        /// </summary>
        Undefined = 0,
        IP20 = 1,
        IP31 = 2,
        IP52 = 3,
        IP54 = 4,
        IP55 = 5,
        IP41 = 6,
        IP68 = 7,
    }
}
