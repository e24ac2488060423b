// Stand-in for the Xceed DataGrid's licenser (paid, not served). The key is kept as given and is
// never accepted: this stand-in unlocks nothing, whatever key is set.
namespace Xceed.Wpf.DataGrid
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }

        public static bool IsLicensed
        {
            get { return false; }
        }
    }
}
