// Stand-in for the Xceed DataGrid's licenser (paid, not served). The key is kept as given and
// nothing reads it: this stand-in unlocks nothing, whatever key is set.
namespace Xceed.Wpf.DataGrid
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
