namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Kernel.ElectricalEquipment.ElectricalProperties;
    using ElectricalResources.Neutral.Utilities;
    using ElectricalResources;

    /// <summary>
    /// Holds the information for Cable Method Of Installation ArrangementTrefoilOrFlatProperty 
    /// </summary>
    [System.Serializable]
    public class ArrangementTrefoilOrFlatElectricalProperty : StringCollectionElectricalProperty
    {
        /// <summary>
        /// Cable owning the method of installation
        /// </summary>
        private Cable ownerCable;

        /// <summary>
        /// Gets or sets the owner Cable
        /// </summary>
        public Cable OwnerCable
        {
            get
            {
                return ownerCable;
            }

            set
            {
                ownerCable = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ArrangementTrefoilOrFlatElectricalProperty"/> class.
        /// </summary>
        public ArrangementTrefoilOrFlatElectricalProperty(AbstractAssemblyResources assemblyResources, string key, CableMethodOfInstallation cableMoi)
            :base(assemblyResources, key, cableMoi.GetType(), cableMoi, "ConductorArrangementTrefoilOrFlat")
        {
            // The cast assumes the method of installation belongs to an IEC Cable; other owners
            // throw InvalidCastException.
            OwnerCable = (Cable)cableMoi.OwnerCable;           
        }

        /// <summary>
        /// Obtains the displayed values based on the polarity of the owner cable
        /// </summary>
        /// <returns>The displayed values</returns>
        protected override IEnumerable<string> ObtainAllowedDisplayedValues()
        {
            // A non-applicable property offers no choices at all.
            if (!IsApplicable)
            {
                return new List<string>();
            }

                // Only bipolar series or parallel cables may use the Spaced arrangement; every
                // other polarity has it removed below.
                if (OwnerCable.PolarityAsEnum == PolarityEnumeration.BipolarSeries ||
                    OwnerCable.PolarityAsEnum == PolarityEnumeration.BipolarParallel)
                {
                    return GetValueList().Values as IEnumerable<string>;
                }
           
            // Remove acts on the dictionary GetValueList returns; if that is a shared instance
            // rather than a copy, Spaced would be lost for later callers too.
            IDictionary valueListCopy = GetValueList();
            valueListCopy.Remove(CableConductorArrangement.Spaced.ToString());

            return (valueListCopy.Values as IEnumerable<string>);
        }

        /// <summary>
        /// Method for having an update of the value for the ConductorConductorArrangementTrefoilOrFlat
        /// Used to set a value to touching if was on spaced when switch to triphase or single phase bipolar arrangement 
        /// </summary>
        public virtual void UpdateValueOnPolarityChange()
        {
            // On switching to single phase bipolar or triphase, Spaced is replaced by Touching, or
            // failing that by Trefoil. If neither is offered, the value is left unchanged.
            if (OwnerCable.PolarityAsEnum == PolarityEnumeration.SinglePhaseBipolar ||
                OwnerCable.PolarityAsEnum == PolarityEnumeration.Triphase)
            {
                if (Value == CableConductorArrangement.Spaced.ToString() && IsApplicable)
                {
                    if (((IEnumerable<string>)ValueList.Keys).Contains(CableConductorArrangement.Touching.ToString()))
                    {
                        Value = CableConductorArrangement.Touching.ToString();
                    }
                    else if (((IEnumerable<string>)ValueList.Keys).Contains(CableConductorArrangement.Trefoil.ToString()))
                    {
                        Value = CableConductorArrangement.Trefoil.ToString();
                    }
                }
            }
        }
    }
}
