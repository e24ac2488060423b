namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum DisplayRatio : int
    {
        /// <summary>
        /// Undefined and not display
        /// Used to indicate, normally incorrectly specified prompts, that it shall not display any suffix.
        /// </summary>
        Unknown =0,

        /// <summary>
        /// The one simple unit.
        /// Used to indicate, normally incorrectly specified prompts, that it shall not compute the ratio.
        /// </summary>
        Unit = 1,

        /// <summary>
        /// The unit being squared
        /// </summary>
        Square = 2,

        /// <summary>
        /// The unit being cubed
        /// </summary>
        Cube =3,
        Ratio1 = 1,
    }
}
