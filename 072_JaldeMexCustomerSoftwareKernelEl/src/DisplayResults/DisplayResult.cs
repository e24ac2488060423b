/*
 * Base for result objects that expose electrical properties and raise change notifications.
 * Boolean choice flags (manual, alternate, their enabled states and current-solution-ok) each
 * raise PropertyChanged for themselves and for the derived properties built from them, and the
 * choice setters mirror the combined flag into the ManualChoice electrical property.
 * Per-exploitation-mode results are created lazily through an abstract factory and kept in a
 * Guid-keyed dictionary, which the maximum-demand property reads. Reflection over the public
 * properties lets the object reset every electrical property at once or switch them all to output
 * mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
	/// <summary>
	/// Derived classes supply the per-mode result through CreateExploitationModeDisplayResult; the
	/// electrical properties built here are created in the constructor, before any derived
	/// constructor body runs.
	/// </summary>
	public abstract class DisplayResult : IHasElectricalProperty, INotifyPropertyChanged
	{
		#region private variables --------------------------------------
		/// <summary>
		/// Not created here; it must be assigned through its public property before
		/// AlternateChoiceSolutionCount is set, or that setter throws NullReferenceException.
		/// </summary>
		private IntDisplayResult alternateChoiceSolutionCountDisplayResult;
		private int alternateChoiceSolutionCountProperty = 0;
		private bool isAlternateChoiceEnabledProperty = false;
		private	bool isAlternateChoiceProperty = false;
		private BooleanElectricalProperty isCachedSolutionProperty = null;
		private bool isAlternateResultEnabledProperty = false;
		private bool isCurrentSolutionOk = false;
		private StringCollectionElectricalProperty isCalculationErrorHappen = null;
		private StringCollectionElectricalProperty isFirePrevention = null;
		private bool isManualChoiceEnabledProperty = false;
		/// <summary>
		/// Not created here; it must be assigned before IsManualChoiceEnabled is set, since that
		/// setter writes to it unconditionally.
		/// </summary>
		private BooleanDisplayResult isManualChoiceEnabledPropertyDisplayResult;
		private bool isManualChoiceProperty = false;
		private bool isManualOrAlternateChoiceManagedProperty = false;
		private BooleanElectricalProperty manualChoiceProperty = null;
		private StringElectricalProperty rangeName = null;
		/// <summary>
		/// Left out of serialization, so a deserialized object holds false here.
		/// </summary>
		[NonSerialized]
		private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;
		#endregion private variables -----------------------------------

		/// <summary>
		/// Called by addExploitationMode once per new mode Guid. The result is stored as returned,
		/// and CleanAllEvents and MaxThreePhasesCurrentDemand skip null entries.
		/// </summary>
		protected abstract ExploitationModeDisplayResult CreateExploitationModeDisplayResult();

		#region Properties ----------------------------------------------
		/// <summary>
		/// Filled only through GetExploitationModeDisplayResult, so each Guid maps to exactly one
		/// result for the life of the object.
		/// </summary>
		private readonly Dictionary<Guid, ExploitationModeDisplayResult> exploitationDisplayResultDictionaryProperty = new Dictionary<Guid, ExploitationModeDisplayResult>();


		public BooleanDisplayResult IsManualChoiceEnabledPropertyDisplayResult
		{
			get { return this.isManualChoiceEnabledPropertyDisplayResult; }
			set { this.isManualChoiceEnabledPropertyDisplayResult = value; }
		}

        public IntDisplayResult AlternateChoiceSolutionCountDisplayResult
        {
            get { return this.alternateChoiceSolutionCountDisplayResult; }
            set { this.alternateChoiceSolutionCountDisplayResult = value; }
		}

		public StringElectricalProperty RangeName
		{
			get { return this.rangeName; }
			set { this.rangeName = value; }
		}

		public BooleanElectricalProperty ManualChoice
		{
			get { return this.manualChoiceProperty; }
			set { this.manualChoiceProperty = value; }
		}

		public bool IsCurrentSolutionOk
		{
			get { return this.isCurrentSolutionOk; }
			set 
			{ 
				this.isCurrentSolutionOk = value;
				this.OnPropertyChanged("IsCurrentSolutionOk");
				this.OnPropertyChanged("IsManualOrAlternateChoiceEnabledOrCurrentSolutionOk");
			}
		}

		public bool IsAlternateResultEnabled
		{
			get { return this.isAlternateResultEnabledProperty; }
			set 
			{ 
				this.isAlternateResultEnabledProperty = value;
				this.OnPropertyChanged("IsAlternateResultEnabled");
			}
		}

		public bool IsManualChoice
		{
            get { return this.isManualChoiceProperty; }
			set 
			{
				this.isManualChoiceProperty = value;
				this.OnPropertyChanged("IsManualChoice");
				this.OnPropertyChanged("IsManualOrAlternateChoice");
				this.OnPropertyChanged("IsManualOrAlternateChoiceEnabledOrCurrentSolutionOk");
                // Keeps the electrical property equal to the OR of both choice flags, so setting
                // manual to false still leaves it true while alternate is set.
                this.manualChoiceProperty.Value=this.IsManualOrAlternateChoice;
			}
		}

		public bool IsAlternateChoice
		{
			get { return this.isAlternateChoiceProperty; }
			set 
			{ 
				this.isAlternateChoiceProperty = value;
				this.OnPropertyChanged("IsAlternateChoice");
				this.OnPropertyChanged("IsManualOrAlternateChoice");
				this.OnPropertyChanged("IsManualOrAlternateChoiceEnabledOrCurrentSolutionOk");
                this.manualChoiceProperty.Value = this.IsManualOrAlternateChoice;
            }
		}

		/// <summary>
		/// Derived from the two choice flags; the setter ignores any value, and change
		/// notifications for it come from the IsManualChoice and IsAlternateChoice setters.
		/// </summary>
		public bool IsManualOrAlternateChoice
		{
			get { return this.isAlternateChoiceProperty || this.isManualChoiceProperty; }
			set { }
		}

		public bool IsAlternateChoiceEnabled
		{
			get { return this.isAlternateChoiceEnabledProperty; }
			set 
			{ 
				this.isAlternateChoiceEnabledProperty = value;
				this.OnPropertyChanged("IsAlternateChoiceEnabled");
				this.OnPropertyChanged("IsManualOrAlternateChoiceEnabled");
				this.OnPropertyChanged("IsManualOrAlternateChoiceEnabledOrCurrentSolutionOk");
			}
		}

		public bool IsManualChoiceEnabled
		{
			get { return this.isManualChoiceEnabledProperty; }
			set 
			{ 
				this.isManualChoiceEnabledProperty = value;
				// Mirrors the flag into the display result.
				this.isManualChoiceEnabledPropertyDisplayResult.Value = value;
				this.OnPropertyChanged("IsManualChoiceEnabled");
				this.OnPropertyChanged("IsManualOrAlternateChoiceEnabled");
			}
		}

		public bool IsManualOrAlternateChoiceEnabled
		{
			get { return this.isManualChoiceEnabledProperty || this.isAlternateChoiceEnabledProperty; }
			set { }
		}

		/// <summary>
		/// True when a manual or alternate choice is active or the computed solution is valid; its
		/// notifications come from the IsCurrentSolutionOk, IsManualChoice and IsAlternateChoice
		/// setters.
		/// </summary>
		public bool IsManualOrAlternateChoiceEnabledOrCurrentSolutionOk
		{
			get { return (this.IsManualOrAlternateChoice || this.IsCurrentSolutionOk); }
			set { }
		}

		public bool IsManualOrAlternateChoiceManaged
		{
			get { return this.isManualOrAlternateChoiceManagedProperty; }
			set 
			{
                this.isManualOrAlternateChoiceManagedProperty = value;
				this.OnPropertyChanged("IsManualOrAlternateChoiceManaged");
			}
		}

		public int AlternateChoiceSolutionCount
		{
			get { return this.alternateChoiceSolutionCountProperty; }
			set 
			{
				this.alternateChoiceSolutionCountProperty = value;
                // Writes the count into the display result before notifying.
                this.alternateChoiceSolutionCountDisplayResult.Value = value;
				this.OnPropertyChanged("AlternateChoiceSolutionCount");
			}
		}
		#endregion Properties -------------------------------------------

		protected DisplayResult()
		{
            // Must run before any choice setter, because IsManualChoice and IsAlternateChoice
            // write into manualChoiceProperty. The notification on the next line reaches no one,
            // since no handler can be attached yet.
            this.BuildProperties();
            IsAlternateResultEnabled = false;
			
		}

		private void BuildProperties()
		{
			AbstractAssemblyResources resources = DisplayResultResources.Instance;
            // GetType() here returns the runtime derived type, not DisplayResult, so each property
            // is registered against the concrete result class.
            this.rangeName = new StringElectricalProperty(resources, "ES.DPS.CB.RangeName", this.GetType(), this, "RangeName");
			this.manualChoiceProperty = new BooleanElectricalProperty(resources, "ES.DPS.CB.ManualChoice", this.GetType(), this, "ManualChoice");
			this.isCachedSolutionProperty = new BooleanElectricalProperty(resources, "ES.DPS.CB.IsCachedSolution", this.GetType(), this, "IsCachedSolution");
            this.isCalculationErrorHappen = new StringCollectionElectricalProperty(resources, "ES.DPS.CB.IsCalculationErrorHappen", this.GetType(), this, "IsCalculationErrorHappen");
            this.isFirePrevention = new StringCollectionElectricalProperty(resources, "ES.DPS.CB.IsFirePrevention", this.GetType(), this, "IsFirePrevention");
		}

        protected void InitInputMode()
        {
             // Covers every public instance property whose current value is an ElectricalProperty,
             // including those declared here such as RangeName and ManualChoice. Properties of
             // other types, or holding null, are skipped.
             PropertyInfo[] lProperties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo pPropertyInfo in lProperties)
            {
                if (pPropertyInfo != null)
                {
                    ElectricalProperty lElectricalProperty = pPropertyInfo.GetValue(this, null) as ElectricalProperty;
                    if (lElectricalProperty != null)
                    {
                        lElectricalProperty.InputMode = InputMode.AlwaysOutputModeWithCurrentValue;
                    }
                }
            }
        }

		public void SetNoResults()
		{
            // Both messages are read before the loop because that loop may write defaults over
            // them. They are written back at the end, so error and fire-prevention text survives
            // the reset.
            string lErrorMessage = this.IsCalculationErrorHappen.Value;
            string lFireMessage = this.IsFirePrevention.Value;

            PropertyInfo[] lProperties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (PropertyInfo pPropertyInfo in lProperties)
			{
                ElectricalProperty lElectricalProperty = pPropertyInfo.GetValue(this, null) as ElectricalProperty;
				if (lElectricalProperty != null)
				{
                    bool writeDefaultValue = true;

                    // Cas car NotResetBySetNoResults
                    foreach (object pCustomAttribute in pPropertyInfo.GetCustomAttributes(true))
                    {
                        if (pCustomAttribute is NotResetBySetNoResultsAttribute)
                        {
                            writeDefaultValue = false;
                            break;
                        }
                    }

                    if (writeDefaultValue)
                    {
                        lElectricalProperty.WriteDefaultValue();
                    }
				}
			}


            // Resetting the choice flags through their setters raises the notifications and also
            // writes false into ManualChoice. That overrides whatever default the loop wrote
            // there.
            this.IsCurrentSolutionOk = false;
            this.IsManualChoice = false;
            this.IsAlternateChoice = false;
            this.IsAlternateChoiceEnabled = false;

            // Both are made applicable again even if ShowDisplayedResultPropertyForDirectLink hid
            // them.
            this.IsCalculationErrorHappen.IsApplicable = true;
            this.IsFirePrevention.IsApplicable = true;
            this.IsCalculationErrorHappen.Value = lErrorMessage;
            this.IsFirePrevention.Value = lFireMessage;
		}

        public BooleanElectricalProperty IsCachedSolution
        {
            get { return this.isCachedSolutionProperty; }
        }

		public bool HasElectricalProperty
		{
			// Constant true.
			get { return true; }
		}

		public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
		{
			get { return this.isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
			set { this.isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
		}

		/// <summary>
		/// Clean all events in Cb's properties for garbage
		/// </summary>
		public void CleanAllEvents()
		{
			ElectricalPropertyHelper.CleanAllEvents(this);

			// Also cleans the events of every per-mode result created so far.
			foreach (ExploitationModeDisplayResult vElectricalProperty in this.ExploitationDisplayResultDictionaryProperty.Values)
			{
				// Results with no operating-mode part (transformer, drive, contactor ...) hold null entries.
				if (vElectricalProperty != null)
					ElectricalPropertyHelper.CleanAllEvents(vElectricalProperty);
			}
		}

        /// <summary>
        /// Add an ExploitationModeDisplayResult in the dictionary if not exist
        /// </summary>
        private void addExploitationMode(Guid exploitationModeId)
        {
            if (!this.exploitationDisplayResultDictionaryProperty.ContainsKey(exploitationModeId))
            {
                ExploitationModeDisplayResult plugInPhaseElectricalProperties = this.CreateExploitationModeDisplayResult();
                this.exploitationDisplayResultDictionaryProperty.Add(exploitationModeId, plugInPhaseElectricalProperties);
            }
        }

        /// <summary>
        /// Add an ExploitationModeDisplayResult in the dictionary if not exist 
        /// then return the ExploitationModeDisplayResult of the given exploitationModeId
        /// </summary>
        public ExploitationModeDisplayResult GetExploitationModeDisplayResult(Guid exploitationModeId)
        {
            // Ensures an entry exists, so the indexer below cannot throw KeyNotFoundException. The
            // entry may still be null if the factory returned null.
            if (!this.exploitationDisplayResultDictionaryProperty.ContainsKey(exploitationModeId))
            {
                this.addExploitationMode(exploitationModeId);
            }

            return this.exploitationDisplayResultDictionaryProperty[exploitationModeId];
        }

		public Dictionary<Guid, ExploitationModeDisplayResult> ExploitationDisplayResultDictionaryProperty
		{
			get { return this.exploitationDisplayResultDictionaryProperty; }
		}

		public StringCollectionElectricalProperty IsCalculationErrorHappen
		{
			get { return this.isCalculationErrorHappen; }
		}

		public StringCollectionElectricalProperty IsFirePrevention
		{
			get { return this.isFirePrevention; }
		}


        /// <summary>
        /// Takes the maximum of each phase separately across all modes. For example, modes with
        /// demands (10, 5, 0) and (4, 8, 2) give (10, 8, 2). Since every maximum starts at 0, an
        /// empty dictionary, only null entries or only negative currents give (0, 0, 0).
        /// </summary>
        public ThreePhasesCurrent MaxThreePhasesCurrentDemand
		{
			get
			{
				double maxIM1 = 0;
				double maxIM2 = 0;
				double maxIM3 = 0;

                foreach (ExploitationModeDisplayResult exploitationModeDisplayResult in exploitationDisplayResultDictionaryProperty.Values)
                {
					if (exploitationModeDisplayResult != null)
					{
						if (exploitationModeDisplayResult.ThreePhasesCurrentDemand.CurrentPhase1 > maxIM1)
							maxIM1 = exploitationModeDisplayResult.ThreePhasesCurrentDemand.CurrentPhase1;

						if (exploitationModeDisplayResult.ThreePhasesCurrentDemand.CurrentPhase2 > maxIM2)
							maxIM2 = exploitationModeDisplayResult.ThreePhasesCurrentDemand.CurrentPhase2;

						if (exploitationModeDisplayResult.ThreePhasesCurrentDemand.CurrentPhase3 > maxIM3)
							maxIM3 = exploitationModeDisplayResult.ThreePhasesCurrentDemand.CurrentPhase3;
					}
                }

                return new ThreePhasesCurrent(maxIM1, maxIM2, maxIM3);
			}
		}

        #region INotifyPropertyChanged Members

        /// <summary>
        /// This event notifies other objects of a property change.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only used internally. 
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            PropertyDescriptor lPropertyDescriptor = TypeDescriptor.GetProperties(this)[propertyName];
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Null when nothing has subscribed; the check avoids invoking an empty delegate.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		/// <summary>
        /// De ce fait on affichera plus les bilans choix manuel, choix autre ni les versions de la portée, ces derniers étant tous des critères d'entrée
		/// </summary>
        public void ShowDisplayedResultPropertyForDirectLink(bool show)
        {
            // Sets applicability of the five electrical properties together, so hiding and showing
            // are symmetric.
            this.RangeName.IsApplicable = show;
            this.ManualChoice.IsApplicable = show;
            this.IsCachedSolution.IsApplicable = show;
            this.IsCalculationErrorHappen.IsApplicable = show;
            this.IsFirePrevention.IsApplicable = show;
            // These two assignments have no effect because their setters are empty. The derived
            // values follow from the IsManualChoice and IsManualChoiceEnabled setters below, which
            // also update ManualChoice and the enabled display result.
            this.IsManualOrAlternateChoice = show;
            this.IsManualOrAlternateChoiceEnabled = show;
            this.IsManualChoice = show;
            this.IsManualChoiceEnabled = show;
        }
	}
}
