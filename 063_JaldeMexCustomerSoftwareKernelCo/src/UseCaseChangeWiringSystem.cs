using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Use case of changing wiring system (between a Cable and a Bts)
    /// </summary>
    public class UseCaseChangeWiringSystem : UseCaseChangeProperty
    {
        #region Private data members

        KernelSwitchComponentStorage kernelSwitchComponentStorage;

        private ElectricalNetworkComponent _newComponentAfterChange;
        private ElectricalNetworkComponent _componentToChange;
        /// <summary>
        /// Store the network component newly created after the change
        /// </summary>
        public ElectricalNetworkComponent NewComponentAfterChange
        {
            get
            {
                return _newComponentAfterChange;
            }
            set
            {
                _newComponentAfterChange = value;
            }
        }
        /// <summary>
        /// Store the network component to change
        /// </summary>
        public ElectricalNetworkComponent ComponentToChange
        {
            get
            {
                return _componentToChange;
            }
            set
            {
                _componentToChange = value;
            }
        }

        private enum SwapComponentTypeEnumeration { Undefined, CableToBts, BtsToCable, CicuitBreakerTofuse, FuseTocircuitBreaker };
        #endregion

        /// <summary>
        /// Store the kernel component storage object.   
        /// </summary>
        public KernelSwitchComponentStorage KernelSwitchComponentStorage
        {
            get { return this.kernelSwitchComponentStorage; }
        }

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theParentController">The parent controller for the use case</param>
        public UseCaseChangeWiringSystem(KernelController theParentController)
            : base(theParentController)
        {
            this.kernelSwitchComponentStorage = new KernelSwitchComponentStorage();
        }

        #endregion

        /// <summary>
        /// Property Changer handling method to be used when subscribing this use case to a property changer associated
        /// pre and post conditions are checked in this method.
        /// </summary>
        /// <param name="ownercomponent">The property owner component</param>
        /// <param name="theelectricalpropertytomodify">The property to modify</param>
        /// <param name="thenewvaluetoset">The new value to set</param>
        /// <param name="thenewdisplayvaluetoset">The new display value to set (in case of enumeration for example)</param>
        /// <param name="optionalparameters">Optional parameters given to the delegate to help choose the use cases to launch</param>
        /// <returns>
        /// The success of the pre and post conditions
        ///   - true if success
        ///   - false otherwise
        /// </returns>
        public bool ChangePropertyDelegateImpl
            (IHasElectricalProperty ownercomponent,
             ElectricalProperty theelectricalpropertytomodify,
             object thenewvaluetoset,
             string thenewdisplayvaluetoset,
             object[] optionalparameters)
        {
            // If the change is refused, the property change is dispatched again so bound views
            // return to the value that is still stored.
            if (LaunchUseCase(ownercomponent, thenewvaluetoset))
            {
                base.UseCaseTreatment(ownercomponent, theelectricalpropertytomodify, thenewvaluetoset, thenewdisplayvaluetoset, optionalparameters);
                return true;
            }
            else
            {
                theelectricalpropertytomodify.DispatchPropertyChanged();
                return false;
            }
        }

        /// <summary>
        /// Use case precondition delegate.
        /// </summary>
        /// <param name="launchParameters">Use cases launch parameters</param>
        /// <returns>
        /// The success of the precondition
        ///   - true if success
        ///   - false otherwise
        /// </returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            ElectricalComponent componentToChange = (ElectricalComponent)launchParameters[0];
            this.ComponentToChange = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(componentToChange.Id);
            FunctionalBlock originalFunctionalBlock = this.ComponentToChange.OwnerFunctionalBlock;
            bool ret = false;

            // for  BTS / Cable
            if (componentToChange is Cable || componentToChange is Bts)
            {
                // launchParameters[1] must be a string naming a WiringSystemChoice, and
                // launchParameters[0] must be an ElectricalComponent. Other types make the casts
                // throw.
                WiringSystemChoice wiringSystemChoice = EnumUtils.Parse<WiringSystemChoice>((string)launchParameters[1]);
                // The old choice is read from the component itself, so it reflects the state
                // before this change is applied.
                WiringSystemChoice oldWiringSystemChoice = EnumUtils.Parse<WiringSystemChoice>(componentToChange.ComponentChangeChoice.Value);               
                             
                // Any pair of choices not handled below, such as a choice equal to the current
                // one, counts as allowed.
                ret = true;

                if (originalFunctionalBlock != null)
                {
                    // Changing the wiring system is not supported on a Direct block, and it throws
                    // rather than returning false.
                    if (originalFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.Direct)
                    {
                        throw new NotSupportedException();
                    }

                    // position of the component among the links of the same kind in the block
                    int linkPosition = getLinkPositionInBlock(originalFunctionalBlock, componentToChange);

                    if (originalFunctionalBlock != null)
                    {               
                        // cable to direct
                        if (wiringSystemChoice == WiringSystemChoice.None &&
                        oldWiringSystemChoice == WiringSystemChoice.Cable)
                        {
                            //Input link at position 1 : call information provider
                            if (linkPosition == 1)
                            {
                                //Switching direct input link : notification
                                DirectLinkInformationProviderHelper(originalFunctionalBlock);
                            }
                            ret = true;
                        }

                        //Bts  to  direct
                        if (wiringSystemChoice == WiringSystemChoice.None &&
                        (oldWiringSystemChoice == WiringSystemChoice.Bts))
                        {
                            //Input link at position 1 : call information provider
                            if (linkPosition == 1)
                            {
                                //Switching direct input link : notification
                                DirectLinkInformationProviderHelper(originalFunctionalBlock);
                            }
                            ret = true;
                        }                        

                        // cable to bts, bts to cable
                        if ((wiringSystemChoice == WiringSystemChoice.Bts &&
                        oldWiringSystemChoice == WiringSystemChoice.Cable) ||
                        (wiringSystemChoice == WiringSystemChoice.Cable &&
                        oldWiringSystemChoice == WiringSystemChoice.Bts))
                        {
                            // Cable and Bts are different block-type components, so the block type
                            // has to be converted and checked against every connected neighbour.
                            // Direct-to-same-kind needs no check because the component itself does
                            // not change.
                            FunctionalBlockTypeEnumeration newBlockType = default(FunctionalBlockTypeEnumeration);
                                
                            if (wiringSystemChoice == WiringSystemChoice.Bts)
                            {
                                newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.Cable,
                                                                                                      FunctionalBlockTypeComponentNameEnumeration.Bts,
                                                                                                      linkPosition);
                            }
                            else if (wiringSystemChoice == WiringSystemChoice.Cable)
                            {
                                newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.Bts,
                                                                                                      FunctionalBlockTypeComponentNameEnumeration.Cable,
                                                                                                      linkPosition);
                            }

                            ret = CheckChangeComponentInBlock(originalFunctionalBlock, newBlockType);                        
                        }

                        // direct to cable
                        if (wiringSystemChoice == WiringSystemChoice.Cable &&
                        oldWiringSystemChoice == WiringSystemChoice.None)
                        {
                            // A Cable going from direct back to Cable keeps its kind, so the block
                            // type is unchanged and no check is needed. A Bts that becomes a Cable
                            // changes the block type.
                            if(componentToChange is Cable)
                            {
                                ret = true;
                            }
                            if(componentToChange is Bts)
                            {
                                FunctionalBlockTypeEnumeration newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.Bts,
                                                                                                            FunctionalBlockTypeComponentNameEnumeration.Cable,
                                                                                                            linkPosition);
                                    ret = CheckChangeComponentInBlock(originalFunctionalBlock, newBlockType);
                            }                           
                        }                  

                        // direct to bts
                        if (wiringSystemChoice == WiringSystemChoice.Bts &&
                        oldWiringSystemChoice == WiringSystemChoice.None)
                        {
                            if (componentToChange is Bts)
                            {
                                ret = true;
                            }
                            if (componentToChange is Cable)
                            {
                                FunctionalBlockTypeEnumeration newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.Cable,
                                                                                                            FunctionalBlockTypeComponentNameEnumeration.Bts,
                                                                                                            linkPosition);
                                ret = CheckChangeComponentInBlock(originalFunctionalBlock, newBlockType);
                            }              
                        }
                    }
                }
            }

            // for Protection Devices
            else if (componentToChange is CircuitBreaker || componentToChange is FuseCombinationUnit)
            {
                SwitchgearChoice switchgearChoice = EnumUtils.Parse<SwitchgearChoice>((string)launchParameters[1]);
                SwitchgearChoice oldSwitchgearChoice = EnumUtils.Parse<SwitchgearChoice>(componentToChange.ComponentChangeChoice.Value);
                // Changes that do not match any handled pair pass the precondition.
                ret = true;

                // position of the component among the protections of the same kind in the block
                int linkPosition = getLinkPositionInBlock(originalFunctionalBlock, componentToChange);

                if (originalFunctionalBlock != null)
                {                   
                    FunctionalBlockTypeEnumeration newBlockType = default(FunctionalBlockTypeEnumeration);

                    // No Protection 
                    if (switchgearChoice == SwitchgearChoice.None && oldSwitchgearChoice == SwitchgearChoice.Fuse)
                    {
                        // Only removing the first protection of the block, position 1, can trigger
                        // the warning about a busbar shared with several sources.
                        if (linkPosition == 1)
                        {
                            //Notification
                            NoProtectionInformationProviderHelper(originalFunctionalBlock);
                        }
                        ret = true;
                    }                 
                    
                    if (switchgearChoice == SwitchgearChoice.None && oldSwitchgearChoice == SwitchgearChoice.CircuitBreaker)
                    {
                        if (linkPosition == 1)
                        {
                            //Notification
                            NoProtectionInformationProviderHelper(originalFunctionalBlock);
                        }
                        ret = true;
                    }

                    //Fuse 
                    if (switchgearChoice == SwitchgearChoice.Fuse && oldSwitchgearChoice == SwitchgearChoice.CircuitBreaker)
                    {
                        newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.CB,
                                                                                                FunctionalBlockTypeComponentNameEnumeration.Fuse,
                                                                                                linkPosition);                        
                        ret = CheckChangeComponentInBlock(originalFunctionalBlock, newBlockType);
                    }   
                    
                    // circuit Breaker
                    if (switchgearChoice == SwitchgearChoice.CircuitBreaker && oldSwitchgearChoice == SwitchgearChoice.Fuse)
                    {
                        newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.Fuse,
                                                                                                FunctionalBlockTypeComponentNameEnumeration.CB,
                                                                                                linkPosition);                       
                        ret = CheckChangeComponentInBlock(originalFunctionalBlock, newBlockType);
                    }

                    //none to circuit Breaker
                    if (switchgearChoice == SwitchgearChoice.CircuitBreaker && oldSwitchgearChoice == SwitchgearChoice.None)
                    {
                        if(componentToChange is CircuitBreaker)
                        {
                            // This returns early and skips the interconnection minimum-protection
                            // test below. None-to-Fuse on a FuseCombinationUnit does the same.
                            return true;
                        }
                        if(componentToChange is FuseCombinationUnit)
                        {
                            newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.Fuse,
                                                                                                    FunctionalBlockTypeComponentNameEnumeration.CB,
                                                                                                    linkPosition);                            
                            ret = CheckChangeComponentInBlock(originalFunctionalBlock, newBlockType);
                        }
                    }

                    //none to Fuse
                    if (switchgearChoice == SwitchgearChoice.Fuse && oldSwitchgearChoice == SwitchgearChoice.None)
                    {
                        if (componentToChange is FuseCombinationUnit)
                        {
                            return true;
                        }
                        if (componentToChange is CircuitBreaker)
                        {
                            newBlockType = originalFunctionalBlock.GetConvertedBlockTypeComponent(FunctionalBlockTypeComponentNameEnumeration.CB,
                                                                                                    FunctionalBlockTypeComponentNameEnumeration.Fuse,
                                                                                                    linkPosition);                            
                            ret = CheckChangeComponentInBlock(originalFunctionalBlock, newBlockType);
                        }
                    }                 
                }

                // Cannot switch,Protection is not minimum protection.
                if (ret)
                {
                    //If it is interconnection block containing UPS and, Wiring system is changing for EB(minimum protection), 
                    // then, operation will not be performed.
                    if (originalFunctionalBlock.BlockType.ToString().Contains("Interconnexion") && IsTopConnectedToUPS(originalFunctionalBlock))
                    {
                        // This can turn an allowed change back into a refusal. The warning below
                        // is then shown, and so is any one already sent by
                        // CheckChangeComponentInBlock.
                        ret = CheckInterconnectionMinimumProtection(originalFunctionalBlock, componentToChange, oldSwitchgearChoice, switchgearChoice);
                    }

                    if (!ret)
                    {
                        MessagesNotifier.Instance.Notify(MessageBehavior.DisplayCaptionOrLog, new LocalizedMessage("CTRL.USECASE.NETWORK.SWITCHCOMPONENTTYPE.WARNING.CantSwitchWiringSystem", ParentController.MessagesLocalizer));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// To check whether the given NetworkComponent is disconnector, Switch or Protection device.
        /// </summary>
        /// <param name="enc">The network component to check</param>                                                                                                 
        /// <returns>True if the component is a circuit breaker, a fuse combination unit or a switch</returns>
        private Boolean isDisconnector(ElectricalNetworkComponent enc)
        {
            if (enc is NetCircuitBreaker || enc is NetFuseCombinationUnit || enc is NetSwitch)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method is used to check whether the interconnection block keeps a minimum protection after the change.
        /// </summary>
        /// <param name="originalFunctionalBlock">The interconnection block</param>
        /// <param name="changingComponent">The component being changed</param>
        /// <param name="changeFrom">The current switchgear choice</param>
        /// <param name="changeTo">The new switchgear choice</param>
        /// <returns>Returns True, if the component can be switched else returns false.</returns>
        private Boolean CheckInterconnectionMinimumProtection(FunctionalBlock originalFunctionalBlock, ElectricalComponent changingComponent, SwitchgearChoice changeFrom, SwitchgearChoice changeTo)
        {
            //if the changing device is the first component of the block
            // and it is changed into a fuse, it is not allowed.
            if (originalFunctionalBlock.ElectricalComponents.Values.First<ElectricalNetworkComponent>().ElectricalComponent == changingComponent && changeTo == SwitchgearChoice.Fuse)
            {
                return false;
            }
            // Only breakers, fuse units and switches are counted. Each is given the kind it will
            // have after the change.
            List<ElectricalNetworkComponent> listENC = (from x in originalFunctionalBlock.ElectricalComponents.Values.ToList() where isDisconnector(x) == true select x).ToList<ElectricalNetworkComponent>();
            List<string> listStrENC = new List<string>();
            foreach (ElectricalNetworkComponent electricalNetworkComponent in listENC)
            {
                if (electricalNetworkComponent.ElectricalComponent == changingComponent)
                {
                    listStrENC.Add(changeTo.ToString());
                }
                else if (electricalNetworkComponent is NetCircuitBreaker || electricalNetworkComponent is NetFuseCombinationUnit)
                {
                    // ComponentChangeChoice is compared through ToString. This matches the enum
                    // names only if its ToString gives the stored value.
                    listStrENC.Add(electricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.ToString());
                }
                else if (electricalNetworkComponent is NetSwitch)
                {
                    // A switch is counted as Off, so a block with no breaker left is still
                    // accepted when it has a switch.
                    listStrENC.Add(SwitchgearChoice.Off.ToString());
                }
            }
            // The rule after the change: at least one breaker, or else at least one switch. For
            // example, the set {Fuse, Off} passes and {Fuse, None} fails.
            if (!listStrENC.Contains(SwitchgearChoice.CircuitBreaker.ToString()))
            {
                return listStrENC.Contains(SwitchgearChoice.Off.ToString());
            }
            return true;
        }


        /// <summary>
        /// Method to check whether the given interconnection block is directly connected to UPS.
        /// </summary>
        /// <param name="originalFunctionalBlock">The interconnection block</param>
        /// <returns>
        /// Returns true, if the interconnection block is directly connected to UPS
        ///     else returns false;
        /// </returns>
        private Boolean IsTopConnectedToUPS(FunctionalBlock originalFunctionalBlock)
        {
            // The block is fed by a UPS only if the connection on its first input terminal has a
            // NetUps as its output component. A terminal or connection that is missing means it is
            // not.
            if (originalFunctionalBlock.FirstInputTerminal == null ||
                originalFunctionalBlock.FirstInputTerminal.ConnectedConnection == null)
            {
                return false;
            }
            if (originalFunctionalBlock.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput == null ||
                !(originalFunctionalBlock.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput is NetUps))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Notification helper
        /// </summary>
        /// <param name="changingBlock">The block whose protection is removed</param>
        private void NoProtectionInformationProviderHelper(FunctionalBlock changingBlock)
        {
            // This only warns and never blocks the change. A message is shown when an input of the
            // block comes from a busbar that is also fed by a source in a group of more than one
            // synchronized source.
            foreach (KeyValuePair<Guid, Terminal> entry in changingBlock.AllTerminals)
            {
                if (entry.Value.ConnectedConnection != null && entry.Value.Type == TerminalType.Input)
                {
                    Terminal tmp = entry.Value.ConnectedConnection.FindOppositeTerminal(entry.Value);
                    if (tmp.OwnerFunctionalBlock is DistributionBlock)
                    {
                        DistributionBlock db = tmp.OwnerFunctionalBlock as DistributionBlock;
                        // This casts changingBlock to IHasFirstLVSwitchgear without checking, so
                        // every block that reaches here must implement it. The breaker branch and
                        // the fuse branch below run the same scan.
                        if (((IHasFirstLVSwitchgear)changingBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && db != null && db.DistributionItem is NetBusbar)
                        {
                            Boolean outputConnection = false;
                            Collection<Terminal> allCoupledOutput = new Collection<Terminal>();
                            NetBusbar nB = db.DistributionItem as NetBusbar;
                            if (nB == null)
                            {
                                throw new System.ArgumentException("Must be a NetBusbar DistributionBlock", "toDistributionBlock");
                            }
                            // Check all link in to the busbar
                            foreach (ICouplable ic in CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(nB))
                                foreach (Terminal terminal in ic.AllTerminals.Values)
                                {
                                    allCoupledOutput.Add(terminal);
                                }

                            // Check Each output and determine if link exist
                            foreach (Terminal terminal in allCoupledOutput)
                            {
                                // Only terminals with a connection are looked at. The loop stops
                                // at the first mutualized source it finds, one whose manager holds
                                // more than one synchronized block.
                                if (terminal.Type == TerminalType.Input && !outputConnection && terminal.ConnectedConnection != null)
                                {
                                    Terminal connectedTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                                    if (connectedTerminal != null)
                                    {
                                        SourceBlock src = connectedTerminal.OwnerFunctionalBlock as SourceBlock;
                                        if (src != null)
                                        {
                                            if (src.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                            {
                                                outputConnection = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (outputConnection)
                            {
                                LocalizedMessage localizedMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.NoProtectionIsNotApplicable", ParentController.MessagesLocalizer, null);
                                MessagesNotifier.Instance.Notify(MessageBehavior.DisplayCaptionAndInformation, localizedMessage);
                            }
                        }
                        if (((IHasFirstLVSwitchgear)changingBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && db != null && db.DistributionItem is NetBusbar)
                        {
                            Boolean outputConnection = false;
                            Collection<Terminal> allCoupledOutput = new Collection<Terminal>();

                            NetBusbar nB = db.DistributionItem as NetBusbar;
                            if (nB == null)
                            {
                                throw new System.ArgumentException("Must be a NetBusbar DistributionBlock", "toDistributionBlock");
                            }
                            // Check all link in to the busbar
                            foreach (ICouplable ic in CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(nB))
                                foreach (Terminal terminal in ic.AllTerminals.Values)
                                {
                                    allCoupledOutput.Add(terminal);
                                }

                            // Check Each output and determine if link exist
                            foreach (Terminal terminal in allCoupledOutput)
                            {
                                if (terminal.Type == TerminalType.Input && !outputConnection && terminal.ConnectedConnection != null)
                                {
                                    Terminal connectedTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                                    if (connectedTerminal != null)
                                    {
                                        SourceBlock src = connectedTerminal.OwnerFunctionalBlock as SourceBlock;
                                        if (src != null)
                                        {
                                            if (src.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                            {
                                                outputConnection = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (outputConnection)
                            {
                                LocalizedMessage localizedMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.NoProtectionIsNotApplicable", ParentController.MessagesLocalizer, null);
                                MessagesNotifier.Instance.Notify(MessageBehavior.DisplayCaptionAndInformation, localizedMessage);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Helper method to handle notification
        /// </summary>
        /// <param name="changingBlock">The block whose link becomes direct</param>
        private void DirectLinkInformationProviderHelper(FunctionalBlock changingBlock)
        {
        }
       
        /// <summary>
        /// Helper Method
        /// </summary>
        /// <param name="changingBlock">The block holding the component</param>
        /// <param name="changingComponent">The component to locate</param>
        /// <returns>The position of the component among the components of the same kind</returns>
        private static int getLinkPositionInBlock(FunctionalBlock changingBlock, ElectricalComponent changingComponent)
        {
            // Positions start at 1 and count only earlier components of the same kind as the
            // changing one, in sorted order. For example, the sequence Cable, Breaker, Cable gives
            // the second cable position 2. A component not in the block gets one more than the
            // count of its kind.
            int linkPosition = 1;
            foreach (ElectricalNetworkComponent queriedElectricalNetworkComponent in changingBlock.SortedElectricalComponents())
            {
                if (queriedElectricalNetworkComponent.ElectricalComponent == changingComponent)
                {
                    break;
                }
                // The checks are independent, so a component that is none of these four kinds
                // always gets position 1 before the block-type adjustments.
                if (changingComponent is Cable && queriedElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
                {
                    linkPosition++;
                }
                if (changingComponent is Bts && queriedElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                {
                    linkPosition++;
                }
                if (changingComponent is CircuitBreaker && queriedElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                {
                    linkPosition++;
                }
                if (changingComponent is FuseCombinationUnit && queriedElectricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                {
                    linkPosition++;
                }
            }
            // Blocks whose type name contains "CBMvlv" or "MVCable" count one more breaker or
            // cable than the loop finds. For example, the first breaker listed in such a block
            // gets position 2, not 1.
            if (changingBlock.BlockType.ToString().Contains("CBMvlv") && changingComponent is CircuitBreaker)
            {
                linkPosition++;
            }
            if (changingBlock.BlockType.ToString().Contains("MVCable") && changingComponent is Cable)
            {
                linkPosition++;
            }
            return linkPosition;
        }
        /// <summary>
        /// Method to check whether the NetworkComponent can be changed into the other.
        /// </summary>
        /// <param name="changingBlock">The original block to change</param>
        /// <param name="newBlockType">the new block type for the block</param>
        /// <returns>
        /// Returns true if the new block type can be connected to every block connected to the changing block
        /// and, for a mutualized source block, no other source is connected to the same busbar.
        /// Else returns false.
        /// </returns>
        protected bool CheckChangeComponentInBlock(FunctionalBlock changingBlock, FunctionalBlockTypeEnumeration newBlockType)
        {
            bool ret = true;

            // Every connected neighbour must accept the new block type in its own direction.
            // Upstream blocks are checked as source to new, and downstream blocks as new to
            // target. One refusal is enough to make ret false.
            foreach (KeyValuePair<Guid, Terminal> entry in changingBlock.AllTerminals)
            {
                if (entry.Value.ConnectedConnection != null)
                {

                    // FindOppositeTerminal is assumed to be non-null for any connected terminal. A
                    // null here would throw.
                    FunctionalBlock oppositeBlock = entry.Value.ConnectedConnection.FindOppositeTerminal(entry.Value).OwnerFunctionalBlock;

                    if (entry.Value.Type == TerminalType.Input)
                    {
                        ret &= UseCaseElectricalNetworkConnectComponents.IsConnectionPossibleBetweenBlocks(oppositeBlock.BlockType, newBlockType);
                    }

                    else if (entry.Value.Type == TerminalType.Output)
                    {
                        ret &= UseCaseElectricalNetworkConnectComponents.IsConnectionPossibleBetweenBlocks(newBlockType, oppositeBlock.BlockType);
                    }
                }
            }

            if (!ret)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.DisplayCaptionOrLog, new LocalizedMessage("CTRL.USECASE.NETWORK.SWITCHCOMPONENTTYPE.WARNING.CantSwitchWiringSystem", ParentController.MessagesLocalizer));
            }

            // A source block in a synchronized group of more than one can change only if its
            // busbar has at most one independent source. If it can change, the user is warned that
            // it will leave the group.
            if (ret && changingBlock.IsSourceBlock())
            {
                SourceBlock sourceBlock = changingBlock as SourceBlock;
                if (sourceBlock != null)
                {
                    if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1 && sourceBlock.Output.ConnectedConnection != null)
                    {
                        int iNumberOfSources = 0;
                        Terminal oppositeTerminal = sourceBlock.Output.ConnectedConnection.FindOppositeTerminal(sourceBlock.Output);
                        if (oppositeTerminal != null)
                        {
                            NetBusbar nb = oppositeTerminal.OwnerComponent as NetBusbar;
                            if (nb != null)
                            {
                                foreach (Terminal outputTerminal in nb.AllTerminals.Values)
                                {
                                    if (outputTerminal.Type == TerminalType.Input && outputTerminal.ConnectedConnection != null)
                                    {
                                        Terminal linkedOutputTerminal = outputTerminal.ConnectedConnection.FindOppositeTerminal(outputTerminal);
                                        if (linkedOutputTerminal != null && linkedOutputTerminal.OwnerFunctionalBlock.IsSourceBlock())
                                        {
                                             SourceBlock oSourceBlock = linkedOutputTerminal.OwnerFunctionalBlock as SourceBlock;
                                             // A source counts only when its ParentManager is its
                                             // PersonalManager, so sources managed by a shared
                                             // group are not counted.
                                             if (oSourceBlock != null && oSourceBlock.ParentManager == oSourceBlock.PersonalManager)
                                             {
                                                 iNumberOfSources++;
                                             }
                                        }
                                    }
                                }

                                // With two or more independent sources on the busbar, the change
                                // is refused. Every member of the group is listed so the user
                                // knows which sources to disconnect.
                                if (iNumberOfSources > 1)
                                {
                                    string strSources = "";
                                    foreach(ISynchronizedFunctionalBlock oSynchonizedBlock in sourceBlock.ParentManager.SynchronizedFunctionalBlocks)
                                    {
                                        FunctionalBlock oSlaveBlock = (FunctionalBlock)oSynchonizedBlock;
                                        strSources = strSources + oSlaveBlock.Name.Value + ", ";
                                    }
                                    // The trailing ", " is cut by trimming spaces and then commas.
                                    // For example, "A, B, " becomes "A, B".
                                    strSources = strSources.TrimEnd(' ');
                                    strSources = strSources.TrimEnd(',');
                                    MessagesNotifier.Instance.Notify(MessageBehavior.DisplayCaptionAndInformation, new LocalizedMessage("CTRL.USECASE.NETWORK.SWITCHCOMPONENTTYPE.ERROR.DisconnectMutualizedSource", ParentController.MessagesLocalizer, ElectricalPropertyBuilder.Build(strSources)));
                                    ret = false;
                                }
                            }
                        }
                    }

                    // This is only a warning, and ret stays true. The source is being taken out of
                    // its synchronized group.
                    if (ret && sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                    {
                        MessagesNotifier.Instance.Notify(MessageBehavior.DisplayCaptionOrLog, new LocalizedMessage("CTRL.USECASE.NETWORK.SWITCHCOMPONENTTYPE.WARNING.SourceUnmutualize", ParentController.MessagesLocalizer, sourceBlock.Name));
                    }
                }
            }
            return ret;
      
        }

        /// <summary>
        /// Post condition method for the use case component replacement
        /// </summary>
        /// <param name="launchParameters">the instruction to launch the use case (may be empty but not null)</param>
        /// <returns>
        /// The success of the use case post conditions
        ///   - true if success
        ///   - false otherwise
        /// </returns>
        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            // The new component exists only after a type swap. A motor load block that receives it
            // has its input mode set up again.
            if (_newComponentAfterChange != null)
            {
                MotorLoadBlock motorLoad = _newComponentAfterChange.OwnerFunctionalBlock as MotorLoadBlock;
                if (motorLoad != null)
                    MotorLoadBlock.InitializeInputMode(motorLoad);
            }
            return true;
        }

        /// <summary>
        /// Trigger the use case treatment.
        /// Execute the use case scenario corresponding to the given parameters.
        /// </summary>
        /// <param name="launchParameters">the instruction to launch the use case (may be empty but not null)</param>
        /// <returns>
        /// The success of the use case treatment
        ///   - true if success
        ///   - false otherwise
        /// </returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            bool bSuccess = false;
            ElectricalComponent componentToChange = (ElectricalComponent)launchParameters[0];
             // Switching Bts/Cable
            if (componentToChange is Cable || componentToChange is Bts)
            {
                WiringSystemChoice wiringSystemChoice = EnumUtils.Parse<WiringSystemChoice>((string)launchParameters[1]);
                WiringSystemChoice oldWiringSystemChoice = EnumUtils.Parse<WiringSystemChoice>(componentToChange.ComponentChangeChoice.Value);

                // Convert Cable to direct link
                if (wiringSystemChoice == WiringSystemChoice.None && oldWiringSystemChoice == WiringSystemChoice.Cable)
                {
                    // This resets the manual sizing choice before the link becomes direct, so a
                    // locked solution does not outlive the change.
                    if (ComponentToChange is NetCable)
                    {
                        //Reset the manual protection choice
                        ReSetManualChoiceForComponent(ComponentToChange, false);
                    }
                    ComponentToChange.DirectLinkComponentPropertySet();
                    componentToChange.ComponentChangeChoice.Value = WiringSystemChoice.None.ToString();                    
                    if (ParentController.WiringSystemChoiceNeedToBeUpdated != null)
                    {
                        ParentController.WiringSystemChoiceNeedToBeUpdated(this, new ChangeWiringSystemChoiceEventArgs(ComponentToChange));
                    }
                    bSuccess = true;
                }
                // Convert Bts to direct link.
                else if (wiringSystemChoice == WiringSystemChoice.None && oldWiringSystemChoice == WiringSystemChoice.Bts)
                {
                    if (ComponentToChange is NetBts)
                    {
                        //Reset the manual protection choice
                        ReSetManualChoiceForComponent(ComponentToChange, false);
                    }
                    ComponentToChange.DirectLinkComponentPropertySet();
                    componentToChange.ComponentChangeChoice.Value = WiringSystemChoice.None.ToString();
                    if (ParentController.WiringSystemChoiceNeedToBeUpdated != null)
                    {
                        ParentController.WiringSystemChoiceNeedToBeUpdated(this, new ChangeWiringSystemChoiceEventArgs(ComponentToChange));
                    }
                    bSuccess = true;
                }
                // Convert direct link to Cable
                else if (wiringSystemChoice == WiringSystemChoice.Cable && oldWiringSystemChoice == WiringSystemChoice.None)
                {
                    if (componentToChange is Cable)
                    {   
                        NetCable netCable = ComponentToChange as NetCable;
                        if (netCable != null)
                        {
                            // A cable that was direct may have no method of installation. It is
                            // taken from a freshly created default cable, which is then dropped.
                            if (netCable.ElectricalComponent.MethodOfInstallation == null)
                            {
                                netCable = new NetCable(ElectricalComponentFactory.Instance.CreateCable(), ComponentToChange.OwnerFunctionalBlock);
                                (ComponentToChange as NetCable).ElectricalComponent.MethodOfInstallation = netCable.ElectricalComponent.MethodOfInstallation;
                            }
                            //Reset the manual protection choice
                            ReSetManualChoiceForComponent(ComponentToChange, false);
                        }
                        ComponentToChange.DirectLinkComponentPropertyReSet();
                        componentToChange.ComponentChangeChoice.Value = WiringSystemChoice.Cable.ToString();
                        if (ParentController.WiringSystemChoiceNeedToBeUpdated != null)
                        {
                            ParentController.WiringSystemChoiceNeedToBeUpdated(this, new ChangeWiringSystemChoiceEventArgs(ComponentToChange));
                        }
                        bSuccess = true;
                    }
                    else
                    {                        
                        // A Bts shown as a Cable choice must first become a real cable, so the
                        // direct flag is cleared and the block is rebuilt through a swap.
                        ComponentToChange.DirectLinkComponentPropertyReSet();
                        bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.BtsToCable);
                    }
                }
                // Convert direct link to Bts
                else if (wiringSystemChoice == WiringSystemChoice.Bts && oldWiringSystemChoice == WiringSystemChoice.None)
                {
                    if (componentToChange is Bts)
                    {  
                        if (ComponentToChange is NetBts)
                        {
                            //Reset the manual protection choice
                            ReSetManualChoiceForComponent(ComponentToChange, false);
                        }
                        ComponentToChange.DirectLinkComponentPropertyReSet();
                        componentToChange.ComponentChangeChoice.Value = WiringSystemChoice.Bts.ToString();
                        if (ParentController.WiringSystemChoiceNeedToBeUpdated != null)
                        {
                            ParentController.WiringSystemChoiceNeedToBeUpdated(this, new ChangeWiringSystemChoiceEventArgs(ComponentToChange));
                        }
                        bSuccess = true;
                    }
                    else
                    {                        
                        ComponentToChange.DirectLinkComponentPropertyReSet();
                        bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.CableToBts);
                    }
                }
                // Convert Cable to Bts or Bts to Cable
                else
                {
                    if (wiringSystemChoice == WiringSystemChoice.Bts)
                    {
                        bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.CableToBts);
                    }
                    else if (wiringSystemChoice == WiringSystemChoice.Cable)
                    {
                        bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.BtsToCable);
                    }
                }
            }
            // Switching Protection Device.
            else if (componentToChange is CircuitBreaker || componentToChange is FuseCombinationUnit)
            {
                SwitchgearChoice switchgearChoice = EnumUtils.Parse<SwitchgearChoice>((string)launchParameters[1]);
                SwitchgearChoice oldSwitchgearChoice = EnumUtils.Parse<SwitchgearChoice>(componentToChange.ComponentChangeChoice.Value);

                // Convert CicuitBreaker to None
                if (switchgearChoice == SwitchgearChoice.None && oldSwitchgearChoice == SwitchgearChoice.CircuitBreaker)
                {
                    var nCB = ComponentToChange as NetCircuitBreaker;
                    if (nCB != null)
                    {
                        // nCBSS is not checked for null here, unlike the fuse branch, so a
                        // NetCircuitBreaker is assumed to implement IHasRcdResult.
                        var nCBSS = ComponentToChange as IHasRcdResult;
                        if (nCB.ElectricalComponent.HasRcd.Value && nCBSS.RcdSizingResult != null && nCBSS.RcdSizingResult.SolutionList.Count > 0)
                        {
                            //This is done to enable changin the parameters after rcd changing                           
                            ReSetManualChoiceForComponent(ComponentToChange, true);
                            if (nCBSS.RcdSizingResult.CurrentSolution != null)
                            {
                                nCBSS.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.IsLocked.Value = false;
                            }
                        }
                        //Reset the manual protection choice
                        ReSetManualChoiceForComponent(ComponentToChange, false);
                        //clear results in NetworkSelectivityController
                        if (ParentController.CurrentProject.NetworkSelectivityController != null)
                        {
                            // Results computed for the removed protection are dropped so they do
                            // not stay attached to a component that no longer protects anything.
                            ParentController.CurrentProject.NetworkSelectivityController.RemoveSelectivityResultOfComponent(nCB);
                            ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(nCB);
                        }
                        ComponentToChange.NoProtectionComponentPropertySet();
                        componentToChange.ComponentChangeChoice.Value = SwitchgearChoice.None.ToString();
                    }
                    // This event is raised even when the component is not a NetCircuitBreaker and
                    // nothing was changed, and bSuccess is still true.
                    if (ParentController.SwitchGearChoiceNeedToBeUpdated != null)
                    {
                        ParentController.SwitchGearChoiceNeedToBeUpdated(this, new ChangeSwitchGearChoiceEventArgs(ComponentToChange));
                    }
                    bSuccess = true;
                }

                // Convert FuseCombinationUnit to None
                if (switchgearChoice == SwitchgearChoice.None && oldSwitchgearChoice == SwitchgearChoice.Fuse)
                {
                    var nFCU = ComponentToChange as NetFuseCombinationUnit;
                    if (nFCU != null)
                    {
                        var nFCUSS = ComponentToChange as IHasRcdResult;
                        if (nFCU.ElectricalComponent.HasRcd.Value && nFCUSS != null && nFCUSS.RcdSizingResult != null && nFCUSS.RcdSizingResult.SolutionList.Count > 0)
                        {
                            //This is done to enable changin the parameters after rcd changing                           
                            ReSetManualChoiceForComponent(ComponentToChange, true);
                            if (nFCUSS.RcdSizingResult.CurrentSolution != null)
                            {
                                nFCUSS.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.IsLocked.Value = false;
                            }
                        }
                        //Reset the manual protection choice
                        ReSetManualChoiceForComponent(ComponentToChange, false);
                        //clear results in NetworkSelectivityController
                        if (ParentController.CurrentProject.NetworkSelectivityController != null)
                        {
                            ParentController.CurrentProject.NetworkSelectivityController.RemoveSelectivityResultOfComponent(nFCU);
                            ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(nFCU);
                        }
                        ComponentToChange.NoProtectionComponentPropertySet();
                        componentToChange.ComponentChangeChoice.Value = SwitchgearChoice.None.ToString();
                    }
                    if (ParentController.SwitchGearChoiceNeedToBeUpdated != null)
                    {
                        ParentController.SwitchGearChoiceNeedToBeUpdated(this, new ChangeSwitchGearChoiceEventArgs(ComponentToChange));
                    }
                    bSuccess = true;
                }

                // Convert FuseCombinationUnit to CircuiteBreaker
                if (switchgearChoice == SwitchgearChoice.CircuitBreaker && oldSwitchgearChoice == SwitchgearChoice.Fuse)
                {                    
                    // Changing between Fuse and CircuitBreaker changes the component type, so it
                    // always goes through a full rebuild of the block.
                    bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.FuseTocircuitBreaker);                    
                }

                // Convert CircuitBreaker to FuseCombinationUnit
                if (switchgearChoice == SwitchgearChoice.Fuse && oldSwitchgearChoice == SwitchgearChoice.CircuitBreaker)
                {
                    bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.CicuitBreakerTofuse);
                }

                // Convert non protective to circuit breaker
                if (switchgearChoice == SwitchgearChoice.CircuitBreaker && oldSwitchgearChoice == SwitchgearChoice.None)
                {
                    if (componentToChange is CircuitBreaker)
                    {                       
                        if (ComponentToChange is NetCircuitBreaker)
                        {
                            ComponentToChange.NoProtectionComponentPropertyReSet();
                            componentToChange.ComponentChangeChoice.Value = SwitchgearChoice.CircuitBreaker.ToString();
                        }
                        if (ParentController.SwitchGearChoiceNeedToBeUpdated != null)
                        {
                            ParentController.SwitchGearChoiceNeedToBeUpdated(this, new ChangeSwitchGearChoiceEventArgs(ComponentToChange));
                        }
                        bSuccess = true;
                    }
                    if (componentToChange is FuseCombinationUnit)
                    {                        
                        bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.FuseTocircuitBreaker);                        
                    }                    
                }

                // Convert non protective to Fuse
                if (switchgearChoice == SwitchgearChoice.Fuse && oldSwitchgearChoice == SwitchgearChoice.None)
                {
                    if (componentToChange is FuseCombinationUnit)
                    {                        
                        if (ComponentToChange is NetFuseCombinationUnit)
                        {
                            ComponentToChange.NoProtectionComponentPropertyReSet();
                            componentToChange.ComponentChangeChoice.Value = SwitchgearChoice.Fuse.ToString();
                        }
                        if (ParentController.SwitchGearChoiceNeedToBeUpdated != null)
                        {
                            ParentController.SwitchGearChoiceNeedToBeUpdated(this, new ChangeSwitchGearChoiceEventArgs(ComponentToChange));
                        }
                        bSuccess = true;
                    }
                    if (componentToChange is CircuitBreaker)
                    {
                        bSuccess = UseCaseTreatment(componentToChange, SwapComponentTypeEnumeration.CicuitBreakerTofuse);
                    }
                }
            }


            return bSuccess;
        }
        /// <summary>
        /// Use case for deleting a functional block with swapping component types.
        /// </summary>
        /// <param name="electricalcomponentToChange">Wiring system component to be deleted</param>
        /// <param name="swapComponentType">Cable to Bts, Bts to cable, circuit breaker to fuse, fuse to cicuit breaker</param>
        /// <returns>
        /// The success of the use case treatment
        ///   - true if success
        ///   - false otherwise
        /// </returns>
        private bool UseCaseTreatment(ElectricalComponent electricalcomponentToChange, SwapComponentTypeEnumeration swapComponentType)
        {
            bool bSuccess = true;
            // The storage is shared by every swap made by this use case, so it is cleared here.
            // Otherwise ids from an earlier swap would give a wrong reconnection.
            this.KernelSwitchComponentStorage.Clear();
            this.KernelSwitchComponentStorage.AssociatedFunctionalBlockIds.Clear();
            this.KernelSwitchComponentStorage.AssociatedElectricalNetworkComponentIds.Clear();
            //get the component to be deleted from network companents
            this.ComponentToChange = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(electricalcomponentToChange.Id);
            FunctionalBlock originalFunctionalBlock = this.ComponentToChange.OwnerFunctionalBlock;
            Collection<FunctionalBlock> collectionFunctionalBlock = new Collection<FunctionalBlock>();
            collectionFunctionalBlock.Add(originalFunctionalBlock);
            //Keep the storage                   
            this.KernelSwitchComponentStorage.KeepBlocks(collectionFunctionalBlock);

            if (ParentController.FunctionalBlockNeedToBeStored != null)
            {
                ParentController.FunctionalBlockNeedToBeStored(this, new ChangeComponentBlockEventArgs(originalFunctionalBlock, ComponentToChange, null));
            }

            // Use case remove Functional Block
            UseCaseElectricalNetworkRemoveFunctionalBlock ucRemoveFunctionalBlock = ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock) as UseCaseElectricalNetworkRemoveFunctionalBlock;
            if (ucRemoveFunctionalBlock != null)
            {
                // If there is no remove use case, bSuccess stays true and the rebuild goes ahead
                // without removing anything.
                bSuccess = ucRemoveFunctionalBlock.LaunchUseCase(originalFunctionalBlock);
            }

            if (bSuccess)
            {
                FunctionalBlock newFunctionalBlock = null;
                // The component list is taken before the type change, so the new component can be
                // found afterwards as the first one not in this list. The later loop reads the
                // original block again, so ChangeBlockComponentType must swap the component within
                // it.
                List<ElectricalNetworkComponent> oldComponents = new List<ElectricalNetworkComponent>( originalFunctionalBlock.SortedElectricalComponents() );
                // Change block type
                newFunctionalBlock = ChangeBlockComponentType(originalFunctionalBlock, ComponentToChange, swapComponentType);
                foreach(ElectricalNetworkComponent enc in originalFunctionalBlock.SortedElectricalComponents())
                {
                    if (!oldComponents.Contains(enc))
                    {
                        // The first component not in the old list is taken as the component that
                        // replaced the one swapped out.
                        NewComponentAfterChange = enc;
                        break;
                    }
                }

                // A swap type outside the four cases makes ChangeBlockComponentType return null,
                // and the use case then fails.
                if (newFunctionalBlock == null)
                {
                    bSuccess = false;
                }
                if (bSuccess)
                {
                    if (ParentController.FunctionalBlockNeedToBeRestored != null)
                    {
                        ParentController.FunctionalBlockNeedToBeRestored(this, new FunctionalBlockEventArgs(newFunctionalBlock));
                    }

                    FunctionalBlockCopy elecNetworkFunctionalBlockCopy = null;

                    // A copy whose Guid is still in the network belongs to a neighbour block, and
                    // it is mapped to that live block. A copy whose Guid is gone is the removed
                    // block, and it is mapped to the new block and kept as the source of
                    // properties.
                    foreach (FunctionalBlockCopy functionalBlockCopy in this.KernelSwitchComponentStorage.CopiedFunctionalBlockCopies)
                    {
                        // Check if functional block is already into dictionary
                        if (ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(functionalBlockCopy.FunctionalBlockCopyGuid))
                        {
                            // Store copy.
                            this.KernelSwitchComponentStorage.KeepBlockAndComponentReferences(functionalBlockCopy, ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[functionalBlockCopy.FunctionalBlockCopyGuid], false);
                        }
                        else
                        {
                            // With store data
                            elecNetworkFunctionalBlockCopy = functionalBlockCopy;

                            this.KernelSwitchComponentStorage.KeepBlockAndComponentReferences(functionalBlockCopy, newFunctionalBlock, false);
                        }
                    }

                    // Add each new block with the same line as deleted functional block
                    UseCaseElectricalNetworkAddFunctionalBlock ucAddFunctionalBlock = ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock) as UseCaseElectricalNetworkAddFunctionalBlock;
                    if (ucAddFunctionalBlock != null)
                    {
                        ucAddFunctionalBlock.LaunchUseCase(newFunctionalBlock);
                    }

                    // Mandatory to apply block properties
                    KernelFunctionalBlockStorage.ApplyPropertiesFromFirstBlockToSecondBlock(elecNetworkFunctionalBlockCopy, newFunctionalBlock, -1, true);

                    // For interconnection block, initialize polarity
                    if (newFunctionalBlock is InterconnectionBlock)
                    {
                        foreach (Terminal terminal in newFunctionalBlock.AllTerminals.Values)
                        {
                            // The terminals of an interconnection block go back to the default
                            // polarity after the rebuild.
                            terminal.Polarity = default(PolarityEnumeration);
                        }
                    }

                    // Reconnect the component with new type
                    if (NewComponentAfterChange == null)
                    {
                        // A swap that adds no new component cannot be reconnected or reported, so
                        // it stops here instead of leaving a half-built block.
                        throw new System.NotSupportedException();
                    }

                    // Reconnect blocks
                    UseCaseElectricalNetworkConnectComponents ucConnectComponent = ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents) as UseCaseElectricalNetworkConnectComponents;
                    if (ucConnectComponent != null)
                    {
                        foreach (FromToConnection fromToConnect in this.KernelSwitchComponentStorage.FromToConnectedBlocks)
                        {                            
                            // AssociatedFunctionalBlockIds maps each stored component id to the id
                            // of the block it now lives in. Both ends must be there, or the
                            // indexer throws. Both dictionaries are cleared at the start of each
                            // swap so ids from an earlier swap are not reused.
                            FunctionalBlock upperBlock = ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[this.KernelSwitchComponentStorage.AssociatedFunctionalBlockIds[fromToConnect.FromComponentId]];
                            FunctionalBlock lowerBlock = ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks[this.KernelSwitchComponentStorage.AssociatedFunctionalBlockIds[fromToConnect.ToComponentId]];

                            // The stored links are always rebuilt from an upper Output terminal to
                            // a lower Input terminal. A lower block that is an ICoupler takes
                            // InputCoupler instead.
                            ucConnectComponent.LaunchUseCase(upperBlock, TerminalType.Output, lowerBlock, lowerBlock is ICoupler ? TerminalType.InputCoupler : TerminalType.Input);                                
                        }
                    }
                                       
                    // This second application runs after reconnection, with the last argument
                    // false. The connect use case may have changed the block, so its settings are
                    // put back last.
                    KernelFunctionalBlockStorage.ApplyPropertiesFromFirstBlockToSecondBlock(elecNetworkFunctionalBlockCopy, newFunctionalBlock, -1, false);                 
                    // The rebuilt block's input connection takes back its phase, as a paste gives it.
                    newFunctionalBlock.ComputeNonPastedProperties(elecNetworkFunctionalBlockCopy.InnerElectricalNetworkComponentToCopy[0].PhaseConnection);

                    // bSuccess is always true at this point, because the enclosing if already
                    // needs it to be.
                    if (bSuccess == false)
                    {
                        throw new NotSupportedException();
                    }                
                    
                    if (ParentController.ComponentSwitchingEnded != null)
                    {
                        ParentController.ComponentSwitchingEnded(this, new ChangeComponentBlockEventArgs(newFunctionalBlock, ComponentToChange, NewComponentAfterChange));
                    }
                   
                    // This runs after ComponentSwitchingEnded, so listeners see the block before
                    // its own update after the switch.
                    newFunctionalBlock.UpdateAfterComponentSwitch();

                    // After the swap, each link or protection whose choice is None is set to its
                    // real kind and then back to None. This makes the None state apply again to
                    // the components just rebuilt.
                    foreach (ElectricalNetworkComponent two in newFunctionalBlock.ElectricalComponents.Values)
                    {
                        var nFuse = two as NetFuseCombinationUnit;
                        if (nFuse != null)
                        {
                            if (nFuse.ElectricalComponent.ComponentChangeChoice.ToString() == SwitchgearChoice.None.ToString())
                            {
                                nFuse.ElectricalComponent.ComponentChangeChoice.Value = SwitchgearChoice.Fuse.ToString();
                                // Setting Fuse and then None on purpose makes the None value
                                // register as a change, so listeners refresh the rebuilt fuse unit
                                // that has no protection. One assignment alone would be a no-op,
                                // since the value is already None.
                                nFuse.ElectricalComponent.ComponentChangeChoice.Value = SwitchgearChoice.None.ToString();
                            }
                        }

                        var nC = two as NetCircuitBreaker;
                        if (nC != null)
                        {
                            if (nC.ElectricalComponent.ComponentChangeChoice.ToString() == SwitchgearChoice.None.ToString())
                            {
                                nC.ElectricalComponent.ComponentChangeChoice.Value = SwitchgearChoice.CircuitBreaker.ToString();
                                // Writing the real choice back over a temporary one makes the
                                // property change and notify even when the final value equals the
                                // old one. Remove the first assignment and the dependent state is
                                // not refreshed.
                                nC.ElectricalComponent.ComponentChangeChoice.Value = SwitchgearChoice.None.ToString();
                            }
                        }

                        var nCable = two as NetCable;
                        if (nCable != null)
                        {
                            if (nCable.ElectricalComponent.ComponentChangeChoice.ToString() == WiringSystemChoice.None.ToString())
                            {
                                nCable.ElectricalComponent.ComponentChangeChoice.Value = WiringSystemChoice.Cable.ToString();
                                // The same trick as for protections: the cable is toggled through
                                // Cable and back to None, so that its direct-link state is pushed
                                // again on the rebuilt block.
                                nCable.ElectricalComponent.ComponentChangeChoice.Value = WiringSystemChoice.None.ToString();
                            }
                        }

                        var nBts = two as NetBts;
                        if (nBts != null)
                        {
                            if (nBts.ElectricalComponent.ComponentChangeChoice.ToString() == WiringSystemChoice.None.ToString())
                            {
                                nBts.ElectricalComponent.ComponentChangeChoice.Value = WiringSystemChoice.Bts.ToString();
                                // The same trick for a Bts: toggling through Bts and back to None
                                // makes its direct-link state apply again on the rebuilt block.
                                nBts.ElectricalComponent.ComponentChangeChoice.Value = WiringSystemChoice.None.ToString();
                            }
                        }
                    }
                }
            }
            return bSuccess;
        }

        /// <summary>
        /// Create a block wiring element with old component replaced
        /// </summary>
        /// <param name="originalFunctionalBlock">the original functional block to replace by the new one</param>
        /// <param name="componentToChange">the component to replace</param>
        /// <param name="swapComponentType">Cable to Bts, Bts to cable, circuit breaker to fuse, fuse to cicuit breaker</param>
        /// <returns>The new functional block created</returns>
        private static FunctionalBlock ChangeBlockComponentType(FunctionalBlock originalFunctionalBlock, ElectricalNetworkComponent componentToChange, SwapComponentTypeEnumeration swapComponentType)
        {
            FunctionalBlock newFunctionalBlockWired = null;
            // Undefined matches no case and gives null.
            switch (swapComponentType)
            {
                case SwapComponentTypeEnumeration.CableToBts:
                    // GetSameBlockWithComponentSwitching is given the target network component
                    // type. The source type is implied by componentToChange.
                    newFunctionalBlockWired = originalFunctionalBlock.GetSameBlockWithComponentSwitching(componentToChange, ElectricalNetworkComponentTypeEnumeration.NetBts);
                    break;

                case SwapComponentTypeEnumeration.BtsToCable:
                    newFunctionalBlockWired = originalFunctionalBlock.GetSameBlockWithComponentSwitching(componentToChange, ElectricalNetworkComponentTypeEnumeration.NetCable);
                    break;

                case SwapComponentTypeEnumeration.CicuitBreakerTofuse:
                    newFunctionalBlockWired = originalFunctionalBlock.GetSameBlockWithComponentSwitching(componentToChange, ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit);
                    break;

                case SwapComponentTypeEnumeration.FuseTocircuitBreaker:
                    newFunctionalBlockWired = originalFunctionalBlock.GetSameBlockWithComponentSwitching(componentToChange, ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker);
                    break;
            }
            return newFunctionalBlockWired;
        }

        #region Reset Manual by Change Wiring System
        /// <summary>
        /// Remove Lock
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The component to unlock</param>
        /// <param name="sizingResult">The sizing result of the component</param>
        /// <param name="forRcd">True to unlock the residual current device choice</param>
        private void RemoveLock(ElectricalNetworkComponent theElectricalNetworkComponent, ComponentSizingResult sizingResult, Boolean forRcd)
        {
            if (theElectricalNetworkComponent == null)
            {
                return;
            }
            if (sizingResult == null)
            {
                return;
            }
            // Only a manual choice is reset. Automatic choices need no unlocking. A null
            // component or result is ignored.
            if (sizingResult.IsManualChoice)
            {
                UseCaseSetManualChoiceController useCaseSetManualChoiceController = CreateTheSetKernelUseCase(forRcd);
                // The null manual choice and false are passed so the component goes back out of
                // manual mode.
                useCaseSetManualChoiceController.LaunchUseCase(theElectricalNetworkComponent, null, false);
            }
        }
        /// <summary>
        /// return appropriate use case
        /// </summary>
        /// <param name="forRcd">True to get the residual current device manual choice use case</param>
        /// <returns>The manual choice use case</returns>
        private UseCaseSetManualChoiceController CreateTheSetKernelUseCase(Boolean forRcd)
        {
            if (forRcd)
            {
                // The cast throws if the controller registers a use case of another type under
                // this key.
                return (UseCaseSetManualChoiceController)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetRcdManualChoiceController);
            }
            else
            {
                return ((UseCaseSetManualChoiceController)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController));
            }
        }

        /// <summary>
        /// Reset the manual choice of the given component
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The component to reset</param>
        /// <param name="hasRcd">True to reset the residual current device choice</param>
        public void ReSetManualChoiceForComponent(ElectricalNetworkComponent theElectricalNetworkComponent, Boolean hasRcd)
        {
            if (theElectricalNetworkComponent != null)
            {
                // With hasRcd true, only the RCD sizing result is unlocked. Callers that need both
                // call this twice, with true and then false.
                if (hasRcd)
                {
                    if (theElectricalNetworkComponent is IHasRcdResult)
                    {
                        //the current sizing result
                        RcdSizingResult sizingResult = ((IHasRcdResult)theElectricalNetworkComponent).RcdSizingResult;
                        RemoveLock(theElectricalNetworkComponent, sizingResult, true);
                    }
                }
                else
                { //the current sizing result
                    ComponentSizingResult sizingResult = theElectricalNetworkComponent.SizingResult;
                    RemoveLock(theElectricalNetworkComponent, sizingResult, false);
                }
            }
        }
        #endregion

    }
}
