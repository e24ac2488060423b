namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

    /// <summary>
    /// Implements the modification of RCD/RCCB curve on site.
    /// </summary>
    /// <remarks>
    /// It is important to note that it is this class which is responsible for POST conditions checks, because the RCD result is simply a trigger that can be launched from many different sources.
    /// </remarks>
    public class UseCaseChangePropertyRcdCurveSettings : UseCaseChangeProperty
    {
        #region Methods
        /// <summary>
        /// UseCase constructor.
        /// </summary>
        /// <param name="theParentController">The KernelController</param>
        public UseCaseChangePropertyRcdCurveSettings(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// CheckConditions
        /// </summary>
        /// <param name="launchParameters">parameters</param>
        /// <returns>true if preconditions are good.</returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            // No preconditions to check
            return true;
        }

        /// <summary>
        /// UseCaseTreatment
        /// </summary>
        /// <param name="launchParameters">parameters</param>
        /// <returns>true if useCase passed</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // Unpacks the generic launch parameters by position: owner, property, value, display
            // value, then optional parameters from index 4 onwards. The casts throw on a wrong
            // type.
            return this.UseCaseTreatment((IHasElectricalProperty)launchParameters[0], (ElectricalProperty)launchParameters[1], launchParameters[2], (string)launchParameters[3], ExtractOptionalParameters(4, launchParameters));
        }

        /// <summary>
        /// Sets the new Curve value (over IDeltaNCurveSettings.Curve) or re-perform electrical
        /// design and sizing to search for a possible solution using this new
        /// Curve value. Hence the new value is assigned to the Curve property.
        /// The new curve must also be assigned to the IDeltaNCurveSettings.SelectedCurve property.
        /// </summary>
        /// <param name="ownerComponent">an object IHasElectricalProperty which is the component containing the electrical property</param>
        /// <param name="theElectricalPropertyToModify">An ElectricalProperty</param>
        /// <param name="theNewValueToSet">A new value (type of PropertyInfo.PropertyType)</param>
        /// <param name="theNewDisplayValueToSet">A new display value (only the displayable part) to set</param>
        /// <param name="optionalParameters">Optional Use Case paramaters</param>
        /// <returns>true if the Use Case is correctly executed, false otherwise</returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Starts false, so an owner that is neither RcdCurveSettings nor RcdFunctionSetting,
            // or that has no RcdSolution, returns false without changing anything.
            bool result = false;
            // -1 is only the starting value; it is always overwritten by the cast of the new value
            // before it is used.
            double curveValue = -1;
            object newValue = null;

            DoubleElectricalProperty theDoubleElectricalProp = theElectricalPropertyToModify as DoubleElectricalProperty;
            RcdCurveSettings rcdCurveSensitivity = ownerComponent as RcdCurveSettings;

            if (rcdCurveSensitivity != null)
            {
                RcdSolution currentRcdSolution = rcdCurveSensitivity.OwnerCurve as RcdSolution;

                if (currentRcdSolution != null)
                {
                    if (theDoubleElectricalProp != null)
                    {
                        // We shouldn't receive a delta n that is not in the doublecollection list of value. If it does, then it might be not occurs.
                        curveValue = (double)theNewValueToSet;

                        // Check we are associating our Curve
                        DoubleCollectionElectricalProperty theDescretePropertyInfo = theElectricalPropertyToModify as DoubleCollectionElectricalProperty;

                        if (theDescretePropertyInfo != null)
                        {
                            // here we find the deltan that the user has choosen
                            foreach (KeyValuePair<double, string> pair in theDescretePropertyInfo.ValueList)
                            {
                                // The display text is matched against the discrete list so the
                                // stored key comes from the list itself. If nothing matches, the
                                // cast value from the caller is kept.
                                if (pair.Value == theNewDisplayValueToSet)
                                {
                                    curveValue = pair.Key;
                                    break;
                                }
                            }
                        }

                        newValue = curveValue;
                    }
                    else
                    {
                        newValue = theNewValueToSet;
                    }

                    // The property is assigned first; the solution parameters are updated and the
                    // curve locked only if that assignment succeeds.
                    result = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, newValue, theNewDisplayValueToSet);
                    if (result)
                    {
                        // Update RCDSolution parameters and neutral property
                        result = currentRcdSolution.UpdateParameter();
                        if (result)
                        {
                            // Can return null when no network component holds this solution.
                            IHasRcdResult curentNetworkComponent = this.findElectricalNetworkComponentFromRcdSolution(currentRcdSolution);

                            if (curentNetworkComponent != null)
                            {
                                curentNetworkComponent.RcdSizingResult.CurveLocked = true;
                            }

                            ElectricalNetworkComponent theElectricalComponent = curentNetworkComponent as ElectricalNetworkComponent;
                            if (theElectricalComponent != null)
                            {
                                // After a user picks a curve, it is locked and the related sizing
                                // properties are protected so that automatic sizing cannot change
                                // them.
                                this.FixOrFreeComponentProperties(theElectricalComponent, true);
                            }
                        }

                        // the rcd couple involve this rcd must be recalculated
                        foreach (RcdCouple couple in this.ParentController.CurrentProject.NetworkSelectivityController.GetRcdCoupleWithDownStreamSolutionId(this.ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id, currentRcdSolution.Id))
                        {
                            // Selectivity is recomputed both where this RCD is downstream and
                            // where it is upstream, using the main exploitation mode only. This
                            // runs even when UpdateParameter failed, provided the assignment
                            // itself succeeded.
                            couple.Selectivity = RcdCouple.ConvertSelectivityEnum(couple.DownStreamRcd.GetSelectivityWithGivenUpstream(couple.UpStreamRcd));
                        }

                        foreach (RcdCouple couple in this.ParentController.CurrentProject.NetworkSelectivityController.GetRcdCoupleWithUpStreamSolutionId(this.ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id, currentRcdSolution.Id))
                        {
                            couple.Selectivity = RcdCouple.ConvertSelectivityEnum(couple.DownStreamRcd.GetSelectivityWithGivenUpstream(couple.UpStreamRcd));
                        }
                    }
                }

                return result;
            }
            else
            {
                RcdFunctionSetting rcdFunctionSetting = ownerComponent as RcdFunctionSetting;
                if (rcdFunctionSetting != null)
                {
                    RcdSolution currentRcdSolution = rcdFunctionSetting.SensitivitySettings.OwnerCurve as RcdSolution;
                    if (currentRcdSolution != null)
                    {
                        IHasRcdResult curentNetworkComponent = this.findElectricalNetworkComponentFromRcdSolution(currentRcdSolution);

                        // The lock flag is compared as text with Boolean.TrueString, so any value
                        // other than true takes the unlock branch.
                        if (theNewValueToSet.ToString() == true.ToString())
                        {
                            // change curve lock mode to true
                            result = currentRcdSolution.UpdateParameter();

                            if (result)
                            {
                                ElectricalNetworkComponent theElectricalComponent = curentNetworkComponent as ElectricalNetworkComponent;
                                if (theElectricalComponent != null)
                                {
                                    ////set locked to all sibling component if it is equipped with circuitbreaker
                                    SourceBlock theSourceBlock = theElectricalComponent.OwnerFunctionalBlock as SourceBlock;
                                    // With more than one synchronized block, the same component in
                                    // every synchronized block is locked together so they stay
                                    // identical. Otherwise only this component is locked.
                                    if (theSourceBlock != null && theSourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                    {
                                        foreach (ElectricalNetworkComponent theSiblingasset in this.ParentController.CurrentProject.CurrentElectricalNetwork.GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(theElectricalComponent))
                                        {
                                            IHasRcdResult curentNetworkSiblingComponent = theSiblingasset as IHasRcdResult;
                                            if (curentNetworkSiblingComponent != null)
                                            {
                                                // Sibling components without an RCD result are
                                                // skipped here, but their fixable properties are
                                                // still protected below.
                                                curentNetworkSiblingComponent.RcdSizingResult.CurveLocked = true;
                                            }

                                            this.FixOrFreeComponentProperties(theSiblingasset, true);
                                        }
                                    }
                                    else
                                    {
                                        curentNetworkComponent.RcdSizingResult.CurveLocked = true;
                                        this.FixOrFreeComponentProperties(theElectricalComponent, true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // change curve lock mode to false (no lock)
                            result = currentRcdSolution.ResetCurveParameter();

                            if (result)
                            {
                                // updat delta n collection   
                                result = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet);
                                if (result)
                                {
                                    ElectricalNetworkComponent theElectricalComponent = curentNetworkComponent as ElectricalNetworkComponent;
                                    if (theElectricalComponent != null)
                                    {
                                        SourceBlock theSourceBlock = theElectricalComponent.OwnerFunctionalBlock as SourceBlock;

                                        ////set locked to all sibling component if it is equipped with circuitbreaker
                                        if (theSourceBlock != null && theSourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                        {
                                            foreach (ElectricalNetworkComponent theSiblingasset in this.ParentController.CurrentProject.CurrentElectricalNetwork.GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(theElectricalComponent))
                                            {
                                                IHasRcdResult curentNetworkSiblingComponent = theSiblingasset as IHasRcdResult;
                                                if (curentNetworkSiblingComponent != null)
                                                {
                                                    curentNetworkSiblingComponent.RcdSizingResult.CurveLocked = false;
                                                }

                                                // Mirrors the lock branch: Automatic input mode lets
                                                // sizing recompute these properties.
                                                FixOrFreeComponentProperties(theSiblingasset, false);
                                            }
                                        }
                                        else
                                        {
                                            curentNetworkComponent.RcdSizingResult.CurveLocked = false;
                                            this.FixOrFreeComponentProperties(theElectricalComponent, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// find the component which hold the pass RCD solution
        /// </summary>
        /// <param name="solution">solution to find </param>
        /// <returns>the component or null</returns>
        private IHasRcdResult findElectricalNetworkComponentFromRcdSolution(RcdSolution solution)
        {
            // A linear scan that returns the first component whose current RCD solution is this
            // exact instance, compared by reference; it returns null when none matches.
            foreach (ElectricalNetworkComponent theVariousComponent in this.ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                IHasRcdResult curentNetworkComponent = theVariousComponent as IHasRcdResult;
                if (curentNetworkComponent != null && curentNetworkComponent.RcdSizingResult != null && curentNetworkComponent.RcdSizingResult.CurrentSolution != null && curentNetworkComponent.RcdSizingResult.CurrentSolution == solution)
                {
                    return curentNetworkComponent;
                }
            }

            return null;
        }

        /// <summary>
        /// UseCase post condition.
        /// Method which verifies if all conditions are filled to terminate the UseCase
        /// This method is called by another UseCase  in order to override base class
        /// </summary>
        /// <param name="launchParameters">Parameters which were provided by the product to launch this use case (no. and type are defined in the researched specification)</param>
        /// <returns>True if the UseCase is correctly finished else false</returns>      
        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            return true;
        }

        #region RcdCouple

        /// <summary>
        /// update freezed state of component and his properties
        /// </summary>
        /// <param name="theElectricalComponent">modified electricalcomponent</param>
        /// <param name="fix">new state</param>
        protected void FixOrFreeComponentProperties(ElectricalNetworkComponent theElectricalComponent, bool fix)
        {
            // Fix sets every returned property to Protected; free sets them to Automatic, whatever
            // mode they had before.
            List<ElectricalProperty> properties = this.GetFixProperties(theElectricalComponent);
            foreach (ElectricalProperty theProperty in properties)
            {
                if (fix)
                {
                    theProperty.InputMode = InputMode.Protected;
                }
                else
                {
                    theProperty.InputMode = InputMode.Automatic;
                }
            }
        }

        /// <summary>
        /// Get the properties to fix when the rcd settings are locked.
        /// For an rcd owner, its rcd electrical properties are returned.
        /// </summary>
        /// <param name="networkComponent">Network Component</param>
        /// <returns>List of the Properties to fix</returns>
        protected List<ElectricalProperty> GetFixProperties(ElectricalNetworkComponent networkComponent)
        {
            // RCD owners lock their own RCD properties; every other component falls back to the
            // conductor properties chosen below.
            if (networkComponent is IHasRcdResult && networkComponent.ElectricalComponent is IRcdOwner)
            {
                return ((IRcdOwner)networkComponent.ElectricalComponent).ObtainRcdElectricalPropertiesList();
            }

            return GetFixableProperties(networkComponent);
        }

        /// <summary>
        /// Get the locks properties used to fix rcd settings.
        /// Should be overriden by descendants for other assets than cables and busbar
        /// </summary>
        /// <param name="networkComponent">Network Component</param>
        /// <returns>
        /// List of the Properties to fix when Rcd curve is locked
        /// </returns>
        protected virtual List<ElectricalProperty> GetFixableProperties(ElectricalNetworkComponent networkComponent)
        {
            ElectricalComponent electricalComponent = networkComponent.ElectricalComponent;

            // Otherwise if it is a cable
            if (electricalComponent is Cable)
            {
                // the conductors properties should be fixed
                Cable theCable = (Cable)electricalComponent;
                // A cable freezes its phase and PE cores, insulation and conductor types, which
                // together fix its impedance for the locked curve.
                return new List<ElectricalProperty> { theCable.PhaseConductorCore, theCable.PEConductorCore, theCable.Insulation, theCable.LiveConductorType, theCable.PEConductorType };
            }

            // Otherwise if it is bts
            if (electricalComponent is Bts)
            {
                Bts theBts = (Bts)electricalComponent;
                // For a busbar trunking only the phase conductor core is fixed.
                return new List<ElectricalProperty> { theBts.PhaseConductorCore };
            }

            // else none
            return new List<ElectricalProperty>();
        }

        #endregion
        #endregion
    }
}
