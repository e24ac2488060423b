namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes
{
    /// <summary>
    /// Specifies the nature of the number and the type of the poles.<br />
    /// Values: Poles_1P1d; Poles_2P1d (1 2D for example); Poles_2P2d; Poles_3P3d; Poles_4P3d; Poles_4P3dNr;
    /// Poles_4P3dNs; Poles_4P4d(3x1d for example).
    /// </summary>
    public enum PolesTypeEnum
    {
        /// <summary>
        /// There are no explicit values, so the numbers follow declaration order starting at zero.
        /// Inserting a member shifts every later value.
        /// </summary>
        Poles_1P1d, //1P+1d

        Poles_2P1d,//2P+1d

        Poles_2P2d,//2P+2d

        Poles_3P3d,//3P+3d

        Poles_4P3d, // 4P+3d

        /// <summary>
        /// Nr and Ns differ only in this suffix and are separate values.
        /// </summary>
        Poles_4P3dNr,//4P+3d+Nr

        Poles_4P3dNs,//4P+3d+Ns

        Poles_4P4d//4P+4d		
    }
}
