namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// The kinds of curve that can be exported.
    /// </summary>
    public enum CurveExportType
    {
        Protection,
        Cable,
        RCD,
        Device,
        DDR,
    }
}
