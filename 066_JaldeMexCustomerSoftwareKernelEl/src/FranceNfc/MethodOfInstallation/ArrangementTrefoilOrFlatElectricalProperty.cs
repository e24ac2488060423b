using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using Moi = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation
{
    [Serializable]
    public class ArrangementTrefoilOrFlatElectricalProperty : Moi.ArrangementTrefoilOrFlatElectricalProperty
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="assemblyResources">Assembly resources used</param>
        /// <param name="key">Key of the Electrical Property</param>
        /// <param name="cableMoi">MethodOfInstallation where the electrical Property is defined</param>
        public ArrangementTrefoilOrFlatElectricalProperty(AbstractAssemblyResources assemblyResources, string key, CableMethodOfInstallation cableMoi)
            : base(assemblyResources, key, cableMoi)
        { }

        ///<inheritdoc/>
        protected override IEnumerable<string> ObtainAllowedDisplayedValues()
        {
            // A property that does not apply offers no values, and the empty list lets callers
            // enumerate without a null check.
            if (IsApplicable == false) { return new List<string>(); }

            return GetValueList().Values.Cast<string>();
        }

        /// <summary>
        /// Update the value of this electrical property due to a change in the polarity of the OwnerCable
        /// </summary>
        public override void UpdateValueOnPolarityChange()
        {
            // Only three-phase polarities, with or without neutral, get an arrangement; other
            // polarities leave the value unchanged.
            if (OwnerCable.PolarityAsEnum == PolarityEnumeration.ThreeP || OwnerCable.PolarityAsEnum == PolarityEnumeration.ThreePN)
            {
                // Only a value still at No is replaced, so an arrangement the user already chose
                // is kept.
                if (this.Value == CableConductorArrangement.No.ToString() && IsApplicable == true)
                {
                    // Flat is preferred over Trefoil when both are allowed; if neither is allowed
                    // the value stays No.
                    if (ValueList.Keys.Contains(CableConductorArrangement.Flat.ToString()))
                    {
                        this.Value = CableConductorArrangement.Flat.ToString();
                    }
                    else if (ValueList.Keys.Contains(CableConductorArrangement.Trefoil.ToString()))
                    {
                        this.Value = CableConductorArrangement.Trefoil.ToString();
                    }
                }
            }
        }
    }
}
