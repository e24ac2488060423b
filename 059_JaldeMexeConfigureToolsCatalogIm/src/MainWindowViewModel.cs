using JaldeMex.eConfigure.Tools.CatalogImport.Resources;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.eConfigure.Tools.CatalogImport
{
    public class MainWindowViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Resolved once at construction, which happens after the UI culture has been set.
        /// </summary>
        public string Title
        {
            get; set;
        } = Resources_CatalogImport.txtWindowTitle + " (ETS6)";
    }
}
