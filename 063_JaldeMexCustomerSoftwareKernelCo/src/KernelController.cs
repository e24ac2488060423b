using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller.ChoiceElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.Project;
using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using System.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;

namespace JaldeMex.CustomerSoftware.Kernel.Controller

{    
    public partial class KernelController
    {
        #region VIP

        #region Attributes

        /// <summary>
        /// Created on first access through UseCaseCachingManagerController and set back to null by
        /// CleanController.
        /// </summary>
        private UseCaseCacheManager _useCaseCachingManagerControllerProperty;

        private ElectricalPropertiesInfoCacheManager _componentPropertiesInfoControllerCacheProperty;

        /// <summary>
        /// Gets or sets the UseCaseCachingManagerController.
        /// </summary>
        /// <value>The UseCaseCachingManagerController.</value>
        protected UseCaseCacheManager UseCaseCachingManagerController
        {
            // Lazily created and not synchronized, so it must only be used from a single thread.
            get
            {
                if (this._useCaseCachingManagerControllerProperty == null)
                {
                    // create it the first time it's accessed
                    _useCaseCachingManagerControllerProperty = new UseCaseCacheManager("UseCaseCacheManager caching", 1, 200, false);  

                }
                return _useCaseCachingManagerControllerProperty;
            }
        }

        /// <summary>
        /// Gets or sets the ComponentPropertiesInfoControllerCache.
        /// </summary>
        /// <value>The ComponentPropertiesInfoControllerCache.</value>
        protected ElectricalPropertiesInfoCacheManager ComponentPropertiesInfoControllerCache
        {
            get
            {
                if (this._componentPropertiesInfoControllerCacheProperty == null)
                {
                    // Holds electrical property info and is cleared whenever the current project
                    // raises PropertyChanged.
                    _componentPropertiesInfoControllerCacheProperty = new ElectricalPropertiesInfoCacheManager("ComponentTypeElectricalPropertiesInfo caching", 1, 500, true);
                }
                return _componentPropertiesInfoControllerCacheProperty;
            }
        }

        public bool TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError
        {
            get;
            set;
        }

        public bool IsELVAvailable
        {
            get;
            set;
        }

        public double PECorrectionFactor
        {
            get;
            set;
        }

        /// <summary>
        /// The number of use case started
        /// </summary>
        int _useCaseStartedCount;

        public int UseCaseStartedCount
        {
            get { return _useCaseStartedCount; }
            set { this._useCaseStartedCount = value; }
        }


        /// <summary>
        /// Reference to the current project.
        /// </summary>
        KernelProject _currentProject;

        /// <summary>
        /// Reference to the current project.
        /// </summary>
        /// <value>The Current project.</value>
        public KernelProject CurrentProject
        {
            get
            {
                return _currentProject;
            }
            set
            {
                // The handler is detached from the old project before the new one is attached, so
                // replacing the project never leaves two subscriptions and assigning the same
                // project again does not subscribe it twice.
                if (_currentProject != null)
                    _currentProject.PropertyChanged -= CurrentProjectPropertyChanged;

                _currentProject = value;

                if (_currentProject != null)
                    _currentProject.PropertyChanged += CurrentProjectPropertyChanged;

            }
        }

        /// <summary>
        /// Tears down the open project: removes every functional block of the current network
        /// through the remove use case, then detaches the calculation, selectivity and diagram
        /// state and releases the project. It does nothing when no project is open.
        /// </summary>
        public void CleanCurrentProject()
        {
            if (_currentProject != null)
            {
                UseCaseElectricalNetworkRemoveFunctionalBlock useCaseElectricalNetworkRemoveFunctionalBlock = (UseCaseElectricalNetworkRemoveFunctionalBlock)this.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock);

                if (this.CurrentProject.CurrentElectricalNetwork != null)
                {
                    // The blocks are copied to an array first because removing a block changes the
                    // network's FunctionalBlocks dictionary, and enumerating that dictionary
                    // directly while removing from it would throw.
                    var fbs = this.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values.ToArray();

                    // remove link between ups @battery and upsSolution battery as we destroyed current electrical network
                    foreach (var item in fbs.Where(x => x.BlockType == FunctionalBlockTypeEnumeration.UPS))
                    {
                        // UPS blocks are unlinked from their chosen solution in a separate pass
                        // before any block is removed, so that no removal step runs while a UPS
                        // still points to a solution.
                        if (((UpsBlock)item).InnerUps != null)
                            ((UpsBlock)item).InnerUps.ChooseCurrentSolution = null;
                    }

                    foreach (var item in fbs)
                    {
                        if (item is LVTransformerBlock)
                        {
                            // the LVTransformerBlock is destroyed because his RTC is destroyed
                            // just need to set the IsLocked propertie to false  
                            ((LVTransformerBlock)item).TransformerItem.ElectricalComponent.Sr.IsLocked = false;
                        }


                        // The removal goes through the cached remove use case, so each block
                        // removal also runs the started and finished counting below. With no other
                        // use case open, every removal is a series of its own and triggers the
                        // after-end network action.
                        useCaseElectricalNetworkRemoveFunctionalBlock.LaunchUseCase(item);
                    }
                }

                // These are cleared only after all blocks are removed, because the removals above
                // still run against the live network and its controllers.
                _currentProject.NetworkCalculationController = null;
                _currentProject.NetworkCalculationParameterComponentDictionary = null;
                _currentProject.NetworkSelectivityController = null;
                _currentProject.PersistedSingleLineDiagram = null;

                _currentProject.CurrentElectricalNetwork = null;
                // Setting the property instead of the field also unsubscribes
                // CurrentProjectPropertyChanged from the old project, so the released project no
                // longer holds a reference back to this controller.
                this.CurrentProject = null;
            }
        }

        /// <summary>
        /// Resets the controller to an empty state. The project is cleaned first, while the use
        /// case cache still exists, because CleanCurrentProject fetches the remove use case from
        /// it.
        /// </summary>
        public void CleanController()
        {

            this.CleanCurrentProject();

            if (_useCaseCachingManagerControllerProperty != null)
            {
                _useCaseCachingManagerControllerProperty.ClearCache();
                // The field is set to null after clearing, so the next access through the property
                // creates a new cache.
                _useCaseCachingManagerControllerProperty = null;
            }

            if (_componentPropertiesInfoControllerCacheProperty != null)
            {
                _componentPropertiesInfoControllerCacheProperty.ClearCache();
                _componentPropertiesInfoControllerCacheProperty = null;
            }

            // This clears the transaction list but does not reset _useCaseStartedCount. A count
            // left above zero would stop the next UseCaseStarted from running the before-start
            // action and clearing old messages.
            this.UseCaseTransactionList.Clear();

            if (this.KernelClipboard != null)
            {
                this.KernelClipboard.Clear();
            }
            MessagesNotifier.Instance.ClearAll();
        }

        #endregion Properties

        #region events
        public event EventHandler<UseCaseStepEventArg> OnUseCaseStarted;
        public event EventHandler<UseCaseStepEventArg> OnUseCaseEnded;

        #endregion events


        /// <summary>
        /// The kernel messages localizer to use for localized messages.
        /// </summary>
        private readonly IMessageLocalizer _messagesLocalizer;

        internal IMessageLocalizer MessagesLocalizer
        {
            get
            {
                return this._messagesLocalizer;
            }
        }

        public EventHandler<ChangeComponentBlockEventArgs> FunctionalBlockNeedToBeStored
        {
            get;
            set;
        }

        public EventHandler<ChangeSwitchGearChoiceEventArgs> SwitchGearChoiceNeedToBeUpdated
        {
            get;
            set;
        }

        public EventHandler<FunctionalBlockEventArgs> FunctionalBlockNeedToBeRestored
        {
            get;

            set;
        }

        public EventHandler<ChangeComponentBlockEventArgs> ComponentSwitchingEnded
        {
            get;
            set;

        }
        public EventHandler<ChangeWiringSystemChoiceEventArgs> WiringSystemChoiceNeedToBeUpdated
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ReferenceToUseCaseTransactionList.
        /// </summary>
        /// <value>The ReferenceToUseCaseTransactionList.</value>
        public UseCaseLaunchList UseCaseTransactionList
        {
            get
            {
                return this._useCaseTransactionList;
            }
            set
            {
                this._useCaseTransactionList = value;
            }
        }

        //Transaction application
        private UseCaseLaunchList _useCaseTransactionList;
        private bool _TransactionStarted;
        private bool _RoolBackStarted;

        public bool IsUseCaseRollBackTrackingEnabled
        {
            // Rollback tracking is on only while a transaction is open and no rollback is running.
            // While a rollback replays use cases, the rollback check in UseCaseStarted is skipped.
            get { return _TransactionStarted && !(_RoolBackStarted); }
        }

        /// <summary>
        /// Constructor of the kernel controller, with the original Localizer provide.
        /// </summary>
        public KernelController()
        {
            // The localizer is set once here and is readonly, so MessagesLocalizer never returns
            // another instance during the controller's lifetime.
            this._messagesLocalizer = SRPControllerResources.Instance.Dictionary;
            this._useCaseTransactionList = new UseCaseLaunchList();
            this.kernelClipboard = new KernelClipboard();
            this.MessageOnConvertedFileLoad = new List<LocalizedMessage>();
            // No setting sets it: 1 compares a fixed PE with its sized section (0 passed any PE).
            this.PECorrectionFactor = 1;

        }

        private KernelClipboard kernelClipboard;
        internal KernelClipboard KernelClipboard
        {
            get { return kernelClipboard; }
        }

        #endregion VIP

        #region NIP

        public IList<LocalizedMessage> MessageOnConvertedFileLoad
        {

            get; set;

        }


        /// <summary>
        /// Any property change on the current project discards all cached electrical property info,
        /// because cached entries may depend on project settings. The cache is not created here if
        /// it has not been used yet.
        /// </summary>
        void CurrentProjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_componentPropertiesInfoControllerCacheProperty != null)
            {
                _componentPropertiesInfoControllerCacheProperty.ClearCache();
            }
        }

        #region Use cases management

        #region Use cases Factory

        /// <summary>
        /// Gets the use case.
        /// </summary>
        /// <param name="useCaseType">Type of the use case.</param>
        /// <returns></returns>
        public KernelUseCase GetUseCase(KernelUseCaseTypeEnumeration useCaseType)
        {

            // The key is the enum name. Two enum values therefore never share a cache entry, even
            // when they build the same class.
            KernelUseCase useCase = UseCaseCachingManagerController.RetrieveCachedObject("KernelController", "GetUseCase", true, useCaseType.ToString());

            if (useCase == null)
            {
                switch (useCaseType)
                {
                    case KernelUseCaseTypeEnumeration.UseCaseCreateElectricalNetwork:
                        useCase = new UseCaseCreateElectricalNetwork(this);
                        break;


                    case KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDuplicateExploitationMode:
                        useCase = new UseCaseElectricalNetworkDuplicateExploitationMode(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveExploitationMode:
                        useCase = new UseCaseElectricalNetworkRemoveExploitationMode(this);
                        break;


                    case KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkRemoveFunctionalBlock:
                        useCase = new UseCaseElectricalNetworkRemoveFunctionalBlock(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock:
                        useCase = new UseCaseElectricalNetworkAddFunctionalBlock(this);
                        break;


                    case KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents:
                        useCase = new UseCaseElectricalNetworkConnectComponents(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkMultipleConnectComponents:
                        useCase = new UseCaseElectricalNetworkMultipleConnectComponents(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyElectricalDistribution:
                        useCase = new UseCaseChangePropertyElectricalDistribution(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UsecaseChangePropertyCascadingProtectionForTerminalLoad:
                        useCase = new UseCaseChangePropertyCascadingProtectionForTerminalLoad(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDisconnectComponents:
                        useCase = new UseCaseElectricalNetworkDisconnectComponents(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseCopy:
                        useCase = new UseCaseCopy(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCasePaste:
                        useCase = new UseCasePaste(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseOpenProject:
                        useCase = new UseCaseOpenProject(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseImportEcodialXmlFile:
                        useCase = new UseCaseImportEcodialXmlFile(this);
                        break;

                    // UseCaseImportIdXmlFile builds the same class as UseCaseImportEcodialXmlFile,
                    // but it is cached under its own key, so the two values get separate
                    // instances.
                    case KernelUseCaseTypeEnumeration.UseCaseImportIdXmlFile:
                        useCase = new UseCaseImportEcodialXmlFile(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseNewProject:
                        useCase = new UseCaseNewProject(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseSaveProject:
                        useCase = new UseCaseSaveProject(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyCable:
                        useCase = new UseCaseChangePropertyCable(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVCable:
                        useCase = new UseCaseChangePropertyMVCable(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyPowerTransformer:
                        useCase = new UseCaseChangePropertyPowerTransformer(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyHVNetworkFeeder:
                        useCase = new UseCaseChangePropertyHVNetworkFeeder(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyPassiveLoad:
                        useCase = new UseCaseChangePropertyPassiveLoad(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyLighting:
                        useCase = new UseCaseChangePropertyLighting(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyCircuitBreaker:
                        useCase = new UseCaseChangePropertyCircuitBreaker(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyVariableSpeedDrive:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyVariableSpeedDrive(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyFuseCombinationUnit(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVSwitchgear:
                        useCase = new UseCaseChangePropertyMVSwitchgear(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVProtection:
                        useCase = new UseCaseChangePropertyMVProtection(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyBusbar:
                        useCase = new UseCaseChangePropertyBusbar(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertySwitch:
                        useCase = new UseCaseChangePropertySwitch(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyAutomaticallyLocked:
                        useCase = new UseCaseChangePropertyAutomaticallyLocked(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyLocked:
                        useCase = new UseCaseChangePropertyLocked(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChoicePowerTransformer:
                        useCase = new UseCaseChoicePowerTransformer(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyCapacitor:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyCapacitor(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyFunctionalBlock:
                        useCase = new UseCaseChangePropertyFunctionalBlock(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangeNamePropertyNetworkItem:
                        useCase = new UseCaseChangeNamePropertyNetworkItem(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVSwitchboard:
                        useCase = new UseCaseChangePropertyNetLVSwitchboard(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangeNetworkSystemEarthingArrangement:
                        useCase = new UseCaseChangeNetworkSystemEarthingArrangement(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyCableMethodOfInstallation:
                        useCase = new UseCaseChangePropertyCableMethodOfInstallation(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyExploitationMode:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyExploitationMode(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertySynchronousGenerator:
                        useCase = new UseCaseChangePropertySynchronousGenerator(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyMotorStarterChoiceController:
                        useCase = new UseCaseChangePropertyMotorStarterChoiceController(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChoiceSynchronousGenerator:
                        useCase = new ElecricalComponentUseCases.UseCaseChoiceSynchronousGenerator(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChoiceLVNetworkFeeder:
                        useCase = new ChoiceElecricalComponentUseCases.UseCaseChoiceLVNetworkFeeder(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseCalculateNetwork:
                        useCase = new UseCaseCalculateNetwork(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseVerifySelectivity:
                        useCase = new UseCaseVerifySelectivity(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseVerifyRcdSelectivity:
                        useCase = new UseCaseVerifyRcdSelectivity(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseInitSizingSimulation:
                        useCase = new UseCaseInitSizingSimulation(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController:
                        useCase = new UseCaseCreateManualChoiceController(this);
                        break;
                    case KernelUseCaseTypeEnumeration.UseCaseCreateRcdManualChoiceController:
                        useCase = new ElecricalComponentUseCases.UseCaseCreateRcdManualChoiceController(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseCreateMotorStarterManualChoiceController:
                        useCase = new ElecricalComponentUseCases.UseCaseCreateMotorStarterManualChoiceController(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseSetMotorStarterManualChoiceController:
                        useCase = new ElecricalComponentUseCases.UseCaseSetMotorStarterManualChoiceController(this);
                        break;
                    case KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController:
                        useCase = new ElecricalComponentUseCases.UseCaseSetManualChoiceController(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyCurveSettings:
                        useCase = new UseCaseChangePropertyCurveSettings(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyRcdCurveSettings:
                        useCase = new UseCaseChangePropertyRcdCurveSettings(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseRcdCreateManualChoiceController:
                        useCase = new ElecricalComponentUseCases.UseCaseCreateRcdManualChoiceController(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseSetRcdManualChoiceController:
                        useCase = new ElecricalComponentUseCases.UseCaseSetRcdManualChoiceController(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVPowerTransformer:
                        useCase = new UseCaseChangePropertyLVPowerTransformer(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChoiceLVPowerTransformer:
                        useCase = new UseCaseChoiceLVLVPowerTransformer(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChoiceUps:
                        useCase = new ChoiceElecricalComponentUseCases.UseCaseChoiceUps(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertySocket:
                        useCase = new UseCaseChangePropertySocketLoad(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangeWiringSystem:
                        useCase = new UseCaseChangeWiringSystem(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseSwitchFunctionalBlock:
                        useCase = new UseCaseSwitchFunctionalBlock(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyBtsLink:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyBtsLink(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyBtsLighting:
                        useCase = new UseCaseChangePropertyBtsLighting(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyBtsDistribution:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyBtsDistribution(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVNetworkFeeder:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyLVNetworkFeeder(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyAsynchronousMotor:
                        useCase = new UseCaseChangePropertyAsynchronousMotor(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChoiceCapacitor:
                        useCase = new ElecricalComponentUseCases.UseCaseChoiceCapacitor(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyConnection:
                        useCase = new UseCaseChangePropertyConnection(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertyUps:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertyUps(this);
                        break;

                    case KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile:
                        useCase = new ProjectUseCases.UseCaseExportNeutralFile(this);
                        break;
                    case KernelUseCaseTypeEnumeration.UseCaseChangePropertySurgeArrester:
                        useCase = new ElecricalComponentUseCases.UseCaseChangePropertySurgeArrester(this);
                        break;

                    // An unhandled type leaves useCase null. Nothing is cached and null is
                    // returned, so callers that cast the result, as CleanCurrentProject does, must
                    // only ask for types listed here.
                    default:
                        break;
                }
                if (useCase != null)
                {
                    UseCaseCachingManagerController.AddCachedObject("KernelController", "GetUseCase", useCase, useCaseType.ToString());
                }
                return useCase;
            }

            return useCase;
        }

        #endregion Creation of use cases

        #region Management of use cases launch and end

        /// <summary>
        /// Uses the case started.
        /// </summary>
        /// <param name="theStartedUseCase">The TheLaunchedUseCase.</param>
        internal bool UseCaseStarted(KernelUseCase theStartedUseCase)
        {
            // Use cases nest. The counter is the current depth, and 0 means no use case is
            // running. For example, an outer use case that launches two inner ones takes the count
            // 0 to 1 to 2, back to 1, to 2 again, back to 1 and finally to 0. The before-start and
            // after-end network actions run once each, at the outer edges.
            bool returnValue = true;

            // action performed only once before first usecase of the serie is executed
            // this is for electrical computation w/c are launch usually in UCENDED 
            // but after a serie of UCSTARTED w/c binding the datas
            if (_useCaseStartedCount == 0 && _currentProject != null && CurrentProject.CurrentElectricalNetwork != null)
                CurrentProject.CurrentElectricalNetwork.ActionToExecuteBeforeUseCaseStart();

            // The counter is raised only after the zero test above, so the before-start action
            // sees the state before the series begins.
            _useCaseStartedCount++;

            // Messages are pruned only when the outermost use case starts, so messages produced by
            // nested use cases in the same series are kept together.
            if (_useCaseStartedCount == 1)
            {
                // We remove previous messages at the first use-case started
                MessagesNotifier.Instance.KeepOnlySpecificType(default(MessageBehavior));
            }

            // the event happen whitout only internal usecase unmanageable
            if (OnUseCaseStarted != null)
                OnUseCaseStarted(this, new UseCaseStepEventArg(theStartedUseCase, this._useCaseStartedCount));

            // Test Transaction
            if (IsUseCaseRollBackTrackingEnabled && theStartedUseCase.IsRollBackable == false)
            {
                // The use case is not blocked here. The caller decides what to do with the false
                // value, and the message is sent to the log and to the editor.
                returnValue = false;
                LocalizedMessage localizedMessage = new LocalizedMessage(
                    "SRPController.UseCaseIsNotRollBackable",
                    this.MessagesLocalizer,
                    ElectricalPropertyBuilder.Build(theStartedUseCase.GetType().ToString()));

                MessagesNotifier.Instance.Notify(MessageBehavior.Log | MessageBehavior.RSEditor, localizedMessage);
            }

            return returnValue;
        }

        /// <summary>
        /// END THE Use case and cache memory of complete use case an use case launch.
        /// </summary>
        /// <param name="theFinishedKernelUseCase">The theFinishedKernelUseCase.</param>
        internal void UseCaseFinished(KernelUseCase theFinishedKernelUseCase)
        {
            // The counter is lowered before the test, so the after-end network action, which
            // recalculates the network, runs once, when the outermost use case of the series ends.
            _useCaseStartedCount--;

            // the effective end of network modification not completely used cases serie
            // computation of the new electrical network happens only when all the use cases are ended        
            if (_useCaseStartedCount == 0 && _currentProject != null && CurrentProject.CurrentElectricalNetwork != null)
                CurrentProject.CurrentElectricalNetwork.ActionToExecuteAferUseCaseEnd();

            // the event happen whitout only internal usecase unmanageable
            if (OnUseCaseEnded != null)
                OnUseCaseEnded(this, new UseCaseStepEventArg(theFinishedKernelUseCase, _useCaseStartedCount));
        }

        #endregion use cases launching and end management

        #endregion Use cases management

        #region Messaging management

        #endregion Messaging management
        #endregion NIP
    }
}
