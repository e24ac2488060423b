namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Holds only the MV fuse id used to look up its curve.
    /// </summary>
    public class MVFuseCurveParameter
    {
        public int FuseId { get; set; }
    }
}
