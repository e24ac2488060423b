using System.Windows;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.InternationalIec
{
    /// <summary>
    /// International IEC view; it shows touching circuits, trefoil or flat, trays and additional
    /// touching circuits.
    /// </summary>
    public class MethodOfInstallationData : NeutralMethodOfInstallationData
    {
        public MethodOfInstallationData(CableMethodOfInstallation methodOfInstallation) 
            : base(methodOfInstallation)
        {
        }

        protected override void InitArrangement()
        {
            // The cast to the International IEC type holds because the factory only builds this
            // class when the runtime type is exactly that one.
            this.ArrangementPropertiesAttribut = new List<ElectricalProperty>()
            {
                this.MethodOfInstallationAttribut.ArrangementTouchingCircuit,
                ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation)this.MethodOfInstallationAttribut).ConductorArrangementTrefoilOrFlat,
                this.MethodOfInstallationAttribut.NumberOfTrays,
                this.MethodOfInstallationAttribut.AdditionalTouchingCircuitsNumberOf
            };
        }
    }
}
