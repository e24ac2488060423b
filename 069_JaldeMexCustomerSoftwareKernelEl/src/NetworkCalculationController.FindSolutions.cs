using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation {
	public partial class NetworkCalculationController : INotifyPropertyChanged {

		#region mother code from constructors
		/// <summary>
		/// Performs the model connexion and compatibility check.
		/// </summary>
		/// <param name="myElectricalNetwork"></param>
		/// <param name="myOldElectricalNetworkSolution">can be null</param>
		public bool FindComponentSolutions(ElectricalNetwork myElectricalNetwork, ElectricalNetworkSizingResult myOldElectricalNetworkSolution) {
		    // Start time counting
		    DateTime startTimeCounting = DateTime.Now;
		    bool result = true;
		    this.electricalNetwork = myElectricalNetwork;
		    this.oldElectricalNetworkSolutionProperty = myOldElectricalNetworkSolution;
		    // Build network graph.
		    result = this.BuildRootDownstreamCalculationNetwork();
		    if( result ) {
		        result &= this.InitialNetworkSizingCheck();
		    }
		    // This runs even when the graph build or the initial check failed, so the source and
		    // downstream component structure exists for the result updates that follow.
		    this.CreateSourceWithDownstreamComponents();
		    if( result ) {
		        result = this.FindSolutionsForComponentsConnectedToRoots();
		    }
		    // The new sizing result is created after root solutions are found and before the RCD
		    // search, and is then filled by UpdateNewSizing.
		    this.newElectricalNetworkSolutionProperty = new ElectricalNetworkSizingResult();

		    if( result ) {
		        result &= this.FindRcdSolutions();
		    }

            // These steps run whatever the earlier result was; each outcome is ANDed in, so one
            // failure makes the whole run return false without skipping later steps.
            result &= this.ApplyCurveSettingToMVProtections();
            result &= this.ApplyNonThermalCurveSettingToCircuitBreakers();
            result &= this.ApplyShortCircuitConstraintOnNoProtectionAndLightingLoad();
		    result &= this.UpdateNewSizing( this.newElectricalNetworkSolutionProperty );

		    // Fusing times are computed after the new sizing is applied, so they use the settings
		    // chosen above.
		    result &= this.CalculateFusingTimeForShortCircuit();
		    result &= this.UpdateDisplayCalculatedValue();
		    // IsCalculated is set even when the run failed; only the cache clearing depends on
		    // success.
		    this.IsCalculated = true;
		    // Toggling the flip-flop marks every run as new, even when the result matches the
		    // previous one.
		    this.NewCalculationFlipFlop = !this.NewCalculationFlipFlop;
            if (result)
            {
               // The cache is cleared only after a fully successful run, and only of entries older
               // than the tick count taken at the start, so breaker solutions cached during this
               // run stay.
               RuntimeDatabaseManager.SolutionCachingManager.ClearOldValue("CircuitBreakerSizingController", "Size", startTimeCounting.Ticks);  //clear out of data cache
            }
            return result;
		}

        private bool ApplyShortCircuitConstraintOnNoProtectionAndLightingLoad() {
            bool result = true;
            foreach( CalculationComponent myComponent in this.networkComponentCalculationDictionary.Values ) {
                CalculationProtection myProtection = null;
                IIdentifiableDictionary<CalculationConnexion> myIk1minIk2minIfForThisComponent = null;
                if( myComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.EmergencyLightingFixture
                    || myComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.OtherBlocks
                    || myComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.OtherSocket
                    || myComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.SocketOutletsRingFinal ) {
                    // For these load blocks only cables and busbar trunking take their protection
                    // from upstream; other component types leave the protection null and are
                    // skipped.
                    if( myComponent is CalculationCable || myComponent is CalculationBts ) {
                        myProtection = this.FindComponentProtection( myComponent );
                        myIk1minIk2minIfForThisComponent = this.getIk1minIk2minIfConnectionDictionaryForLightingLoad( myComponent );
                    }
                }
                bool isUps = false;
                if( myComponent is CalculationCircuitBreaker ) {
                    // Only breakers chosen to protect a component are checked here; the choice is
                    // compared through its string form.
                    if( myComponent.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.ToString() == SwitchgearChoice.CircuitBreakerForComponentProtection.ToString() ) {
                        CalculationCircuitBreaker protectionCircuitBreaker = (CalculationCircuitBreaker)myComponent;
                        myProtection = this.FindComponentProtection( myComponent );
                        myIk1minIk2minIfForThisComponent = this.getIk1minIk2minIfConnectionDictionaryForCircuitBreaker( protectionCircuitBreaker );
                        // A breaker whose first terminal connects to a UPS output is flagged and
                        // left out of the Isd check.
                        if( ( (NetCircuitBreaker)protectionCircuitBreaker.DesignElectricalNetworkComponent ).FirstTerminal.ConnectedConnection.NetworkComponentOutput is NetUps ) {
                            isUps = true;
                        }
                    }
                }
                CalculationCircuitBreaker protectionCB = myProtection as CalculationCircuitBreaker;
                // The check is skipped when the breaker feeds from a UPS, is not connected to a
                // power source, has no offer, or no minimum fault current connections were found
                // for the component.
                if( !isUps && ( protectionCB != null && protectionCB.ConnectedToPowerSource && protectionCB.OfferFound && myIk1minIk2minIfForThisComponent != null ) ) {
                    // The breaker's Isd setting is checked against the minimum fault currents of
                    // the connections gathered above; its displayed values are then refreshed
                    // whether or not the check passed.
                    bool isIsdVerified = protectionCB.VerifyIsdAgainstIk1Min( myIk1minIk2minIfForThisComponent, myProtection );
                    protectionCB.DesignElectricalNetworkComponent.SizingResult.UpdateDisplayedValue( protectionCB.DesignElectricalNetworkComponent.DisplayedResult, protectionCB.DesignElectricalNetworkComponent.ElectricalComponent, protectionCB.DesignElectricalNetworkComponent.BuildThreePhasesExploitationModeCurrentDemandDictionary(), protectionCB.DesignElectricalNetworkComponent.PhaseConnection );
                    if( !isIsdVerified ) {
                        // A failed check is shown on the breaker as a calculation error and makes
                        // the whole method return false.
                        protectionCB.DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                    }
                    result &= isIsdVerified;
                }
            }
            return result;
        }

	    private bool FindRcdSolutions() {
	        bool result = true;
	        foreach( CalculationRcd rcdCalculation in this.rcdCalculations ) {
	            IHasRcdResult hasRcdResult = rcdCalculation.DesignElectricalNetworkComponent as IHasRcdResult;
				IHasContactorResult hasContactorResult = rcdCalculation.DesignElectricalNetworkComponent as IHasContactorResult;
	            RcdSizingResult rcdSizingResult = hasRcdResult.RcdSizingResult;
	            bool wishesCreated = rcdCalculation.CreateSizingWishes();
	            result &= wishesCreated;
	            if( wishesCreated ) {
	                // Imposed, user-chosen or current-demand-fixed solutions keep the stored
	                // sizing result and are checked rather than resized.
	                if( rcdSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.SolutionImposed || rcdSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.SolutionFromUserChoice || rcdSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.FixedToCurrentDemand ) {
	                    rcdCalculation.IsFixedSizing = true;
	                    rcdCalculation.ComponentSizingResult = hasRcdResult.RcdSizingResult;
	                    // Old messages are cleared so the fixed-solution check reports only the
	                    // messages of this run.
	                    rcdCalculation.ComponentSizingResult.SizingMessageCollection.Clear();
	                }
	                // This runs for fixed and free sizings alike, before the branch that decides
	                // how its result is used.
	                rcdCalculation.FindSolutionListAndUpdateOffer();
	                if (!rcdCalculation.IsFixedSizing)
	                {
	                    result &= rcdCalculation.OfferFound;
	                    // For a free sizing the controller's result replaces the stored one and is
	                    // marked as an expert solution.
	                    hasRcdResult.RcdSizingResult = rcdCalculation.SizingController.ComponentSizingResult;
	                    hasRcdResult.RcdSizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.SolutionExpert;
	                    foreach (SizingMessage mySizingMessage in rcdCalculation.SizingController.ComponentSizingResult.SizingMessageCollection)
	                    {
	                        // Controller messages are copied into the component's collection so
	                        // NotifyAllSizingMessages below reports them.
	                        rcdCalculation.ComponentSizingResult.SizingMessageCollection.Add(mySizingMessage);
	                    }
						if( hasContactorResult != null) {
							RcdSolution rcdSolution = hasRcdResult.RcdSizingResult.CurrentSolution;
							// A contactor driven by the chosen RCD solution is copied into the
							// contactor result, which is created when absent.
							if( rcdSolution != null && rcdSolution.DrivedContactorSolution != null ) {
								if( hasContactorResult.ContactorSizingResult == null ) {
									hasContactorResult.ContactorSizingResult = new ContactorSizingResult();
								}
								hasContactorResult.ContactorSizingResult.CurrentSolution = rcdSolution.DrivedContactorSolution;
								hasContactorResult.ContactorSizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.SolutionExpert;
								hasContactorResult.ContactorSizingResult = hasContactorResult.ContactorSizingResult;
							}
						}
					}
	                else
	                {
	                    // Selectivity is applied to the fixed solution before it is checked.
	                    rcdCalculation.ApplySelectivityOnFixedSolution();
	                    result &= rcdCalculation.CheckFixedSolution();
	                }
	                hasRcdResult.RcdSizingResult.UpdateDisplayedValue(hasRcdResult.RcdDisplayedResult, rcdCalculation.OwnerCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent);
	            }
	            else if (rcdSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.SolutionExpert)
	            {
	                if (hasRcdResult != null)
	                {
	                    hasRcdResult.RcdSizingResult.Clear();
	                    hasRcdResult.RcdDisplayedResult.SetNoResults();
	                }
					if( hasContactorResult != null ) {
						hasContactorResult.ContactorSizingResult.Clear();
						hasContactorResult.ContactorDisplayedResult.SetNoResults();
					}
				}
	            // Messages are sent for every RCD, whether or not its wishes could be created.
	            rcdCalculation.NotifyAllSizingMessages();
	        }
	        return result;
	    }

        /// <summary>
        /// Initializes sizing wishes by component type; only the first matching type runs, and a
        /// component of no listed type returns true with no wishes.
        /// </summary>
        private bool InitWishesForCalculationComponent( CalculationComponent calculationComponentToInit )
        {
            bool result = true;
            bool isWishesInitialized = false;
            if( calculationComponentToInit is CalculationCable && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = this.InitCableWhishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationBts && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = this.InitBtsWishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationCircuitBreaker && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = this.InitCircuitBreakerWhishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationMVCable && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = InitMVCableWhishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationMVProtection && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = InitMVProtectionWhishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationFuseCombinationUnit && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = this.InitFuseCombinationUnitWhishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationSwitch && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = this.InitSwitchWhishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationVariableSpeedDrive && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = this.InitVariableSpeedDriveWishes( calculationComponentToInit );
            }
            if( calculationComponentToInit is CalculationSurgeArrester && !isWishesInitialized ) {
                isWishesInitialized = true;
                result = this.InitSPDWishes( calculationComponentToInit );
            }
            return result;
        }

        private static void UpdateMotorSizingResult(CalculationComponent myCalculationComponent) {

            // Get the motor starter info
            IHasMotorStarterSizingResultGroup theIHasMotorStarterSizingResultGroup = null;
            // New (not set yet) and automatic solutions read the motor starter group from the sizing
            // controller; any other choice type reads it from the component itself.
            if( ( myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.NotSet )
                || ( myCalculationComponent.ComponentSizingResult.SolutionChoiceType == SolutionChoiceTypeEnumeration.Automatic ) ) {
                theIHasMotorStarterSizingResultGroup = myCalculationComponent.SizingController as IHasMotorStarterSizingResultGroup;
            } else {
                theIHasMotorStarterSizingResultGroup = myCalculationComponent as IHasMotorStarterSizingResultGroup;
            }
            MotorStarterSizingResultGroup myMotorStarterSizingResultGroup = null;
            if( theIHasMotorStarterSizingResultGroup != null ) {
                myMotorStarterSizingResultGroup = theIHasMotorStarterSizingResultGroup.MotorStarterSizingResultGroup;
            }

            // Set motor starter result
            if( theIHasMotorStarterSizingResultGroup != null ) {
                IHasMotorStarterResult theIHasMotorStarterResult = myCalculationComponent.DesignElectricalNetworkComponent as IHasMotorStarterResult;
                if( theIHasMotorStarterResult != null ) {
                    if( myMotorStarterSizingResultGroup != null ) {
                        // The motor starter results are always stored as expert solutions,
                        // whatever the component's own choice type.
                        SetMotorStarterResult( theIHasMotorStarterResult, SolutionChoiceTypeEnumeration.SolutionExpert, myMotorStarterSizingResultGroup.MotorStarterContactorSizingResult, myMotorStarterSizingResultGroup.MotorStarterSoftStarterSizingResult, myMotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult );
                    } else {
                        SetMotorStarterResult( theIHasMotorStarterResult, SolutionChoiceTypeEnumeration.SolutionExpert, null, null, null );
                    }
                }
                // update the switchgear integrated implementation mode
                SwitchgearSolution mySwitchgearSolution = myCalculationComponent.ComponentSizingResult.CurrentSolution as SwitchgearSolution;
                ProtectionSizingWishes mySwitchgearSizingWishes = myCalculationComponent.SizingWishes as ProtectionSizingWishes;
                if( mySwitchgearSolution != null && mySwitchgearSizingWishes != null ) {
                    // The switchgear is marked as having integrated upstream protection only when
                    // the group has no thermal relay result, the item requests upstream protection
                    // and its implementation is not the integrated one; in every other case it is
                    // marked external.
                    if( myMotorStarterSizingResultGroup != null && myMotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult == null && mySwitchgearSizingWishes.SwitchgearItem.HasUpstreamProtection.Value ) {
                        if( mySwitchgearSizingWishes.SwitchgearItem.UpstreamProtectionImplementation.Value != UpstreamProtectionImplementationEnumeration.IntegratedUpstreamProtection.ToString() ) {
                            mySwitchgearSolution.HasIntegratedUpstreamProtection = true;
                        } else {
                            mySwitchgearSolution.HasIntegratedUpstreamProtection = false; // Set "external protection" since the motor starter don't have upstream protection.
                        }
                    } else {
                        mySwitchgearSolution.HasIntegratedUpstreamProtection = false; // Set "external protection" since the motor starter don't have upstream protection.
                    }
                    // The same rule applies to the contactor: integrated only when the group has
                    // no contactor result, the item requests a contactor and its implementation is
                    // not the integrated one.
                    if( myMotorStarterSizingResultGroup != null && myMotorStarterSizingResultGroup.MotorStarterContactorSizingResult == null && mySwitchgearSizingWishes.SwitchgearItem.HasContactor.Value ) {
                        if( mySwitchgearSizingWishes.SwitchgearItem.ContactorImplementation.Value != ContactorImplementation.IntegratedContactor.ToString() ) {
                            mySwitchgearSolution.HasIntegratedContactor = true;
                        } else {
                            mySwitchgearSolution.HasIntegratedContactor = false; // Set "external protection" since the motor starter don't have contactor.
                        }
                    } else {
                        mySwitchgearSolution.HasIntegratedContactor = false; // Set "external protection" since the motor starter don't have contactor.
                    }
                    // update the switchgear solution result
                    IHasMotorStarterDisplayResult theIHasMotorStarterDisplayResult = myCalculationComponent.ComponentSizingResult as IHasMotorStarterDisplayResult;
                    if( theIHasMotorStarterDisplayResult != null ) {
                        theIHasMotorStarterDisplayResult.UpdateMotorStarterDisplayResult();
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the three motor starter results and gives each the same solution choice type.
        /// </summary>
        private static void SetMotorStarterResult( IHasMotorStarterResult theIHasMotorStarterResult, SolutionChoiceTypeEnumeration theSolutionChoiceTypeEnumeration, ContactorSizingResult myContactorSizingResult, SoftStarterSizingResult myMotorStarterSoftStarterSizingResult, ThermalRelaySizingResult theThermalRelaySizingResult ) {
            theIHasMotorStarterResult.ContactorSizingResult = myContactorSizingResult;
            theIHasMotorStarterResult.ContactorSizingResult.SolutionChoiceType = theSolutionChoiceTypeEnumeration;
            theIHasMotorStarterResult.SoftStarterSizingResult = myMotorStarterSoftStarterSizingResult;
            theIHasMotorStarterResult.SoftStarterSizingResult.SolutionChoiceType = theSolutionChoiceTypeEnumeration;
            theIHasMotorStarterResult.ThermalRelaySizingResult = theThermalRelaySizingResult;
            theIHasMotorStarterResult.ThermalRelaySizingResult.SolutionChoiceType = theSolutionChoiceTypeEnumeration;
        }
		#endregion mother code from constructors
	}
}
