namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
	using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;


	/// <summary>
	///		Use case to create a manual selection controller on a selected network item.
	/// </summary>
	public class UseCaseCreateManualChoiceController : KernelUseCase
	{

		#region Attributes

		private JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.ManualChoiceController _createdManualChoiceControllerProperty;
		internal SolutionCollection _solutionCollection;

		#endregion

        #region Constructors
        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="theParentController">Controller using this use case.</param>
        public UseCaseCreateManualChoiceController(KernelController theParentController)
            : base(theParentController)
        {
            _createdManualChoiceControllerProperty = null;
        }
        #endregion

		#region Properties

        ///<summary>Get last selection controller created by use case.</summary>
        public JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.ManualChoiceController CreatedManualChoiceController
        {
            get
            {
				return _createdManualChoiceControllerProperty;
			}
			
            set
            {
                _createdManualChoiceControllerProperty = value;
            }
        }
		#endregion

		#region Use case treatment

        /// <summary>Generic launching .</summary>
        /// <returns>Status if execution.</returns>
        protected override bool UseCaseTreatment(params Object[] launchParameters)
        {
            // The generic entry expects exactly two parameters in this order: the network item,
            // then the selection list source. A wrong count or type fails here with an index or
            // cast exception.
            return this.UseCaseTreatment((ElectricalNetworkComponent)launchParameters[0],
                                         (ManualChoiceControllerSelectionListsSourceEnumeration)launchParameters[1]);
        }
        
        /// <summary>Create manual choice selection controller. Common validation on object, shared error message.</summary>
		protected virtual bool UseCaseTreatment(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource)
		{
			if (theElectricalNetworkComponent == null)
			{
				throw new ArgumentNullException("theElectricalNetworkComponent");
			}
			
			// Both results are reset first, so a failed run leaves CreatedManualChoiceController
			// null instead of the controller from an earlier launch.
			_createdManualChoiceControllerProperty = null;
			_solutionCollection = null;
			
			bool theResult;
            theResult = InitializeSolutionCollection(theElectricalNetworkComponent, theManualChoiceControllerSelectionListsSource);
			if (theResult)
			{
                // CreateManualChoiceController reads _solutionCollection, so it must run after
                // InitializeSolutionCollection has set it.
                _createdManualChoiceControllerProperty = (ManualChoiceController)CreateManualChoiceController(theElectricalNetworkComponent, theManualChoiceControllerSelectionListsSource);
				
                if (_createdManualChoiceControllerProperty != null)
				{
                    // The choose order is set before the wishes are applied, so the wishes act on
                    // a controller whose order list is already filled.
                    _createdManualChoiceControllerProperty.SetChooseOrderListWithFirstNoneEmptyInValueList();
					
					//Solution wish update
					theElectricalNetworkComponent.UpdateSolutionWishes();
					
					//Solution wishes recovery 
					SolutionWishes theSolutionWishes = theElectricalNetworkComponent.SolutionWishes;
					
					if (theSolutionWishes != null)
					{
						//Init controller with solution wishes
						_createdManualChoiceControllerProperty.InitWithSolutionWishes(theSolutionWishes, theElectricalNetworkComponent.ElectricalComponent);
					}
				}
			}
			// The result reflects only the solution collection step. It can be true while
			// CreatedManualChoiceController is still null.
			return theResult;
		}
		

		/// <summary>Return component current solution</summary>
        protected virtual Solution InitializeCurrentSolution(ElectricalNetworkComponent theElectricalNetworkComponent)
		{
            return theElectricalNetworkComponent.CurrentSolution;
		}
		
		/// <summary>Return a new instance of choice controller adapted to electrical component. The class must be adapted.</summary>
		protected virtual PropertiesSelectorController CreateManualChoiceController(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource)
		{
			
			switch (theElectricalNetworkComponent.ElectricalNetworkComponentType)
			{
				case ElectricalNetworkComponentTypeEnumeration.NetCable:
					return new CableManualChoiceController(_solutionCollection, theElectricalNetworkComponent.ElectricalComponent);
					
                case ElectricalNetworkComponentTypeEnumeration.NetMVCable:
					return new MVCableManualChoiceController(_solutionCollection);
					
				case ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker:
					CircuitBreaker theLVNetworkFeeder = (CircuitBreaker)theElectricalNetworkComponent.ElectricalComponent;//By default Switchgear is Circuit breaker
					int theVr = (int)theLVNetworkFeeder.Vr.Value;
					// A Vr of zero or below falls back to the default Vr, so the controller never
					// gets a non-positive value.
					if (theVr <= 0)
					{
						theVr = (int)LVNetworkFeeder.GetDefaultVr;
					}
    				return new SwitchgearManualChoiceController(_solutionCollection, SwitchgearStandardTypeOf.NotSet, theVr, theLVNetworkFeeder.PolarityAsEnum);

				case ElectricalNetworkComponentTypeEnumeration.NetSwitch:
					return new SwitchManualChoiceController(_solutionCollection);
					
				case ElectricalNetworkComponentTypeEnumeration.NetBts:
				case ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution:
				case ElectricalNetworkComponentTypeEnumeration.NetBtsLighting:
				case ElectricalNetworkComponentTypeEnumeration.BtsHV:
					// A Bts item whose component is not a Bts leaves the switch and ends in
					// NotSupportedException below.
					if (theElectricalNetworkComponent.ElectricalComponent is Bts)
					{
						return new BtsManualChoiceController(_solutionCollection, null);
					}
					else
					{
						break;
					}
					
				case ElectricalNetworkComponentTypeEnumeration.TransferSwitch:
					if (theElectricalNetworkComponent.ElectricalComponent is Bts)
					{
                        return new BtsManualChoiceController(_solutionCollection, new List<BtsApplicationTypeOf>(){BtsApplicationTypeOf.Transfer});
					}
					else
					{
						break;
					}
					
				case ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit:
					// If the component is not a FuseCombinationUnit, the "as" cast yields null and
					// this line throws NullReferenceException.
					int theFuseVr = (int)(theElectricalNetworkComponent.ElectricalComponent as FuseCombinationUnit).Vr.Value;
					if (theFuseVr <= 0)
					{
						theFuseVr = (int)LVNetworkFeeder.GetDefaultVr;
					}
					return new FuseManualChoiceController(_solutionCollection, theFuseVr);

				case ElectricalNetworkComponentTypeEnumeration.MV_Motor:
					// This is the only controller built without the solution collection.
					return new MotorStarterChoiceController();

				case ElectricalNetworkComponentTypeEnumeration.NetCapacitor:
					return new CapacitorManualChoiceController(_solutionCollection);
					
                case ElectricalNetworkComponentTypeEnumeration.NetUps:
				{
					// A non-null collection goes to the first argument and a null one to the
					// second, so the two calls differ only in argument position.
					if (_solutionCollection != null)
					{
						return new UpsManualChoiceController(_solutionCollection, null);
					}
					return new UpsManualChoiceController(null, _solutionCollection);
				}

                case ElectricalNetworkComponentTypeEnumeration.NetMVProtection:
                    return new MVProtectionManualChoiceController(_solutionCollection);

                case ElectricalNetworkComponentTypeEnumeration.NetSurgeArrester:
                case ElectricalNetworkComponentTypeEnumeration.MVSurgeArrester:
                    return new SurgeArresterManualChoiceController(_solutionCollection);

                default:
					throw new NotSupportedException();
			}
			// This is reached only through the Bts breaks above. Every other path returns or
			// throws.
			throw new NotSupportedException();
		}
		
		/// <summary>Initialize the solution collection to do setting. Return false if error.</summary>
		internal virtual bool InitializeSolutionCollection(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource)
		{
			bool theResult = true;
			// The collection stays null unless a source below fills it, and the database source
			// leaves it null for anything other than NetUps.
			_solutionCollection = null;
			
			switch (theManualChoiceControllerSelectionListsSource)
			{
				case ManualChoiceControllerSelectionListsSourceEnumeration.Unknown:
				// Unknown also tries the sizing results, but with no solutions it still succeeds
				// with a null collection. Only SelectionFromSolutionList reports an error.
				case ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromSolutionList:
				// 039's grid and tree ask for the alternate solutions under these names.
				case ManualChoiceControllerSelectionListsSourceEnumeration.UseAlternateSelectionlists:
				case ManualChoiceControllerSelectionListsSourceEnumeration.AlternativeResult:
					
					//Have to use solution collection in sizing result
					if ((theElectricalNetworkComponent.SizingResult != null) &&
						(theElectricalNetworkComponent.SizingResult.SolutionList != null) &&
						(theElectricalNetworkComponent.SizingResult.SolutionList.Count >= 1))
					{
						_solutionCollection = theElectricalNetworkComponent.SizingResult.SolutionList;
					}
					
					// The error message names the item, and the false result makes the caller skip
					// controller creation.
					if ((theManualChoiceControllerSelectionListsSource == ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromSolutionList) &&
						(_solutionCollection == null))
					{
						this.SendUseCaseMessage("SRPController.UseCaseCreateManualChoiceController.NoAlternativeSolutions", theElectricalNetworkComponent.Name);
						theResult = false;
					}
					break;
					
				case ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase:
				// 039's grid and tree ask for the catalogue's lists under these names.
				case ManualChoiceControllerSelectionListsSourceEnumeration.UseDefaultSelectionlists:
				case ManualChoiceControllerSelectionListsSourceEnumeration.PartNumberFilteredSelection:
					//UPS case : Call UPS choice on solution
					if (theElectricalNetworkComponent is NetUps)
					{
                        ((ChoiceElecricalComponentUseCases.UseCaseChoiceUps)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceUps)).LaunchUseCase(theElectricalNetworkComponent.ElectricalComponent, false);
						_solutionCollection = theElectricalNetworkComponent.SizingResult.SolutionList;
					}
					break;
					
				case ManualChoiceControllerSelectionListsSourceEnumeration.ByElectricalComponentTakenFromCurrentSizingResultCurrentSolution:
				case ManualChoiceControllerSelectionListsSourceEnumeration.ManualChoiceCurrentSolution: // 039's lock of one component
					// Only the current solution is offered, so the choice pins what the last sizing picked.
					if ((theElectricalNetworkComponent.SizingResult != null) &&
						(theElectricalNetworkComponent.SizingResult.CurrentSolution != null))
					{
						_solutionCollection = new SolutionCollection { theElectricalNetworkComponent.SizingResult.CurrentSolution };
					}
					break;
					
				default:
					throw new NotSupportedException();
			}
			return theResult;
		}

		#endregion

		#region Launcher

		/// <summary>Launching use case for one network item.</summary>
		public bool LaunchUseCase(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource)
		{
			// The argument is checked here too, so a null item fails before the base launcher
			// runs.
			if (theElectricalNetworkComponent == null)
			{
				throw new ArgumentNullException("theElectricalNetworkComponent");
			}

            return base.LaunchUseCase(theElectricalNetworkComponent, theManualChoiceControllerSelectionListsSource);
		}
		
		#endregion
	}
}
