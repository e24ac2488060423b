using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Holds the cable property set keyed by name; the dictionary exists from construction, so
    /// callers never see null and add entries directly.
    /// </summary>
    public class CableDetails : ICableDetails
    {
        public CableDetails()
        {
            CableDetailsProperties = new Dictionary<string, IModuleElectricalProperty>();
        }

        #region ICableDetails Members

        /// <summary>
        /// The setter is private, so the dictionary instance cannot be replaced, only its contents
        /// changed.
        /// </summary>
        public Dictionary<string, IModuleElectricalProperty> CableDetailsProperties { get; private set; }
        #endregion
    }
}
