using System.Windows;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.FranceNfc
{
    /// <summary>
    /// France NFC view of a cable installation method; it chooses which arrangement properties are
    /// shown for this standard.
    /// </summary>
    public class MethodOfInstallationData : NeutralMethodOfInstallationData
    {
        public MethodOfInstallationData(CableMethodOfInstallation methodOfInstallation) : base(methodOfInstallation)
        {
        }

        public CableMethodOfInstallation MethodOfInstallation
        {
            // The "as" cast gives null if the base holds another standard's type; the factory only
            // builds this class for the France NFC type.
            get { return this.MethodOfInstallationAttribut as CableMethodOfInstallation; }
        }

        protected override void InitArrangement()
        {
            // List order is display order. The casts to the International IEC and Neutral types
            // reach members under those names, so the France NFC type must keep deriving from them
            // or these casts throw.
            this.ArrangementPropertiesAttribut = new List<ElectricalProperty>()
            {
                this.MethodOfInstallation.NumberOfHorizontalConduit,
                this.MethodOfInstallation.NumberOfVerticalConduit,
                ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation)this.MethodOfInstallation).ConductorArrangementTrefoilOrFlat,
                this.MethodOfInstallation.NumberOfCablePerConduit,
                ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.CableMethodOfInstallation)this.MethodOfInstallation).ArrangementTouchingCircuit,
                this.MethodOfInstallation.ArrangementTouchingConduit,
                this.MethodOfInstallation.NumberOfAdditionalConduit,
                ((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.CableMethodOfInstallation)this.MethodOfInstallation).AdditionalTouchingCircuitsNumberOf,
                this.MethodOfInstallation.NumberOfLayer
            };
        }

    }
}
