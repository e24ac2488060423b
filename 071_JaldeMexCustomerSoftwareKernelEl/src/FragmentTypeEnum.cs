namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
   public enum FragmentTypeEnum : int
    {
        /// <summary>
        /// Long is the default at zero.
        /// </summary>
        Long = 0,
        Short =1,
        Instantenous = 2,
        Instantaneous = 3,
        Minimum,
        One,
        Two
    }
}
