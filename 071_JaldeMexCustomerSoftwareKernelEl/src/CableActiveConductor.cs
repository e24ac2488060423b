namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public  enum CableActiveConductor : int
    {
        /// <summary>
        /// Phase is the default at zero.
        /// </summary>
        Phase=0,
        Neutral=1,
        N = 2,
        PEN = 3,
        Active = 4,
        Cu = 5
    }
}
