using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Controller.ChoiceElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;




namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// This is the ordered list of undo steps. Add builds a launch that is resolved by enumeration
    /// when it is replayed.
    /// </summary>
    public class UseCaseLaunchList : List<UseCaseLaunch>
    {
        public void Add(KernelUseCaseTypeEnumeration theKernelUseCaseTypeEnumeration, KernelUseCaseLaunchParameters theKernelUseCaseLaunchParameters)
        {
            base.Add(new UseCaseLaunch(theKernelUseCaseTypeEnumeration, theKernelUseCaseLaunchParameters));
        }
    }

    /// <summary>
    /// Holds either an enumeration value or a use case instance, never both from one constructor.
    /// RollBackTransaction uses the instance only when the enumeration is None.
    /// </summary>
    public class UseCaseLaunch
    {
        KernelUseCaseTypeEnumeration _useCaseEnumeration;
        KernelUseCase _useCase;
        KernelUseCaseLaunchParameters _useCaseLaunchParameters;
        public UseCaseLaunch(KernelUseCaseTypeEnumeration theKernelUseCaseEnumeration, KernelUseCaseLaunchParameters theUseCaseLaunchParameters)
        {
            _useCaseEnumeration = theKernelUseCaseEnumeration;
            _useCaseLaunchParameters = theUseCaseLaunchParameters;
        }

        public UseCaseLaunch(KernelUseCase theKernelUseCase, KernelUseCaseLaunchParameters theUseCaseLaunchParameters)
        {
            _useCaseEnumeration = KernelUseCaseTypeEnumeration.None;
            _useCase = theKernelUseCase;
            _useCaseLaunchParameters = theUseCaseLaunchParameters;
        }

        public KernelUseCaseTypeEnumeration UseCaseEnumeration
        {
            get { return _useCaseEnumeration; }
            set { _useCaseEnumeration = value; }
        }

        public KernelUseCaseLaunchParameters UseCaseLaunchParameters
        {
            get { return _useCaseLaunchParameters; }
            set { _useCaseLaunchParameters = value; }
        }

        public KernelUseCase UseCase
        {
            get { return _useCase; }
            set { _useCase = value; }
        }
    }

    public partial class KernelController
    {
        /// <summary>
        /// This wires a newly created block. Sizing use cases are attached as the
        /// ChooseCurrentSolution delegates, earthing arrangements are set and propagated from
        /// sources and transformers, and property-change delegates are attached to the block, its
        /// components and their per-mode copies.
        /// </summary>
        public void InitializeFunctionalBlockAndSubItemsDelegates(Kernel.ElectricalTopology.FunctionalBlock theFunctionalBlockCreated)
        {
            Kernel.ElectricalTopology.FunctionalBlocks.SourceBlock theSourceBlock = theFunctionalBlockCreated as Kernel.ElectricalTopology.FunctionalBlocks.SourceBlock;
            if (theSourceBlock != null)
            {
                if (theSourceBlock.SourceItem != null)
                {
                    // Set the New SEA
                    theSourceBlock.SourceItem.Output.SEA = 
                        (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), 
                        theSourceBlock.SourceItem.ElectricalComponent.SystemEarthingArrangement.Value);

                    // Save the Settings so we can propagate it throughout the model
                    CurrentProject.CurrentElectricalNetwork.startSEAPropagationAfterConnection(theSourceBlock.SourceItem.Output.ConnectedConnection);
                }

                if (theSourceBlock.TransformerItem != null)
                {
                    UseCaseChoicePowerTransformer useCase =
                        GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoicePowerTransformer) as
                        UseCaseChoicePowerTransformer;

                    theSourceBlock.TransformerItem.ChooseCurrentSolution = useCase.LaunchUseCase;

                    // Set the New SEA
                    theSourceBlock.TransformerItem.SecondTerminal.SEA =
                        (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration),
                        theSourceBlock.TransformerItem.ElectricalComponent.SystemEarthingArrangement.Value);

                    // The transformer's secondary side sets its own earthing arrangement and
                    // propagates it, separately from the source output.
                    CurrentProject.CurrentElectricalNetwork.startSEAPropagationAfterConnection(theSourceBlock.TransformerItem.SecondTerminal.ConnectedConnection);
                }

                // The branch is chosen by the runtime class name of ElectricalSourceItem. Renaming
                // that class would silently skip this assignment.
                if (theSourceBlock.SourceItem != null && theSourceBlock.SourceItem.ElectricalSourceItem.GetType().Name == "SynchronousGenerator")
                {
                    UseCaseChoiceSynchronousGenerator currentSolutionUseCase =
                        GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceSynchronousGenerator) as
                        UseCaseChoiceSynchronousGenerator;
                    theSourceBlock.SourceItem.ChooseCurrentSolution = currentSolutionUseCase.LaunchUseCase;
                }

                if (theSourceBlock.SourceItem != null && theSourceBlock.SourceItem.ElectricalSourceItem.GetType().Name == "LVNetworkFeeder")
                {
                    UseCaseChoiceLVNetworkFeeder currentSolutionUseCase =
                        GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceLVNetworkFeeder) as UseCaseChoiceLVNetworkFeeder;
                    // Only this branch checks the looked-up use case for null. In the other
                    // branches the cast result is used directly.
                    if (currentSolutionUseCase != null)
                    {
                        theSourceBlock.SourceItem.ChooseCurrentSolution = currentSolutionUseCase.LaunchUseCase;
                    }
                }
            }
            else
            {
                // Only blocks that are not source blocks are checked for an LV transformer.
                Kernel.ElectricalTopology.FunctionalBlocks.LVTransformerBlock theLVTransformerBlock = theFunctionalBlockCreated as Kernel.ElectricalTopology.FunctionalBlocks.LVTransformerBlock;
                // Set the UseCaseChoiceLVLVTransformer Use Case
                if ((theLVTransformerBlock != null) && (theLVTransformerBlock.TransformerItem != null))
                {
                    UseCaseChoiceLVLVPowerTransformer useCaseChoiceLVLVTransformer =
                        GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceLVPowerTransformer) as UseCaseChoiceLVLVPowerTransformer;

                    theLVTransformerBlock.TransformerItem.ChooseCurrentSolution = useCaseChoiceLVLVTransformer.LaunchUseCase;

                    // Set the New SEA
                    theLVTransformerBlock.TransformerItem.SecondTerminal.SEA =
                        ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration),
                        theLVTransformerBlock.TransformerItem.ElectricalComponent.SystemEarthingArrangement.Value));

                    CurrentProject.CurrentElectricalNetwork.startSEAPropagationAfterConnection(theLVTransformerBlock.TransformerItem.SecondTerminal.ConnectedConnection);
                }
            }

            // The UPS, capacitor and motor checks run for every block, whatever the source and
            // transformer branches above did.
            Kernel.ElectricalTopology.FunctionalBlocks.UpsBlock theUPSBlock = theFunctionalBlockCreated as Kernel.ElectricalTopology.FunctionalBlocks.UpsBlock;
            // Set the CurrentSolution Use Case for Upsblock
            if ((theUPSBlock != null) && (theUPSBlock.InnerUps != null))
            {
                UseCaseChoiceUps useCaseChoiceUps =
                    GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceUps) as UseCaseChoiceUps;
                theUPSBlock.InnerUps.ChooseCurrentSolution = useCaseChoiceUps.LaunchUseCase;
            }

            Kernel.ElectricalTopology.FunctionalBlocks.CapacitorBlock theCapacitorBlock = theFunctionalBlockCreated as Kernel.ElectricalTopology.FunctionalBlocks.CapacitorBlock;
            // Set the CurrentSolution Use Case for CapacitorBlockholder
            if ((theCapacitorBlock != null) && (theCapacitorBlock.CapacitorItem != null))
            {
                UseCaseChoiceCapacitor useCaseChoiceCapacitor =
                    GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceCapacitor) as UseCaseChoiceCapacitor;
                theCapacitorBlock.CapacitorItem.ChooseCurrentSolution = useCaseChoiceCapacitor.LaunchUseCase;
            }

            Kernel.ElectricalTopology.FunctionalBlocks.MotorLoadBlock theMotorLoadBlock = theFunctionalBlockCreated as Kernel.ElectricalTopology.FunctionalBlocks.MotorLoadBlock;
            if (theMotorLoadBlock != null)
            {
                // The motor block's input mode is set before the property delegates are wired
                // below.
                JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.MotorLoadBlock.InitializeInputMode(theMotorLoadBlock);
            }

            // Initialize delegate for properties
            foreach (Kernel.ElectricalTopology.ElectricalNetworkComponent theComponent in theFunctionalBlockCreated.ElectricalComponents.Values)
            {
                if (theComponent.ElectricalComponent != null)
                {
                    InitializeComponentElectricalPropertiesDelegate(theComponent.ElectricalComponent);
                    if (theComponent.ElectricalComponent is JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable)
                    {
                        JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable theCable =
                            (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable)theComponent.ElectricalComponent;
                        // The method of installation is a separate object from the cable, so its
                        // properties need delegates of their own.
                        InitializeComponentElectricalPropertiesDelegate(theCable.MethodOfInstallation);
                    }
                    // Each component keeps one electrical component per exploitation mode. The
                    // dictionary indexer throws if this component has no entry for a mode that the
                    // network defines.
                    foreach (Guid currentGUID in CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.Keys)
                    {
                        InitializeComponentElectricalPropertiesDelegate(theComponent.ExploitationElectricalComponentDictionary[currentGUID]);
                    }
                }
                // The topology component gets delegates whether or not it has an electrical
                // component.
                InitializeComponentElectricalPropertiesDelegate(theComponent);
            }            
             

            // The block itself is wired last, after all of its components.
            InitializeComponentElectricalPropertiesDelegate(theFunctionalBlockCreated);
        }

        public void CloseProjectFileStream()
        {
        }

        #region Cache

        /// <summary>
        /// Returns the electrical properties of a component by name, built by reflection on the
        /// first request for each type.
        /// </summary>
        private Dictionary<string,  System.Reflection.PropertyInfo> BuildComponentElectricalPropertyInfoListAndCache(object theComponent)
        {
            string componentFullName = theComponent.GetType().FullName;
            // The cache key is the full type name. Whichever instance of a type is built first
            // decides the list used for every later instance of that type, including the ownership
            // filtering applied to cables.
            Dictionary<string, System.Reflection.PropertyInfo> theComponentInfoList = ComponentPropertiesInfoControllerCache.RetrieveCachedObject(
                            "KernelController", "BuildComponentElectricalPropertyInfoList", true, componentFullName);
            // Nothing cached yet for this type: build the list once and store it for the next
            // lookup.
            if (theComponentInfoList == null)
            {
                theComponentInfoList = ForceBuildComponentElectricalPropertyInfoList(theComponent);
                ComponentPropertiesInfoControllerCache.AddCachedObject(
                    "KernelController", "BuildComponentElectricalPropertyInfoList", theComponentInfoList, componentFullName);
            }
            return theComponentInfoList;
        }
        #endregion                

        #region initialization of the electrical property infomration
        /// <summary>
        /// Builds the list by reflection without using the cache, so each call reads the property
        /// values again.
        /// </summary>
        public static Dictionary<string, System.Reflection.PropertyInfo> ForceBuildComponentElectricalPropertyInfoList(object theComponent)
        {
            Dictionary<string, System.Reflection.PropertyInfo> theInfoList = null;
            Type componentType = theComponent.GetType();
            theInfoList = new Dictionary<string, System.Reflection.PropertyInfo>();
            foreach (System.Reflection.PropertyInfo theInfo in componentType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (IsDerivedFromElectricalProperty(theInfo.PropertyType))
                {
                    // The value is read from this instance, so a property that is null here is
                    // left out of the list.
                    ElectricalProperty theProperty = theInfo.GetValue(theComponent, null) as ElectricalProperty;
                    if (theProperty != null)
                    {
                        // On Cable and CableMethodOfInstallation, a property is listed only if it
                        // has no owner or is owned by this component. Properties these objects
                        // expose on behalf of another object are left out. Every other type lists
                        // all non-null ElectricalProperty members.
                        if ((((!  (theComponent is Cable)) && (!(theComponent is CableMethodOfInstallation)))) || (theProperty.OwnerObject == null) || (theProperty.OwnerObject == theComponent))
                        {
                            // GetProperties can return the same name more than once, for example
                            // when a derived class hides a property with new. Only the first one
                            // returned is kept.
                            if (!theInfoList.ContainsKey(theInfo.Name))
                            {
                                theInfoList.Add(theInfo.Name, theInfo);
                            }
                        }
                    }
                }
            }
            return theInfoList;
        }

        internal static bool IsDerivedFromElectricalProperty(Type type)
        {
            // The recursion stops at object or at a null base type, as reached by interfaces. It
            // returns true only when ElectricalProperty itself appears in the base chain.
            if (type == typeof(object)) return false;
            if (type == null) return false;
            if (type == typeof(ElectricalProperty))
            {
                return true;
            }
            else
            {
                return IsDerivedFromElectricalProperty(type.BaseType);
            }
        }

        #endregion

        public void BeginTransaction()
        {
            // A new transaction discards anything left over from an earlier one.
            _useCaseTransactionList.Clear();
            _TransactionStarted = true;

            // The handlers are attached only for the length of a transaction, so connection
            // changes made outside one are never recorded.
            CurrentProject.CurrentElectricalNetwork.Connections.ConnectionAdded += new EventHandler<ConnectionEventArgs>(Connections_ConnectionAdded);
            CurrentProject.CurrentElectricalNetwork.Connections.ConnectionRemoved += new EventHandler<ConnectionEventArgs>(Connections_ConnectionRemoved);
        }

        public void EndTransaction()
        {
            // Removing a newly built handler works because delegate equality compares the target
            // and the method. Both handlers are detached again.
            CurrentProject.CurrentElectricalNetwork.Connections.ConnectionAdded -= new EventHandler<ConnectionEventArgs>(Connections_ConnectionAdded);
            CurrentProject.CurrentElectricalNetwork.Connections.ConnectionRemoved -= new EventHandler<ConnectionEventArgs>(Connections_ConnectionRemoved);
            _useCaseTransactionList.Clear();
            _TransactionStarted = false;
        }

        /// <summary>
        /// Replays the recorded steps as undo operations and returns false if any step fails.
        /// </summary>
        public bool RollBackTransaction()
        {
            _RoolBackStarted = true;
            bool boolReturn = true;
            try
            {
                // Undo runs from the last recorded step back to the first. A connection that was
                // added after another change has to be removed before that earlier change is
                // reversed.
                for (int i = _useCaseTransactionList.Count - 1; i >= 0; i--)
                {
                    UseCaseLaunch theUseCaseLaunch = _useCaseTransactionList[i];
                    KernelUseCase useCase = null;
                    // None means the launch was recorded with a use case instance, as the property
                    // rollbacks do, rather than with an enumeration value.
                    if (theUseCaseLaunch.UseCaseEnumeration != KernelUseCaseTypeEnumeration.None)
                    {
                        useCase = GetUseCase(theUseCaseLaunch.UseCaseEnumeration);
                    }
                    else
                    {
                        useCase = theUseCaseLaunch.UseCase;
                    }
                    // A launch that resolves to no use case is skipped, and rollback continues
                    // with the previous step.
                    if (useCase != null)
                    {
                        // Each step replays its use case with the parameters captured when the
                        // step was recorded. A connect step therefore rebuilds a removed link, and
                        // a disconnect step undoes an added one.
                        boolReturn = useCase.LaunchUseCase(theUseCaseLaunch.UseCaseLaunchParameters.ReadParametersAsObjectArray());
                        // Rollback stops at the first step that fails. Older steps stay applied,
                        // and the method returns false.
                        if (!boolReturn)
                            break;
                    }
                }
            }
            catch
            {
                boolReturn = false;
                // The rethrow keeps the original exception after the finally block has run.
                throw;
            }
            finally
            {
                _RoolBackStarted = false;
                EndTransaction();
            }
            return boolReturn;
        }

        private void Connections_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            if (IsUseCaseRollBackTrackingEnabled)
            {
                // Tracking depends on IsUseCaseRollBackTrackingEnabled. Events raised while it is
                // off leave nothing to undo.
                UseCaseElectricalNetworkConnectComponentsLaunchParameters parameters = new UseCaseElectricalNetworkConnectComponentsLaunchParameters();
                JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Terminal theFromTerminal = e.Connection.OutputTerminal;
                parameters.FromFunctionalBlockToConnect = theFromTerminal.OwnerComponent.OwnerFunctionalBlock;
                parameters.FromTerminalType = theFromTerminal.Type;
                JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Terminal theToTerminal = e.Connection.InputTerminal;
                parameters.ToFunctionalBlockToConnect = theToTerminal.OwnerComponent.OwnerFunctionalBlock;
                parameters.ToTerminalType = theToTerminal.Type;
                // A removed connection is undone by reconnecting it. Both functional blocks and
                // both terminal types are recorded because the connection object itself is gone by
                // then.
                _useCaseTransactionList.Add(new UseCaseLaunch(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents, parameters));
            }
        }
        private void Connections_ConnectionAdded(object sender, ConnectionEventArgs e)
        {
            if (IsUseCaseRollBackTrackingEnabled)
            {
                UseCaseElectricalNetworkDisconnectComponentsLaunchParameters parameters = new UseCaseElectricalNetworkDisconnectComponentsLaunchParameters();
                parameters.TerminalToDisconnect = e.Connection.OutputTerminal;
                // An added connection is undone by disconnecting its From terminal.
                _useCaseTransactionList.Add(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents, parameters);
            }
        }

        /// <summary>
        /// Records how to undo a change to a property's value and lock state. It returns false and
        /// notifies a message when either change delegate is missing or its target is not a
        /// KernelUseCase.
        /// </summary>
        public bool ManagePropertyLockedStateChangeRollBack(ElectricalProperty theElectricalPropertyToModify, bool theNewValueToSet)
        {
            bool retValue = true;
            if (IsUseCaseRollBackTrackingEnabled)
            {
                ChangePropertyDelegate changePropertyDelegate = theElectricalPropertyToModify.ChangePropertyDelegateToCall;
                ChangeIsLockedPropertyDelegate changeIsLockedPropertyDelegate = theElectricalPropertyToModify.ChangePropertyIsLockedDelegateToCall;
                KernelUseCase propertyValueUseCase = null;
                KernelUseCase islockedPropertyValueUseCase = null;

                if (changePropertyDelegate == null)
                {
                    retValue = false;
                    JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage theLocalizedMessage =
                        new JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage(
                            "SRPController.RollBackErrorChangePropertyDelegateNotSet", MessagesLocalizer,
                            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObjectPropertyName.ToString()),
                            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObject.GetType().ToString()));
                    JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.Notify(JaldeMex.CustomerSoftware.Kernel.Notifying.MessageBehavior.Default, theLocalizedMessage);
                }
                // Each check runs only if the earlier ones passed, so at most one error message is
                // notified.
                if (retValue && (changeIsLockedPropertyDelegate == null))
                {
                    retValue = false;

                    JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage theLocalizedMessage =
                        new JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage(
                            "SRPController.RollBackErrorChangeLockPropertyDelegateNotSet", MessagesLocalizer,
                            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObjectPropertyName.ToString()),
                            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObject.GetType().ToString()));
                    JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.Notify(JaldeMex.CustomerSoftware.Kernel.Notifying.MessageBehavior.Default, theLocalizedMessage);
                }

                // handle the undo of the "field data" property change
                if (retValue)
                {
                    propertyValueUseCase = changePropertyDelegate.Target as KernelUseCase;
                    if (propertyValueUseCase == null)
                    {
                        retValue = false;
                        JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage theLocalizedMessage =
                            new JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage(
                                "SRPController.RollBackErrorPropertyDelegateTargetIsNotAUseCase", MessagesLocalizer,
                                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(changePropertyDelegate.Method.Name),
                                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObjectPropertyName.ToString()),
                                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObject.GetType().ToString()));
                        JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.Notify(JaldeMex.CustomerSoftware.Kernel.Notifying.MessageBehavior.Default, theLocalizedMessage);
                    }
                }

                // handle the undo of the "IsLocked" property change
                if (retValue)
                {
                    islockedPropertyValueUseCase = changeIsLockedPropertyDelegate.Target as KernelUseCase;
                    if (islockedPropertyValueUseCase == null)
                    {
                        retValue = false;
                        JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage theLocalizedMessage =
                            new JaldeMex.CustomerSoftware.Kernel.Notifying.LocalizedMessage(
                                "SRPController.RollBackErrorPropertyDelegateTargetIsNotAUseCase", MessagesLocalizer,
                                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(changeIsLockedPropertyDelegate.Method.Name),
                                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObjectPropertyName.ToString()),
                                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(theElectricalPropertyToModify.OwnerObject.GetType().ToString()));
                        JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.Notify(JaldeMex.CustomerSoftware.Kernel.Notifying.MessageBehavior.Default, theLocalizedMessage);
                    }
                }

                if (retValue)
                {
                    UseCaseChangePropertyLockedLaunchParameters lockedparameters = new UseCaseChangePropertyLockedLaunchParameters();
                    lockedparameters.ElectricalPropertyToModify = theElectricalPropertyToModify;
                    // This is called before the change is applied, so the current IsLocked, value
                    // and displayed value are the state that rollback must restore.
                    lockedparameters.LockValue = theElectricalPropertyToModify.IsLocked;

                    // The lock-state entry is added before the value entry. Because rollback
                    // replays in reverse, the value is restored first and the lock flag after it.
                    // That way the value write is not blocked by a lock that was applied during
                    // the transaction.
                    _useCaseTransactionList.Add(new UseCaseLaunch(
                        islockedPropertyValueUseCase, lockedparameters));
                    UseCaseChangePropertyLaunchParameters valueParameters = new UseCaseChangePropertyLaunchParameters();
                    valueParameters.OwnerComponent = theElectricalPropertyToModify.OwnerObject;
                    valueParameters.ElectricalPropertyToModify = theElectricalPropertyToModify;
                    valueParameters.NewValueToSet = theElectricalPropertyToModify.ReadValue();
                    valueParameters.NewDisplayValueToSet = theElectricalPropertyToModify.DisplayedValue;
                    _useCaseTransactionList.Add(new UseCaseLaunch(
                        propertyValueUseCase, valueParameters));
                    
                }
            }
            return retValue;
        }
    }
}
