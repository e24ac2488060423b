using System.Collections.ObjectModel;

namespace JaldeMex.SRP.Discrimination
{
    using CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Base for the thermal, magnetic and instantaneous setting classes; holds only the enabled
    /// flag and the curve module choice.
    /// </summary>
    public abstract class CurveSettings : ICurveSettings
    {

        #region Protected Members

        private bool _isEnabled;
        private string _module;
        private Collection<string> _curveModuleCollection;
        #endregion

        #region Public : ICurveSettings interface methods

        /// <summary>
        /// Gets or sets a value indicating whether is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        /// <summary>
        /// Gets or sets the curve module.
        /// </summary>
        public string CurveModule
        {
            get { return _module; }
            set
            {
                _module = value;
            }
        }

        /// <summary>
        /// Gets the curve module collection.
        /// </summary>
        public Collection<string> CurveModuleCollection
        {
            get
            {
                // Created on first read, so this property never returns null, even though nothing
                // here fills it.
                if (_curveModuleCollection == null)
                {
                    _curveModuleCollection = new Collection<string>();
                }
                return _curveModuleCollection;
            }
        }


        /// <summary>
        /// Protected so only the derived setting types can be instantiated.
        /// </summary>
        protected CurveSettings()
        {

        }
        #endregion
    }
}
