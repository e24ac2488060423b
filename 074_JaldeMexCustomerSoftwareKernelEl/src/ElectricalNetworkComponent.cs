using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    ///   An electrical component inside a network
    /// </summary>
    [Serializable]
    public class ElectricalNetworkComponent : NetworkItem, IDeserializationCallback, IHasResult
    {
        /// <summary>
        /// Non-serialized fields come back null or default after deserialization, and their
        /// initializers do not run. This means SolutionWishes is null after loading until it is
        /// assigned again.
        /// </summary>
        [NonSerialized] private ChooseCurrentSolutionDelegate chooseCurentSolution;

        [NonSerialized] private SolutionWishes _solutionWishes = new SolutionWishes();

        [NonSerialized] private DisplayResult displayedResult;

        private ElectricalComponent electricalComponentItem;

        /// <summary>
        /// Exploitation mode electrical component dictionary. 
        /// Indexed by a GUID, each exploitation mode component will have an exploitation mode network component representation. 
        /// </summary>
        private ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent> exploitationElectricalComponentDictionaryProperty = new ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent>();

        private ElectricalNetworkComponentTypeEnumeration electricalNetworkComponentTypeProperty;

        private bool isComponentBeUpdatedWithCurrentSolution;

        private FunctionalBlock ownerFunctionalBlockItem;

        /// <summary>
        /// Not serialized. It is recreated and resubscribed lazily by SizingResult.
        /// </summary>
        [NonSerialized] private ComponentSizingResult sizingResultProperty;

        private TerminalDictionary terminalsList;

        private PhaseConnectionEnumeration _PhaseConnectionProperty;

        /// <summary>
        ///   Initializes a new instance of the <see cref = "ElectricalNetworkComponent" /> class.
        /// </summary>
        /// <param name = "electricalComponentItem">The electrical component item.</param>
        /// <param name = "block">The functional block.</param>
        /// <param name = "theElectricalNetworkComponentType">Type of the electrical network component.</param>
        public ElectricalNetworkComponent(ElectricalComponent electricalComponentItem, FunctionalBlock block, ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
        {
            electricalNetworkComponentTypeProperty = theElectricalNetworkComponentType;
            // By default the component follows its current solution.
            isComponentBeUpdatedWithCurrentSolution = true;
            terminalsList = new TerminalDictionary();
            ElectricalComponent = electricalComponentItem;
            OwnerFunctionalBlock = block;
        }

        public SolutionWishes SolutionWishes
        {
            get { return _solutionWishes; }
            set { _solutionWishes = value; }
        }

        public DisplayResult DisplayedResult
        {
            // The display result is built lazily. This class creates none, so here every read
            // calls CreateDisplayResult again and returns null, which is why callers test it for
            // null.
            get { return displayedResult ?? (displayedResult = CreateDisplayResult()); }

            set { displayedResult = value; }
        }

        /// <summary>
        /// Gets the exploitation mode electrical component dictionary. 
        /// </summary>
        /// <value>The exploitation battery dictionary. Dictionary key is exploitation mode Id.</value>
        protected ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent> ExploitationElectricalComponents
        {
            get { return exploitationElectricalComponentDictionaryProperty; }
        }

        /// <summary>
        /// Gets the power demand initialize with the exploitation component that generate the most power.
        /// </summary>
        /// <value>The power demand.</value>
        /// <remarks>
        /// Used to set the component with the value of his max exploitation mode demand.
        /// </remarks>
        public ElectricalPower PowerDemand
        {
            get
            {
                var powerDemand = new ElectricalPower();

                // 1. Avec le composant qui a sélectionné le plus d'apparent power 
                foreach (
                    ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponentDictionary.Values)
                {
                    // This picks the single mode whose worst phase has the largest apparent power.
                    // It does not sum across modes. With no modes, or with all modes at zero, the
                    // result stays an empty ElectricalPower.
                    if (exploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand.MaxPhases().ApparentPower > powerDemand.ApparentPower)
                        powerDemand = exploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand.MaxPhases();
                }

                // For the multiplied-by-three polarity the active and reactive parts are tripled,
                // and for the multiplied-by-two polarity they are doubled. For example, 10 kW and
                // 2 kvar become 30 kW and 6 kvar when tripled.
                if (electricalComponentItem.Polarity.Value == PolarityEnumeration.MultipliedBy3.ToString())
                    powerDemand = new ElectricalPower(3 * powerDemand.ActivePower, 3 * powerDemand.ReactivePower);
                else if (electricalComponentItem.Polarity.Value == PolarityEnumeration.MultipliedBy2.ToString())
                    powerDemand = new ElectricalPower(2 * powerDemand.ActivePower, 2 * powerDemand.ReactivePower);
                else
                    powerDemand = new ElectricalPower(powerDemand.ActivePower, powerDemand.ReactivePower);

                return powerDemand;
            }
        }

        /// <summary>
        /// Gets the real power demand calculated from I r.
        /// </summary>
        /// <value>The real power demand calculated from I r.</value>
        public ElectricalPower RealPowerDemandCalculatedFromIr
        {
            // Enum.Parse throws if the polarity text is not a member name of PolarityEnumeration.
            // The current used includes Ku and is the largest over all modes.
            get { return new ElectricalPower(ElectricalComponent.CalculatePower((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), electricalComponentItem.Polarity.ToString()), ElectricalComponent.Vr.Value, CurrentMaxDemandWithKu)); }
        }

        /// <summary>
        /// Gets a value indicating whether is voltage defined.
        /// </summary>
        /// <value><c>true</c> if is voltage defined; otherwise, <c>false</c>.</value>
        public bool IsVoltageDefined
        {
            get
            {
                // The voltage counts as defined when at least one mode has it defined. With no
                // modes the result is false.
                bool isVoltageDefined = false;

                foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponentDictionary.Values)
                {
                    if (exploitationElectricalNetworkComponent.IsVoltageDefined.Value)
                    {
                        isVoltageDefined = true;
                        break;
                    }
                }
                return isVoltageDefined;
            }
        }

        /// <summary>
        /// Returns the most value of CurrentDemand between all exploitationElectricalNetworkComponents
        /// </summary>
        /// <value>The current max demand.</value>
        public double CurrentMaxDemand
        {
            get
            {
                // The result starts at zero, so it is zero when there are no modes and is never
                // negative.
                double currentDemand = 0.0;
                foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponentDictionary.Values)
                {
                    if (exploitationElectricalNetworkComponent.ThreePhasesCurrentDemand.ReadMaximumCurrentPhases() > currentDemand)
                        currentDemand = exploitationElectricalNetworkComponent.ThreePhasesCurrentDemand.ReadMaximumCurrentPhases();
                }
                return currentDemand;
            }
        }

        /// <summary>
        /// Returns the most value of CurrentDemandWithKu between all exploitationElectricalNetworkComponents
        /// </summary>
        /// <value>The current max demand Ku.</value>
        public double CurrentMaxDemandWithKu
        {
            get
            {
                // Same as CurrentMaxDemand, using the demand with Ku.
                double currentDemand = 0.0;
                foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponentDictionary.Values)
                {
                    if (exploitationElectricalNetworkComponent.ThreePhasesCurrentDemandWithKu.ReadMaximumCurrentPhases() > currentDemand)
                        currentDemand = exploitationElectricalNetworkComponent.ThreePhasesCurrentDemandWithKu.ReadMaximumCurrentPhases();
                }
                return currentDemand;
            }
        }

        /// <summary>Returns the most value of CurrentSource between all exploitationElectricalNetworkComponents</summary>
        /// <value>The current max source.</value>
        public double CurrentMaxSource
        {
            get
            {
                // Same rule, applied to source current.
                double currentSource = 0.0;
                foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponentDictionary.Values)
                {
                    if (exploitationElectricalNetworkComponent.ThreePhasesSourceCurrent.ReadMaximumCurrentPhases() > currentSource)
                        currentSource = exploitationElectricalNetworkComponent.ThreePhasesSourceCurrent.ReadMaximumCurrentPhases();
                }
                return currentSource;
            }
        }

        public TerminalDictionary AllTerminals
        {
            get { return terminalsList; }
        }

        /// <summary>
        ///   Gets or sets the electrical component item.
        /// </summary>
        /// <value>The electrical component item.</value>
        public ElectricalComponent ElectricalComponent
        {
            get { return electricalComponentItem; }
            set { electricalComponentItem = value; }
        }

        /// <summary>
        /// Gets the exploitation mode electrical component dictionary. 
        /// </summary>
        /// <value>The exploitation electrical component dictionary.</value>
        public ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent> ExploitationElectricalComponentDictionary
        {
            get { return ExploitationElectricalComponents; }
        }

        /// <summary>
        ///   Gets or sets the owner functional block.
        /// </summary>
        /// <value>The owner functional block.</value>
        public FunctionalBlock OwnerFunctionalBlock
        {
            get { return ownerFunctionalBlockItem; }
            set { ownerFunctionalBlockItem = value; }
        }

        public bool IsComponentBeUpdatedWithCurrentSolution
        {
            get { return isComponentBeUpdatedWithCurrentSolution; }
            set { isComponentBeUpdatedWithCurrentSolution = value; }
        }

        /// <summary>
        ///   Gets or sets the llocks to choose the current solution.
        /// </summary>
        /// <value>The llocks to choose the current solution.</value>
        public ChooseCurrentSolutionDelegate ChooseCurrentSolution
        {
            get { return chooseCurentSolution; }
            set
            {
                chooseCurentSolution = value;
                ChooseCurrentSolutionIsset();
            }
        }

        /// <summary>
        ///   Gets or sets the type of the electrical network component.
        /// </summary>
        /// <value>The type of the electrical network component.</value>
        public ElectricalNetworkComponentTypeEnumeration ElectricalNetworkComponentType
        {
            get { return electricalNetworkComponentTypeProperty; }
            set { electricalNetworkComponentTypeProperty = value; }
        }

        /// <summary>
        /// Gets the maximum component count between the exploitation modes. 
        /// Used to set the component with the max of exploitation component count. 
        /// </summary>
        /// <value>The maximum component count.</value>
        public int MaximumComponentCount
        {
            get
            {
                // The result is zero when there are no modes.
                int result = 0;
                foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponents.Values)
                {
                    if (exploitationElectricalNetworkComponent.ComponentCount.Value > result)
                        result = exploitationElectricalNetworkComponent.ComponentCount.Value;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the phase connection.
        /// </summary>
        /// <value>The phase connection.</value>
        public PhaseConnectionEnumeration PhaseConnection
        {
            get { return _PhaseConnectionProperty; }
            set { _PhaseConnectionProperty = value; }
        }

        /// <summary>
        ///   Called when [deserialization].
        /// </summary>
        /// <param name = "sender">The sender.</param>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
        }

        /// <summary>
        /// Cleans the all events.
        /// </summary>
        public override void CleanAllEvents()
        {
            base.CleanAllEvents();
            foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponentDictionary.Values)
            {
                ElectricalPropertyHelper.CleanAllEvents(exploitationElectricalNetworkComponent);
            }
            ElectricalPropertyHelper.CleanAllEvents(ElectricalComponent);
            if (DisplayedResult != null)
                DisplayedResult.CleanAllEvents();
        }

        /// <summary>
        ///   Chooses the current solution isset.
        /// </summary>
        protected virtual void ChooseCurrentSolutionIsset()
        {
        }

        protected Terminal CreateTerminal(TerminalType currentType)
        {
            // The terminal is keyed by its own id, which GetTerminal uses for lookup.
            Terminal terminal = new Terminal(currentType, this);
            terminalsList.Add(terminal.Id, terminal);

            return terminal;
        }

        public Terminal GetTerminal(Guid name)
        {
            return terminalsList[name];
        }

        /// <summary>
        /// Return true if this instance is a source busbar of a SEA IT propagation (busbar linked to at least a source side of a transformer or a generator or LV Network Feeder)
        /// </summary>
        public bool IsSEASourceBusbar()
        {
            // Only busbars qualify.
            if (!(this.electricalComponentItem is Busbar))
            {
                return false;
            }
            foreach (Terminal terminal in this.AllTerminals.Values)
            {
                if (terminal.ConnectedConnection != null)
                {
                    if (terminal.Type == TerminalType.MultiNetSources || terminal.Type == TerminalType.Input)
                    {
                        // Every component in the functional block on the opposite side of a
                        // connected input or multi-source terminal is inspected.
                        foreach (ElectricalNetworkComponent component in terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock.ElectricalComponents.Values)
                        {
                            ElectricalComponent electricalComponent = component.ElectricalComponent;

                            // Power transformers count as sources, except LV/LV ones. Generators
                            // and LV network feeders also count.
                            if ((electricalComponent is PowerTransformer && !(electricalComponent is LVLVPowerTransformer)) ||
                                electricalComponent is SynchronousGenerator || 
                                electricalComponent is LVNetworkFeeder)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Return true if this instance is a busbar supplied by an LV/LV power transformer that is not an auto transformer
        /// </summary>
        public bool IsSEALVLVPowerTransformerBusbar()
        {
            if (!(this.electricalComponentItem is Busbar))
            {
                return false;
            }
            foreach (Terminal terminal in this.AllTerminals.Values)
            {
                if (terminal.ConnectedConnection != null)
                {
                    if (terminal.Type == TerminalType.MultiNetSources || terminal.Type == TerminalType.Input)
                    {
                        foreach (ElectricalNetworkComponent component in terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock.ElectricalComponents.Values)
                        {
                            LVLVPowerTransformer electricalComponent = component.ElectricalComponent as LVLVPowerTransformer;
                            // Auto transformers are excluded.
                            if (electricalComponent != null && !electricalComponent.IsAutoTransformer)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool MustHaveEquipotentialBounding()
        {
            bool result = false;
            if (this.electricalComponentItem is Busbar)
            {
                foreach (Terminal terminal in this.AllTerminals.Values)
                {
                    if (terminal.ConnectedConnection != null)
                    {
                        if (terminal.Type == TerminalType.MultiNetSources || terminal.Type == TerminalType.Input)
                        {
                            Terminal oppositeTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                            SourceBlock opPartBlock = oppositeTerminal.OwnerFunctionalBlock as SourceBlock;
                            if (opPartBlock != null)
                            {
                                // A source block requires bonding unless it is an LV network
                                // feeder whose own equipotential bonding is set. In that case the
                                // terminal is skipped without checking for a transformer.
                                bool isTrueAccordingLVFeeder = true;
                                if (opPartBlock.IsLVNetworkFeederSourceBlock())
                                {
                                    //we look for an LV Network Feeder, we have the opposite of it's IsEquipotentialBonding property value
                                    LVNetworkFeeder lvNetworkFeeder = opPartBlock.SourceItem.electricalComponentItem as LVNetworkFeeder;
                                    if (lvNetworkFeeder != null && lvNetworkFeeder.IsEquipotentialBonding.Value)
                                    {
                                        isTrueAccordingLVFeeder = false;
                                    }
                                }
                                if (!isTrueAccordingLVFeeder)
                                {
                                    continue;
                                }
                                result = true;
                                break;                                
                            }
                            
                            LVTransformerBlock lvTransformerBlock = oppositeTerminal.OwnerFunctionalBlock as LVTransformerBlock;
                            if (lvTransformerBlock != null)
                            {
                                NetLVPowerTransformer transformerItem = lvTransformerBlock.TransformerItem;
                                if (transformerItem != null)
                                {
                                    LVLVPowerTransformer lvPowerTransformer = transformerItem.ElectricalComponent;
                                    if (lvPowerTransformer != null)
                                    {
                                        // Only isolation LV/LV transformers require bonding. The
                                        // type is compared by its name string.
                                        if (lvPowerTransformer.Type.ToString() == PowerTransformerType.Isolation.ToString())
                                        {
                                            result = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds new exploitation mode network properties to the electrical component. 
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id to Add.</param>
        public void AddExploitationModeProperties(Guid exploitationModeId)
        {
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = CreateExploitationElectricalNetworkComponent(exploitationModeId);
            ExploitationElectricalComponents.Add(exploitationModeId, exploitationElectricalNetworkComponent);

            ISynchronizedElectricalComponent synchronizedComponent = this.electricalComponentItem as ISynchronizedElectricalComponent;
            if (synchronizedComponent != null)
            {
                ISynchronizedElectricalComponent hasSyncronizedProperty = exploitationElectricalNetworkComponent as ISynchronizedElectricalComponent;
                if (hasSyncronizedProperty != null)
                {
                    // The new mode's synchronized properties are registered on the component under
                    // the same keys.
                    foreach (var pair in hasSyncronizedProperty.SynchronizedElectricalProperties)
                    {
                        synchronizedComponent.SynchronizedElectricalProperties.Add(pair.Key, pair.Value);
                    }
                }
            }
            // Registration with the parent manager happens only when the component is synchronized
            // and has a manager.
            UpdateSynchronizedProperties(exploitationElectricalNetworkComponent);
            SubscribeToElectricalComponentEvent(exploitationModeId);
        }

        public void UpdateSynchronizedProperties(ExploitationElectricalNetworkComponent theExploitationElectricalNetworkComponent)
        {
            var propToAdd = theExploitationElectricalNetworkComponent as ISynchronizedElectricalComponent;
            if (propToAdd != null)
            {
                ISynchronizedElectricalComponent thisElectricalComponent = this.ElectricalComponent as ISynchronizedElectricalComponent;
                if (thisElectricalComponent != null && thisElectricalComponent.ParentManager != null)
                {
                    thisElectricalComponent.ParentManager.AddSynchronizedElectricalComponent(propToAdd, theExploitationElectricalNetworkComponent.ExploitationModeId);
                }
            }
        }

        /// <summary>
        /// Duplicates exploitation mode network properties of the electrical component. 
        /// </summary>
        /// <param name="exploitationModeIdToDuplicate">The exploitation mode id to duplicate.</param>
        /// <param name="exploitationModeIdToCreate">The exploitation mode id to create.</param>
        /// <returns>The duplicated exploitation mode network component properties.</returns>
        public virtual ExploitationElectricalNetworkComponent DuplicateExploitationModeProperties(Guid exploitationModeIdToDuplicate, Guid exploitationModeIdToCreate)
        {
            // The new mode starts as a clone of the source mode. The terminals below are cloned
            // the same way, so both keep matching entries.
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = (ExploitationElectricalNetworkComponent)ExploitationElectricalComponents[exploitationModeIdToDuplicate].Clone(exploitationModeIdToCreate);             
            ExploitationElectricalComponents.Add(exploitationModeIdToCreate, exploitationElectricalNetworkComponent);

            ISynchronizedElectricalComponent synchronizedComponent = this.electricalComponentItem as ISynchronizedElectricalComponent;
            if (synchronizedComponent != null)
            {
                ISynchronizedElectricalComponent hasSyncronizedProperty = exploitationElectricalNetworkComponent as ISynchronizedElectricalComponent;
                if (hasSyncronizedProperty != null)
                {
                    foreach (var pair in hasSyncronizedProperty.SynchronizedElectricalProperties)
                    {
                        synchronizedComponent.SynchronizedElectricalProperties.Add(pair.Key, pair.Value);
                    }
                }
            }

            // The subscription is made after the entry is added, because it looks the mode up by
            // id.
            SubscribeToElectricalComponentEvent(exploitationModeIdToCreate);

            foreach (Terminal item in AllTerminals.Values)
            {
                // Only terminals that hold the source mode receive a copy.
                if (item.ExploitationTerminalDictionary.ContainsKey(exploitationModeIdToDuplicate))
                {
                    ExploitationTerminal exploitationTerminal = (ExploitationTerminal) item.ExploitationTerminalDictionary[exploitationModeIdToDuplicate].Clone();
                    item.ExploitationTerminalDictionary.Add(exploitationModeIdToCreate, exploitationTerminal);
                }
                
            }
            return exploitationElectricalNetworkComponent;
        }

        /// <summary>
        /// Creates the exploitation mode network component and add it to the dictionary.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <returns>The new exploitation electrical network component</returns>
        /// <remarks>Used to create the exploitation mode specific type of this electrical component network properties. </remarks>
        protected virtual ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationElectricalNetworkComponent(this, exploitationModeId);
        }

        /// <summary>
        /// Removes the exploitation mode network properties from the electrical component.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        public virtual void RemoveExploitationModeProperties(Guid exploitationModeId)
        {
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = ExploitationElectricalComponents[exploitationModeId];

            ISynchronizedElectricalComponent synchronizedComponent = this.electricalComponentItem as ISynchronizedElectricalComponent;
            if (synchronizedComponent != null)
            {
                ISynchronizedElectricalComponent hasSyncronizedProperty = exploitationElectricalNetworkComponent as ISynchronizedElectricalComponent;
                if (hasSyncronizedProperty != null)
                {
                    foreach (var pair in hasSyncronizedProperty.SynchronizedElectricalProperties)
                    {
                        // Only keys still present are removed, so a key already gone does not stop
                        // the loop.
                        if (synchronizedComponent.SynchronizedElectricalProperties.Keys.Contains(pair.Key))
                        {
                            synchronizedComponent.SynchronizedElectricalProperties.Remove(pair.Key);
                        }
                    }
                }
            }

            // Events are unsubscribed before the mode is removed, because the unsubscribe looks
            // the mode up in the dictionary. It also keeps the removed mode from calling back into
            // this component.
            UnsubscribeToElectricalComponentEvent(exploitationModeId);
            exploitationElectricalNetworkComponent.CleanAllEvents();
            ExploitationElectricalComponents.Remove(exploitationModeId);

            // Removes the results from the electrical component (a display result never built
            // holds none, and building it here would read the owner block a removal has cleared)
            if (displayedResult != null && displayedResult.ExploitationDisplayResultDictionaryProperty.ContainsKey(exploitationModeId))
            {
                if (displayedResult.ExploitationDisplayResultDictionaryProperty[exploitationModeId] != null)
                    displayedResult.ExploitationDisplayResultDictionaryProperty[exploitationModeId].CleanAllEvents();

                displayedResult.ExploitationDisplayResultDictionaryProperty.Remove(exploitationModeId);
            }

            foreach (Terminal item in AllTerminals.Values)
            {
                if (item.ExploitationTerminalDictionary.ContainsKey(exploitationModeId))
                {
                    item.ExploitationTerminalDictionary.Remove(exploitationModeId);
                }
            }

            // Once a solution chooser is set, removing a mode marks the solution for recomputation
            // because the per-mode inputs have changed.
            if (ChooseCurrentSolution != null)
                ElectricalComponent.SolutionNeedToBeComputed.Value = true;
        }

        public virtual void SubscribeToElectricalComponentEvent()
        {
            // Unsubscribing first keeps handlers from being attached twice, because a C# event
            // accepts duplicate subscriptions and would then fire the handler twice.
            UnsubscribeToElectricalComponentEvent();
            foreach (Guid exploitationModeId in ExploitationElectricalComponents.Keys)
            {
                SubscribeToElectricalComponentEvent(exploitationModeId);
            }
        }

        public virtual void UnsubscribeToElectricalComponentEvent()
        {
            foreach (Guid exploitationModeId in ExploitationElectricalComponents.Keys)
            {
                UnsubscribeToElectricalComponentEvent(exploitationModeId);
            }
        }

        public virtual void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            //Subscribe to property changed of exploitation component - changed to set the component with the max properties (thd and current demand)
            ExploitationElectricalNetworkComponent exploitationComponent = ExploitationElectricalComponents[theExploitationModeId];
            // Changes to Thdi3 or to phase 1 current demand in any mode re-pick the mode that
            // drives the component values.
            exploitationComponent.Thdi3.PropertyChanged += Thdi3_PropertyChanged;
            exploitationComponent.CurrentDemand1.PropertyChanged += CurrentDemand1_PropertyChanged;

            exploitationComponent.SubscribeToElectricalComponentEvent();
        }

        public virtual void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            //Unsubscribe from property changed of exploitation component (thd and current demand)
            ExploitationElectricalNetworkComponent exploitationComponent = ExploitationElectricalComponents[theExploitationModeId];
            exploitationComponent.Thdi3.PropertyChanged -= Thdi3_PropertyChanged;
            exploitationComponent.CurrentDemand1.PropertyChanged -= CurrentDemand1_PropertyChanged;

            exploitationComponent.UnsubscribeToElectricalComponentEvent();
        }

        private void CurrentDemand1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Value matter. Other property notifications are ignored.
            if (e.PropertyName == "Value")
                SetElectricalComponentPropertiesWithExploitationMax();
        }

        private void Thdi3_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
                SetElectricalComponentPropertiesWithExploitationMax();
        }

        public virtual void SetElectricalComponentPropertiesWithExploitationMax()
        {
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = FindMaxExploitationComponent();

            if (exploitationElectricalNetworkComponent != null)
            {
                // A locked Thdi3 is never overwritten, and the value is written only when it
                // differs. The power demand is always taken from the chosen mode.
                if (!ElectricalComponent.Thdi3.IsLocked && (ElectricalComponent.Thdi3).Value != exploitationElectricalNetworkComponent.Thdi3.Value)
                    ElectricalComponent.Thdi3.Value = exploitationElectricalNetworkComponent.Thdi3.Value;

                // should bee set only for synchronized EC
                // it is not worth differentiating synchronized and not synchronized components (because the values will be the same except of power demand)
                ElectricalComponent.ThreePhaseElectricalPowerDemand = exploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand;
            }
        }

        protected ExploitationElectricalNetworkComponent FindMaxExploitationComponent()
        {
            double result = 0.0;
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponentMax = null;

            foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in ExploitationElectricalComponents.Values)
            {
                double temp = exploitationElectricalNetworkComponent.ThreePhasesCurrentDemand.ReadMaximumCurrentPhases();
                // The first mode enumerated is kept as a fallback. This means a non-null result is
                // returned whenever any mode exists, even if every product is zero. With no modes
                // the method returns null.
                if (exploitationElectricalNetworkComponentMax == null)
                {
                    exploitationElectricalNetworkComponentMax = exploitationElectricalNetworkComponent;
                }
                // The mode is ranked by the product of its largest phase current and its Thdi3,
                // not by current alone. For example, 20 A with Thdi3 0.3 gives 6, which beats 10 A
                // with 0.5, which gives 5. Ties keep the earlier mode.
                if (result < temp * exploitationElectricalNetworkComponent.Thdi3.Value)
                {
                    result = temp * exploitationElectricalNetworkComponent.Thdi3.Value;
                    exploitationElectricalNetworkComponentMax = exploitationElectricalNetworkComponent;
                }
            }

            return exploitationElectricalNetworkComponentMax;
        }

        /// <summary>
        /// Initiates the electrical component network properties.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <remarks>Used to initiate the electrical component network properties with the electrical component properties. </remarks>
        public void InitComponent(Guid exploitationModeId)
        {
            ExploitationElectricalComponents[exploitationModeId].InitComponent();
        }

        /// <summary>
        /// Calls the propagation method associated to the propagation type.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id.</param>
        /// <param name="thePropagationType">Type of the propagation.</param>
        /// <param name="theTerminal">The terminal.</param>
        /// <returns>The list of terminals to propagate.</returns>
        public virtual System.Collections.Generic.List<Terminal> DoPropagate(Guid? theExploitationModeId, PropagationTypeEnumeration thePropagationType, Terminal theTerminal)
        {
            // When the terminal belongs to a component inside a coupling, polarity, power demand
            // and source current are handled by the parent coupling instead of by this component.
            IIsInCoupling coupling = theTerminal == null ? null : theTerminal.OwnerComponent as IIsInCoupling;
            
            switch (thePropagationType)
            {
                case PropagationTypeEnumeration.VoltagePropagation:
                    return DoPropagateVoltage(theTerminal);
                case PropagationTypeEnumeration.SEAPropagation:
                    return DoPropagateSEA(theTerminal);
                case PropagationTypeEnumeration.PolarityPropagation:
                    if (coupling != null && coupling.IsInCoupling)
                        return coupling.ParentCoupling.DoPropagatePolarity(theTerminal);
                    return DoPropagatePolarity(theTerminal);
                case PropagationTypeEnumeration.VoltageIsDefinedPropagation:
                    // For this propagation type and the two demand and current types below, a mode
                    // id is required. Casting a null Guid? throws InvalidOperationException.
                    return DoPropagateVoltageDefined((Guid)theExploitationModeId, theTerminal);
                case PropagationTypeEnumeration.PowerDemandPropagation:
                    if (coupling != null && coupling.IsInCoupling)
                        return coupling.ParentCoupling.DoPropagatePowerDemand((Guid) theExploitationModeId, theTerminal);
                    return DoPropagatePowerDemand((Guid)theExploitationModeId, theTerminal);
                case PropagationTypeEnumeration.SourceCurrentPropagation:
                    if (coupling != null && coupling.IsInCoupling)
                        return coupling.ParentCoupling.DoPropagateSourceCurrent((Guid) theExploitationModeId, theTerminal);
                    return DoPropagateSourceCurrent((Guid) theExploitationModeId, theTerminal);
                default:
                    // An unlisted propagation type is rejected rather than ignored.
                    throw new ArgumentOutOfRangeException("thePropagationType");
            }
        }

        /// <summary>
        ///   Does the propagate voltage.
        /// </summary>
        /// <param name = "theTerminal">The voltage level.</param>
        /// <returns>the terminal list that needs to be calculated </returns>
        protected virtual System.Collections.Generic.List<Terminal> DoPropagateVoltage(Terminal theTerminal)
        {
            System.Collections.Generic.List<Terminal> nextTerminalToCalculate = new System.Collections.Generic.List<Terminal>();

            if (electricalComponentItem != null && theTerminal != null)
            {
                // The voltage is written only when it differs, because writing it raises change
                // events that would otherwise re-enter the propagation without end.
                if (electricalComponentItem.Vr.Value != theTerminal.Vr)
                {
                    //To not have infinite loop of event, check that the property is not already set
                    electricalComponentItem.Vr.Value = theTerminal.Vr;
                }
            }

            foreach (Terminal item in AllTerminals.Values)
            {
                // With no source terminal, every terminal is aligned to the component voltage.
                // With a source terminal, that terminal is skipped. Only terminals that actually
                // change are returned for further propagation.
                if (((theTerminal == null) && (item.Vr != electricalComponentItem.Vr.Value)) || 
                    ((theTerminal != null) && (item.Id != theTerminal.Id) && (item.Vr != electricalComponentItem.Vr.Value)))
                {
                    item.Vr = electricalComponentItem.Vr.Value;
                    nextTerminalToCalculate.Add(item);
                }
            }

            return nextTerminalToCalculate;
        }

        /// <summary>
        ///   Does the propagate SEA.
        /// </summary>
        /// <param name = "theTerminal">The SEA value.</param>
        /// <returns>the terminal list that needs to be calculated </returns>
        protected virtual System.Collections.Generic.List<Terminal> DoPropagateSEA(Terminal theTerminal)
        {
            var nextTerminalToCalculate = new System.Collections.Generic.List<Terminal>();

            if (electricalComponentItem != null && theTerminal != null)
            {
                //To not have infinite loop of event, check that the property is not already set
                if (String.Compare(electricalComponentItem.SystemEarthingArrangement.Value, theTerminal.SEA.ToString(), StringComparison.Ordinal) != 0)
                    electricalComponentItem.SystemEarthingArrangement.Value = theTerminal.SEA.ToString();
            }

            foreach (Terminal item in AllTerminals.Values)
            {
                // The same rule as for voltage applies to the earthing arrangement. The source
                // terminal is skipped, and only terminals whose value differs by ordinal string
                // comparison are updated and returned.
                if ((theTerminal == null && string.Compare(electricalComponentItem.SystemEarthingArrangement.Value, item.SEA.ToString(), StringComparison.Ordinal) != 0)||
                    (theTerminal != null && !(item.Id == theTerminal.Id || 
                    string.Compare(electricalComponentItem.SystemEarthingArrangement.Value, item.SEA.ToString(), StringComparison.Ordinal) == 0)))
                {
                    // Enum.Parse throws if the stored earthing arrangement is not a member name of
                    // SystemEarthingArrangementEnumeration.
                    item.SEA = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), electricalComponentItem.SystemEarthingArrangement.Value);
                    nextTerminalToCalculate.Add(item);
                }
            }

            return nextTerminalToCalculate;
        }

        /// <summary>
        ///   Does the propagate polarity.
        /// </summary>
        /// <param name = "theTerminal">The polarity value.</param>
        /// <returns>the terminal list that needs to be calculated </returns>
        protected virtual System.Collections.Generic.List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            // A locked polarity is never changed by propagation, and nothing is passed on from
            // here.
            if (!ElectricalComponent.Polarity.IsLocked)
            {
                // OnePhaseNeutral (line-neutral) is used when a terminal is given but no connected output or coupler terminal
                // is found.
                PolarityEnumeration polarityvalue = PolarityEnumeration.OnePhaseNeutral;
                var nextTerminalToCalculate = new System.Collections.Generic.List<Terminal>();

                if (ElectricalComponent != null)
                {
                    if (theTerminal == null)
                    {
                        // With no source terminal, the component's own polarity drives its
                        // terminals. Enum.Parse throws if the stored value is not a member name.
                        polarityvalue = (PolarityEnumeration) Enum.Parse(typeof (PolarityEnumeration), ElectricalComponent.Polarity.Value);
                    }
                    else
                    {
                        foreach (Terminal terminal in AllTerminals.Values)
                        {
                            if (terminal.ConnectedConnection != null)
                            {
                                // The first connected output or coupler terminal enumerated
                                // decides the polarity, and it is written back to the component.
                                if (terminal.Type == TerminalType.Output || terminal.Type == TerminalType.Coupler)
                                {
                                    polarityvalue = terminal.Polarity;
                                    break;
                                }
                            }
                        }

                        ElectricalComponent.Polarity.Value = polarityvalue.ToString();
                    }

                    foreach (Terminal item in AllTerminals.Values)
                    {
                        // Polarity is pushed only to input-side terminals. Output and coupler
                        // terminals are read from, never written.
                        if ((item.Type == TerminalType.Input ||
                             item.Type == TerminalType.DirectUpsInput ||
                             item.Type == TerminalType.MultiNetSources))
                        {
                            if (item.Polarity != polarityvalue)
                            {
                                item.Polarity = polarityvalue;
                                nextTerminalToCalculate.Add(item);
                            }
                        }
                    }
                }

                return nextTerminalToCalculate;
            }
            else
            {
                return new System.Collections.Generic.List<Terminal>();
            }
        }

        /// <summary>Does the propagate voltage defined.</summary>
        /// <param name="theExploitationModeId">The exploitation mode id.</param>
        /// <param name="theTerminal">The terminal.</param>
        /// <returns>the terminal list that needs to be calculated</returns>
        protected virtual System.Collections.Generic.List<Terminal> DoPropagateVoltageDefined(Guid theExploitationModeId, Terminal theTerminal)
        {
            var nextTerminalToCalculate = new System.Collections.Generic.List<Terminal>();
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = ExploitationElectricalComponents[theExploitationModeId];

            // The source terminal must hold an entry for this mode, because its exploitation
            // terminal is read without a key check.
            if (theTerminal != null && exploitationElectricalNetworkComponent.IsVoltageDefined.Value != theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined)
                exploitationElectricalNetworkComponent.IsVoltageDefined.Value = theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined;

            foreach (Terminal item in AllTerminals.Values)
            {
                // Terminals without an entry for this mode are skipped instead of failing.
                if (item.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId) && item.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined != exploitationElectricalNetworkComponent.IsVoltageDefined.Value)
                {
                    item.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = exploitationElectricalNetworkComponent.IsVoltageDefined.Value;
                    nextTerminalToCalculate.Add(item);
                }
            }

            return nextTerminalToCalculate;
        }

        /// <summary>
        /// Updates the power demand.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id.</param>
        /// <returns><c>true</c> if the electrical component has an update. </returns>
        public virtual bool UpdatePowerDemand(Guid theExploitationModeId)
        {
            return ExploitationElectricalComponents[theExploitationModeId].UpdatePowerDemand(false, true);
        }

        /// <summary>
        ///   Does the propagate power demand.
        /// </summary>
        /// <param name = "theTerminal">The power demand value.</param>
        /// <returns>The terminal that needs to be calculated</returns>
        protected virtual System.Collections.Generic.List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
        {
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = ExploitationElectricalComponents[theExploitationModeId];
            // The mode's demand is recomputed before it is pushed, so terminals always receive the
            // current figures.
            exploitationElectricalNetworkComponent.CalculatePowerDemand();

            return PropagateComponentPowerToTerminals(theExploitationModeId, exploitationElectricalNetworkComponent);
        }

        /// <summary>
        ///   Does the propagate power demand.
        /// </summary>
        public void PropagateComponentPowerToInputAndOutputTerminals(Guid theExploitationModeId, ExploitationElectricalNetworkComponent theExploitationElectricalNetworkComponent)
        {
            foreach (Terminal terminal in AllTerminals.Values)
            {
                // Unlike PropagateComponentPowerToTerminals, this also writes output terminals,
                // skips disconnected terminals instead of zeroing them, and returns no list of
                // terminals to recompute.
                if ((terminal.Type == TerminalType.Input 
                    || terminal.Type == TerminalType.DirectUpsInput 
                    || terminal.Type == TerminalType.Output))
                {
                    if (terminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        ExploitationTerminal theExploitationTerminal = terminal.ExploitationTerminalDictionary[theExploitationModeId];

                        if (terminal.ConnectedConnection != null)
                        {
                            if (theExploitationTerminal.ThreePhaseElectricalPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand)
                                theExploitationTerminal.ThreePhaseElectricalPowerDemand = theExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand;

                            if (theExploitationTerminal.ThreePhaseElectricalMotorPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalMotorPowerDemand)
                                theExploitationTerminal.ThreePhaseElectricalMotorPowerDemand = theExploitationElectricalNetworkComponent.ThreePhaseElectricalMotorPowerDemand;

                            if (theExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalDistortingPowerDemand)
                                theExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand = theExploitationElectricalNetworkComponent.ThreePhaseElectricalDistortingPowerDemand;

                            if (theExploitationTerminal.ThreePhasesCurrentDemand != theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemand)
                                theExploitationTerminal.ThreePhasesCurrentDemand = theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemand;

                            if (theExploitationTerminal.ThreePhasesCurrentDemandWithKu != theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemandWithKu)
                                theExploitationTerminal.ThreePhasesCurrentDemandWithKu = theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemandWithKu;

                            if (theExploitationTerminal.Thdi3 != theExploitationElectricalNetworkComponent.Thdi3.Value)
                                theExploitationTerminal.Thdi3 = theExploitationElectricalNetworkComponent.Thdi3.Value;

                            if (theExploitationTerminal.ComponentCount != theExploitationElectricalNetworkComponent.ComponentCount.Value)
                                theExploitationTerminal.ComponentCount = theExploitationElectricalNetworkComponent.ComponentCount.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   Does the propagate power demand.
        /// </summary>
        /// <returns>The terminal that needs to be calculated</returns>
        protected System.Collections.Generic.List<Terminal> PropagateComponentPowerToTerminals(Guid theExploitationModeId, ExploitationElectricalNetworkComponent theExploitationElectricalNetworkComponent)
        {
            var terminalToCalculate = new System.Collections.Generic.List<Terminal>();

            foreach (Terminal terminal in AllTerminals.Values)
            {
                // Demand flows upstream, so only input, direct UPS input and multi-source
                // terminals receive it.
                if ((terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput || terminal.Type == TerminalType.MultiNetSources))
                {
                    if (terminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        bool hasModification = false;
                        ExploitationTerminal theExploitationTerminal = terminal.ExploitationTerminalDictionary[theExploitationModeId];

                        if (terminal.ConnectedConnection != null)
                        {
                            if (theExploitationTerminal.ThreePhaseElectricalPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand)
                            {
                                theExploitationTerminal.ThreePhaseElectricalPowerDemand = theExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhaseElectricalMotorPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalMotorPowerDemand)
                            {
                                theExploitationTerminal.ThreePhaseElectricalMotorPowerDemand = theExploitationElectricalNetworkComponent.ThreePhaseElectricalMotorPowerDemand;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalDistortingPowerDemand)
                            {
                                theExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand = theExploitationElectricalNetworkComponent.ThreePhaseElectricalDistortingPowerDemand;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhasesCurrentDemand != theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemand)
                            {
                                theExploitationTerminal.ThreePhasesCurrentDemand = theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemand;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhasesCurrentDemandWithKu != theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemandWithKu)
                            {
                                theExploitationTerminal.ThreePhasesCurrentDemandWithKu = theExploitationElectricalNetworkComponent.ThreePhasesCurrentDemandWithKu;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.Thdi3 != theExploitationElectricalNetworkComponent.Thdi3.Value)
                            {
                                theExploitationTerminal.Thdi3 = theExploitationElectricalNetworkComponent.Thdi3.Value;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ComponentCount != theExploitationElectricalNetworkComponent.ComponentCount.Value)
                            {
                                theExploitationTerminal.ComponentCount = theExploitationElectricalNetworkComponent.ComponentCount.Value;
                                hasModification = true;
                            }
                        }
                        else
                        {
                            // A terminal with no connection is reset to zero, so a disconnected
                            // branch stops contributing the demand it carried while it was
                            // connected.
                            if (theExploitationTerminal.ThreePhaseElectricalPowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                theExploitationTerminal.ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhaseElectricalMotorPowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                theExploitationTerminal.ThreePhaseElectricalMotorPowerDemand = ThreePhasesElectricalPower.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                theExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhasesCurrentDemand != ThreePhasesCurrent.Zero)
                            {
                                theExploitationTerminal.ThreePhasesCurrentDemand = ThreePhasesCurrent.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ThreePhasesCurrentDemandWithKu != ThreePhasesCurrent.Zero)
                            {
                                theExploitationTerminal.ThreePhasesCurrentDemandWithKu = ThreePhasesCurrent.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.Thdi3 != 0.0)
                            {
                                theExploitationTerminal.Thdi3 = 0.0;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.ComponentCount != 0)
                            {
                                theExploitationTerminal.ComponentCount = 0;
                                hasModification = true;
                            }
                        }

                        // Busbar terminals are queued even when nothing changed, so propagation
                        // always continues through a busbar. Other terminals are queued only when
                        // a value was actually written, which keeps the walk from cycling.
                        if (hasModification || terminal.OwnerComponent is NetBusbar)
                        {
                            terminalToCalculate.Add(terminal);

                            // Whenever a terminal is queued, the component count is realigned with
                            // the largest count over all modes. Components implementing
                            // IComponentCountSource are left alone because they own their count.
                            if (!(ElectricalComponent is IComponentCountSource) && ElectricalComponent.ComponentCount.Value != MaximumComponentCount)
                                ElectricalComponent.ComponentCount.Value = MaximumComponentCount;
                        }
                    }
                }
            }

            return terminalToCalculate;
        }

        protected virtual System.Collections.Generic.List<Terminal> DoPropagateSourceCurrent(Guid theExploitationModeId, Terminal theTerminal)
        {
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = ExploitationElectricalComponentDictionary[theExploitationModeId];
            // The source current is recomputed before it is pushed downstream.
            exploitationElectricalNetworkComponent.CalculateSourceCurrent();

            var terminalToCalculate = new System.Collections.Generic.List<Terminal>();
            
            foreach (Terminal terminal in AllTerminals.Values)
            {
                // Source current flows downstream, so only output terminals receive it.
                if (terminal.Type == TerminalType.Output)
                {
                    if (terminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        bool hasModification = false;
                        ExploitationTerminal theExploitationTerminal = terminal.ExploitationTerminalDictionary[theExploitationModeId];

                        if (terminal.ConnectedConnection != null)
                        {
                            if (theExploitationTerminal.ThreePhasesSourceCurrent != exploitationElectricalNetworkComponent.ThreePhasesSourceCurrent)
                            {
                                theExploitationTerminal.ThreePhasesSourceCurrent = exploitationElectricalNetworkComponent.ThreePhasesSourceCurrent;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.SourcePower != exploitationElectricalNetworkComponent.SourcePower)
                            {
                                theExploitationTerminal.SourcePower = exploitationElectricalNetworkComponent.SourcePower;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.PowerDemand != exploitationElectricalNetworkComponent.PowerDemand)
                            {
                                theExploitationTerminal.PowerDemand = exploitationElectricalNetworkComponent.PowerDemand;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.DistortingPowerDemand != exploitationElectricalNetworkComponent.DistortingPowerDemand)
                            {
                                theExploitationTerminal.DistortingPowerDemand = exploitationElectricalNetworkComponent.DistortingPowerDemand;
                                hasModification = true;
                            }
                        }
                        else
                        {
                            if (theExploitationTerminal.ThreePhasesSourceCurrent != ThreePhasesCurrent.Zero)
                            {
                                theExploitationTerminal.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.SourcePower != ThreePhasesElectricalPower.Zero)
                            {
                                theExploitationTerminal.SourcePower = ThreePhasesElectricalPower.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.PowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                theExploitationTerminal.PowerDemand = ThreePhasesElectricalPower.Zero;
                                hasModification = true;
                            }

                            if (theExploitationTerminal.DistortingPowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                theExploitationTerminal.DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                                hasModification = true;
                            }
                        }

                        // Only changed terminals are queued, which ends the walk once values
                        // settle.
                        if (hasModification)
                            terminalToCalculate.Add(terminal);
                    }
                }
            }
            return terminalToCalculate;
        }

        /// <summary>
        ///   Updates the component with sizing result.
        /// </summary>
        protected virtual void UpdateComponentPropertiesContainingSizingResult()
        {
        }

        /// <summary>
        /// Nos the protection component TSD set.
        /// </summary>
        public virtual void NoProtectionComponentPropertySet()
        {
        }

        /// <summary>
        /// Nos the protection component TSD re set.
        /// </summary>
        public virtual void NoProtectionComponentPropertyReSet()
        {
        }

        /// <summary>
        /// Directs the link component TSD set.
        /// </summary>
        public virtual void DirectLinkComponentPropertySet()
        {
        }

        /// <summary>
        /// Directs the link component TSD re set.
        /// </summary>
        public virtual void DirectLinkComponentPropertyReSet()
        {
        }

        /// <summary>
        ///   Gets or sets the size result.
        /// </summary>
        /// <value>The size result.</value>
        public ComponentSizingResult SizingResult
        {
            get
            {
                if (sizingResultProperty == null)
                {
                    // The result is created lazily and subscribed at once. This field is not
                    // serialized, so after deserialization it is rebuilt here on first access.
                    sizingResultProperty = CreateNewSizingResult();
                    sizingResultProperty.PropertyChanged += sizingResultProperty_PropertyChanged;
                }
                return sizingResultProperty;
            }
            set
            {
                // The handler is detached from the old result before it is replaced. Otherwise a
                // discarded result would keep triggering ManageNewSizingResultSolution on this
                // component.
                if (sizingResultProperty != null)
                    sizingResultProperty.PropertyChanged -= sizingResultProperty_PropertyChanged;

                sizingResultProperty = value;

                if (sizingResultProperty != null)
                {
                    sizingResultProperty.PropertyChanged += sizingResultProperty_PropertyChanged;
                    // The handler is attached before ManageNewSizingResultSolution runs, so
                    // changes made to the new result from then on are tracked.
                    ManageNewSizingResultSolution();

                    // set the result as ok, only for xml compatibility
                    if (DisplayedResult != null)
                        DisplayedResult.IsCurrentSolutionOk = true;
                }   
                else
                {
                    if (DisplayedResult != null)
                        ClearDisplayResult();
                }
            }
        }

        /// <summary>
        ///   Gets or sets the current solution.
        /// </summary>
        /// <value>The current solution.</value>
        public Solution CurrentSolution
        {
            get
            {
                // Reading the solution never forces a sizing result to be created. Setting one
                // does, through SizingResult.
                if (sizingResultProperty == null) return null;

                return sizingResultProperty.CurrentSolution;
            }
            set
            {
                // A null value does not clear the sizing result's solution. It only empties the
                // displayed result.
                if (value != null)
                {
                    SizingResult.CurrentSolution = value;
                    // The component's own properties follow the new solution only while this flag
                    // is set. It defaults to true in the constructor.
                    if (IsComponentBeUpdatedWithCurrentSolution)
                        UpdateComponentPropertiesContainingSizingResult();
                }
                else
                {
                    ClearDisplayResult();
                }
            }
        }

        protected virtual void ClearDisplayResult()
        {
            if (DisplayedResult != null)
                DisplayedResult.SetNoResults();
        }

        /// <summary>
        ///   Creates the size result.
        /// </summary>
        public virtual ComponentSizingResult CreateNewSizingResult()
        {
            return new ComponentSizingResult();
        }

        /// <summary>
        ///   Manages the new size result solution.
        /// </summary>
        protected void ManageNewSizingResultSolution()
        {
            if (SizingResult.CurrentSolution != null)
            {
                SizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
            }

            if (DisplayedResult != null)
            {
                // These values are set on CableSizingResult through the type, not through this
                // instance, so they are shared by whatever reads them next.
                CableSizingResult.ElectricalComponentDetails = OwnerFunctionalBlock.ToString();
                foreach (var terminal in this.AllTerminals)
                { 
                    // Each pass overwrites the same value, so the earthing arrangement of the last
                    // terminal enumerated is the one that remains.
                    CableSizingResult.EarthingArrangement = terminal.Value.SEA.ToString(); 
                }

                // Each mode's current demand is passed as a fresh copy, so the display update does
                // not hold the live per-mode values.
                sizingResultProperty.UpdateDisplayedValue(DisplayedResult, ElectricalComponent, BuildThreePhasesExploitationModeCurrentDemandDictionary(), this.PhaseConnection);
            }
        }

        public System.Collections.Generic.Dictionary<Guid, ThreePhasesCurrent> BuildThreePhasesExploitationModeCurrentDemandDictionary()
        {
            var tasksExploitationModeCurrentCalculation = new System.Collections.Generic.Dictionary<Guid, ThreePhasesCurrent>();
            
            foreach (var exploitationComponent in exploitationElectricalComponentDictionaryProperty)
            {
                tasksExploitationModeCurrentCalculation.Add(exploitationComponent.Key, new ThreePhasesCurrent(exploitationComponent.Value.ThreePhasesCurrentDemand));
            }
            return tasksExploitationModeCurrentCalculation;
        }

        private void sizingResultProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of solution or of choice type invalidates the shown result. The
            // display is marked not OK before being refreshed from the new solution.
            if (e.PropertyName == "CurrentSolution" || e.PropertyName == "SolutionChoiceType")
            {
                if (DisplayedResult != null)
                    DisplayedResult.IsCurrentSolutionOk = false;
                ManageNewSizingResultSolution();
            }
        }
       
        public double MaximumPhaseCurrent
        {
            get
            {
                // The result is zero when there are no modes.
                double max = 0.0;
                foreach (var exploitationMode in ExploitationElectricalComponents.Values)
                {
                    max = Math.Max(max, exploitationMode.MaximumPhaseCurrent);
                }
                return max;
            }
        }

        public double ISizePhaseValueForCable { get; set; }

        public double MaximumPhaseCurrentWithKu
        {
            get
            {
                // The result is zero when there are no modes.
                double max = 0.0;
                foreach (var exploitationMode in ExploitationElectricalComponents.Values)
                {
                    max = Math.Max(max, exploitationMode.MaximumPhaseCurrentWithKu);
                }
                return max;
            }
        }

        public DoubleElectricalProperty MaxCurrentDemand1
        {
            get 
            {
                double max = 0.0;
                DoubleElectricalProperty value = null;
                foreach (var exploitationMode in ExploitationElectricalComponents.Values)
                {
                    // The first mode is always taken, even at zero, so the result is null only
                    // when there are no modes. The property object of the winning mode is
                    // returned, not a copy of its value.
                    if (value == null || exploitationMode.CurrentDemand1.Value > max)
                    {
                        max = exploitationMode.CurrentDemand1.Value;
                        value = exploitationMode.CurrentDemand1;
                    }
                }
                return value;
            }
        }

        public DoubleElectricalProperty MaxCurrentDemand2
        {
            get
            {
                double max = 0.0;
                DoubleElectricalProperty value = null;
                foreach (var exploitationMode in ExploitationElectricalComponents.Values)
                {
                    // Same selection rule as MaxCurrentDemand1, applied to phase 2.
                    if (value == null || exploitationMode.CurrentDemand2.Value > max)
                    {
                        max = exploitationMode.CurrentDemand2.Value;
                        value = exploitationMode.CurrentDemand2;
                    }
                }
                return value;
            }
        }

        public DoubleElectricalProperty MaxCurrentDemand3
        {
            get
            {
                double max = 0.0;
                DoubleElectricalProperty value = null;
                foreach (var exploitationMode in ExploitationElectricalComponents.Values)
                {
                    // Same selection rule as MaxCurrentDemand1, applied to phase 3.
                    if (value == null || exploitationMode.CurrentDemand3.Value > max)
                    {
                        max = exploitationMode.CurrentDemand3.Value;
                        value = exploitationMode.CurrentDemand3;
                    }
                }
                return value;
            }
        }

        public DoubleElectricalProperty MaxCurrentDemandNeutral
        {
            get
            {
                double max = 0.0;
                DoubleElectricalProperty value = null;
                foreach (var exploitationMode in ExploitationElectricalComponents.Values)
                {
                    // Same selection rule as MaxCurrentDemand1, applied to the neutral.
                    if (value == null || exploitationMode.CurrentDemandNeutral.Value > max)
                    {
                        max = exploitationMode.CurrentDemandNeutral.Value;
                        value = exploitationMode.CurrentDemandNeutral;
                    }
                }
                return value;
            }
        }

        public double MaximumNeutralCurrent
        {
            get
            {
                // The result is zero when there are no modes.
                double max = 0.0;
                foreach (var exploitationMode in ExploitationElectricalComponents.Values)
                {
                    max = Math.Max(max, exploitationMode.MaximumNeutralCurrent);
                }
                return max;
            }
        }

        /// <summary>
        /// Returns null here, so DisplayedResult stays null unless this method is overridden.
        /// </summary>
        protected virtual DisplayResult CreateDisplayResult()
        {
            return null;
        }

        public virtual void UpdateSolutionWishes()
        {
        }

        public virtual void UpdateExploitationModeReliantProperties()
        {
        }

        public void ModifyForKernaelProjectDevVersion0X48Compatibility()
        {
            // The cast throws InvalidCastException unless the component is a Switchgear. A locked
            // user value is kept.
            if (!((Switchgear) ElectricalComponent).ISizePhaseUser.IsLocked)
            {
                ((Switchgear) ElectricalComponent).ISizePhaseUser.Value = CurrentMaxSource;
            }
        }
    }
}
