namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Possible pole types
    /// </summary>
    public enum PoleTypes
    {
        /// <summary>
        /// 1p, 1d
        /// </summary>
        Poles_1P1d,

        /// <summary>
        /// 2P, 1d
        /// </summary>
        Poles_2P1d,

        /// <summary>
        /// 2P, 2d
        /// </summary>
        Poles_2P2d,

        /// <summary>
        /// 3P 3d
        /// </summary>
        Poles_3P3d,

        /// <summary>
        /// 4P 3d
        /// </summary>
        Poles_4P3d,

        /// <summary>
        /// 4P 3d with caliber of neutral protected
        /// </summary>
        Poles_4P3dNr,

        /// <summary>
        /// 4P, 3d with neutral switched
        /// </summary>
        Poles_4P3dNs,

        /// <summary>
        /// 4p, 4d
        /// </summary>
        Poles_4P4d
    }
}
