namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Holds only the fuse id used to look up its curve.
    /// </summary>
    public class FuseCurveParameter
    {
        public int FuseId { get; set; }
    }
}
