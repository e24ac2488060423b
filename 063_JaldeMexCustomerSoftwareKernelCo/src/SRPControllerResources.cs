namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Controller.Utilities;

    /// <summary>
    /// Definition of the Controller application resources class.
    /// </summary>
    [Serializable]
    public sealed class SRPControllerResources : AbstractAssemblyResources
    {
        private static readonly SRPControllerResources _instance = new SRPControllerResources();

        private SRPControllerResources()
        {
            this.Dictionary = ControllerDictionaryAccessor.Instance;
        }

        /// <summary>
        /// Gets the Instance item.
        /// </summary>
        public static SRPControllerResources Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Value of regulation area.
        /// </summary>
        protected override string RegulationArea
        {
            // Read on every access, so a change of regulation area setting takes effect without
            // rebuilding the singleton.
            get { return ElectricalResourcesResources.Instance.RegulationAreaSetting; }
        }
    }
}
