namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Use case that checks and applies property changes on a lighting busbar trunking. Polarity
    /// changes are vetted against the upstream distribution and, under the BelgiumNfc regulation
    /// area, against the earthing arrangement; Ks changes are pushed into matching exploitation
    /// values.
    /// </summary>
    public class UseCaseChangePropertyBtsLighting : UseCaseChangeProperty
    {
        #region Public Methods
        /// <summary>
        /// UseCase constructor.
        /// </summary>
        /// <param name="theParentController">The KernelController</param>
        public UseCaseChangePropertyBtsLighting(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Method which verifies if all conditions are filled to launch the UseCase.
        /// This method is called by another UseCase  in order to override base class
        /// </summary>
        /// <param name="ownerComponent">Component owning the electrical property</param>
        /// <param name="theElectricalPropertyToModify">An ElectricalProperty</param>
        /// <param name="theNewValueToSet">A new value (type of PropertyInfo.PropertyType)</param>
        /// <param name="theNewDisplayValueToSet">A new display value (only the displayable part) to set</param>
        /// <param name="optionalParameters">Optional Use Case params</param>
        /// <returns>True if the UseCase is correctly launched else false</returns>
        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Starts true so the BTS rule check below always runs; a false result from it is not
            // undone by the regional check, which can only turn the result false.
            bool resultCondition = true;
            if (resultCondition)
            {
                resultCondition = this.CheckBtsRules(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
            }

            // The regional rule applies only when the regulation area setting is exactly
            // "BelgiumNfc"; every other area skips it.
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc")
            {
                // Do not forget 3P3P-N !!
                if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Polarity")
                {
                    BtsLighting theBts = ownerComponent as BtsLighting;
                    // Enum.Parse throws if the new value is not the name of a PolarityEnumeration
                    // member, and the cast throws if the value is not a string.
                    PolarityEnumeration newPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), (string)theNewValueToSet);

                    // Refuses three phases without neutral under a TT earthing arrangement. The
                    // null check on theBts keeps a non-BtsLighting owner out of this branch.
                    if (newPolarity == PolarityEnumeration.ThreePhasesNoNeutral && theBts != null)  // 3P3P-N Selected
                    {
                        // Compares enum names as text; the current culture does not change the
                        // name of an enum value.
                        if (theBts.SystemEarthingArrangement.Value.ToString(CultureInfo.CurrentCulture) == SystemEarthingArrangementEnumeration.TT.ToString())
                        {
                            NetBtsLighting theNetBts = (NetBtsLighting)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theBts.Id);

                            // Notify the user
                            this.SendUseCaseMessage("CTRL.USECASE.POLARITY.WrongSEAForPolarity", ElectricalPropertyBuilder.Build(PolarityEnumeration.ThreePhasesNoNeutral), theBts.SystemEarthingArrangement, theNetBts.Name);

                            // Sends the old value back to the view so the rejected entry is not
                            // left displayed; the check at the end of this method dispatches a
                            // second time.
                            theElectricalPropertyToModify.DispatchPropertyChanged();

                            resultCondition = false;
                        }
                    }
                }
            }

            // Any rejection, from either check, refreshes the property so the view shows the value
            // that is still stored.
            if (!resultCondition)
            {
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }

            return resultCondition;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Applies only to keys starting with the polarity key and returns true for every other
        /// property. A value that is in the authorized list is always accepted; one that is not is
        /// refused only by the two specific rules below.
        /// </summary>
        private bool CheckBtsRules(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet)
        {
            bool resultCondition = true;
            if (theElectricalPropertyToModify.Key.StartsWith("EC.CMP.ATT.Polarity", StringComparison.Ordinal))
            {
                bool neutralIncludedInDistribution = false;
                int downStreamPolesCount = 1;
                // Fills neutralIncludedInDistribution and downStreamPolesCount as side effects.
                // They start at false and 1, the values used if the call does not change them.
                Dictionary<string, string> authorizedPolarity = UseCaseChangePropertyBusbar.DetermineAuthorizedPolarities(ownerComponent, ParentController.CurrentProject.CurrentElectricalNetwork, ref neutralIncludedInDistribution, ref downStreamPolesCount);

                BtsLighting theBts = ownerComponent as BtsLighting;
                // theBts is not null-checked here, so this path expects the owner to be a
                // BtsLighting.
                NetBtsLighting theNetBts = (NetBtsLighting)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theBts.Id);

                if (!authorizedPolarity.ContainsKey((string)theNewValueToSet))
                {
                    // Builds a comma-separated list of the display values for the user message.
                    // For example, values "A", "B" and "C" give "A, B, C".
                    string listOfAuthorized = string.Empty;
                    bool firstPass = true;
                    foreach (KeyValuePair<string, string> components in authorizedPolarity)
                    {
                        if (firstPass)
                        {
                            firstPass = false;
                        }
                        else
                        {
                            listOfAuthorized += ", ";
                        }

                        listOfAuthorized += components.Value;
                    }

                    PolarityEnumeration newPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), (string)theNewValueToSet);

                    // We check whether we have a neutral in the distribution its corresponding polarity configuration
                    if (neutralIncludedInDistribution)
                    {
                        // A distribution that carries a neutral rejects the polarities without
                        // one (ThreePhases, as the lists name them).
                        if (newPolarity == PolarityEnumeration.SinglePhase || newPolarity == PolarityEnumeration.SinglePhaseNoNeutral || newPolarity == PolarityEnumeration.ThreePhases)
                        {
                            this.SendUseCaseMessage("CTRL.USECASE.COMPONENT.BTS.POLARITY.WrongPolarityForDistributionWithNeutral", ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), theNetBts.Name, ElectricalPropertyBuilder.Build(listOfAuthorized));
                            resultCondition = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                            // Returns early so that only one message is sent even if the
                            // poles-count rule would also match.
                            return resultCondition;  // Non sense, but allow easier code understanding and maintenance
                        }
                    }

                    // We compare the downstream poles count
                    if (((newPolarity == PolarityEnumeration.ThreePhasesNoNeutral || newPolarity == PolarityEnumeration.OnePhaseNeutral) && downStreamPolesCount > 1) ||
                        (newPolarity == PolarityEnumeration.SinglePhase && downStreamPolesCount > 2))
                    {
                        // This rule applies when there are more downstream poles than the polarity
                        // allows. ThreePhasesNoNeutral is rejected above 1 downstream pole and
                        // SinglePhase above 2.
                        this.SendUseCaseMessage("CTRL.USECASE.COMPONENT.BTS.POLARITY.WrongPolarityForDistributionWithDownstreamPolesCount", ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), theNetBts.Name, ElectricalPropertyBuilder.Build(listOfAuthorized));
                        resultCondition = false;
                        theElectricalPropertyToModify.DispatchPropertyChanged();
                    }
                }
            }

            return resultCondition;
        }

        /// <summary>
        /// Method which sets the value of an ElectricalProperty for an Electrical Component.
        /// When the Ks property is modified, the unlocked exploitation Ks values equal to the
        /// component's one are updated with the new value and locked.
        /// </summary>
        /// <param name="ownerComponent">an object IHasElectricalProperty which is the component owner</param>
        /// <param name="theElectricalPropertyToModify">An ElectricalProperty</param>
        /// <param name="theNewValueToSet">A new value (type of PropertyInfo.PropertyType)</param>
        /// <param name="theNewDisplayValueToSet">A new display value (only the displayable part) to set</param>
        /// <param name="optionalParameters">Optional Use Case params</param>
        /// <returns>
        /// true if the Use Case is correctly executed, false otherwise
        /// </returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // For Ks only: each exploitation Ks that is still unlocked and equals the component's
            // current Ks is given the new value. This must run before the property
            // itself is set, because the comparison uses the old component value.
            if (KsHelper.IsKsProperty(theElectricalPropertyToModify))
            {
                BtsLighting theKsBts = ownerComponent as BtsLighting;
                if (theKsBts != null)
                {
                    NetBtsLighting theKsNetBts = (NetBtsLighting)ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theKsBts.Id);
                    if (theKsNetBts != null)
                    {
                        foreach (ExploitationElectricalNetworkComponent theAssociation in theKsNetBts.ExploitationElectricalComponentDictionary.Values)
                        {  // For each exploitation - >
                            // A hard cast, so every exploitation association of a lighting BTS
                            // must be an ExploitationComponentWihtKs or this line throws.
                            ExploitationComponentWihtKs theExploitatioKSItem = (ExploitationComponentWihtKs)theAssociation;
                            // Exact double equality, so only exploitations that follow the
                            // component value are updated; values edited separately are left
                            // alone.
                            if ((!theExploitatioKSItem.Ks.IsLocked) && (theExploitatioKSItem.Ks.Value == theKsBts.Ks.Value))  // if the K is the same as the component
                            {   // Update it
                                theExploitatioKSItem.Ks.Value = (double)theNewValueToSet;
                            }
                        }
                    }
                }
            }

            // The new value is always applied here and true is returned; refusing a value is left
            // to CheckPreconditions.
            this.SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);

            return true;
        }
        #endregion
        #region ElectricalComponentValidationTreatment
        /// <summary>
        /// Check if component is a BtsLighting
        /// </summary>
        /// <param name="theComponent">theComponent</param>
        /// <returns>true if component or false.</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(BtsLighting));
        }
        #endregion
    }
}
