using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Holds the global-input property set keyed by name; the dictionary is created empty in the
    /// constructor.
    /// </summary>
    public class CableGlobalInputs : ICableGlobalInputs
    {
        public CableGlobalInputs()
        {
            CableGlobalInputsProperties = new Dictionary<string, IModuleElectricalProperty>();
        }

        #region ICableGlobalInputs Members

        public Dictionary<string, IModuleElectricalProperty> CableGlobalInputsProperties { get; private set; }

        /// <summary>
        /// Always returns null here, so callers must handle a missing neutral-to-phase ratio.
        /// </summary>
        public IModuleElectricalProperty NeutralPhaseRatio
        {
            get { return null; }
        }
        #endregion
    }
}
