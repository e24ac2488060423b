using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public class UseCaseElectricalNetworkAddFunctionalBlock : NetworkUseCase
    {
        private List<int> _noProtectionComponentIndex;
        public UseCaseElectricalNetworkAddFunctionalBlock(KernelController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Test all conditions for adding a functional block to the current electrical network
        /// </summary>
        /// <returns></returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            // The first launch parameter is either an existing block or a block type; anything
            // else makes the cast below throw.
            if (launchParameters[0] is FunctionalBlock) {
                return CheckPreconditions((launchParameters[0] as FunctionalBlock).BlockType);
            } else {
                return CheckPreconditions((FunctionalBlockTypeEnumeration)launchParameters[0]);
            }
        }

        /// <summary>
        /// Always accepts, whatever the block type.
        /// </summary>
        public bool CheckPreconditions(FunctionalBlockTypeEnumeration functionalBlockType)
        {
            return true;
        }

        /// <summary>
        /// The treatment for adding a functional block to the current electrical network
        /// </summary>
        /// <returns></returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // An optional second parameter carries the motor starter Vr; when it is missing or not
            // a double, Vr stays null and a default is used further on.
            if (launchParameters[0] is FunctionalBlock) {
                double? Vr = null;
                if (launchParameters.Length >= 2)
                    Vr = launchParameters[1] as double?;
                return UseCaseTreatment(launchParameters[0] as FunctionalBlock, Vr);
            } else {
                return UseCaseTreatment((FunctionalBlockTypeEnumeration)launchParameters[0]);
            }
        }

        protected virtual bool UseCaseTreatment(FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // Returns false without touching the network when no block can be created for this
            // type.
            FunctionalBlock theBlock = KernelController.CreateFunctionnalBlock(functionalBlockType);
            if (theBlock == null) return false;
            theBlock.BlockType = functionalBlockType;

            // Re-enters the object[] overload, so the new block goes through the FunctionalBlock
            // path with a null Vr.
            return UseCaseTreatment(new object[] { theBlock });
        }



        protected virtual bool UseCaseTreatment(FunctionalBlock functionalBlock, double? Vr)
        {
            // Add it in the current electricalNetwork                               

            ParentController.CurrentProject.CurrentElectricalNetwork.Add(functionalBlock);

            // Runs right after the block joins the network, so the steps below see a block whose
            // delegates are already wired.
            ParentController.InitializeFunctionalBlockAndSubItemsDelegates(functionalBlock);

            //if busbar selected -> we manage by default the Mutlizone lv switchboard

            if (functionalBlock.BlockType == FunctionalBlockTypeEnumeration.BusbarDistributionBlockType)
            {
                // A distribution block whose item is a busbar gets its own LV switchboard that
                // encloses it and becomes its default box.
                NetBusbar mainSwitchgearRef = (functionalBlock as DistributionBlock).DistributionItem as NetBusbar;
                if (mainSwitchgearRef != null)
                {
                    NetLVSwitchboard multiZoneSwitchBoard = new NetLVSwitchboard();
                    ParentController.InitializeComponentElectricalPropertiesDelegate(multiZoneSwitchBoard);
                    multiZoneSwitchBoard.EnclosedComponentDictionary.Add(mainSwitchgearRef);
                    mainSwitchgearRef.DefaultBoxComponent = multiZoneSwitchBoard;
                    ParentController.CurrentProject.CurrentElectricalNetwork.Add(multiZoneSwitchBoard);
                }
            }
            else if (functionalBlock.IsMotorBlock())
            {
                MotorLoadBlock motorLoadBlock = functionalBlock as MotorLoadBlock;

                if (motorLoadBlock != null)
                {
                    AsynchronousMotor asynMotorRef = motorLoadBlock.LoadItem.ElectricalComponent as AsynchronousMotor;
                    Switchgear switchgearRef = motorLoadBlock.SwitchgearItem.ElectricalComponent as Switchgear;

                    if (asynMotorRef != null)
                    {
                        // Only a positive Vr is taken; null, zero or a negative value falls back
                        // to the feeder default.
                        if (Vr != null && Vr > 0.0)
                        {
                            asynMotorRef.MotorStarterWizardLaunchVr = (double)Vr;
                        }
                        else
                        {
                            asynMotorRef.MotorStarterWizardLaunchVr = LVNetworkFeeder.GetDefaultVr;
                        }

                        MotorStarterChoiceController newMsChoiceController;

                        // With a circuit breaker, Pmr comes from the motor's Pmr property default;
                        // with any other switchgear it is fixed at 90000.0.
                        if (switchgearRef is CircuitBreaker)
                        {
                            newMsChoiceController = new MotorStarterChoiceController(new MotorStarterSizingWishes{ Vr = asynMotorRef.MotorStarterWizardLaunchVr, ProtectionType = SwitchgearChoice.Cb });
                            ParentController.InitializeComponentElectricalPropertiesDelegate(newMsChoiceController);
                            var pmrProperty = new DoubleCollectionElectricalProperty(ElectricalEquipmentResources.Instance, "EC.ASM.ATT.Pmr", asynMotorRef.GetType(), asynMotorRef, "Pmr");
                            newMsChoiceController.Pmr.Value = pmrProperty.DefaultValue;

                        }
                        else
                        {
                            newMsChoiceController = new MotorStarterChoiceController(new MotorStarterSizingWishes { Vr = asynMotorRef.MotorStarterWizardLaunchVr, ProtectionType = SwitchgearChoice.Fuse });
                            ParentController.InitializeComponentElectricalPropertiesDelegate(newMsChoiceController);
                            newMsChoiceController.Pmr.Value = 90000.0; // by default
                        }

                        // Each choice prefers a preferred key ("True" or "Any") and falls back to
                        // the first listed key; an empty ValueList makes First() throw.
                        newMsChoiceController.HasUpstreamProtectionBooleanProperty.Value = newMsChoiceController.HasUpstreamProtectionBooleanProperty.ValueList.Keys.Contains("True") ? "True" : newMsChoiceController.HasUpstreamProtectionBooleanProperty.ValueList.First().Key;
                        newMsChoiceController.ILRSubDividedByIr.Value = newMsChoiceController.ILRSubDividedByIr.DefaultValue;
                        newMsChoiceController.StartUpTypeOf.Value = MotorBlockStartUpTypeOf.DirectOnLine.ToString();
                        newMsChoiceController.UpstreamProtectionImplementation.Value = newMsChoiceController.UpstreamProtectionImplementation.ValueList.Keys.Contains("Any") ? "Any" : newMsChoiceController.UpstreamProtectionImplementation.ValueList.First().Key;
                        newMsChoiceController.HasContactorBooleanProperty.Value = newMsChoiceController.HasContactorBooleanProperty.ValueList.Keys.Contains("True") ? "True" : newMsChoiceController.HasContactorBooleanProperty.ValueList.First().Key;
                        newMsChoiceController.ContactorImplementation.Value = newMsChoiceController.ContactorImplementation.ValueList.Keys.Contains("Any") ? "Any" : newMsChoiceController.ContactorImplementation.ValueList.First().Key;

                        UseCaseSetMotorStarterManualChoiceController useCaseSetMotorStarterManualChoiceController = (UseCaseSetMotorStarterManualChoiceController)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController);

                        // Overrides the direct-on-line start type set above when the motor itself is
                        // set to star-delta.
                        if (asynMotorRef.StartupTypeOf.Value == MotorBlockStartUpTypeOf.StarDeltaAuto.ToString())
                        {
                            newMsChoiceController.StartUpTypeOf.Value = MotorBlockStartUpTypeOf.StarDeltaAuto.ToString();
                        }

                        useCaseSetMotorStarterManualChoiceController.LaunchUseCase(functionalBlock, newMsChoiceController);
                    }
                }
            }

            // Sets an RCD only for a TN-CS source that has a second switchgear item.
            SourceBlock sourceBlock = functionalBlock as SourceBlock;
            if (sourceBlock != null && sourceBlock.Output.SEA == SystemEarthingArrangementEnumeration.TN_CS)
            {
                // if no second switchgearItems is added it means the user doesn't want to have a MainswitchgearRCDProtectionBridge. No RCD needed.
                if (sourceBlock.SecondSwitchgearItem != null)
                {
                    var switchGear = (sourceBlock.SecondSwitchgearItem.ElectricalComponent as Switchgear);
                    switchGear.HasRcd.Value = true;
                }
                
            }

            // Only the last component in sorted order is checked for an interconnection switch; an
            // empty component list makes this index -1 and throws.
            NetInterconnectionSwitch netInterconnectionSwitch = functionalBlock.SortedElectricalComponents()[functionalBlock.SortedElectricalComponents().Count - 1] as NetInterconnectionSwitch;
            if (netInterconnectionSwitch != null)
            {
                netInterconnectionSwitch.ElectricalComponent.SystemEarthingArrangement.InputMode = InputMode.Cs;
            }

            // The "No Protection" override below must come after this default step, or this step
            // would overwrite it.
            functionalBlock.SetNoProtectionForCbOrFs();

            // Override the "No Changes" by "No Protection" for the requested components
            if(_noProtectionComponentIndex != null){
                var components = functionalBlock.SortedElectricalComponents();
                // Indices refer to positions in SortedElectricalComponents; an out-of-range index
                // throws. The list is cleared when its launch ends.
                foreach(int index in _noProtectionComponentIndex){
                    if (components[index].ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()))
                    {
                        components[index].ElectricalComponent.ComponentChangeChoice.Value = SwitchgearChoice.NoProtection.ToString();
                    }
                    else if (components[index].ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
                    {
                        // 071's choice lists offer "No protection" as None.
                        components[index].ElectricalComponent.ComponentChangeChoice.Value = SwitchgearChoice.None.ToString();
                    }
                }
            }

            functionalBlock.SetDirectLinkForCableOrBts();

            return true;
        }

        public bool LaunchUseCase(FunctionalBlockTypeEnumeration functionalBlockType)
        {
            return base.LaunchUseCase(functionalBlockType);
        }

        /// <summary>
        /// Stores indices for this launch's treatment only.
        /// </summary>
        public bool LaunchUseCase(FunctionalBlockTypeEnumeration functionalBlockType, List<int> positionalIndex)
        {
            _noProtectionComponentIndex = positionalIndex;
            try
            {
                return base.LaunchUseCase(functionalBlockType);
            }
            finally
            {
                _noProtectionComponentIndex = null;
            }
        }

        public bool LaunchUseCase(FunctionalBlock functionalBlock)
        {
            return base.LaunchUseCase(functionalBlock);
        }
    }
}
