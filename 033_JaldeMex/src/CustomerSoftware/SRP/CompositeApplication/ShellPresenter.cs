using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Logging;



namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    /// <summary>
    /// Holds the shell view. The container supplies it through the IShellView registration made in
    /// ConfigureContainer.
    /// </summary>
    public class ShellPresenter
    {
        #region Constructor

        /// <summary>
        /// The constructor for the Shellpresenter.
        /// </summary>
        /// <param name="view">The Shell UserControl, which this Shellpresenter is for.</param>
        public ShellPresenter(IShellView view)
        {
            View = view;
        }

        #endregion

        #region Properties
       
        /// <summary>
        /// The Shell view.
        /// </summary>
        public IShellView View
        {
            get;
            private set;
        }

        #endregion

    }
}
