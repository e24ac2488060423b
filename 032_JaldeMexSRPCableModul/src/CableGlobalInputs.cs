using JaldeMex.Kernel.ElectricalEquipmentSizing;
using System.Collections.Generic;
using JaldeMex.Kernel.ElectricalDataApi;
using JaldeMex.Kernel.Mathematics;
using JaldeMex.Kernel.PhysicalResources;
using JaldeMex.ModulesAPI.ModulesElectricalProperty;
using JaldeMex.SRP.Modules.Schema;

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
