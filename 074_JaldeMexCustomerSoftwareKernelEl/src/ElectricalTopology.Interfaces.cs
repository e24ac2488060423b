using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Owns the terminal dictionary; free terminals are created on demand and RemoveUnusedTerminals
    /// removes those left unused.
    /// </summary>
    public interface IDistribution
    {
        TerminalDictionary AllTerminals { get; }

        Terminal CreateFreeTerminal();

        void RemoveUnusedTerminals();
    }

    /// <summary>
    /// Same terminal life cycle as IDistribution, without exposing the terminal dictionary.
    /// </summary>
    public interface IDynamicTerminalOwner
    {
        Terminal CreateFreeTerminal();
        void RemoveUnusedTerminals();
    }

    /// <summary>
    /// Identifies component which could be in a box
    /// </summary>
    public interface IEnclosedIntoBoxComponent : IIdentifiable
    {
        IBoxComponent BoxComponent { get; set; }
    }

    /// <summary>
    /// Per-mode state of a switch: whether it is closed and whether a voltage is defined on it.
    /// </summary>
    public interface IExploitationModeSwitch
    {
        BooleanElectricalProperty IsClosed { get; set; }
        BooleanElectricalProperty IsVoltageDefined { get; set; }
    }

    /// <summary>
    /// Represents a component which could be in a exploitation mode switch. 
    /// </summary>
    public interface IExploitationModeSwitchComponent : IIdentifiable
    {
        ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent>
            ExploitationElectricalComponentDictionary { get; }
    }

    /// <summary>
    /// Represents a component which could be in NetUps topologie.
    /// </summary>
    public interface IExploitationNetUps
    {
        BooleanElectricalProperty IsR1Closed { get; set; }
    }

    /// <summary>
    /// Represents a Switch with exploitation mode cancel functions 
    /// </summary> 
    public interface IExploitationSwitchCoordinated : IExploitationModeSwitch
    {
        /// <summary>
        /// Links this per-mode switch state back to the coordinated switch that owns it and to the
        /// mode it applies to.
        /// </summary>
        ISwitchCoordinated ParentSwitchCoordinated { get; }
        Guid ExploitationModeId { get; }
        /// <summary>
        /// Raised before the state changes, so handlers can cancel the change through the event
        /// arguments.
        /// </summary>
        event EventHandler<ExploitationModeCancelValueChangeEventArgs> SwitchStateChanging;
    }

    /// <summary>
    /// The display result is read-only here and is rebuilt through UpdateContactorDisplayedValue
    /// from ContactorSizingResult.
    /// </summary>
    public interface IHasContactorResult
    {
        ContactorDisplayResult ContactorDisplayedResult { get; }

        ContactorSizingResult ContactorSizingResult { get; set; }

        void UpdateContactorDisplayedValue();
    }


    /// <summary>
    /// The sizing result and the displayed result are separate objects; after the sizing result
    /// changes, UpdateRcdDisplayedValue refreshes the display.
    /// </summary>
    public interface IHasRcdResult
    {
        RcdSolutionWishes RcdWishes { get; set; }
        void UpdateRcdWishes();
        RcdDisplayResult RcdDisplayedResult { get; }

        RcdSizingResult RcdSizingResult { get; set; }

        void UpdateRcdDisplayedValue();
    }

    public interface IHasResult
    {
        ComponentSizingResult SizingResult { get; set; }

        DisplayResult DisplayedResult { get; set; }
    }

    public interface IHasSelectivity
    {
        Guid Id { get; }
    }

    public interface IHasSoftStarterResult
    {
        SoftStarterDisplayResult SoftStarterDisplayedResult { get; }

        SoftStarterSizingResult SoftStarterSizingResult { get; set; }

        void UpdateSoftStarterDisplayedValue();
    }

    public interface IHasThermalRelayResult
    {
        ThermalRelayDisplayResult ThermalRelayDisplayedResult { get; }

        ThermalRelaySizingResult ThermalRelaySizingResult { get; set; }

        void UpdateThermalRelayDisplayedValue();
    }

    public interface IInterconnection
    {
        Terminal FirstTerminal { get; }

        Terminal SecondTerminal { get; }
    }

    /// <summary>
    /// Internal, so coupler membership can only be set inside this assembly, unlike IIsInCoupling.
    /// </summary>
    internal interface IIsInCoupler
    {
        bool IsInCoupler { get; set; }
        ICoupler ParentCoupler { get; set; }
    }

    public interface IIsInCoupling
    {
        bool IsInCoupling { get; set; }
        ICoupling ParentCoupling { get; set; }
    }

    public interface INetBts
    {
        BtsSolution BtsCurrentSolution { get; }
        ElectricalNetworkComponent ElectricalNetworkComponent { get; }
        Bts Bts { get; }
    }

    /// <summary>
    /// Represents a load class component of the electrical network.
    /// </summary>
    public interface INetLoad
    {
        /// <summary>
        /// Gets the electrical input terminal to connect to.
        /// </summary>
        Terminal Input { get; }
    }

    /// <summary>
    ///  Represents a LV source constitued of an LVSwitchgear.
    /// </summary>
    public interface INetLowVoltageSource
    {
        Terminal Output { get; }
    }

    /// <summary>
    /// Represents a supply class component of the electrical network.
    /// </summary>
    public interface INetSource
    {
        /// <summary>
        /// Gets the electrical output terminal of the supply component.
        /// </summary>
        Terminal Output { get; }
    }

    public interface INetSourceCurrentProvider
    {
        bool IsSourceCurrentProvider { get; }
    }

    /// <summary>
    /// Represents a ElectricalPower which is a Transformer but contians also a LVBreching or which is used like a NetLVSource
    /// </summary>
    public interface INetTransformer
    {
        /// <summary>
        /// Gets the transformer of this netTransformer.
        /// </summary>
        PowerTransformer Transformer { get; }

        /// <summary>
        /// A re inject les propriétés de resultat à '0'
        /// </summary>
        void AlternativeResultPropertyChanged();
    }

    /// <summary>
    /// Represents a switch not separated like switch or circuit breaker
    /// </summary>
    public interface ISwitchCoordinated : IExploitationModeSwitchComponent, IIdentifiable
    {
        /// <summary>
        /// Parent switch coordinator
        /// </summary> 
        ISwitchCoordinator ParentSwitchCoordinator { get; set; }

        /// <summary>
        /// RootSwitchCoordinator
        /// </summary> 
        ISwitchCoordinator RootSwitchCoordinator { get; set; }

        /// <summary>
        /// Switch coordinator which is me prioritary
        /// </summary>
        ISwitchCoordinator PrioritaryCoordinator { get; set; }

        /// <summary>
        /// Closure state is kept per exploitation mode, so the same switch can be open in one mode
        /// and closed in another.
        /// </summary>
        bool IsClosed(Guid exploitationModeId);

        /// <summary>
        /// Sets the closure state for a single exploitation mode only; other modes keep their own
        /// state.
        /// </summary>
        void SetCloseStateClose(Guid exploitationModeId, bool closeState);
    }

    /// <summary>
    /// Represents a switch linked with a other switchs
    /// </summary>
    /// <remarks>NRJED00665331 : Rajouter la gestion de la coordination</remarks>
    public interface ISwitchCoordinator : ISwitchCoordinated, IExploitationModeSwitchComponent, IIdentifiable
    {
        /// <summary>
        /// Gets ExploitationModeIdentifiers
        /// </summary>
        /// <remarks>NRJED00323232</remarks>
        Collection<Guid> ExploitationModeIdentifiers { get; }

        /// <summary>
        /// Method used to add a new SwitchCoordinated to this coordinator
        /// </summary>
        /// <param name="newSwitchCoordinated">switchCoordinated to add</param>
        void AddSwitchCoordinated(ISwitchCoordinated newSwitchCoordinated);

        /// <summary>
        /// Method used to remove a SwitchCoordinated from this coordinator
        /// </summary>
        /// <param name="switchCoordinatedToRemove">switchCoordinated to remove</param>
        void RemoveSwitchCoordinated(ISwitchCoordinated switchCoordinatedToRemove);

        /// <summary>
        /// Method which subscribes to add/remove exploitation modes
        /// </summary>        
        void SubscribesToAddRemoveExploitationModes();

        /// <summary>
        /// Method which unsubscribes to add/remove exploitation modes
        /// </summary>        
        void UnsubscribesToAddRemoveExploitationModes();

        /// <summary>
        /// Clear ExploitationModeDictionary, Id, Terminals and component links
        /// </summary>
        void Clear();

        /// <summary>
        /// SwitchStateChanging Event
        /// </summary>
        event EventHandler<ExploitationModeCancelValueChangeEventArgs> SwitchStateChanging;

        /// <summary>
        /// When true, only the root coordinator drives the switches in
        /// SwitchCoordinatedToCoordinate, not an intermediate parent coordinator.
        /// </summary>
        bool CoordinateByRootCoordinatorOnly { get; }

        Collection<ISwitchCoordinated> SwitchCoordinatedToCoordinate { get; }
    }

    /// <summary>
    /// Represents component which owns ISwitchCoordinator
    /// </summary>
    public interface ISwitchCoordinatorOwner
    {
        ISwitchCoordinator OwnedCoordinator { get; set; }
    }

    public interface ISynchronizedFunctionalBlock : IIdentifiable
    {
        /// <summary>
        /// Gets a value indicating whether the functionnal block is synchronized or not.
        /// </summary>
        bool IsSynchronized { get; }

        ISynchronizedFunctionalBlockManager PersonalManager { get; }
        ISynchronizedFunctionalBlockManager ParentManager { get; set; }
        NetSource MainSource { get; }
        Interconnection FirstAlimentedComponentInFunctionalBlock { get; }
        Collection<ISynchronizedElectricalComponent> SynchronizedElectricalComponents { get; }

        /// <summary>
        /// Cherche tous les composants de même type que le composant passé en paramère dans le bloc fonctionnel, 
        /// sauf le composant en entrée.
        /// </summary>
        /// <param name="theISynchronizedElectricalComponent">composant dont le type est registré dans ElectricalComponentType</param>
        /// <returns>La liste des composants ISynchronizedElectricalComponent du bloc fonctionnel
        /// de même type que le c omposantpassé en paramètre sauf le composant en entrée</returns>
        Collection<ISynchronizedElectricalComponent>
            FindSynchronizedOtherSameElectricalComponents(
                ISynchronizedElectricalComponent theISynchronizedElectricalComponent);

        /// <summary>
        /// InitializeMutualisation and ClearMutualisation work as a pair: ClearMutualisation undoes
        /// what InitializeMutualisation sets up on the block.
        /// </summary>
        void InitializeMutualisation();
        void ClearMutualisation();
    }

    public interface ISynchronizedFunctionalBlockManager : IIdentifiable
    {
        ISynchronizedFunctionalBlock MainSynchronizedFunctionalBlock { get; }
        Collection<ISynchronizedFunctionalBlock> SynchronizedFunctionalBlocks { get; }

        /// <summary>
        /// Returns the electrical properties produced by adding the block, so the caller can act on
        /// what changed.
        /// </summary>
        Collection<ElectricalProperty> AddSynchronizedFunctionalBlock(
            ISynchronizedFunctionalBlock synchronizedFunctionalBlock);

        void RemoveSynchronizedFunctionalBlock(ISynchronizedFunctionalBlock synchronizedFunctionalBlock);
        /// <summary>
        /// The count depends on both the exploitation mode and the couplable, because feeder usage
        /// differs between modes.
        /// </summary>
        int GetCurrentUsedFeederNumberForExploitationModeAndCouplable(Guid exploitationMode, ICouplable couplable);
        event EventHandler<ChildrenChangedEventArg> ChildrenChanged;
    }

    public enum NetLVSwitchBoardIK
    {
        /// <summary>
        /// Undefined is zero, so an uninitialised field reads as Undefined rather than as a real IK
        /// rating.
        /// </summary>
        Undefined = 0,

        IK07,

        IK08,

        IK10
    }

    /// <summary>
    /// IP values start at 1 and Undefined is 99, so no member is zero; a default-initialised field
    /// holds 0, which is not a named value, and Undefined sorts after every real rating.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue",
        Justification = "For order purpose")]
    public enum NetLVSwitchBoardIP
    {
        /// <summary>
        /// Kept at 99 so that ordering by numeric value puts Undefined last; the ratings below are
        /// numbered in declaration order from 1 (IP30 = 1, IP31 = 2, up to IP41 = 9), not by
        /// protection level.
        /// </summary>
        Undefined = 99,

        IP30 = 1,

        IP31,

        IP42,

        IP43,

        IP54,

        IP55,

        /// <summary>
        /// IP40, IP44 and IP41 come after IP55, so their numeric values do not follow the rating
        /// order; adding a member in the middle would renumber those that follow it.
        /// </summary>
        IP40,

        IP44,

        IP41,
    }

    /// <summary>
    /// Full, Partial and No describe how far the absence of protection applies.
    /// </summary>
    public enum NoProtectionApplicable
    {
        Full,
        Partial,
        No,
    }

    public enum PropagationTypeEnumeration
    // CHG pour RTSynchro : ajout SourceCurrentPropagation 
    {
        /// <summary>
        /// Unknown is the zero value, so a default-initialised propagation type is Unknown, which
        /// the propagation methods are not expected to receive.
        /// </summary>
        Unknown, // Ne devrait pas exister lors de l'appel des méthodes de propagation
        
        VoltagePropagation, // non utilisé pour l'instant
        
        SEAPropagation,
        
        PolarityPropagation,
        
        VoltageIsDefinedPropagation,
        
        PowerDemandPropagation, // non utilisé pour l'instant
        
        /// <summary>
        /// Appended last so the values of the earlier members stay unchanged.
        /// </summary>
        SourceCurrentPropagation,
        // 063 names the polarity and demand propagations (074's ElectricalNetwork runs the same pair) as directions and quantities.
        DOWN = PolarityPropagation,
        // 063 names the earthing (SEA: of the terminals and of the components' properties) and voltage propagations after what they carry.
        Earthing = SEAPropagation,
        ElectricalPropertyHierarchySEA = SEAPropagation,
        Magnitudes = PowerDemandPropagation,
        Potentials = PolarityPropagation,
        TerminalSEA = SEAPropagation,
        UP = PowerDemandPropagation,
        Voltage = VoltagePropagation
    }

    /// <summary>
    /// Input, Output and Unknown keep their positions 0 to 2; new kinds are appended after them so
    /// the existing numeric values stay unchanged.
    /// </summary>
    public enum TerminalType
    {
        Input,
        Output,
        Unknown,
        MultiNetSources,

        /// <summary>
        /// to activate coupling
        /// </summary>
        Coupler,
        /// <summary>
        /// Added at the end for the same reason; reordering would change the value of every member
        /// after it.
        /// </summary>
        DirectUpsInput,
        Bus = 6,
        ControlConnection = 7,
        ControlInput = 8,
        DownStream = 9,
        FeederLink = 10,
        IN = 11,
        InputOut = 12,
        Line = 13,
        Load = 14,
        OUT = 15,
        Power = 16,
        Source = 17,
        Technological = 18,
        TypeNotUsable = 19,
        UPS = 20,
        Coupling = 23,
        CouplingOutput = 24,
        Cubicle = 25,
        ElectricalSink = 26,
        ElectricalSource = 27,
        FromTerminal = 28,
        INPUT = 29,
        InputCoupler = 30,
        InputWithOutput = 31,
        Out = 32,
        OutputDirectUps = 33,
        OutputTerminal = 34,
        SINGLE = 35,
        Supply = 36,
        ToTerminal = 37,
        UpStream = 38,
        TerminalOut,
        Bidirectional,
        Initiator,
        InputTerminal,
        Receptor,
        Sink,
        SourceSink
    }
}
