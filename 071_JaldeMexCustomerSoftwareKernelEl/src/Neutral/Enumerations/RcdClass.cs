namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations
{
    /// <summary>
    /// Class of a residual current device. The RCD_ names are the catalogue's Class, or Class + "_" +
    /// Subclass; Any is no preference and A2 disables class filtering.
    /// </summary>
    public enum RcdClass
    {
        Any,
        A2,
        B,
        RCD_A,
        RCD_AC,
        RCD_B,
        RCD_F,
        RCD_RCBO_A,
        RCD_RCBO_AC,
        // The classes the grid offers (071's EC.SWG.ATT.EarthLeakageClass) and 031's import writes, which 066's
        // DesiredRcdClass reads as these; declared last, so that ToString() keeps the catalogue's RCD_ names.
        A = RCD_A,
        AC = RCD_AC
    }
}
