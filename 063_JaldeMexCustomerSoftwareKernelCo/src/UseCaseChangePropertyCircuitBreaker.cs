namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Globalization;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    using Math = System.Math;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;

    /// <summary>
    /// Class UseCaseChangePropertyCircuitBreaker.
    /// </summary>
    public class UseCaseChangePropertyCircuitBreaker : UseCaseChangeProperty
    {
        /// <summary>
        /// Initializes a new instance of UseCaseChangePropertyCircuitBreaker class.
        /// </summary>
        /// <param name="theParentController">KernelController instance.</param>
        public UseCaseChangePropertyCircuitBreaker(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Check the component type.
        /// </summary>
        /// <param name="theComponent">The Electrical component instance.</param>
        /// <returns>True if it is the good component type, otherwise false.</returns>
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(CircuitBreaker));
        }

        /// <summary>
        /// Method to check prior to modify.
        /// </summary>
        /// <param name="ownerComponent">The owner component instance.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property instance to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">Additional parameters.</param>
        /// <returns>Returns true if the check is successful.</returns>
        public override bool CheckPreconditions(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // The checks run in a fixed order, and the switch-closing check runs only if the
            // breaker rules pass. On any failure the property change notification is dispatched so
            // that displays show the unchanged value again.
            var result = true;

            if (result)
            {
                result = this.CheckCircuitBreakerRules(
                    ownerComponent,
                    theElectricalPropertyToModify,
                    theNewValueToSet,
                    theNewDisplayValueToSet);
            }

            if (result && theElectricalPropertyToModify.Key.StartsWith("EC.CMP.ATT.IsClosed", StringComparison.Ordinal))
            {
                // Closing is refused when the coupling coordinator forbids closing this switch in
                // its coupling.
                result = !NetCouplingSwitchCoordinator.CannotCloseSwitchInCoupling((bool)theNewValueToSet, ownerComponent as IExploitationSwitchCoordinated);
            }

            if (!result)
            {
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }

            return result;
        }

        /// <summary>
        /// Method to check the prior rules.
        /// </summary>
        /// <param name="ownerComponent">The owner component instance.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property instance to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <returns>Returns true if the check is successful.</returns>
        private bool CheckCircuitBreakerRules(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet)
        {
            var result = true;

            // The checks below are chained, so once one fails the later ones are skipped, except
            // the Belgian TNC rule.
            if (result && theElectricalPropertyToModify.Key.StartsWith("EC.CMP.ATT.SystemEarthingArrangement", StringComparison.Ordinal))
            {
                result = CheckPolarityRules(theElectricalPropertyToModify, ownerComponent, this, theNewValueToSet, theNewDisplayValueToSet);
            }

            if (result && theElectricalPropertyToModify.Key.StartsWith("EC.SWG.ATT.HasRCD", StringComparison.Ordinal))
            {
                result = GetRcdOk(theNewValueToSet, ownerComponent, this);
            }

            if (result && theElectricalPropertyToModify.Key.StartsWith("EC.CBR.ATT.IsFiliationAsked", StringComparison.Ordinal))
            {
                result = CheckFiliationOk(theElectricalPropertyToModify, ownerComponent, this, theNewValueToSet);
            }

            // This check runs even when an earlier rule has already failed. It matches the key
            // exactly rather than by prefix. Under this regulation area, a breaker set to TNC
            // while its polarity is n is rejected.
            if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc" && theElectricalPropertyToModify.Key == "EC.CMP.ATT.SystemEarthingArrangement")
            {
                CircuitBreaker circuitBreaker = ownerComponent as CircuitBreaker;
                if ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), (string)theNewValueToSet) == SystemEarthingArrangementEnumeration.TNC && circuitBreaker != null)
                {
                    if (circuitBreaker.Polarity.Value.ToString(CultureInfo.CurrentCulture) == PolarityEnumeration.n.ToString())
                    {
                        var item = (ElectricalTopology.NetCircuitBreaker)this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(circuitBreaker.Id);
                        this.SendUseCaseMessage("CTRL.USECASE.POLARITY.WrongPolarityForSEA", new INotifyingParameter[] { circuitBreaker.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(PolarityEnumeration.n), item.Name });
                        result = false;
                    }
                }
            }

            // An ISizePhaseUser change is not refused here; it only raises a pop-up warning.
            if (result && theElectricalPropertyToModify.Key == "EC.SWG.ATT.ISizePhaseUser")
            {
                this.SendUseCaseMessage("SRPController.UseCasePropertyChange.ISizePhaseWarning", MessageBehavior.PopUp);
            }

            return result;
        }

        /// <summary>
        /// Method to check the filiation.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">The Electrical Property To Modify.</param>
        /// <param name="ownerComponent">The owner component.</param>
        /// <param name="theKernelUseCase">The Kernel Use Case.</param>
        /// <param name="theNewValueToSet">The New Value.</param>
        /// <returns>Returns true if the check is successful.</returns>
        public static bool CheckFiliationOk(ElectricalProperty theElectricalPropertyToModify, IHasElectricalProperty ownerComponent, KernelUseCase theKernelUseCase, object theNewValueToSet)
        {
            var result = true;

            var circuitBreaker = ownerComponent as ElectricalComponent;

            if (circuitBreaker != null)
            {
                var netCircuitBreaker = theKernelUseCase.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(circuitBreaker.Id);
                // Cascading cannot be requested on a breaker in a source block. It also cannot be
                // requested on the breaker at the second terminal of an LV transformer block.
                if (netCircuitBreaker.OwnerFunctionalBlock.IsSourceBlock())
                {
                    if (theNewValueToSet as bool? == true)
                    {
                        theKernelUseCase.SendUseCaseMessage("SRPController.UseCasePreconditionsWrong.ProtectionFiliation");
                        result = false;
                        theElectricalPropertyToModify.DispatchPropertyChanged();
                    }
                }

                if (netCircuitBreaker.OwnerFunctionalBlock.isLVTransformerBlock())
                {
                    if (theNewValueToSet as bool? == true && ((LVTransformerBlock)netCircuitBreaker.OwnerFunctionalBlock).SecondTerminal.OwnerComponent.Id == circuitBreaker.Id)
                    {
                        theKernelUseCase.SendUseCaseMessage("SRPController.UseCasePreconditionsWrong.LVTransformerProtectionFiliation");
                        result = false;
                        theElectricalPropertyToModify.DispatchPropertyChanged();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Method to get the RCD OK.
        /// </summary>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="ownerComponent">The owner component instance.</param>
        /// <param name="theKernelUseCase">Kernel Use Case instance.</param>
        /// <returns> True if rcd is ok.</returns>
        public static bool GetRcdOk(object theNewValueToSet, IHasElectricalProperty ownerComponent, KernelUseCase theKernelUseCase)
        {
            var result = true;
            // Adding an RCD is refused when the breaker's earthing arrangement is TNC. Removing an
            // RCD is always accepted.
            if ((bool)theNewValueToSet)
            {
                var circuitBreaker = ownerComponent as ElectricalComponent;
                if (circuitBreaker != null && (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), circuitBreaker.SystemEarthingArrangement.Value) == SystemEarthingArrangementEnumeration.TNC)
                {
                    theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeSwitchgearProperty.RCDsAreNotAllowedInTNC");
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Method to check the polarity.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">The electrical property instance to modify.</param>
        /// <param name="ownerComponent">The owner component instance.</param>
        /// <param name="theKernelUseCase">Kernel Use Case instance.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <returns>True if polarity is OK.</returns>
        public static bool CheckPolarityRules(ElectricalProperty theElectricalPropertyToModify, IHasElectricalProperty ownerComponent, KernelUseCase theKernelUseCase, object theNewValueToSet, string theNewDisplayValueToSet)
        {
            var result = true;
            var component = ownerComponent as ElectricalComponent;
            if (component != null)
            {
                // The first earthing-system distribution found in either direction from the
                // breaker decides which new arrangements are forbidden. If none is found, every
                // value is accepted.
                NetworkScanResult scan = Propagate.GetFirstSEADistribution(((Interconnection)theKernelUseCase.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(component.Id)).FirstTerminal,
                    NetworkLookDirectionEnumeration.Upstream | NetworkLookDirectionEnumeration.Downstream);

                if (scan.ElectricalNetworkComponentDictionary.Count > 0)
                {
                    var systemEarthingArrangement = scan.ElectricalNetworkComponentDictionary.First().Value.ElectricalComponent;
                    // Forbidden combinations: under TNC, TT or TN. Under TNS, TNC, TT or TN. Under
                    // TN, TNC, TNS or TT. Under TT, TNC, TNS or TN. Each refusal shows the display
                    // value when one is given, otherwise the raw value.
                    if (systemEarthingArrangement.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString())
                    {
                        if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TT.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                        else if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TN.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                    }
                    else if (systemEarthingArrangement.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString())
                    {
                        if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TNC.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                        else if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TT.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                        else if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TN.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                    }
                    else if (systemEarthingArrangement.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TN.ToString())
                    {
                        if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TNC.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                        else if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TNS.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                        else if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TT.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                    }
                    else if (systemEarthingArrangement.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TT.ToString())
                    {
                        if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TNC.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                        else if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TNS.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                        else if ((string)theNewValueToSet == SystemEarthingArrangementEnumeration.TN.ToString())
                        {
                            theKernelUseCase.SendUseCaseMessage("SRPController.UseCaseChangeCircuitBreakerProperty.CircuitBreakerPolarity", new INotifyingParameter[] { ElectricalPropertyBuilder.Build(string.IsNullOrEmpty(theNewDisplayValueToSet) ? theNewValueToSet : theNewDisplayValueToSet), systemEarthingArrangement.SystemEarthingArrangement, ElectricalPropertyBuilder.Build(theKernelUseCase.GetType().ToString()), ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.Key) });
                            result = false;
                            theElectricalPropertyToModify.DispatchPropertyChanged();
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Use case treatment.
        /// </summary>
        /// <param name="ownerComponent">The owner component member instance.</param>
        /// <param name="theElectricalPropertyToModify">The electrical property instance to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        /// <param name="theNewDisplayValueToSet">The new display value to set.</param>
        /// <param name="optionalParameters">Additional parameters.</param>
        /// <returns>Returns true if the method is successfully applied.</returns>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // RCD selectivity results are only removed when the RCD is switched off and a
            // selectivity controller exists. Discrimination is then marked not applicable on every
            // exploitation-mode instance of the breaker.
            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.HasRCD" && this.ParentController.CurrentProject.NetworkSelectivityController != null && !(bool)theNewValueToSet)
            {
                this.ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id) as IHasRcdResult);
                this.SetRcdDiscriminationApplicability(ownerComponent);
            }

            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.ISizePhaseUser")
            {
                // A zero rating is rejected before anything else changes, so no switch, source or
                // propagation is updated for it. The message shows the property's minimum
                // displayed value.
                if ((double)theNewValueToSet == 0)
                {
                    throw new ArgumentOutOfRangeException(null, ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.Lower", theNewDisplayValueToSet, ((ElectricalEquipment.ElectricalProperties.DoubleElectricalProperty)theElectricalPropertyToModify).MinimunDisplayedValue, theElectricalPropertyToModify.ShortLabel));
                }

                var switchGear = ownerComponent as Switchgear;
                if (switchGear != null)
                {
                    var component = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(switchGear.Id) as NetInterconnectionSwitch;
                    // In a coupler block the new rating may not fall below the block's maximum
                    // source current. For example, with CurrentMaxSource 124.567 and a new value
                    // of 100, the change is refused and the message shows 124.57.
                    if ((component.OwnerFunctionalBlock is CouplerBlock) && Convert.ToDouble(theNewValueToSet) < component.CurrentMaxSource)
                    {
                        throw new ArgumentOutOfRangeException(null, ElectricalEquipmentExceptionResources.GetString("Coupler.Circuitbreaker.Dropped.Below.Minimum.Value", theNewDisplayValueToSet, Math.Round(component.CurrentMaxSource, 2).ToString(), theElectricalPropertyToModify.ShortLabel));
                    }

                    // Except in LV transformer blocks, the source component rating follows the
                    // breaker rating. This source is taken as the last component of the block.
                    if (!component.OwnerFunctionalBlock.isLVTransformerBlock())
                    {
                        component.OwnerFunctionalBlock.RetrieveNetInterconnectionSwitchs();

                        var sourceComponent = component.OwnerFunctionalBlock.ElectricalComponents.Values.Last();

                        sourceComponent.ElectricalComponent.Ir.Value = Convert.ToDouble(theNewValueToSet);
                        // When the source's second terminal has no connection, power demand is
                        // refreshed and potentials, then magnitudes, are propagated from the
                        // generator terminal for each exploitation mode. This keeps downstream
                        // values consistent with the new rating.
                        if (sourceComponent.AllTerminals.Values.ElementAt(1).ConnectedConnection == null)
                        {
                            var connectedTerminals = new System.Collections.Generic.List<Terminal>();
                            var generatorTerminal = sourceComponent.AllTerminals.Values.Last();
                            connectedTerminals.Add(generatorTerminal);
                            foreach (var exploitationElectricalNetworkComponent in sourceComponent.ExploitationElectricalComponentDictionary.Values)
                            {
                                exploitationElectricalNetworkComponent.UpdatePowerDemand(true);

                                Propagate.DoPropagateToOppositeConnectedTerminal(this.ParentController.CurrentProject.CurrentElectricalNetwork, exploitationElectricalNetworkComponent.ExploitationModeId, PropagationTypeEnumeration.Potentials, connectedTerminals);
                                Propagate.DoPropagateToOppositeConnectedTerminal(this.ParentController.CurrentProject.CurrentElectricalNetwork, exploitationElectricalNetworkComponent.ExploitationModeId, PropagationTypeEnumeration.Magnitudes, connectedTerminals);
                            }
                        }
                    }

                    // In a source block, synchronized breakers of the same kind take the same
                    // rating. Each one is unlocked only long enough to write ISizePhaseUser, is
                    // locked again, and then has its Ir set.
                    var sourceBlock = component.OwnerFunctionalBlock as ElectricalTopology.FunctionalBlocks.SourceBlock;
                    if (sourceBlock != null)
                    {
                        var switchGears = sourceBlock.FindSynchronizedOtherSameElectricalComponents((CircuitBreaker)ownerComponent);
                        foreach (var synchronizedComponent in switchGears)
                        {
                            var sg = synchronizedComponent as Switchgear;
                            if(sg != null)
                            {
                                sg.ISizePhaseUser.IsLocked = false;
                                sg.ISizePhaseUser.Value = Convert.ToDouble(theNewValueToSet);
                                sg.ISizePhaseUser.IsLocked = true;
                                sg.Ir.Value = Convert.ToDouble(theNewValueToSet);
                            }                           
                        }
                    }
                }
            }

            // A polarity change is copied to every other switch of the same block, and each of
            // those stays locked afterwards. The block's source takes the polarity only if its own
            // polarity is not locked.
            if (theElectricalPropertyToModify.Key == "EC.CMP.ATT.Polarity")
            {
                var switchGear = ownerComponent as Switchgear;
                if (switchGear != null)
                {
                    var component = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(switchGear.Id) as NetInterconnectionSwitch;
                    if (component != null)
                    {
                        var retCurrentBlocksNetSwitch = component.OwnerFunctionalBlock.RetrieveNetInterconnectionSwitchs();

                        if (retCurrentBlocksNetSwitch.Count > 1)
                        {
                            foreach (var nets in retCurrentBlocksNetSwitch)
                            {
                                if (nets.ElectricalComponent.Id != switchGear.Id)
                                {
                                    ((Switchgear)nets.ElectricalComponent).Polarity.IsLocked = false;
                                    ((Switchgear)nets.ElectricalComponent).Polarity.Value = (string)theNewValueToSet;
                                    ((Switchgear)nets.ElectricalComponent).Polarity.IsLocked = true;
                                }
                            }
                        }

                        var sourceComponent = component.OwnerFunctionalBlock.ElectricalComponents.Values.Last();
                        if (!sourceComponent.ElectricalComponent.Polarity.IsLocked)
                        {
                            sourceComponent.ElectricalComponent.Polarity.Value = (string)theNewValueToSet;
                        }

                        // When the source is connected, propagation starts from the terminal on
                        // the far side of its last terminal's connection. Magnitudes are then
                        // propagated inside the source from its first terminal, and power demand
                        // is not refreshed in this branch.
                        if (sourceComponent.AllTerminals.Values.ElementAt(1).ConnectedConnection == null)
                        {
                            var connectedTerminals = new System.Collections.Generic.List<Terminal>();
                            var generatorTerminal = sourceComponent.AllTerminals.Values.Last();
                            connectedTerminals.Add(generatorTerminal);
                            foreach (var exploitationElectricalNetworkComponent in sourceComponent.ExploitationElectricalComponentDictionary.Values)
                            {
                                exploitationElectricalNetworkComponent.UpdatePowerDemand(true);

                                Propagate.DoPropagateToOppositeConnectedTerminal(this.ParentController.CurrentProject.CurrentElectricalNetwork, exploitationElectricalNetworkComponent.ExploitationModeId, PropagationTypeEnumeration.Potentials, connectedTerminals);
                                Propagate.DoPropagateToOppositeConnectedTerminal(this.ParentController.CurrentProject.CurrentElectricalNetwork, exploitationElectricalNetworkComponent.ExploitationModeId, PropagationTypeEnumeration.Magnitudes, connectedTerminals);
                            }
                        }
                        else
                        {
                            var generatorTerminal = sourceComponent.AllTerminals.Values.Last().ConnectedConnection.FindOppositeTerminal(sourceComponent.AllTerminals.Values.Last());
                            var connectedTerminals = new System.Collections.Generic.List<Terminal>();
                            connectedTerminals.Add(generatorTerminal);
                            foreach (var exploitationElectricalNetworkComponent in sourceComponent.ExploitationElectricalComponentDictionary.Values)
                            {
                                Propagate.DoPropagateToOppositeConnectedTerminal(this.ParentController.CurrentProject.CurrentElectricalNetwork, exploitationElectricalNetworkComponent.ExploitationModeId, PropagationTypeEnumeration.Potentials, connectedTerminals);
                                Propagate.DoPropagateInsideTerminalOwnerComponent(this.ParentController.CurrentProject.CurrentElectricalNetwork, exploitationElectricalNetworkComponent.ExploitationModeId, PropagationTypeEnumeration.Magnitudes, sourceComponent.AllTerminals.Values.FirstOrDefault());
                            }
                        }
                    }
                }
            }

            // The property itself is written by the base class here. The rating synchronisation
            // below must come after this call, because it reads the stored value of the edited
            // switch.
            var result = base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, optionalParameters);

            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.ISizePhaseUser")
            {
                var switchGear = ownerComponent as Switchgear;
                if (switchGear != null)
                {
                    var component = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(switchGear.Id) as NetInterconnectionSwitch;
                    // After the write, the edited switch's own Ir is aligned with the new rating,
                    // and the other switches in the block follow it.
                    if (!component.OwnerFunctionalBlock.isLVTransformerBlock())
                    {
                        component.ElectricalComponent.Ir.Value = Convert.ToDouble(theNewValueToSet);

                        var retCurrentBlocksNetSwitch = component.OwnerFunctionalBlock.RetrieveNetInterconnectionSwitchs();
                        var old = 0.0;
                        if (retCurrentBlocksNetSwitch.Count > 1)
                        {
                            foreach (var nets in retCurrentBlocksNetSwitch)
                            {
                                if (nets.ElectricalComponent.Id != switchGear.Id)
                                {
                                    // The loop reads the edited switch's value once per sibling,
                                    // so every other switch in the block ends up with the same
                                    // ISizePhaseUser and Ir as the edited one.
                                    old = switchGear.ISizePhaseUser.Value;
                                    ((Switchgear)nets.ElectricalComponent).ISizePhaseUser.IsLocked = false;
                                    if (old != switchGear.ISizePhaseUser.Value)
                                    {
                                        ((Switchgear)nets.ElectricalComponent).ISizePhaseUser.Value = old;
                                        switchGear.ISizePhaseUser.Value = old;
                                    }
                                    else
                                    {
                                        ((Switchgear)nets.ElectricalComponent).ISizePhaseUser.Value = switchGear.ISizePhaseUser.Value;
                                    }

                                    ((Switchgear)nets.ElectricalComponent).ISizePhaseUser.IsLocked = true;
                                    ((Switchgear)nets.ElectricalComponent).Ir.Value = switchGear.Ir.Value;
                                }
                            }
                        }
                    }
                }
            }

            // A change of standard type can change which earth-leakage implementation applies, so
            // that implementation is refreshed on the switchgear.
            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.StandardTypeOf")
            {
                var switchgear = ownerComponent as Switchgear;
                if (switchgear != null)
                {
                    switchgear.UpdateEarthLeakageImplementation();
                }
            }

            if (theElectricalPropertyToModify.Key == "EC.SWG.ATT.EarthLeakageImplementation")
            {
                var switchgear = ownerComponent as Switchgear;
                if (switchgear != null && switchgear.HasRcd.Value)
                {
                    // The allowed residual-current classes are recomputed only while an RCD is
                    // present. Candidates are RCDs placed upstream that match the implementation
                    // and standard type and whose voltage bounds contain the rated voltage. When
                    // Vr is not positive, its default value is used instead. Duplicate classes are
                    // removed.
                    var implementation = (RcdImplementation)Enum.Parse(typeof(RcdImplementation), theNewValueToSet.ToString(), true);
                    var type = (SwitchgearStandardTypeOf)Enum.Parse(typeof(SwitchgearStandardTypeOf), switchgear.StandardTypeOf.Value);
                    var rcdList = RcdSolutionRepository.Instance.GetAllRCDWihtImplementation(implementation, RcdLocation.upstream, type);
                    var voltage = switchgear.Vr.Value > 0 ? switchgear.Vr.Value : switchgear.Vr.DefaultValue;
                    var rcdListToUpdate = rcdList.Where(rcd => rcd.VoltageBounds.Min <= voltage && rcd.VoltageBounds.Max >= voltage && rcd.Implementation == implementation).Select(selection => selection.Class.ToString()).ToList().Distinct().ToList();
                    switchgear.UpdateAllowedClassProperties(rcdListToUpdate);
                }
            }

            return result;
        }

        /// <summary>
        /// Every exploitation instance of the breaker is treated as an
        /// ExploitationNetCircuitBreaker.
        /// </summary>
        private void SetRcdDiscriminationApplicability(IHasElectricalProperty ownerComponent)
        {
            var exploitationComponents = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(((ElectricalComponent)ownerComponent).Id).ExploitationElectricalComponentDictionary.Values;
            foreach (var exploitationComponent in exploitationComponents)
            {
                ((ExploitationNetCircuitBreaker)exploitationComponent).RcdDiscrimination.IsApplicable = false;
            }
        }
    }
}
