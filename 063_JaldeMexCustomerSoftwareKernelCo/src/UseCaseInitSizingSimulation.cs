namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    #endregion

    /// <summary>
    /// Use case Create the network Initial situation (using SizingSimulationTypeEnumeration transmitted).
    /// </summary>
    public class UseCaseInitSizingSimulation : NetworkUseCase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the UseCaseInitSizingSimulation class.
        /// </summary>
        /// <param name="theParentController"> Parent Kernel controller.</param>
        public UseCaseInitSizingSimulation(KernelController theParentController)
            : base(theParentController)
        {

        }
        #endregion

        #region Methods override

        /// <summary>
        /// Processes the use case.
        /// </summary>
        /// <param name="launchParameters">The SizingSimulationTypeEnumeration given in parameter of NetworkUseCase.LaunchUseCase</param>        
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // Type of Simulation
            return this.UseCaseTreatment((SizingSimulationTypeEnumeration)launchParameters[0]);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Processes the use case.
        /// </summary>
        /// <param name="theSizingSimulationTypeEnumeration">parameter of type SizingSimulationTypeEnumeration.</param>
        protected bool UseCaseTreatment(SizingSimulationTypeEnumeration theSizingSimulationTypeEnumeration)
        {
            // Never set to false, so this treatment always reports success.
            bool useCaseTreatmentCompleted = true;
            // ShortCircuitImpedanceSet defaut value for all equipements
            PropagatedImpedanceSet shortCircuitImpedanceSet = new PropagatedImpedanceSet();
            // dictionnary ComponentCalculationDictionary for creating result functional block
            Dictionary<Guid, CalculationParameterComponent> componentCalculationDictionary = new Dictionary<Guid, CalculationParameterComponent>();

            // if it's Import Simulation , this is up to user to set ComponentCalculationDictionary ComponentSizingResult
            // hence only initialize it if it's All Component Simulation
            foreach (ElectricalNetworkComponent electricalNetworkComponent in this.ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                // For any other simulation type the loop adds nothing and the project ends up with
                // an empty dictionary, leaving the entries to be filled by the caller.
                if (theSizingSimulationTypeEnumeration == SizingSimulationTypeEnumeration.AllComponentSimulation)
                {
                    CalculationParameterComponent calculationParameterComponent = new CalculationParameterComponent();
                    // Keys are component Ids; two components with the same Id would make Add
                    // throw.
                    componentCalculationDictionary.Add(electricalNetworkComponent.Id, calculationParameterComponent);
                    // Each component gets its own clone of the same default impedance set, so
                    // changing one entry does not affect the others.
                    calculationParameterComponent.ShortCircuitImpedanceSetValue = shortCircuitImpedanceSet.Clone();
                    calculationParameterComponent.IsFixedPropagatedImpedance = true;
                    calculationParameterComponent.IsManualSizing = true;
                    // May be null for component types that are not sized, such as connectors or
                    // busbar link slices; the entry is still added.
                    calculationParameterComponent.ComponentSizingResult = GetSimulatedSizedComponent(electricalNetworkComponent, this.ParentController.MessagesLocalizer);
                    calculationParameterComponent.IsSimulatedSizing = true;
                }
            }

            // The whole dictionary is replaced, so any entries from an earlier run are dropped
            // even when nothing was simulated.
            this.ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary = componentCalculationDictionary;            

            return useCaseTreatmentCompleted;
        }

        /// <summary>
        /// Processes the use case.
        /// </summary>
        protected virtual bool UseCaseTreatment()
        {
            // A new controller is made on every call, so settings from an earlier calculation are
            // not carried over; the error flag must be copied before building the dictionary.
            this.ParentController.CurrentProject.NetworkCalculationController = new NetworkCalculationController();
            this.ParentController.CurrentProject.NetworkCalculationController.TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError = ParentController.TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError;
            this.ParentController.CurrentProject.NetworkCalculationController.BuildComponentCalculationDictionary(this.ParentController.CurrentProject.CurrentElectricalNetwork, this.ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary);
            // The project keeps the dictionary as rebuilt by the controller, so later reads see
            // the controller's version rather than the one passed in.
            this.ParentController.CurrentProject.NetworkCalculationParameterComponentDictionary = this.ParentController.CurrentProject.NetworkCalculationController.CalculationParameterComponentDictionary;
            return this.ParentController.CurrentProject.NetworkCalculationController.FindComponentSolutions(this.ParentController.CurrentProject.CurrentElectricalNetwork, null);
        }

        /// <summary>
        /// Launches the use case.
        /// </summary>
        /// <param name="theSizingSimulationTypeEnumeration">parameter of type SizingSimulationTypeEnumeration.</param>
        /// <returns>
        /// <para>True if the use case is processed correctly.</para>
        /// <para>Or False if there was an error in the use case or if the user cancel the current use case.</para>
        /// </returns>
        public bool LaunchUseCase(SizingSimulationTypeEnumeration theSizingSimulationTypeEnumeration)
        {
            // The enumeration is boxed into launchParameters[0], where the overriding
            // UseCaseTreatment casts it back.
            return base.LaunchUseCase(theSizingSimulationTypeEnumeration);
        }

        /// <summary>
        /// Get the Init Component Sizing Result
        /// </summary>
        /// <param name="theElectricalNetworkComponent">(<see cref="ElectricalNetworkComponent" />) target Electrical Network Component</param>
        /// <param name="messagesLocalizer">Message localizer.</param>
        /// <returns>
        /// <para>The simulated sizing result of the component</para>
        /// <para>null if the component type is not sized</para>
        /// </returns>
        public static ComponentSizingResult GetSimulatedSizedComponent(ElectricalNetworkComponent theElectricalNetworkComponent, IMessageLocalizer messagesLocalizer)
        {
            // result
            ComponentSizingResult sizingResult = null;
            // component solution for component
            Solution componentDefaultSolution = null;

            // Types without a case, and the last four listed ones, leave sizingResult null, so the
            // caller gets no simulated result for them.
            switch (theElectricalNetworkComponent.ElectricalNetworkComponentType)
            {
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.Busbar:
                    sizingResult = new ComponentSizingResult();
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.Cable:
                    // The cable solution below is a fixed set of default values, not computed from
                    // the component's real data.
                    CableSizingResult cableSizingResult = new CableSizingResult();                    

                    //Initialize the cable solution object
                    CableSolution cableSolution = CableSolutionFactory.Instance.CreateSolution();
                    cableSolution.SizingConductor = CableActiveConductor.Cu;
                    cableSolution.HalfNeutral = true;
                    // Frequency is set to 1 as a default value, not a network frequency.
                    cableSolution.Frequency = 1;
                    
                    //Create the phase conductor result and set the various properties
                    cableSolution.PhaseConductorResult = CableSolutionFactory.Instance.CreateConductorResult();

                    //Values for F
                    cableSolution.PhaseConductorResult.F = 1.0;
                    cableSolution.PhaseConductorResult.F1 = 1.1;
                    cableSolution.PhaseConductorResult.F1Reference = "tableForF1";
                    cableSolution.PhaseConductorResult.F2TouchingConductors = 1.2;
                    cableSolution.PhaseConductorResult.F2TouchingConductorsReference = "tableForF2";
                    cableSolution.PhaseConductorResult.F3NeutralThdi3 = 1.3;
                    cableSolution.PhaseConductorResult.F3NeutralThdi3Reference = "tableForF3";
                    
                    //Values for K
                    cableSolution.PhaseConductorResult.K3 = 2.3;
                    cableSolution.PhaseConductorResult.K3Reference = "tableForK3";

                    //Rest of phase conductor
                    cableSolution.PhaseConductorResult.MinimalIz = 164.0;
                    cableSolution.PhaseConductorResult.NormativeIz = 150.0;
                    cableSolution.PhaseConductorResult.NumberOfConductor = 2;
                    cableSolution.PhaseConductorResult.NormativeConductorSection = 75;
                    cableSolution.PhaseConductorResult.OfferConductorSection = 100;

                    //Create the neutral conductor result and set the various properties
                    cableSolution.NeutralConductorResult = CableSolutionFactory.Instance.CreateConductorResult();
                    cableSolution.NeutralConductorResult.MinimalIz = 16.0;
                    cableSolution.NeutralConductorResult.NormativeIz = 10.0;
                    cableSolution.NeutralConductorResult.NumberOfConductor = 1;
                    cableSolution.NeutralConductorResult.NormativeConductorSection = 50;
                    cableSolution.NeutralConductorResult.OfferConductorSection = 75;

                    //Create the PE conductor result and set the various properties
                    cableSolution.PEConductorResult = CableSolutionFactory.Instance.CreateConductorResult();
                    cableSolution.PEConductorResult.MinimalIz = 16.0;
                    cableSolution.PEConductorResult.NormativeIz = 10.0;
                    cableSolution.PEConductorResult.NumberOfConductor = 1;
                    cableSolution.PEConductorResult.NormativeConductorSection = 50;
                    cableSolution.PEConductorResult.OfferConductorSection = 75;

                    // The sizing result itself is left empty; the cable solution is attached to it
                    // after the switch.
                    componentDefaultSolution = cableSolution;

                    sizingResult = cableSizingResult;
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.Switchboard:
                    sizingResult = new ComponentSizingResult();                    
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.CircuitBreaker:
                    CircuitBreakerSizingResult circuitBreakerSizingResult = new CircuitBreakerSizingResult();

                    //Initialize the circuit breaker solution object
                    CircuitBreakerSolution circuitBreakerSolution = ElectricalSolutionRessources.Instance.CircuitBreakerSolutionFactory.CreateCircuitBreakerSolution();

                    //Create a device and components for the device, configure values
                    CircuitBreakerDevice circuitBreakerDevice = new CircuitBreakerDevice();
                    // Both components come from the factory and are added to the device before
                    // their values are set; the device holds them by reference, so the later
                    // assignments still apply.
                    CircuitBreaker circuitBreaker = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
                    TripUnit tripUnit = ElectricalComponentFactory.Instance.CreateTripUnit();

                    //Add the components to the collection
                    circuitBreakerDevice.AddComponentToElectricalComponentCollection(circuitBreaker);
                    circuitBreakerDevice.AddComponentToElectricalComponentCollection(tripUnit);

                    //Add the circuit breaker device to the solution
                    circuitBreakerSolution.DeviceCollection.Add(circuitBreakerDevice);
                    circuitBreakerDevice.Designation.Value = "test CircuitBreakerDevice Designation";
                    circuitBreakerDevice.Range.Value = "test CircuitBreakerDevice Range";

                    //Configure circuit breaker device
                    circuitBreaker.Icu.Value = 10.0;
                    // Icn is set to -1, unlike the positive Icu and Ir values; it is passed
                    // through as set.
                    circuitBreaker.Icn.Value = -1.0;
                    circuitBreaker.Ir.Value = 11.0;
                    circuitBreaker.Range.Value = "test CircuitBreaker Range";
                    
                    //Configure trip unit device
                    tripUnit.Applications.Value = 1;
                    tripUnit.DetectedPoles.Value = 3;
                    tripUnit.Ir.Value = 12.0;

                    componentDefaultSolution = circuitBreakerSolution;
                    sizingResult = circuitBreakerSizingResult;
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.CurrentTransformer:
                    sizingResult = new ComponentSizingResult();
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.Switch:
                    sizingResult = new ComponentSizingResult();
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.PowerTransformer:
                    sizingResult = new ComponentSizingResult();                    
                    // The cast relies on the component type matching the concrete class; a
                    // mismatch throws InvalidCastException. The component's current solution is
                    // reused as is, not copied.
                    componentDefaultSolution = ((NetPowerTransformer)theElectricalNetworkComponent).CurrentSolution;                    
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.LVPowerTransformer:
                    sizingResult = new ComponentSizingResult();
                    componentDefaultSolution = ((NetLVPowerTransformer)theElectricalNetworkComponent).CurrentSolution;                    
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.Contactor:
                    sizingResult = new ComponentSizingResult();
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.SynchronousGenerator:                    
                    sizingResult = new ComponentSizingResult();
                    componentDefaultSolution = ((NetSynchronousGenerator)theElectricalNetworkComponent).CurrentSolution;                                        
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.Ups:                    
                    sizingResult = new ComponentSizingResult();
                    componentDefaultSolution = ((NetUps)theElectricalNetworkComponent).CurrentSolution;                                        
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.BusbarLinkSlice:
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.PowerFactorCorrectionUnit:
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.ReactiveEnergyCompensator:
                    break;
                case JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponentTypeEnumeration.Connector:
                    break;
                default:
                    break;
            }

            // Initial Sizing OK
            if (sizingResult != null)
            {
                // Every simulated result is marked as sized successfully, whether or not a
                // solution was attached.
                sizingResult.SizingOK = true;

                //Init Component Solution
                if (componentDefaultSolution != null)
                {
                    sizingResult.CurrentSolution = componentDefaultSolution;
                    // The default solution is both the current solution and the only entry in the
                    // solution list.
                    sizingResult.SolutionList.Add(componentDefaultSolution);
                }
                
                // Busbars, switchboards and other types without a default solution report
                // Guid.Empty as their solution Id in the message.
                Guid lastSolutionId = Guid.Empty;
                if (sizingResult.CurrentSolution != null)
                {
                    lastSolutionId = sizingResult.CurrentSolution.Id;
                }

                // Add the result Message
                SizingMessage sizingMessage = new SizingMessage(theElectricalNetworkComponent.Id, lastSolutionId, "SRPController.UseCaseInitSizingSimulation.ComponentSizingSimulation", messagesLocalizer, theElectricalNetworkComponent.Name);
                // Marked Optional so the simulation message is kept with the result without being
                // pushed to the user as a warning.
                sizingMessage.Behavior = MessageBehavior.Optional;
                sizingResult.SizingMessageCollection.Add(sizingMessage);
            }       

            return sizingResult;
        } 
        #endregion
    }
}
