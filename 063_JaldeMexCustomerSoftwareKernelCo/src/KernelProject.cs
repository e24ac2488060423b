/*
 * Holds one electrical-network project: the network, a context with the regulation area and the
 * version the data came from, a persisted diagram object, a project id, and unsaved calculation
 * and selectivity controllers whose assignment raises change events. A new project builds its
 * context and an empty network, and it follows regulation-area changes published by the resources
 * singleton. A saved project is read back through the ISerializable constructor, which restores
 * only four values. The other public methods rebind use-case delegates and migrate older data,
 * each step comparing a version with the private constants.
 * ManageVersionCompatibilityAfterComponentSubscritption ends by overwriting the context's
 * LoadedVersion, so checks against the file's version must run before it.
 */
namespace JaldeMex.CustomerSoftware.Kernel.Controller {
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Runtime.Serialization;
    using System.Security.Permissions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
	using System.Reflection;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using System.Configuration;
	using System.Linq;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
	using ElectricalColoring = JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
	using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;

	/// <summary>
	/// Serialization goes through ISerializable, so only the four values written in GetObjectData
	/// are stored. The controllers, the sizing dictionary, the switch flag and all event
	/// subscribers are absent from a deserialized instance, whatever attributes their fields carry.
	/// </summary>
	[Serializable]

    public class KernelProject : INotifyPropertyChanged,IDeserializationCallback,ISerializable
    {
        /// <summary>
        /// Raised from the NetworkCalculationController setter, with the new controller's
        /// components in search order.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<NetworkCalculationControllerEventArgs> NetworkCalculationControllerChanged;
		protected void OnNetworkCalculationControllerChanged(NetworkCalculationControllerEventArgs args)
		{
			// The event is suppressed when args is null as well as when nobody subscribes.
			if (NetworkCalculationControllerChanged != null && args != null)
			{
				NetworkCalculationControllerChanged(this, args);
			}
		}

        [field: NonSerialized]
        public event EventHandler<NetworkSelectivityControllerEventArgs> NetworkSelectivityControllerChanged;
		/// <summary>
		/// Raised from the NetworkSelectivityController setter, with the same null rules as the
		/// calculation event.
		/// </summary>
		protected void OnNetworkSelectivityControllerChanged(NetworkSelectivityControllerEventArgs args)
		{
			if (NetworkSelectivityControllerChanged != null && args != null)
			{
				NetworkSelectivityControllerChanged(this, args);
			}
		}

		//Property holders
		private Guid _projectId = Guid.NewGuid();
		/// <summary>
		/// Holds the regulation area and the LoadedVersion that every version-gated migration
		/// compares against. It is replaced as a whole by InitProjectContext, by the deserializing
		/// constructor or by the NetworkContext setter.
		/// </summary>
		private KernelProjectContext _projectContext;

		/// <summary>
		/// The network that all migration and recalculation methods walk. Most of them dereference
		/// it without a null check, so it must be set before they run.
		/// </summary>
		private JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork _currentElectricalNetwork;

		//Graphical model to be persisted
		private Object _persistedSingleLineDiagram;

		/// <summary>
		/// CalculationController
		/// </summary>
		[NonSerialized]
		private NetworkCalculationController _networkCalculationController;

		/// <summary>
		/// SelectivityController
		/// </summary>
		[NonSerialized]
		private NetworkSelectivityController _networkSelectivityController;

		/// <summary>
		/// Dico with all the Component Calculation Parameter
		/// </summary>
		[NonSerialized]
		private Dictionary<Guid, CalculationParameterComponent> _networkCalculationParameterComponentDictionary;

		
		/// <summary>
		/// Copy of the distribution item's IsSwitchCombinationEnabled, taken in the public
		/// constructor and again in ManageVersionCompatibility. It is not refreshed when
		/// CurrentElectricalNetwork is replaced, and it stays false after deserialization until
		/// ManageVersionCompatibility runs.
		/// </summary>
		private bool isSwitchEnabled;



		public KernelProject()
		{
			// The context has to exist before the handler is attached, because
			// Instance_RegulationAreaChanged reads _projectContext.
			this.InitProjectContext();
			//we should remove the event before to register it as the Instance_RegulationAreaChanged will call this Constructor and the project context will be initialize again removing the good regulation area
			ElectricalResourcesResources.Instance.RegulationAreaChanged -= new EventHandler(Instance_RegulationAreaChanged);

			// Delegates compare by target and method, so the removal just above drops any handler
			// already attached for this instance, and the add leaves exactly one subscription.
			ElectricalResourcesResources.Instance.RegulationAreaChanged += new EventHandler(Instance_RegulationAreaChanged);

			// CreateNetwork must come first: the next step dereferences the new network's
			// distribution item and reads IsSwitchCombinationEnabled.Value, which throws if that
			// nullable flag has no value.
			this.CreateNetwork();
            isSwitchEnabled = CurrentElectricalNetwork.ElectricalDistributionSolutionItem.IsSwitchCombinationEnabled.Value;
		}

        /// <summary>
        /// Instance access to the static DevVersion, currently 0.495.
        /// </summary>
        public double DevelopmentVersion { get { return DevVersion; } }

		/// <summary>
		/// Versions are plain doubles ordered numerically, so the three-digit constants fall
		/// between the two-digit ones: 0.24 &lt; 0.241 &lt; 0.25, and 0.48 &lt; 0.486 &lt; 0.487
		/// &lt; 0.489 &lt; 0.49 &lt; 0.491 &lt; 0.495. GetApplicationFamilyCode produces values on
		/// the same scale.
		/// </summary>
		private const double KernelProjectDevVersion0x1 = 0.1;

		private const double KernelProjectDevVersion0x2 = 0.2;
		
		private const double KernelProjectDevVersion0x21 = 0.21;

		private const double KernelProjectDevVersion0x22 = 0.22;
		
		private const double KernelProjectDevVersion0x23 = 0.23;

		private const double KernelProjectDevVersion0x241 = 0.241;

		private const double KernelProjectDevVersion0x24 = 0.24;
		
		private const double KernelProjectDevVersion0x25 = 0.25;

		private const double KernelProjectDevVersion0x26 = 0.26;

		private const double KernelProjectDevVersion0x27 = 0.27;
		
		/// <summary>
		/// Public, unlike the other constants, so code outside this class can compare against it.
		/// </summary>
		public const double KernelProjectDevVersion0x29 = 0.29;
		
		private const double KernelProjectDevVersion0x30 = 0.30;

		private const double KernelProjectDevVersion0x31 = 0.31;

		private const double KernelProjectDevVersion0x32 = 0.32;

		private const double KernelProjectDevVersion0x33 = 0.33;

		private const double KernelProjectDevVersion0x35 = 0.35;

		private const double KernelProjectDevVersion0x40 = 0.40;

		private const double KernelProjectDevVersion0x46 = 0.46;

		private const double KernelProjectDevVersion0x48 = 0.48;

		private const double KernelProjectDevVersion0x486 = 0.486;

		private const double KernelProjectDevVersion0x487 = 0.487;

		private const double KernelProjectDevVersion0x488 = 0.488;

		private const double KernelProjectDevVersion0x489 = 0.489;
		
		private const double KernelProjectDevVersion0x49 = 0.49;
		
		private const double KernelProjectDevVersion0x491 = 0.491;
		
		private const double KernelProjectDevVersion0x492 = 0.492;      

		private const double KernelProjectDevVersion0x493 = 0.493;      

		private const double KernelProjectDevVersion0x494 = 0.494;

		private const double KernelProjectDevVersion0x495 = 0.495;

        /// <summary>
        /// The newest known version. GetApplicationFamilyCode also returns it when the configured
        /// family text does not parse.
        /// </summary>
        public static double DevVersion { get { return KernelProjectDevVersion0x495; } }

		#region InitProject

        public void InitProjectContext()
        {
			// Replaces the whole context, so any LoadedVersion read from a file is lost. The new
			// context is stamped with the running application's version and the singleton's
			// current regulation area.
			this._projectContext = new KernelProjectContext();
            this._projectContext.LoadedVersion = GetApplicationFamilyCode();
            this._projectContext.RegulationAreaSetting = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting;
        }

        ///<summary>
        /// This method returns the version of the application.
        /// The app version is returned for example as 0.5 for the V 5.0.0 version
        ///</summary>
        public static double GetApplicationFamilyCode()
        {
            // Reads the Application.Family app setting, or "V 4.8.0" when it is absent, then
            // strips the "V " prefix and every dot. Example: "V 4.9.1" becomes "491", which parses
            // to 491 and is divided down to 0.491; the default gives 480 and then 0.48.
            string s = (ConfigurationManager.AppSettings["Application.Family"] != null ? ConfigurationManager.AppSettings["Application.Family"] : "V 4.8.0").Replace("V ", "").Replace(".", "");

            double version = 0;
            // double.TryParse uses the current culture. On a failed parse it leaves version at 0,
            // and the else branch replaces that with DevVersion (0.495).
            if (double.TryParse(s, out version)) // .23 -> 230
                version = version / 1000.0;          // -> convert to 0.23
            else version = DevVersion;

            return version;
        }

        /// <summary>
        /// Keeps the context's regulation area in step with the resources singleton whenever the
        /// singleton reports a change.
        /// </summary>
        private void Instance_RegulationAreaChanged(object sender, EventArgs e)
        {
            // When a setting is already stored, the handler detaches and re-attaches itself around
            // the update, leaving one subscription for this instance. When the stored setting is
            // null, the handler is only added.
            if (this._projectContext.RegulationAreaSetting != null)
            {
                ElectricalResourcesResources.Instance.RegulationAreaChanged -= new EventHandler(Instance_RegulationAreaChanged);
            }
            this._projectContext.RegulationAreaSetting = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting;
            ElectricalResourcesResources.Instance.RegulationAreaChanged += new EventHandler(Instance_RegulationAreaChanged);
        }

        /// <summary>
        /// Replaces the network with a newly created one through the property, so PropertyChanged
        /// fires. The isSwitchEnabled copy is not updated here.
        /// </summary>
        public void CreateNetwork()
        {
            JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork electricalNetwork = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork.CreateElectricalNetwork();
            this.CurrentElectricalNetwork = electricalNetwork;

        }

        public JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork CurrentElectricalNetwork
        {
            get
            {
                return _currentElectricalNetwork;

            }
            // Raises PropertyChanged on every assignment, including an assignment of the same
            // instance.
            set
            {
                _currentElectricalNetwork = value;
                OnPropertyChanged("CurrentElectricalNetwork");
            }
        }

        /// <summary>
        /// Read-only. It returns the isSwitchEnabled copy rather than reading the live network.
        /// </summary>
        public bool IsSwitchEnabled
        {
            get
            {
                return isSwitchEnabled;
            }

        }

		/// <summary>
		/// Lets a KernelProject be used wherever an ElectricalDistribution is expected. The project
		/// and its network must be non-null, or a NullReferenceException follows.
		/// ToElectricalDistribution below returns the same item for callers that want an explicit
		/// call.
		/// </summary>
		public static implicit operator ElectricalDistribution(KernelProject theKernelProject)
		{
			return theKernelProject.CurrentElectricalNetwork.ElectricalDistributionSolutionItem;
		}

		public static ElectricalDistribution ToElectricalDistribution(KernelProject theKernelProject)
		{
			return theKernelProject.CurrentElectricalNetwork.ElectricalDistributionSolutionItem;
		}

		/// <summary>
		/// Get the Calculation Controller
		/// </summary>
		public NetworkCalculationController NetworkCalculationController
		{
			get
			{
				return _networkCalculationController;
			}
			set
			{
				// PropertyChanged is raised even when the value did not change, and before the
				// controller event, so property listeners see the new controller first.
				if (_networkCalculationController != value)
				{
					_networkCalculationController = value;
				}
				OnPropertyChanged("NetworkCalculationController");

				// The controller event fires only for a non-null controller. Setting null notifies
				// property listeners only.
				if (NetworkCalculationController != null)
				{
                    OnNetworkCalculationControllerChanged(new NetworkCalculationControllerEventArgs(NetworkCalculationController.NetworkComponentCalculationInSearchOrder));
				}
			}
		}

		/// <summary>
		/// Get the Selectivity Controller
		/// </summary>
		public NetworkSelectivityController NetworkSelectivityController
		{
			get
			{
				return _networkSelectivityController;
			}
			set
			{
				if (_networkSelectivityController != value)
				{
					_networkSelectivityController = value;
				}
				// As with the calculation controller, PropertyChanged always fires, and the
				// selectivity event follows only for a non-null controller.
				OnPropertyChanged("NetworkSelectivityController");

				if (NetworkSelectivityController != null)
				{
					// The args carry the calculated components, or null while no calculation
					// controller is set.
					OnNetworkSelectivityControllerChanged(new NetworkSelectivityControllerEventArgs(NetworkCalculationController != null ? NetworkCalculationController.NetworkComponentCalculationInSearchOrder : null));
				}
			}
		}

		/// <summary>
		/// Get the Dictionary comprising all the sizing data
		/// </summary>
		public Dictionary<Guid, CalculationParameterComponent> NetworkCalculationParameterComponentDictionary
		{
			// Null until a caller assigns a dictionary, and null again after
			// ClearSizingParameters. It is not saved with the project.
			get
			{
				return _networkCalculationParameterComponentDictionary;
			}

			set
			{
				_networkCalculationParameterComponentDictionary = value;
			}
		}

		/// <summary>
		/// An accessor to current project context with basics informations
		/// </summary>
		public KernelProjectContext NetworkContext
		{
			get
			{
				return _projectContext;
			}

			// Assigning a different context changes which LoadedVersion the migration methods
			// compare against.
			set
			{
				_projectContext = value;
			}
		}
		
		/// <summary>
		/// ProjectId dedicated serialization
		/// </summary>
		public Guid ProjectId
		{
			get
			{
				return _projectId;
			}

			// Overrides the id assigned at construction or read from the file. GetObjectData saves
			// whatever value is current.
			set
			{
				_projectId = value;
			}
		}
		
        /// <summary>
        /// An object that provides a generic candidate for a persisted graphical model
        /// </summary>
        public Object PersistedSingleLineDiagram
        {
            get
            {
                return _persistedSingleLineDiagram;
            }

            // Stored as a plain object and saved with the project, so whatever is assigned must be
            // serializable by the formatter in use.
            set
            {
                _persistedSingleLineDiagram = value;
            }
        }

        #endregion //InitProject



        public void OnDeserialization(Object sender)
		{
		}


		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Conditional("DEBUG") removes every call to this method from builds where DEBUG is not
		/// defined.
		/// </summary>
		[Conditional("DEBUG")]
		[DebuggerStepThrough]
		public void VerifyPropertyName(String propertyName)
		{
			//Look up the property name in this object
			PropertyDescriptor property = TypeDescriptor.GetProperties(this)[propertyName];
		}

		/// <summary>
		/// PropertyChanged is not saved, so a deserialized instance has no listeners until new ones
		/// subscribe.
		/// </summary>
		protected void OnPropertyChanged(String propertyName)
		{
			if (PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		/// <summary>
		/// Clear parameters needed for enclosure size and rising mains sizing
		/// </summary>
		public void ClearSizingParameters()
		{
			// Clears the entries before dropping the reference, so any other holder of the same
			// dictionary object also sees it empty. A null dictionary is left as it is.
			if (_networkCalculationParameterComponentDictionary != null)
			{
				_networkCalculationParameterComponentDictionary.Clear();
				_networkCalculationParameterComponentDictionary = null;
			}
		}

		#region Serialization and Deserialization

		/// <summary>
		/// A use to manage object that are needed for serialization and deserialization
		/// </summary>
        public void RestoreAfterDeserialization(UseCaseChoiceElectricalComponent choosePowerTransformer, UseCaseChoiceElectricalComponent chooseSynchronousGenerator, UseCaseChoiceCapacitor chooseCapacitor, ChoiceElecricalComponentUseCases.UseCaseChoiceUps chooseUps)
        {
			// The null check guards only InitAfterDeserialization. The loop below reads
			// CurrentElectricalNetwork.ElectricalComponents directly, so a network is required.
			if (this.CurrentElectricalNetwork != null)
			this.CurrentElectricalNetwork.InitAfterDeserialization();

            foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                // The else-if chain gives each component at most one delegate. Both kinds of power
                // transformer, synchronous generators, capacitors and UPS units each get the
                // LaunchUseCase of their matching use case. All other components keep whatever
                // ChooseCurrentSolution they already had.
                if (networkComponent is NetPowerTransformer || networkComponent is NetLVPowerTransformer)
                {
                    networkComponent.ChooseCurrentSolution = choosePowerTransformer.LaunchUseCase;
                }
                else if (networkComponent is NetSynchronousGenerator)
                {
                    networkComponent.ChooseCurrentSolution = chooseSynchronousGenerator.LaunchUseCase;
                }
                else if (networkComponent is NetCapacitor)
                {
                    networkComponent.ChooseCurrentSolution = chooseCapacitor.LaunchUseCase;
                }
                else if (networkComponent is NetUps)
                {
                    networkComponent.ChooseCurrentSolution = chooseUps.LaunchUseCase;
                }
            }
        }
		
		public void ManageVersionCompatibility()
		{
            // The 0X35 distribution update runs here for every project, before any version check.
            // It runs again in whichever of the < 0.35 and >= 0.35 branches below applies.
            CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X35Compatibity();
               
			// Each block below compares the file's LoadedVersion with a constant, and the blocks
			// run in source order, which is not strictly ascending, so moving a block changes
			// which migrations see already-migrated data. Example: a file at 0.46 skips every
			// block guarded by < 0.46 or lower. It runs the >= 0.35 block, the <= 0.46, <= 0.48,
			// <= 0.487, <= 0.491, <= 0.493, <= 0.494 and <= 0.495 blocks, and the final loop that
			// has no version check.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x2)
			{
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
					{
						((NetCircuitBreaker)networkComponent).ModifyForKernelProjectDevVersion0X2Compatibity();
					}
					if (networkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSwitch)
					{
						((NetSwitch)networkComponent).ModifyForKernelProjectDevVersion0X2Compatibity();
					}
					// In files older than 0.2, every component's ElectricalComponent gets the 0X2
					// update, so every component must have one. Circuit breakers and switches also
					// get their own network-level update first.
					networkComponent.ElectricalComponent.ModifyForKernelProjectDevVersion0X2Compatibity();
				}
			}
			// Files before 0.21 update the distribution item and then LV network feeders. The null
			// check and the type test keep other components out.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x21)
			{
				this.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X21Compatibity();
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is LVNetworkFeeder)
					{
						((LVNetworkFeeder)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X21Compatibity();
					}
				}
			}

			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x22)
			{
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// Only circuit breakers whose current solution was chosen by the user or by
					// the manufacturer are updated. The as cast expects that solution to be a
					// CircuitBreakerSolution.
					if (networkComponent is NetCircuitBreaker && networkComponent.SizingResult != null && networkComponent.SizingResult.CurrentSolution != null)
					{
						if (networkComponent.SizingResult.SolutionChoiceType == JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SolutionChoiceTypeEnumeration.UserDefinedChoice || networkComponent.SizingResult.SolutionChoiceType == JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SolutionChoiceTypeEnumeration.ManufacturerDefinedChoice)
						{
                            (networkComponent.SizingResult.CurrentSolution as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution).ModifyForKernelProjectDevVersion0X22Compatibity();
						}
					}
				}
			}

			// Files before 0.23 run the distribution item's 0X21 update again, then update
			// synchronous generators.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x23)
			{
				this.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X21Compatibity();
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is SynchronousGenerator)
					{
						((SynchronousGenerator) networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X23Compatibity();
                    }
                }
            }
            // The gate uses <=, so a file saved at exactly 0.241 is included, while the cable
            // update inside uses <. Example: a 0.24 file gets the cable, switchgear,
            // distributed-constant, breaker and fuse-combination updates; a 0.241 file gets all of
            // them except the cable update.
            if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x241)
            {
                this.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X24Compatibity();
                foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
                {
                    if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x241 && networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Cable)
                    {
                        ((Cable)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X24Compatibity();
                    }
                    if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Switchgear)
                    {
                        ((Switchgear)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X24Compatibity();
                    }
                    if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is DistributedConstant)
                    {
                        ((DistributedConstant)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X24Compatibity();
                    }
                    if (networkComponent is NetCircuitBreaker)
                    {
                        ((NetCircuitBreaker)networkComponent).ModifyForKernelProjectDevVersion0X24Compatibity();
                    }
                    if (networkComponent is NetFuseCombinationUnit)
                    {
                        ((NetFuseCombinationUnit)networkComponent).ModifyForKernelProjectDevVersion0X24Compatibity();
                    }

                }
            }

            if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x241)
			{
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// Exploitation entries are per operating mode. Null entries in the dictionary
					// are skipped.
					foreach (var exploitationNetworkComponent in networkComponent.ExploitationElectricalComponentDictionary.Values)
					{
						if (exploitationNetworkComponent != null)
						{
							exploitationNetworkComponent.ModifyForKernelProjectDevVersion0X241Compatibity();
						}
					}
				}
			
				this.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X241Compatibity();

				// Functional blocks receive their 0X2 update here, gated by 0.241 rather than 0.2.
				foreach (var functionalBlock in this.CurrentElectricalNetwork.FunctionalBlocks.Values)
				{
					functionalBlock.ModifyForKernelProjectDevVersion0X2Compatibity();
				}
			}



			// Files before 0.25 update the distribution item, then busbar network components.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x25)
			{
				this.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X25Compatibity();
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// The null check is on ElectricalComponent, but the cast and the update apply
					// to the network component itself, which must be a NetBusbar.
					if (networkComponent.ElectricalComponent != null && networkComponent is NetBusbar)
					{
						((NetBusbar)networkComponent).ModifyForKernelProjectDevVersion0X25Compatibity();
					}
				}
			}
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x26)
			{
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// Switchgear owned by a MotorLoadBlock is left out of the 0.26 switchgear
					// update. Bts components are updated whatever block owns them.
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Switchgear && !(networkComponent.OwnerFunctionalBlock is MotorLoadBlock))
					{
						((Switchgear)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X26Compatibity();
					}

					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Bts)
					{
						((Bts)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X26Compatibity();
					}
				}	
			}
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x27)
			{
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// Cables take the 0.27 update. A busbar that has a coordinator has it set to
					// the inter-busbar coordinator type instead, which expects OwnedCoordinator to
					// be a SwitchCoordinator.
					if (networkComponent is NetCable)
					{
						((NetCable)networkComponent).ModifyForKernelProjectDevVersion0X27Compatibity();
					}
					else if (networkComponent is NetBusbar)
					{
						NetBusbar busbar = networkComponent as NetBusbar;
						if (busbar != null && busbar.OwnedCoordinator != null)
						{
							(busbar.OwnedCoordinator as SwitchCoordinator).CoordinatorType = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.CoordinatorType.CoordinatorForInterBusBar;
						}
					}
				}
			}
			// Files before 0.29 run the distribution item's 0X28 update.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x29)
			{
                CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X28Compatibity();
			}
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x30)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Switchgear)
					{
						((Switchgear)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X30Compatibity();
						// After the switchgear update, a component inside an LVTransformerBlock
						// also has its block run UpdateISizePhaseUserIsapplicable.
						LVTransformerBlock transfoBlock = networkComponent.OwnerFunctionalBlock as LVTransformerBlock;
						if (transfoBlock != null)
						{
							transfoBlock.UpdateISizePhaseUserIsapplicable();
						}
					}
					if (networkComponent is NetInterconnectionSwitch)
					{
						((NetInterconnectionSwitch)networkComponent).ModifyForKernelProjectDevVersion0X30Compatibity();
					}
					if (networkComponent is NetLvNetworkFeeder)
					{
						((NetLvNetworkFeeder)networkComponent).ModifyForKernelProjectDevVersion0X30Compatibity();
					}

					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is DistributedConstant)
					{
						((DistributedConstant)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X30Compatibity();
					}


					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is PowerTransformer)
					{
						((PowerTransformer)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X30Compatibity();
					}
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Cable)
					{
						((Cable)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X30Compatibity();
					}
				}
				// The distribution item's 0X30 update runs after every component in the loop has
				// been handled.
				CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X30Compatibity();
			}
			// Files before 0.31 update circuit breakers and fuse combination units at equipment
			// level.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x31)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is CircuitBreaker)
					{
						((CircuitBreaker)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X31Compatibity();
					}
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is FuseCombinationUnit)
					{
						((FuseCombinationUnit)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X31Compatibity();
					}
				}
			}
			// Files before 0.32 update power transformers, and the breaker and fuse-combination
			// network components.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x32)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is PowerTransformer)
					{
						((PowerTransformer)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X32Compatibity();
					}
					if (networkComponent is NetCircuitBreaker)
					{
						((NetCircuitBreaker)networkComponent).ModifyForKernelProjectDevVersion0X32Compatibity();
					}
					if (networkComponent is NetFuseCombinationUnit)
					{
						((NetFuseCombinationUnit)networkComponent).ModifyForKernelProjectDevVersion0X32Compatibity();
					}
				}
			}
			
            //The modification was introduced in Kernel V 0.33 (4.9.0). But it may be needed for the previous version.
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x33)
			{
				// The <= gate also includes files saved at exactly 0.33.
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is CircuitBreaker)
					{
						((CircuitBreaker)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X33Compatibity();
					}
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is FuseCombinationUnit)
					{
						((FuseCombinationUnit)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X33Compatibity();
					}
				}
			}

			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x35)
			{
                CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X35Compatibity();
                foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// The is test yields false for a null component, so no separate null check is
					// needed. The owning block must be non-null, because both block calls below
					// run for every switchgear, not only for breakers and fuse combination units.
					if (networkComponent.ElectricalComponent is Switchgear)
					{
						//This procedure is actually the one used for hand chosen CB/FS (see the original code inside the flag 
						//KernelProjectDevVersion0x40Compatibity in the Switchgear class)

						if (networkComponent is NetCircuitBreaker)
						{
							((NetCircuitBreaker)networkComponent).ElectricalComponent.ComponentChangeChoice.Reload();
						}
						if (networkComponent is NetFuseCombinationUnit)
						{
							((NetFuseCombinationUnit)networkComponent).ElectricalComponent.ComponentChangeChoice.Reload();
						}

						networkComponent.OwnerFunctionalBlock.UpdateChangeComponentIsapplicable();
						networkComponent.OwnerFunctionalBlock.SetNoProtectionForCbOrFs();
					}
				}
			}
			// Complements the < 0.35 branch, so every project runs exactly one of the two.
			// Example: a file at 0.35 lands here, and also in the <= 0.35 MV protection block
			// further down.
			if (this._projectContext.LoadedVersion >= KernelProjectDevVersion0x35)
			{
                CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X35Compatibity();
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// The direct cast to ExploitationNetCircuitBreaker applies to the exploitation
					// entries of switches and MV switchgear as well as breakers and fuse
					// combination units. Entries of all four kinds must therefore be of that type,
					// or the cast throws.
					if (networkComponent is NetCircuitBreaker || networkComponent is NetFuseCombinationUnit || networkComponent is NetSwitch || networkComponent is NetMVSwitchgear)
					{
						foreach (var exploitationNetworkComponent in networkComponent.ExploitationElectricalComponentDictionary.Values)
						{
							((ExploitationNetCircuitBreaker)exploitationNetworkComponent).UpdateDiscriminationProperty();
						}
					}
					// Neutral is neutralized when CB/FS is in Without Protection mode
					if (networkComponent is NetCircuitBreaker || networkComponent is NetFuseCombinationUnit)
					{
						// Compared as strings, so it matches whatever type
						// ComponentChangeChoice.Value holds, as long as its text equals the enum
						// name; None is the no-protection choice the parameter files offer.
						if (networkComponent.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.WithoutProtection.ToString()
							|| networkComponent.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.None.ToString())
						{
							networkComponent.NoProtectionComponentPropertySet();
						}
					}
				}
			}
			// Files up to 0.40 get the distribution 0X40 update. For files below 0.40 it runs
			// three times in all: here, in the < 0.46 block, and in the < 0.40 block near the end.
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x40)
			{
				CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X40Compatibity();
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent is Cable || networkComponent.ElectricalComponent is Bts)
					{
						if (networkComponent is NetBts)
						{
							((NetBts)networkComponent).ElectricalComponent.ModifyForKernelProjectDevVersion0X40Compatibity();
						}
						
						// When the choice list of a cable or Bts lacks the WithoutWiringSystem
						// entry, the list is reloaded. The owning block is then refreshed and set
						// to direct link, so that block must exist.
						if (!networkComponent.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsValue(WiringSystemChoice.WithoutWiringSystem.ToString()))
						{
							if (networkComponent is NetCable)
							{
								((NetCable)networkComponent).ElectricalComponent.ComponentChangeChoice.Reload();
							}
							
							if (networkComponent is NetBts)
							{
								((NetBts)networkComponent).ElectricalComponent.ComponentChangeChoice.Reload();
							}
							networkComponent.OwnerFunctionalBlock.UpdateChangeComponentIsapplicable();
							networkComponent.OwnerFunctionalBlock.SetDirectLinkForCableOrBts();
						}
					}
					if (networkComponent is NetCircuitBreaker || networkComponent is NetFuseCombinationUnit || networkComponent is NetSwitch || networkComponent is NetMVSwitchgear)
					{
						foreach (var exploitationNetworkComponent in networkComponent.ExploitationElectricalComponentDictionary.Values)
						{
							((ExploitationNetCircuitBreaker)exploitationNetworkComponent).UpdateDiscriminationProperty();
						}
					}
				}
			}

			// Files before 0.46 reapply the phase-connection value lists on TNC loads and busbars.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x46)
			{
				CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X40Compatibity();
				
				// The authorized phase connections written to each affected connection: the
				// members IIi, Ii and Iii, plus Undefined.
				List<String> threePhaseAuthorizedValues = new List<string>();
				threePhaseAuthorizedValues.Add(PhaseConnectionEnumeration.IIi.ToString());
				threePhaseAuthorizedValues.Add(PhaseConnectionEnumeration.Ii.ToString());
				threePhaseAuthorizedValues.Add(PhaseConnectionEnumeration.Iii.ToString());
				threePhaseAuthorizedValues.Add(PhaseConnectionEnumeration.Undefined.ToString());

				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent is AbstractLoad)
					{
						if (networkComponent.ElectricalComponent.Polarity.Value == PolarityEnumeration.TNC.ToString())
						{
							// FirstOrDefault on an empty terminal dictionary returns a default
							// pair whose Value is null, which the check below handles. Otherwise
							// the first terminal in enumeration order is used.
							Terminal terminal = networkComponent.OwnerFunctionalBlock.AllTerminals.FirstOrDefault().Value;
							if (terminal != null)
							{
								Connection connection = terminal.ConnectedConnection;
								if (connection != null)
								{
									// The current phase is read before the value list changes and
									// written back afterwards, so the connection keeps its phase
									// under the new list.
									var phase = connection.PhaseConnectionAsEnum;
									connection.PhaseConnection.UpdateAuthorizedValues(threePhaseAuthorizedValues, phase.ToString());
									connection.PhaseConnectionAsEnum = phase;
								}
							}
						}
					}

					if (networkComponent.ElectricalComponent is Busbar)
					{
						// Only FirstInputTerminal is null-checked. Its ConnectedConnection must be
						// present.
						if (networkComponent.ElectricalComponent.Polarity.Value == PolarityEnumeration.TNC.ToString() && networkComponent.OwnerFunctionalBlock.FirstInputTerminal != null)
						{
							var phase = networkComponent.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.PhaseConnectionAsEnum;
							networkComponent.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.PhaseConnection.UpdateAuthorizedValues(threePhaseAuthorizedValues, phase.ToString());
							networkComponent.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.PhaseConnectionAsEnum = phase;

							// When the busbar is fed from an InterconnectionBlock, each component
							// of that block gets the same list on its own first input connection.
							// The busbar's phase is used as the value, but PhaseConnectionAsEnum
							// is not reassigned there.
							if (networkComponent.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock is InterconnectionBlock)
							{
								foreach (var component in networkComponent.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock.ElectricalComponents.Values)
								{
									component.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.PhaseConnection.UpdateAuthorizedValues(threePhaseAuthorizedValues, phase.ToString());
								}
							}
						}
					}
				}
			}

			// This gate uses <=, so 0.46 files also update abstract loads, unlike the < 0.46 block
			// above.
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x46)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is AbstractLoad)
					{
						((AbstractLoad)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X46Compatibity();
                    }
				}
			}


			// The several <= 0.48 blocks from here on run in source order, with the <= 0.495 and
			// <= 0.487 blocks between them. A 0.48 file, the value the default family setting
			// produces, passes all of them.
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x48)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Cable)
					{
						((Cable)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X48Compatibity();
					}

					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Bts)
					{
						((Bts)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X48Compatibity();
					}
				}
			}


			// The widest gate. Any file up to 0.495, the current DevVersion, updates cables and
			// then the distribution item for 0.49. A family code such as 0.5, from "V 5.0.0",
			// skips it.
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x495)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Cable)
					{
						((Cable)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X49Compatibity();
					}

				}
                CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X49Compatibity();
			}

			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x48)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is PowerTransformer)
					{
						((PowerTransformer)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X48Compatibity();
					}

				}
			}

			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x48)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Switchgear)
					{
						((Switchgear)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X48Compatibity();
					}
					
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is CircuitBreaker)
					{
						((CircuitBreaker)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X48Compatibity();
					}

					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is DistributedConstant)
					{
						((DistributedConstant)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X48Compatibity();
					}
				}
			}
			// Files up to 0.487 update switchgear and cables, so 0.486 and 0.487 files are
			// included while 0.488 and later files are not.
			if(this._projectContext.LoadedVersion <= KernelProjectDevVersion0x487)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Switchgear)
					{
						((Switchgear)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X487Compatibity();
					}
                    if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Cable)
                    {
                        ((Cable)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X487Compatibity();
                    }
				}
			}
			// Files up to 0.48 update the distribution item, then surge arrester blocks. A block
			// that owns several components is updated once for each of them.
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x48)
			{
                CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X48Compatibity();
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if(networkComponent.OwnerFunctionalBlock is SurgeArresterBlock)
					{
						((SurgeArresterBlock)networkComponent.OwnerFunctionalBlock).ModifyForKernelProjectDevVersion0X48Compatibity();
					}
				}
			}
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x48)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// Only switchgear owned by a SourceBlock gets this network-level 0.48 update.
					if (networkComponent.ElectricalComponent != null && networkComponent.OwnerFunctionalBlock is SourceBlock && networkComponent.ElectricalComponent is Switchgear)
					{
						networkComponent.ModifyForKernaelProjectDevVersion0X48Compatibility();
					}
				}
			}
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x48)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					// A component holding a Cable is cast directly to NetCable, so the two must go
					// together. Both conductor-type ranges are reloaded, and with TNC polarity
					// under TN_S earthing the PE conductor list is swapped as well.
					if (networkComponent.ElectricalComponent is Cable)
					{
						((NetCable)networkComponent).ElectricalComponent.PEConductorType.ReLoadRangeValues();
						((NetCable)networkComponent).ElectricalComponent.LiveConductorType.ReLoadRangeValues();
						if (networkComponent.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.TNC && networkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.TN_S)
						{
							((NetCable)networkComponent).ElectricalComponent.PEConductorType.SwapPeConductorTypeList(true);
						}
					}
				}
			}
			// Gated on < 0.40 but runs after the 0.48 blocks. Abstract loads get their 0X40 update
			// here.
			if (this._projectContext.LoadedVersion < KernelProjectDevVersion0x40)
			{
				CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyForKernelProjectDevVersion0X40Compatibity();
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is AbstractLoad)
					{
						((AbstractLoad)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X40Compatibity();
					}
				}
			}

			// NetMVProtection components are expected to hold an MVProtection, and for files up to
			// 0.35 they get its 0X33 update.
			if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x35)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent is NetMVProtection)
					{
						((MVProtection)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X33Compatibity();
					}
				}
			}

            // The flag is nullable. When it is null, ModifyIsSwitchEnabledData is called before
            // Value is read into isSwitchEnabled, and this runs for every project whatever its
            // version.
            if (this.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.IsSwitchCombinationEnabled == null)
            {
                this.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.ModifyIsSwitchEnabledData();
            }
            isSwitchEnabled = CurrentElectricalNetwork.ElectricalDistributionSolutionItem.IsSwitchCombinationEnabled.Value;
            // Files up to 0.491 update lighting, reload cable CsaMaxRequested ranges, update
            // motors that have no ApplicationType, and pass each LV network feeder its own
            // component and name.
            if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x491)
            {
                foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
                {
                    if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Lighting)
                    {
                        ((Lighting)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X491Compatibity();
                    }
                    if (networkComponent.ElectricalComponent != null && networkComponent.ElectricalComponent is Cable)
                    {
                        ((NetCable)networkComponent).ElectricalComponent.CsaMaxRequested.ReLoadRangeValues();
                    }
                    if (networkComponent.ElectricalComponent is AsynchronousMotor)
                    {
                        if (((AsynchronousMotor)networkComponent.ElectricalComponent).ApplicationType == null)
                        {
                            var asyncMotor = networkComponent.ElectricalComponent as AsynchronousMotor;
                            if (asyncMotor.ApplicationType == null)
                            {
                                asyncMotor.ModifyForKernelProjectDevVersion0X491Compatibity();
                            }                            
                        }
                    }
                    //this load was not taken in account in the migration of initialupdateoperatingvalues because it was set to false by default(see in kernel 4.9.0)
                    //moreover the controller may be different between the 2 versions of the project 4.9.1 and 4.9.2, we must put the code here
                    if (networkComponent.ElectricalComponent is LVNetworkFeeder)
                    {
                        (((LVNetworkFeeder)networkComponent.ElectricalComponent)).ModifyForKernelProjectDevVersion0X93Compatibity(networkComponent.ElectricalComponent, networkComponent.Name.Value);
                    }
                }
            }
            // UPS network components are expected to hold a Ups.
            if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x493)
            {
                foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
                {
                    if (networkComponent is NetUps)
                    {
                        ((Ups)networkComponent.ElectricalComponent).ModifyForKernaelProjectDevVersion0X493Compatibility();
                    }
                }
            }

            // For files up to 0.494, only circuit breakers inside a CouplerBlock are updated, and
            // each is passed to its own update.
            if (this._projectContext.LoadedVersion <= KernelProjectDevVersion0x494)
            {
                foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
                {
                    if (networkComponent.OwnerFunctionalBlock is CouplerBlock && networkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                    {
                        ((NetCircuitBreaker)networkComponent).ModifyForKernaelProjectDevVersion0X494Compatibility(networkComponent);
                    }
                }
            }

            // Runs for every project whatever its version. It selects coupler-block breakers,
            // every component of an InterconnectionBlock, and any component holding Switchgear,
            // then casts each to Switchgear, so interconnection components must hold one. The test
            // dereferences every component's OwnerFunctionalBlock.
            foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                if ((networkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && networkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.CouplerBlock) || networkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.InterconnectionBlock || networkComponent.ElectricalComponent is Switchgear)
                {
                    bool isSwitchCouplerBlock = false;
                    // The flag is true only for members of an interconnection block. A
                    // coupler-block breaker or any other switchgear gets false.
                    if (networkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.InterconnectionBlock)
                    {
                        isSwitchCouplerBlock = true;
                    }
                    ((Switchgear)networkComponent.ElectricalComponent).ModifyForKernelProjectDevVersion0X491Compatibity(isSwitchCouplerBlock);
                }
            }

            // Coordinator cleanup runs last, after all migrations.
            this.RemoveObsoleteCoordinator();
		}

		/// <summary>
		/// Reads the version from its argument, not from the context.
		/// </summary>
		public void ManageVersionCompatibility(double loadedVersion, MethodOfInstallationWishes cableWishes, Cable cable)
		{
			// Regulation areas are matched by exact setting string. Since 0.48 is below 0.486, the
			// NetherlandsNen test amounts to loadedVersion < 0.48, while BrazilCenelec covers
			// anything below 0.486. Example: a 0.482 file is updated for BrazilCenelec but not for
			// NetherlandsNen.
			if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "NetherlandsNen" && loadedVersion < KernelProjectDevVersion0x486 && loadedVersion < KernelProjectDevVersion0x48)
			{
				//Method of installation identifer is totally wrong and has to be changed if a Method of Installlation is chosen for Nen special case.
				JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.NetherlandsNen.Cable.UpdateMethodOfInstalltionNumber(cableWishes, cable);
			}
			if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BrazilCenelec" && loadedVersion < KernelProjectDevVersion0x486)
			{
				//Method of installation identifer is totally wrong and has to be changed if a Method of Installlation is chosen for Brazil special case.
				JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BrazilCenelec.Cable.UpdateMethodOfInstalltionNumber(cableWishes);
			}
		}

        public IList<LocalizedMessage> ManageSinglePhaseAndTNCNetwork(KernelController controller, double loadedVersion)
		{
			// Collects one warning for each cable whose manual choice was reset. The list comes
			// back empty for files after 0.48, or when nothing matched.
			List<LocalizedMessage> warningList = new List<LocalizedMessage>();
			if (loadedVersion <= KernelProjectDevVersion0x48)
			{
				foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent is Cable)
					{
						// A reset applies to cables with TNC polarity under TN_S earthing, whose
						// solution was chosen by the user or the manufacturer, and whose live
						// conductor value equals "Multi_core" exactly.
						if (networkComponent.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.TNC && networkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.TN_S && networkComponent.SizingResult != null)
						{
							if (networkComponent.SizingResult.SolutionChoiceType == JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SolutionChoiceTypeEnumeration.UserDefinedChoice || networkComponent.SizingResult.SolutionChoiceType == JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SolutionChoiceTypeEnumeration.ManufacturerDefinedChoice)
							{
								Cable cableItem = networkComponent.ElectricalComponent as Cable;
								if (cableItem.LiveConductorType.Value.Equals("Multi_core"))
								{
									UseCaseSetManualChoiceController useCase = (UseCaseSetManualChoiceController)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
									// If GetUseCase yields no manual-choice use case, the cable is
									// skipped and no warning is added.
									if (useCase != null)
									{
										useCase.LaunchUseCase(networkComponent, null, false);
										// The use case runs before the conductor property is
										// cloned, so the warning carries the property as it stands
										// after the reset.
										JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty parameter = (JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty)cableItem.LiveConductorType.Clone();

										JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SizingMessage message = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SizingMessage(networkComponent.Id, Guid.Empty, "CTRL.USECASE_OPENPROJECT_INCOMPATIBLE_SINGLEPHASE_TNC_MULTICORE.WARNING.UNLOCKMSG", controller.MessagesLocalizer, parameter, networkComponent.Name);
										message.Criticity = MessageCriticity.Warning;
										// SetContext ties the warning to the component's Id,
										// alongside the component name passed to the message.
										message.SetContext(new IComparable[]{networkComponent.Id});
										warningList.Add(message);
									}
								}
							}
						}
						// Whatever the sizing result, every TNC cable under TN_S earthing has its
						// live conductor list swapped.
						if (networkComponent.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.TNC && networkComponent.ElectricalComponent.SystemEarthingArrangementAsEnum == SystemEarthingArrangementEnumeration.TN_S)
						{
							((NetCable)networkComponent).ElectricalComponent.LiveConductorType.SwapLiveConductorTypeList(true);
						}
					}

				}
			}
			return warningList;
		}


		/// <summary>
		/// Recomputes the power demand of every component in every operating mode of the loaded
		/// network.
		/// </summary>
		public void ReCalculatePowerDemand()
		{
			// Every exploitation entry of every component recomputes its power demand, with no
			// filter on version or load type.
			foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
			{
				foreach (var exploitationNetworkComponent in networkComponent.ExploitationElectricalComponentDictionary.Values)
				{
					exploitationNetworkComponent.CalculatePowerDemand();
				}
			}
		}

		public void ReCalculatePowerDemandForKu(double loadedVersion)
		{
			foreach (var networkComponent in CurrentElectricalNetwork.ElectricalComponents.Values)
			{
				if (networkComponent is NetLoad)
				{
					foreach (var exploitationNetworkComponent in networkComponent.ExploitationElectricalComponentDictionary.Values)
					{
						// Example: a load entry with Ku 0.8 in a 0.46 file is recalculated, but
						// one with Ku 1.0, or any entry in a 0.48 file, is not. Entries that are
						// not ExploitationNetLoad drop out through the as cast.
						ExploitationNetLoad load = exploitationNetworkComponent as ExploitationNetLoad;
						//Re-calculation is only useful if Ku is inferior to 1 and kernelproject is previous to 0.48 version
						if (load != null && load.Ku.Value < 1 && loadedVersion < KernelProjectDevVersion0x48)
						{
							load.CalculatePowerDemand();
						}
					}
				}
			}
		}

		//In case some modification need to be done on kernel project according to the version. Needs to be done after the init of ComponentSubscription.(after being chosen) not before. Used for the MAJ of architecture in kernel (see AsyncMotor)
		public void ManageVersionCompatibilityAfterComponentSubscritption(double loadedVersion)
		{
			// In files before 0.29, asynchronous motors run CalculatePowerFromVIPowerFactor.
			if (loadedVersion < KernelProjectDevVersion0x29)
			{
				foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
				{
					if (networkComponent.ElectricalComponent is AsynchronousMotor)
					{
						((AsynchronousMotor) networkComponent.ElectricalComponent).CalculatePowerFromVIPowerFactor();
					}
				}
			}

			// Overwrites LoadedVersion with the running application's family code, so later checks
			// on the context, and a saved file, see the new version. Any check that needs the
			// file's version must run before this or use the parameter.
			this._projectContext.LoadedVersion = GetApplicationFamilyCode();
		}


		/// <summary>
		/// In each InterconnectionBlock, the first switchgear item is removed from the block's
		/// coordinator when a second switchgear item or a switch is also present and the item
		/// implements ISwitchCoordinated. Other items, and blocks with a single switchgear item,
		/// are left untouched.
		/// </summary>
		private void RemoveObsoleteCoordinator()
		{
			foreach (var networkComponent in this.CurrentElectricalNetwork.ElectricalComponents.Values)
			{
				
				InterconnectionBlock interBlock = networkComponent.OwnerFunctionalBlock as InterconnectionBlock;

				if (interBlock != null && networkComponent == interBlock.FirstSwitchgearItem)
				{
					if (interBlock.SecondSwitchgearItem != null || interBlock.SwitchItem != null)
					{
						ISwitchCoordinated switchCoordinated = networkComponent as ISwitchCoordinated;
						if (switchCoordinated != null)
						{
							interBlock.OwnedCoordinator.RemoveSwitchCoordinated(switchCoordinated);
						}					
					}
				}
			}
		}

		#endregion

		#region ISerialization Members

		private bool hasProjectId(SerializationInfo info, string keyName)
		{
			// Scans entries by name, because SerializationInfo.GetValue throws
			// SerializationException for a missing name. The == comparison is case-sensitive.
			var enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Name == keyName)
					return true;
			}
			return false;
		}



		/// <summary>
		/// Initializes a new instance of the <see cref="KernelProject"/> class from a serialized data
		/// </summary>
		protected KernelProject(SerializationInfo info, StreamingContext context)
		{
			// Only four values are restored. The controllers and the sizing dictionary stay null,
			// isSwitchEnabled stays false, and, unlike the public constructor, no regulation-area
			// handler is attached.
			_projectContext = (KernelProjectContext)info.GetValue("_projectContext", typeof(KernelProjectContext));
			// Assigned through the property, which raises PropertyChanged. No handler can be
			// attached yet, so nothing receives it.
			this.CurrentElectricalNetwork = (JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork)info.GetValue("_currentElectricalNetwork", typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork));

			// The diagram comes back as a plain object of whatever type was saved.
			_persistedSingleLineDiagram = info.GetValue("_persistedSingleLineDiagram", typeof(Object));

			//This condition is needed for old versions of project before V5.0.0 which may not contain the _projectId value
			if (hasProjectId(info, "_projectId"))
			{
				_projectId = (Guid)info.GetValue("_projectId", typeof(Guid));
			}
			else
			{
				_projectId = Guid.NewGuid();
			}
			
		}

		/// <summary>
		/// Populates a serialization information object with the data
		/// necessary to serialize this instance of <see cref="KernelProject"/>
		/// </summary>
		/// <param name="info">the serialization information object</param>
		/// <param name="context">the context</param>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Key names must match those read by the deserializing constructor. The project id is
			// always written, so files saved now contain it.
			info.AddValue("_projectContext", _projectContext);
			info.AddValue("_currentElectricalNetwork", _currentElectricalNetwork);
			info.AddValue("_persistedSingleLineDiagram", _persistedSingleLineDiagram);
			info.AddValue("_projectId", _projectId);
		}

		#endregion
		#region 0x486 COMPATIBILY Modification 

        internal void UpdateSubInstallationSystemNewDescirptionManageVersionCompatibility(MethodOfInstallationWishes interWishes, double FileCreatedVersion)
        {
            // For files before 0.486, a sub-installation value equal to one of the listed keys is
            // replaced by the dictionary string looked up under that same key. Values that are not
            // listed are kept as they are.
            if (FileCreatedVersion < KernelProjectDevVersion0x486)
            {                
                switch (interWishes.SubInstallationSystemProperty)
                {
                    case "in_a_building_void__15De_inf_V_strict_inf_20De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_building_void__15De_inf_V_strict_inf_20De");
                        break;
                    case "in_a_building_void_15De_inf_V_strict_inf_5_De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_building_void_15De_inf_V_strict_inf_5_De");
                        break;
                    case "in_a_building_void_V_sup_20De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_building_void_V_sup_20De");
                        break;
                    case "in_a_ceiling_void_15De_inf_V_strict_inf_5_De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_ceiling_void_15De_inf_V_strict_inf_5_De");
                        break;
                    case "in_a_suspended_floor_15De_inf_V_strict_inf_5_De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_suspended_floor_15De_inf_V_strict_inf_5_De");
                        break;
                    case "in_a_ceiling_void_5De_inf_V_strict_inf_50De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_ceiling_void_5De_inf_V_strict_inf_50De");
                        break;
                    case "in_a_suspended_floor_5De_inf_V_strict_inf_50De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_suspended_floor_5De_inf_V_strict_inf_50De");
                        break;
                    case "in_masonry_having_a_thermal_resistivity_not_greater_than_2_Km_per_W_15De_inf_V_strict_inf_5De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_masonry_having_a_thermal_resistivity_not_greater_than_2_Km_per_W_15De_inf_V_strict_inf_5De");
                        break;
                    case "in_an_unventilated_cable_channel_15De_inf_V_strict_inf_20De":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_an_unventilated_cable_channel_15De_inf_V_strict_inf_20De");
                        break;
                    case "in_cable_trunking_on_a_wooden_wall_brick_or_concrete_wall":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_cable_trunking_on_a_wooden_wall_brick_or_concrete_wall");
                        break;
                    case "in_skirting_trunking":
                        interWishes.SubInstallationSystemProperty = ElectricalEquipmentResources.Instance.Dictionary.GetString("in_skirting_trunking");
                        break;
                    default:
                        break;
                }
            }
        }
		#endregion //0x486 COMPATIBILY Modification 
    }
}
