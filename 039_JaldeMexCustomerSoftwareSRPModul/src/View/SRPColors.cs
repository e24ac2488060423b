namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    using System.Windows.Media;

    /// <summary>
    /// The colours of the curves view: the downstream device in sky blue, the upstream one in
    /// fuchsia red.
    /// </summary>
    public static class SRPColors
    {
        public static readonly Color SkyBlue = Colors.SkyBlue;

        public static readonly Color FuchiaRed = Color.FromRgb(0xE0, 0x11, 0x5F);
    }
}
