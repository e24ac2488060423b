using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Details about a cable method of installation with its reference method and picture.
    /// </summary>
    class MethodOfInstallation : IMethodOfInstallation 
    {
        public MethodOfInstallation()
        {
             MoiProperties = new Dictionary<string, IModuleElectricalProperty>();                               
        }

        #region IMethodOfInstallation Members

        /// <summary>
        /// Descriptive fields set by whoever builds the method; none are validated here and all may
        /// be null.
        /// </summary>
        public string Description { get;set; }
        public string InstallationMethodNumber { get; set; }
        public string ReferenceMethod { get; set; }
        public string PictureKey { get; set; }
        #endregion




        #region IMethodOfInstallation Members


        /// <summary>
        /// Holds extra installation properties keyed by name; created empty in the constructor and
        /// never replaced, only filled.
        /// </summary>
        public Dictionary<string, IModuleElectricalProperty> MoiProperties { get; private set; }

        #endregion
    }
}
