namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    public enum FixedOrAdjustableEnum
    {
        /// <summary>
        /// Fixed is zero and is therefore the default.
        /// </summary>
        Fixed = 0,

        Adjustable = 1
    }
}
