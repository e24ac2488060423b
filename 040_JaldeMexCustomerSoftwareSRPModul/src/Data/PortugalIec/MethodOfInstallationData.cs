using System.Windows;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.PortugalIec
{
    /// <summary>
    /// Portugal IEC view of a cable installation method; it picks the arrangement properties shown
    /// for this standard.
    /// </summary>
    public class MethodOfInstallationData : NeutralMethodOfInstallationData
    {
        public MethodOfInstallationData(CableMethodOfInstallation methodOfInstallation) : base(methodOfInstallation)
        {
        }

        public CableMethodOfInstallation MethodOfInstallation
        {
            // Null when the base holds another standard's type; the factory only creates this
            // class for the Portugal IEC type.
            get { return this.MethodOfInstallationAttribut as CableMethodOfInstallation; }
        }

        protected override void InitArrangement()
        {
            // List order is display order, with additional touching circuits first. The casts to
            // the Neutral and International IEC types need the Portugal IEC type to derive from
            // them, or they throw.
            this.ArrangementPropertiesAttribut = new List<ElectricalProperty>()
            {
                ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.CableMethodOfInstallation)MethodOfInstallation).AdditionalTouchingCircuitsNumberOf,
                MethodOfInstallation.NumberOfLayer,
                MethodOfInstallation.NumberOfHorizontalConduit,
                MethodOfInstallation.NumberOfVerticalConduit,                             
                ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation)this.MethodOfInstallation).ConductorArrangementTrefoilOrFlat
            };
        }

    }
}
