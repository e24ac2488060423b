/*
 * Holds the outcome of sizing one electrical component and projects it onto a DisplayResult.
 * SolutionList keeps every candidate solution, and CurrentSolution is resolved by looking up the
 * stored CurrentSolutionId in that list, so the id and the list must agree. Setting
 * CurrentSolution adds the solution to the list when it is missing, and raises PropertyChanged
 * only when the id actually changes. UpdateDisplayedValue reads the current solution, the list
 * size and the choice type to set the display flags. It then writes each exploitation mode's
 * current demand, rearranged across the three phases according to the component's phase
 * connection. The display link, the messages and the wishes are not serialized, so they are absent
 * after deserialization; only the message collection is rebuilt lazily.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Stores the Sizing result for a Component
    /// </summary>
    [Serializable]
    public class ComponentSizingResult : IIdentifiable, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Not serialized and not read by any method shown here, so it is null after
        /// deserialization until a subclass sets it.
        /// </summary>
        [NonSerialized]
        DisplayResult associatedDisplayResult;
        /// <summary>
        /// Backs Id; the constructor gives it a fresh Guid, so every new result gets its own
        /// identity.
        /// </summary>
        private Guid componentIdProperty;
        /// <summary>
        /// Key into SolutionList; Guid.Empty means no current solution, and an id that is missing
        /// from the list also makes CurrentSolution return null.
        /// </summary>
        private Guid currentSolutionIdProperty;
        /// <summary>
        /// Not serialized; the SizingMessageCollection getter recreates it on first access, so
        /// callers never receive null.
        /// </summary>
        [NonSerialized]
        private SizingMessageCollection sizingMessageCollectionProperty;
        /// <summary>
        /// Plain flag set by callers; nothing in this class derives it.
        /// </summary>
        private Boolean sizingOKProperty;
        private Boolean errorOccurWhileSizingProperty;
        /// <summary>
        /// Not serialized, so the wishes are lost across a serialization round trip and must be set
        /// again.
        /// </summary>
        [NonSerialized]
        private SizingWishes sizingWishes;
        private SolutionChoiceTypeEnumeration solutionChoiceTypeProperty;
        /// <summary>
        /// Serialized together with the result; the SolutionList getter recreates it whenever it is
        /// null.
        /// </summary>
        private SolutionCollection solutionListProperty;

        #endregion
        
        #region Constructor

          /// <summary>
        /// Constructor.
        /// </summary>
        public ComponentSizingResult()
        {
            // Each instance starts with its own identity, which IIdentifiable exposes through Id.
            this.Id = Guid.NewGuid();

            // Starting with an empty list lets CurrentSolution and Clear use the list without a
            // null check.
            this.solutionListProperty = new SolutionCollection();
            this.CalculatedSolutionLocked = false;
        }


        


        #endregion

        #region Properties

        /// <summary>
        /// The associated display result.
        /// </summary>
        protected DisplayResult AssociatedDisplayResult
        {
            get
            {
                return this.associatedDisplayResult;
            }
            set
            {
                this.associatedDisplayResult = value;
            }
        }

        /// <summary>
        /// Returns the Sizing messages
        /// </summary>
        public SizingMessageCollection SizingMessageCollection
        {
            get
            {
                // Lazy creation also covers deserialized instances, where the non-serialized field
                // comes back null.
                if (this.sizingMessageCollectionProperty == null)
                {
                    this.sizingMessageCollectionProperty = new SizingMessageCollection();
                }
                return this.sizingMessageCollectionProperty;
            }
        }

        /// <summary>
        /// Gets or sets the solution id
        /// </summary>
        public Guid CurrentSolutionId
        {
            get
            {
                return this.currentSolutionIdProperty;
            }
            set
            {
                // Only a real change raises the event, so assigning the same id twice notifies
                // nobody.
                if (value != this.currentSolutionIdProperty)
                {
                    this.currentSolutionIdProperty = value;

                    // Subscribers are told under the name CurrentSolution, because the id is how
                    // the current solution is resolved; no separate CurrentSolutionId notification
                    // is raised.
                    OnPropertyChanged("CurrentSolution");
                }
            }
        }

        /// <summary>
        /// Gets or sets the value that contains alternate to current solution 
        ///</summary>
        public SolutionCollection SolutionList
        {
            get
            {
                // Because of this, the getter never returns null, even after the setter stored
                // null.
                if (this.solutionListProperty == null)
                {
                    this.solutionListProperty = new SolutionCollection();
                }
                return this.solutionListProperty;
            }
            set
            {
                this.solutionListProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates if this component works in normal configuration or not
        /// </summary>
        public Boolean SizingOK
        {
            get
            {
                return this.sizingOKProperty;
            }
            set
            {
                this.sizingOKProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the user wishes for the current component sizing
        /// </summary>
        public SizingWishes SizingWishes
        {
            get
            {
                return this.sizingWishes;
            }
            set
            {
                this.sizingWishes = value;
            }
        }

        /// <summary>
        /// Starts false in the constructor; no code shown here reads it.
        /// </summary>
        public Boolean CalculatedSolutionLocked { get; set; }
        /// <summary>
        /// Gets or sets current Solution
        /// </summary>
        public virtual Solution CurrentSolution
        {
            get
            {
                // Both calls key on the stored id, so CurrentSolution is always a member of
                // SolutionList or null. For example, with the id at Guid.Empty and no solution
                // carrying that id, the result is null.
                if (this.SolutionList.IsCollectionContainsSolution(this.currentSolutionIdProperty))
                    return this.SolutionList.GetSolutionFromSolutionId(this.currentSolutionIdProperty);
                else
                    return null;
            }
            set
            {
                if (value != null)
                {
                    // The membership test stops the same solution from being added twice when it
                    // is assigned again.
                    if ((this.SolutionList != null) && (!this.SolutionList.IsCollectionContainsSolution(value.Id)))
                    {                        
                        this.SolutionList.Add(value);
                    }
                    // The id is assigned after the add, so the getter can find the solution once
                    // the change notification fires.
                    this.CurrentSolutionId = value.Id;
                }
                else
                {
                    // Clearing the id makes the getter return null but leaves the solutions in
                    // SolutionList.
                    this.CurrentSolutionId = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of solution that has been chosen. Database or alternate
        /// </summary>
        public virtual SolutionChoiceTypeEnumeration SolutionChoiceType
        {
            get
            {
                return this.solutionChoiceTypeProperty;
            }
            set
            {
                // The equality guard keeps listeners from being told about assignments that change
                // nothing.
                if (this.solutionChoiceTypeProperty != value)
                {
                    this.solutionChoiceTypeProperty = value;
                    OnPropertyChanged("SolutionChoiceType");
                }
            }
        }

        /// <summary>
        /// Gets whether the solution is a user's manual choice: 063's manual choice types it Manual
        /// (alternate solutions) or PropertiesSelection (catalogue selection).
        /// </summary>
        public bool IsManualChoice
        {
            get
            {
                // Unlike UpdateDisplayedValue, which flags only PropertiesSelection as manual,
                // this property also counts Manual.
                return this.SolutionChoiceType == SolutionChoiceTypeEnumeration.Manual
                    || this.SolutionChoiceType == SolutionChoiceTypeEnumeration.PropertiesSelection;
            }
        }

        #endregion

        #region IIdentifiable Members

        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        public Guid Id
        {
            get
            {
                return this.componentIdProperty;
            }
            set
            {
                this.componentIdProperty = value;
            }
        }
        /// <summary>
        /// Plain flag with no logic; nothing in this class sets or reads it.
        /// </summary>
        public Boolean ErrorOccurWhileSizingProperty
        {
            get
            {
                return this.errorOccurWhileSizingProperty;
            }
            set
            {
                this.errorOccurWhileSizingProperty = value;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Clear the instance.
        /// </summary>
        public void Clear()
        {
            // Setting CurrentSolution to null already resets the id to Guid.Empty, which raises at
            // most one change notification.
            this.CurrentSolution = null;
            this.CurrentSolutionId = Guid.Empty;
            // Uses the field directly, not the lazily creating getter, while the message
            // collection below goes through its getter.
            this.solutionListProperty.Clear();                        
            this.SizingMessageCollection.Clear();
        }


        /// <summary>
        /// Fills displayResult from this result. A null displayResult makes the method do nothing.
        /// A null dictionary skips the per-mode current update, and an exploitation mode with no
        /// matching display entry is skipped. The component parameter is not used by this
        /// implementation.
        /// </summary>
        public virtual void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, Dictionary<Guid, ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, PhaseConnectionEnumeration  componentPhaseConnection)
        {
            ExploitationModeDisplayResult exploitationModeDisplayResult;

            if (displayResult != null)
            {
                // A missing current solution takes the SetNoResults branch instead, but the
                // per-mode currents below are still written.
                if (this.CurrentSolution != null)
                {
                    //Update manual choice sizing related values
                    displayResult.IsCurrentSolutionOk = true;

                    if(this.SolutionList != null)
                    {
                        if (this.SolutionList.Count > 0)
                        {
                            // The current solution is itself in the list, so it is excluded from
                            // the alternates. Three solutions give 2 alternates, and one solution
                            // gives 0.
                            displayResult.AlternateChoiceSolutionCount = this.SolutionList.Count - 1;
                        }
                        else
                        {
                            displayResult.AlternateChoiceSolutionCount = 0;
                        }
                    }
                    else
                    {
                        displayResult.AlternateChoiceSolutionCount = 0;
                    }

                    // Any choice type other than the two manual ones clears both flags; 063's manual
                    // choice from the catalogue is PropertiesSelection.
                    if (this.SolutionChoiceType == SolutionChoiceTypeEnumeration.PropertiesSelection)
                    {
                        // Only PropertiesSelection counts as a manual choice on the display; the
                        // Manual choice type falls to the last branch.
                        displayResult.IsManualChoice = true;
                        displayResult.IsAlternateChoice = false;
                    }
                    else if (this.SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice)
                    {
                        displayResult.IsManualChoice = false;
                        displayResult.IsAlternateChoice = true;
                    }
                    else
                    {
                        displayResult.IsManualChoice = false;
                        displayResult.IsAlternateChoice = false;
                    }
                    // && binds tighter than ||, so this reads as (managed && at least one solution
                    // && not a catalogue choice) || manual alternate choice. A manual
                    // alternate choice therefore reaches the count test below even when the
                    // display result does not manage manual or alternate choices.
                    if ((displayResult.IsManualOrAlternateChoiceManaged)
                        && (this.SolutionList.Count >= 1 && this.SolutionChoiceType != SolutionChoiceTypeEnumeration.PropertiesSelection)
                        || (this.SolutionChoiceType == SolutionChoiceTypeEnumeration.ManualAlernateSolutionChoice))

                    {
                        // Even when the condition above holds, the choice is enabled only if
                        // something besides the current solution exists. For example, a list of
                        // one solution gives a count of 0, so it stays disabled.
                        if (displayResult.AlternateChoiceSolutionCount > 0)
                        {
                            displayResult.IsAlternateChoiceEnabled = true;
                        }
                        else
                        {
                            displayResult.IsAlternateChoiceEnabled = false;
                        }
                    }
                    else
                    {
                        displayResult.IsAlternateChoiceEnabled = false;
                    }
                }
                else
                {
                    displayResult.SetNoResults();
                }

                // This part runs whether or not there is a current solution, so demands are shown
                // even after SetNoResults.
                if (threePhaseCurrentDemandExploitationModeDictionary != null)
                {
                    foreach (Guid exploitationModeId in threePhaseCurrentDemandExploitationModeDictionary.Keys)
                    {
                        // Keys are exploitation mode ids; a mode with no display entry is skipped
                        // silently.
                        exploitationModeDisplayResult = displayResult.GetExploitationModeDisplayResult(exploitationModeId);

                        if (exploitationModeDisplayResult != null)
                        {
                            ThreePhasesCurrent threePhasesCurrentDemand = threePhaseCurrentDemandExploitationModeDictionary[exploitationModeId];

                            // These connections do not fix the phase order, so the demand is shown
                            // as given: under the names the components carry, none (Unknown, outside
                            // a load's circuit) and the three phases (All); Ph1..Ph3, Ph12, Ph31 and
                            // Ph23 are read below as OnPhase1..3 and the Tri_Phase_ cases.
                            if ((componentPhaseConnection == PhaseConnectionEnumeration.Unspecified) || (componentPhaseConnection == PhaseConnectionEnumeration.DelegatedToConnectedCircuitBreaker)
                                || (componentPhaseConnection == PhaseConnectionEnumeration.Unknown) || (componentPhaseConnection == PhaseConnectionEnumeration.All))
                            {
                                exploitationModeDisplayResult.ThreePhasesCurrentDemand = threePhasesCurrentDemand;
                            }
                            else
                            {
                                switch (componentPhaseConnection)
                                {
                                    case PhaseConnectionEnumeration.OnPhase1:
                                    case PhaseConnectionEnumeration.Ph1:
                                        // A single-phase connection puts the value from
                                        // ReadMaximumCurrentPhases on its own phase and zero on
                                        // the other two. For example, OnPhase2 with a result of 12
                                        // gives (0, 12, 0).
                                        exploitationModeDisplayResult.ThreePhasesCurrentDemand =  new ThreePhasesCurrent(threePhasesCurrentDemand.ReadMaximumCurrentPhases(), 0, 0);
                                        break;
                                    case PhaseConnectionEnumeration.OnPhase2:
                                    case PhaseConnectionEnumeration.Ph2:
                                        exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(0, threePhasesCurrentDemand.ReadMaximumCurrentPhases(), 0);
                                        break;
                                    case PhaseConnectionEnumeration.OnPhase3:
                                    case PhaseConnectionEnumeration.Ph3:
                                        exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(0, 0, threePhasesCurrentDemand.ReadMaximumCurrentPhases());
                                        break;
                                    case PhaseConnectionEnumeration.Tri_Phase_PossibleNeutral:
                                    case PhaseConnectionEnumeration.Ph12:
                                        // A phase that reads 0 is moved to the third slot. For
                                        // example, (0, 5, 7) becomes (5, 7, 0) and (5, 0, 7)
                                        // becomes (5, 7, 0); with no zero phase the order is kept.
                                        if (threePhasesCurrentDemand.CurrentPhase1 == 0)
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand =  new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase2 , threePhasesCurrentDemand.CurrentPhase3, threePhasesCurrentDemand.CurrentPhase1);
                                        }
                                        else if (threePhasesCurrentDemand.CurrentPhase2 == 0)
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase1 , threePhasesCurrentDemand.CurrentPhase3, threePhasesCurrentDemand.CurrentPhase2);
                                        }
                                        else 
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase1, threePhasesCurrentDemand.CurrentPhase2 , threePhasesCurrentDemand.CurrentPhase3);
                                        }
                                        break;
                                    case PhaseConnectionEnumeration.Tri_Phase_PossibleNeutral_Reverse:
                                    case PhaseConnectionEnumeration.Ph31:
                                        // A zero first phase swaps phases 1 and 2, so (0, 5, 7)
                                        // becomes (5, 0, 7). A zero second phase keeps the order,
                                        // and with no zero phase phases 2 and 3 are swapped, so
                                        // (4, 5, 7) becomes (4, 7, 5).
                                        if (threePhasesCurrentDemand.CurrentPhase1 == 0)
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase2 , threePhasesCurrentDemand.CurrentPhase1,threePhasesCurrentDemand.CurrentPhase3);
                                        }
                                        else if (threePhasesCurrentDemand.CurrentPhase2 == 0)
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase1, threePhasesCurrentDemand.CurrentPhase2 ,threePhasesCurrentDemand.CurrentPhase3);
                                        }
                                        else
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase1 , threePhasesCurrentDemand.CurrentPhase3, threePhasesCurrentDemand.CurrentPhase2);
                                        }
                                        break;
                                    case PhaseConnectionEnumeration.Tri_Phase_PossibleNeutral_InverseCrossed:
                                    case PhaseConnectionEnumeration.Ph23:
                                        // A zero first phase keeps the order. A zero second phase
                                        // swaps phases 1 and 2, so (5, 0, 7) becomes (0, 5, 7).
                                        // With no zero phase, phases 1 and 3 are swapped, so (4,
                                        // 5, 7) becomes (7, 5, 4).
                                        if (threePhasesCurrentDemand.CurrentPhase1 == 0)
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand =  new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase1 ,  threePhasesCurrentDemand.CurrentPhase2,  threePhasesCurrentDemand.CurrentPhase3);
                                        }
                                        else if (threePhasesCurrentDemand.CurrentPhase2 == 0)
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase2 , threePhasesCurrentDemand.CurrentPhase1, threePhasesCurrentDemand.CurrentPhase3);
                                        }
                                        else
                                        {
                                            exploitationModeDisplayResult.ThreePhasesCurrentDemand = new ThreePhasesCurrent(threePhasesCurrentDemand.CurrentPhase3, threePhasesCurrentDemand.CurrentPhase2, threePhasesCurrentDemand.CurrentPhase1);
                                        }

                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field attribute keeps subscribers out of serialization, so a deserialized instance
        /// starts with no listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// The base version reports false for any parameters; subclasses can override it to do a
        /// real membership test.
        /// </summary>
        public virtual Boolean isTestedSolutionInSolutionCollection(Object parameters)
        {
            return false;
        }
        
        #region Protected Members


        /// <summary>
        /// Because of the Conditional attribute, calls to this method are removed from builds that
        /// do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(String propertyName)
        {
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(this)[propertyName];
        }

        protected void OnPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null, so the check avoids a NullReferenceException
            // when nobody listens.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
