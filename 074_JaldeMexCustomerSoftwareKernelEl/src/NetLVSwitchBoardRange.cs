namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Downstream Equipment Reference enumeration
    /// </summary>
    public enum NetLVSwitchBoardRange
    {
        /// <summary>
        /// Any kind of switchboard
        /// </summary>
        Any = 0,

        /// <summary>
        /// Software Prisma Plus G Reference
        /// </summary>
        PrismaPlusG = 1,

        /// <summary>
        /// Software Prisma Plus G IP55 Reference
        /// </summary>
        PrismaPlusGIP55 = 2,

        /// <summary>
        /// Software Prisma Plus P Reference
        /// </summary>
        PrismaPlusP = 3,

        /// <summary>
        /// Software Prisma Plus P Plug In Reference
        /// </summary>
        PrismaPlusPPlugIn = 4,

        /// <summary>
        /// Software Okken Reference
        /// </summary>
        Okken = 5,

        /// <summary>
        /// Software Blokset Reference
        /// </summary>
        Blokset = 6,

        /// <summary>
        /// Software Prisma Plus PH Reference
        /// </summary>
        PrismaPlusPH = 7,

        /// <summary>
        /// Software Spacial SFP Reference
        /// </summary>
        SpacialSFP = 8
    }
}
