namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
    public static class XceedLicense
    {
        public static void RegisterXceedLicense()
        {
            // The key is set only once per process, however often this is called.
            if (!registered)
            {
                // Must run before any Xceed DataGrid is created.
                Xceed.Wpf.DataGrid.Licenser.LicenseKey = "XCEED-LICENSE-KEY-PLACEHOLDER";
                registered = true;
            }
        }
        private static bool registered = false;
    }
}
