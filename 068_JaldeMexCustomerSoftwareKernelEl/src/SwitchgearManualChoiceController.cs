using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
using NeutralDictionaryAccessor = JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities.NeutralDictionaryAccessor;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// Drives the cascading manual choice of a circuit breaker and trip unit. Values are offered
    /// standard first, then range, breaker, rating, poles, protection designation, protection
    /// rating and trip class. Changing an upper choice narrows every choice below it.
    /// </summary>
    public class SwitchgearManualChoiceController : ManualChoiceController
    {
        private ManualChoiceStringCollectionElectricalProperty standardTypeOfItem;
        private ManualChoiceStringCollectionElectricalProperty breakDeviceDesignationItem;
        private ManualChoiceStringCollectionElectricalProperty polesCountItem;
        private ManualChoiceStringCollectionElectricalProperty protectDeviceDesignationItem;
        private ManualChoiceDoubleCollectionElectricalProperty protectionRatingItem;
        private ManualChoiceDoubleCollectionElectricalProperty ratingItem;
        private ManualChoiceStringCollectionElectricalProperty tripClassItem;
        private DoubleElectricalProperty breakingCapacity;

        public event EventHandler CurrentVoltageChanged;

        protected override string ElectricalPropertyKeyPrefix
        {
            get { return "SOL.MAN.ATT."; }
        }

        public ManualChoiceStringCollectionElectricalProperty StandardTypeOf
        {
            get { return standardTypeOfItem; }
        }

        public ManualChoiceStringCollectionElectricalProperty BreakDeviceDesignation
        {
            get { return breakDeviceDesignationItem; }
        }

        public ManualChoiceStringCollectionElectricalProperty ProtectDeviceDesignation
        {
            get { return protectDeviceDesignationItem; }
        }
        public ManualChoiceStringCollectionElectricalProperty PolesCount
        {
            get { return polesCountItem; }
        }

        public ManualChoiceDoubleCollectionElectricalProperty ProtectionRating
        {
            get { return protectionRatingItem; }
        }

        public DoubleElectricalProperty BreakingCapacity
        {
            get { return breakingCapacity; }
        }

        public ManualChoiceDoubleCollectionElectricalProperty Rating
        {
            get { return ratingItem; }
        }

        public ManualChoiceStringCollectionElectricalProperty TripClass
        {
            get { return tripClassItem; }
        }

        public Int32 CurrentVoltage { get; private set; }

        public Int32 ContextualVoltage { get; private set; }

        public override String ControllerLabel
        {
            get { return NeutralDictionaryAccessor.Instance.GetString("ManualChoiceController.ControllerLabel.CircuitBreaker", this.ContextualVoltage.ToString(CultureInfo.CurrentCulture)); }
        }

        public PolarityEnumeration ContextualPolarity { get; private set; }
        
        /// <summary>
        /// Adds the contextual polarity. With PhasePhase, the catalogue build converts the voltage
        /// to phase-to-neutral before reading breaking capacity.
        /// </summary>
        public SwitchgearManualChoiceController(SolutionCollection theSolutionCollection, SwitchgearStandardTypeOf contextualSwitchgearStandard, Int32 contextualVoltage, PolarityEnumeration contextualPolarity)
            : this(theSolutionCollection, contextualSwitchgearStandard, contextualVoltage)
        {
            this.ContextualPolarity = contextualPolarity;
        }

        public SwitchgearManualChoiceController(SolutionCollection theSolutionCollection, SwitchgearStandardTypeOf contextualSwitchgearStandard, Int32 contextualVoltage)
            : base(ManualChoiceControllerTypeEnumeration.CircuitBreaker)
        {
            // The alternate solutions must be in place before the selection snapshot is built from
            // them. Properties must exist before the standard is preset.
            this.InitializeAlternateSolutionsCollection(theSolutionCollection);
            this.BuildProperties();
            this.ContextualVoltage = contextualVoltage;

            if (this.IsFullDatabaseCatalog == false)
            {
                this.BuildSelectionsListsWithSolutionList();
            }
            else
            {
                // With the full catalogue, a known contextual standard is preselected. An Unknown
                // standard leaves the first choice empty.
                if (contextualSwitchgearStandard != SwitchgearStandardTypeOf.Unknown)
                {
                    this.StandardTypeOf.Value = contextualSwitchgearStandard.ToString();
                }
            }

            // Passing null refreshes every property in the chain so the initial lists match the
            // preset values.
            this.UpdateAllLowerProperties(null);
        }

        private void BuildProperties()
        {
            this.standardTypeOfItem = this.BuildStringCollectionProperty("StandardTypeOf");
            this.breakDeviceDesignationItem = this.BuildStringCollectionProperty("BreakDeviceDesignation");
            this.ratingItem = this.BuildDoubleCollectionProperty("Rating");
            this.polesCountItem = this.BuildStringCollectionProperty("PolesCount");
            this.protectDeviceDesignationItem = this.BuildStringCollectionProperty("ProtectDeviceDesignation");
            this.protectionRatingItem = this.BuildDoubleCollectionProperty("ProtectionRating");
            this.tripClassItem = this.BuildStringCollectionProperty("TripClass");
            breakingCapacity = new DoubleElectricalProperty(PropertiesSelectorController.ResourcesAssembly, "SOL.MAN.ATT.BreakingCapacity", this.GetType(), this, "BreakingCapacity");
            
            // This order is the cascade order and matches the filters in GetListOfValues.
            // Reordering it would offer lower choices before the values they depend on.
            this.ChooseOrderList.Add(this.StandardTypeOf);
            this.ChooseOrderList.Add(this.Range);
            this.ChooseOrderList.Add(this.breakDeviceDesignationItem);
            this.ChooseOrderList.Add(this.ratingItem);
            this.ChooseOrderList.Add(this.polesCountItem);
            this.ChooseOrderList.Add(this.protectDeviceDesignationItem);
            this.ChooseOrderList.Add(this.protectionRatingItem);
            this.ChooseOrderList.Add(this.tripClassItem);

            this.SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }
        
        protected override List<String> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<String> returnList = new List<String>();
            this.TripClass.IsApplicable = true;
            try
            {
                
                SwitchgearStandardTypeOf standard = SwitchgearStandardTypeOf.Unknown;
                // Each choice lists only values consistent with all choices above it in
                // ChooseOrderList. If any upstream choice is empty the result is an empty list
                // rather than an unfiltered one. The values come from the runtime database when
                // the full catalogue is used, otherwise from the alternate solutions snapshot.
                if (electricalProperty == this.StandardTypeOf)
                {
                    if (this.IsFullDatabaseCatalog == true)
                    {
                        returnList = ManualChoiceSwitchgearRuntimeDatabase.FindManualChoiceSwitchgearStandards();
                    }
                    else
                    {
                        // The solution-list branch reads the snapshot filled by
                        // BuildSelectionsListsWithSolutionList. That snapshot is built only when
                        // the catalogue is not the full database.
                        returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.OrderByDescending(selection => selection.Standard).Select(selection => selection.Standard.ToString()).Distinct());
                    }
                }
                else if (this.StandardTypeOf.Value != null)
                {
                    // Every list below the standard is filtered by this parsed value. Parse throws
                    // if the stored text is not a SwitchgearStandardTypeOf name, and the catch
                    // clause rethrows it unchanged.
                    standard = (SwitchgearStandardTypeOf)Enum.Parse(typeof(SwitchgearStandardTypeOf), this.StandardTypeOf.Value);
                }
                
                if (electricalProperty == this.Range)
                {
                    if (this.StandardTypeOf.Value == null)
                    {
                        returnList = new List<String>();
                    }
                    else if (this.IsFullDatabaseCatalog == true)
                    {
                        returnList = ManualChoiceSwitchgearRuntimeDatabase.FindManualChoiceSwitchgearRanges(standard);
                    }
                    else
                    {
                        returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.OrderBy(selection => selection.RangeMarketingOrder).Where(selection => selection.Standard == standard).Select(selection => selection.Range).Distinct());
                    }
                }

                else if (electricalProperty == this.BreakDeviceDesignation)
                {
                    if (this.StandardTypeOf.Value == null || this.Range.Value == null)
                    {
                        returnList = new List<String>();
                    }
                    else if (this.IsFullDatabaseCatalog == true)
                    {
                        returnList = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearBreakingDesignations(standard, this.Range.Value);
                    }
                    else
                    {
                        returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.OrderBy(selection => selection.BreakingCapacityOrder).Where(selection => selection.Standard == standard && selection.Range == this.Range.Value).Select(selection => selection.BreakDeviceDesignation).Distinct());
                    }
                }

                else if (electricalProperty == this.Rating)
                {
                    if (this.StandardTypeOf.Value == null || this.Range.Value == null || this.BreakDeviceDesignation.Value == null)
                    {
                        returnList = new List<String>();
                    }
                    else if (this.IsFullDatabaseCatalog == true)
                    {
                        returnList = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearRatings(standard, this.Range.Value, this.BreakDeviceDesignation.Value);
                    }
                    else
                    {
                        returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.OrderBy(selection => selection.Rating).Where(selection => selection.Standard == standard && selection.Range == this.Range.Value && selection.BreakDeviceDesignation == this.BreakDeviceDesignation.Value).Select(selection => selection.Rating).Distinct());
                    }
                }

                else if (electricalProperty == this.PolesCount)
                {
                    // From here down, the rating and protection-rating conditions test whether
                    // their value list is empty, not whether a value is chosen. Doubles carry no
                    // null value.
                    if (this.StandardTypeOf.Value == null || this.Range.Value == null || this.BreakDeviceDesignation.Value == null || this.ratingItem.ValueList.Count == 0)
                    {
                        returnList = new List<String>();
                    }
                    else if (this.IsFullDatabaseCatalog == true)
                    {
                        returnList = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearPolesCount(standard, this.Range.Value, this.BreakDeviceDesignation.Value, this.ratingItem.Value);
                    }
                    else
                    {
                        returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.OrderBy(selection => selection.Poles).Where(selection => selection.Standard == standard && selection.Range == this.Range.Value && selection.BreakDeviceDesignation == this.BreakDeviceDesignation.Value && selection.Rating == this.Rating.Value).Select(selection => selection.Poles).Distinct());
                    }
                }

                else if (electricalProperty == this.ProtectDeviceDesignation)
                {
                    if (this.StandardTypeOf.Value == null || this.Range.Value == null || this.BreakDeviceDesignation.Value == null || this.ratingItem.ValueList.Count == 0 || this.polesCountItem.Value == null)
                    {
                        returnList = new List<String>();
                    }
                    else
                    {
                        // The pole text is split into interrupted poles, detected poles and
                        // neutral ratio, which is the form the database queries expect.
                        Polarity polarity = new Polarity(this.PolesCount.Value);

                        if (this.IsFullDatabaseCatalog == true)
                        {
                            returnList = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearProtectDesignations(standard, this.Range.Value, this.BreakDeviceDesignation.Value, this.ratingItem.Value, polarity.InterruptedPoles, polarity.DetectedPoles, polarity.NeutralPhaseCsaRatio);
                        }
                        else
                        {
                            // Trip units are listed by incomer marketing order, then by option
                            // order within equal incomer order.
                            returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.OrderBy(selection => selection.IncomerMarketingOrder).ThenBy(selection => selection.OptionOrder).Where(selection => selection.Standard == standard && selection.Range == this.Range.Value && selection.BreakDeviceDesignation == this.BreakDeviceDesignation.Value && selection.Rating == this.Rating.Value && selection.Poles == this.PolesCount.Value).Select(selection => selection.ProtectDeviceDesignation).Distinct());
                        }
                    }
                }

                else if (electricalProperty == this.ProtectionRating)
                {
                    if (this.StandardTypeOf.Value == null || this.Range.Value == null || this.BreakDeviceDesignation.Value == null || this.ratingItem.ValueList.Count == 0 || this.polesCountItem.Value == null || this.ProtectDeviceDesignation.Value == null)
                    {
                        returnList = new List<String>();
                    }
                    else
                    {
                        Polarity polarity = new Polarity(this.PolesCount.Value);

                        if (this.IsFullDatabaseCatalog == true)
                        {
                            returnList = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearProtectionRating(standard, this.Range.Value, this.BreakDeviceDesignation.Value, this.ratingItem.Value, polarity.InterruptedPoles, polarity.DetectedPoles, polarity.NeutralPhaseCsaRatio, this.ProtectDeviceDesignation.Value);
                        }
                        else
                        {
                            returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.OrderBy(selection => selection.ProtectionRating).Where(selection => selection.Standard == standard && selection.Range == this.Range.Value && selection.BreakDeviceDesignation == this.BreakDeviceDesignation.Value && selection.Rating == this.Rating.Value && selection.Poles == this.PolesCount.Value && selection.ProtectDeviceDesignation == this.ProtectDeviceDesignation.Value).Select(selection => selection.ProtectionRating).Distinct());
                        }
                    }
                }

                else if (electricalProperty == this.TripClass)
                {
                    if (this.StandardTypeOf.Value == null || this.Range.Value == null || this.BreakDeviceDesignation.Value == null || this.ratingItem.ValueList.Count == 0 || this.polesCountItem.Value == null || this.ProtectDeviceDesignation.Value == null || this.protectionRatingItem.ValueList.Count == 0)
                    {
                        returnList = new List<String>();
                    }
                    else
                    {
                        Polarity polarity = new Polarity(this.PolesCount.Value);

                        if (this.IsFullDatabaseCatalog == true)
                        {
                            returnList = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearTripClass(standard, this.Range.Value, this.BreakDeviceDesignation.Value, this.ratingItem.Value, polarity.InterruptedPoles, polarity.DetectedPoles, polarity.NeutralPhaseCsaRatio, this.ProtectDeviceDesignation.Value, this.ProtectionRating.Value);
                        }
                        else
                        {
                            returnList = PropertiesSelectorController.ConvertIEnumerableToStringList(this.solutionsSelectionValuesListItem.Where(selection => selection.Standard == standard && selection.Range == this.Range.Value && selection.BreakDeviceDesignation == this.BreakDeviceDesignation.Value && selection.Rating == this.Rating.Value && selection.Poles == this.PolesCount.Value && selection.ProtectDeviceDesignation == this.ProtectDeviceDesignation.Value && selection.ProtectionRating == this.ProtectionRating.Value).Select(selection => selection.TripClass).Distinct());
                        }
                        // Trip class is hidden when the narrowed choices hold no real value: an
                        // empty list, a single empty string, or the single placeholder "Any". It
                        // is set back to applicable at the top of every call, so each
                        // recalculation decides afresh.
                        if ((returnList.Count == 0) || (returnList.Count == 1 && ((string.IsNullOrEmpty(returnList[0])) || (returnList[0] == "Any"))))
                        {
                            this.TripClass.IsApplicable = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return returnList;
        }

        /// <summary>
        /// Non-short-circuit &amp; is used so every property is checked and can flag itself even
        /// after an earlier one fails. Trip class is not required, since it may be hidden.
        /// </summary>
        public override Boolean CheckRequiredData()
        {
            Boolean result = true;
            return result & CheckRequiredData(this.StandardTypeOf) &
            CheckRequiredData(this.Range) &
            CheckRequiredData(this.BreakDeviceDesignation) &
            CheckRequiredData(this.Rating) &
            CheckRequiredData(this.PolesCount) &
            CheckRequiredData(this.ProtectDeviceDesignation) &
            CheckRequiredData(this.ProtectionRating);
        }

        /// <summary>
        /// Returns false and changes nothing when the solution is not a circuit breaker solution.
        /// Values are set top down so each lower list is already narrowed when its value is
        /// assigned.
        /// </summary>
        public override Boolean InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            Boolean initialisationComplete = false;
            CircuitBreakerSolution circuitBreakerSolution = theSolution as CircuitBreakerSolution;
            if (circuitBreakerSolution != null)
            {
                this.StandardTypeOf.Value = circuitBreakerSolution.StandardTypeOf.ToString();
                this.Range.Value = circuitBreakerSolution.IBreakDevice.Range.Value;
                this.breakDeviceDesignationItem.Value = circuitBreakerSolution.IBreakDesignation.Value;
                this.ratingItem.Value = circuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.InPhase.Value;
                this.polesCountItem.Value = circuitBreakerSolution.Poles;
                this.protectDeviceDesignationItem.Value = circuitBreakerSolution.IProtectDevice.Designation.Value;
                this.protectionRatingItem.Value = circuitBreakerSolution.IProtectDevice.TripUnitComponent.InPhase.Value;
                this.tripClassItem.Value = circuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.TripClass.Value;
                initialisationComplete = true;
            }
            return initialisationComplete;
        }

        public override Boolean InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            Boolean initialisationComplete = false;
            CircuitBreakerSolutionWishes circuitBreakerWishes = theSolutionWishes as CircuitBreakerSolutionWishes;
            if (circuitBreakerWishes != null)
            {
                this.StandardTypeOf.Value = circuitBreakerWishes.StandardTypeOf;
                this.Range.Value = circuitBreakerWishes.Range;
                this.breakDeviceDesignationItem.Value = circuitBreakerWishes.BreakDeviceDesignation;
                this.ratingItem.Value = circuitBreakerWishes.RatingItem;
                this.polesCountItem.Value = circuitBreakerWishes.PolesCount;
                this.protectDeviceDesignationItem.Value = circuitBreakerWishes.ProtectDeviceDesignation;
                this.protectionRatingItem.Value = circuitBreakerWishes.ProtectionRating;
 
                // Trip class is restored only when the narrowed list offers values and the wish
                // carries one, so an inapplicable trip class keeps no stale value.
                if (this.tripClassItem.ValueList.Count > 0 && circuitBreakerWishes.TripClass != null)
                {
                    this.tripClassItem.Value = circuitBreakerWishes.TripClass;
                }
                
                initialisationComplete = true;
            }
            return initialisationComplete;
        }

        private SelectionValuesList solutionsSelectionValuesListItem;
        
        /// <summary>
        /// Flat row holding one alternate solution's choice values and display orderings, queried
        /// by the LINQ filters in GetListOfValues and ReadSelectedIdList.
        /// </summary>
        private class SelectionValues
        {
            public Guid SolutionId { get; set; }
            public SwitchgearStandardTypeOf Standard { get; set; }
            public String Range { get; set; }
            public String BreakDeviceDesignation { get; set; }
            public Double Rating { get; set; }
            public String Poles { get; set; }
            public String ProtectDeviceDesignation { get; set; }
            public Double ProtectionRating { get; set; }
            public Int32 RangeMarketingOrder { get; set; }
            public Int32 BreakingCapacityOrder { get; set; }
            public Int32 IncomerMarketingOrder { get; set; }
            public Int32 OptionOrder { get; set; }
            public String TripClass { get; set; }
        }

        private class SelectionValuesList : List<SelectionValues>
        {
        }

        /// <summary>
        /// Only circuit breaker solutions are captured. Other solution kinds in the collection
        /// never show up in any list.
        /// </summary>
        private void BuildSelectionsListsWithSolutionList()
        {
           // Fill-in the list selection
           this.solutionsSelectionValuesListItem = new SelectionValuesList();
            foreach (Solution solution in this.AlternateSolutionsCollection)
            {
                CircuitBreakerSolution circuitBreakerSolution = solution as CircuitBreakerSolution;
                if (circuitBreakerSolution != null)
                {
                    SelectionValues selectionValues = new SelectionValues();
                    selectionValues.SolutionId = solution.Id;
                    selectionValues.Standard = circuitBreakerSolution.StandardTypeOf;
                    selectionValues.Range = circuitBreakerSolution.IBreakDevice.Range.Value;
                    selectionValues.BreakDeviceDesignation = circuitBreakerSolution.IBreakDevice.Designation.Value;
                    selectionValues.Rating = circuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.InPhase.Value;
                    selectionValues.Poles = circuitBreakerSolution.Poles;
                    selectionValues.ProtectDeviceDesignation = circuitBreakerSolution.IProtectDevice.Designation.Value;
                    selectionValues.ProtectionRating = circuitBreakerSolution.IProtectDevice.TripUnitComponent.InPhase.Value;
                    selectionValues.RangeMarketingOrder = circuitBreakerSolution.RangeMarketingOrder;
                    selectionValues.BreakingCapacityOrder = circuitBreakerSolution.BreakingCapacityOrder;
                    selectionValues.IncomerMarketingOrder = circuitBreakerSolution.IncomerMarketingOrder;
                    selectionValues.OptionOrder = circuitBreakerSolution.OptionOrder;
                    selectionValues.TripClass = circuitBreakerSolution.IBreakDevice.CircuitBreakerComponent.TripClass.Value;
                    this.solutionsSelectionValuesListItem.Add(selectionValues);
                }
            }
        }

        /// <summary>
        /// Result properties are added once, on the first pass only. Later calls just refresh their
        /// values from the currently selected solution.
        /// </summary>
        public override void EndPropertiesUpdate()
        {
            if ((this.ResultOrderList.Count == 0))
            {
                base.EndPropertiesUpdate();
                this.ResultOrderList.Add(this.BreakingCapacity);
                this.ResultOrderList.Add(this.IsObsolete);
            }

            CircuitBreakerSolution currentSolution = this.BuildSelectedSolution() as CircuitBreakerSolution;
            if (currentSolution != null)
            {
                // Breaking capacity is updated only for industrial and household breakers (073's names). Any other standard leaves the
                // previous value in place.
                SwitchgearStandardTypeOf newStandardType = (SwitchgearStandardTypeOf)Enum.Parse(typeof(SwitchgearStandardTypeOf), StandardTypeOf.Value);
                if (newStandardType == SwitchgearStandardTypeOf.Industrial)
                {
                    BreakingCapacity.Value = currentSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value;
                }
                else if (newStandardType == SwitchgearStandardTypeOf.Household)
                {
                    BreakingCapacity.Value = currentSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value;
                }
                IsObsolete.Value = currentSolution.IsObsolete;
                if (IsObsolete.Value)
                {
                    IsObsolete.IsApplicable = true;
                }
                else
                {
                    IsObsolete.IsApplicable = false;
                }
            }
        }

        #region Design data building

        /// <summary>
        /// Builds a complete circuit breaker solution from the first matching catalogue row.
        /// Returns null when no row matches or when the row's industrial and household flags are
        /// inconsistent.
        /// </summary>
        public static Solution BuildDbSolutionFromUserSelection(IProtectionChoice wishes, SwitchgearStandardTypeOf standard, Int32 voltage)
        {
            Polarity polarity = new Polarity(PolesConvertor.GetString(wishes.Poles));
            DataTable designTable = ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearSolutionInformation
            (
                wishes.CircuitBreakerRange,
                wishes.CircuitBreakerDesignation,
                wishes.CircuitBreakerRating,
                polarity.InterruptedPoles,
                polarity.DetectedPoles,
                polarity.NeutralPhaseCsaRatio,
                wishes.ProtectionDesignation,
                wishes.ProtectionRating,
                standard,
                wishes.TripClass
            );

            if (designTable == null || designTable.Rows.Count <= 0)
            {
                return null;
            }

            // When several rows match, only the first is used.
            DataRow designRow = designTable.Rows[0];

            CircuitBreakerSolution designedSolution = ElectricalSolutionRessources.Instance.CircuitBreakerSolutionFactory.CreateCircuitBreakerSolution();
            designedSolution.StandardTypeOf = standard;

            CircuitBreakerDevice breakerDevice = new CircuitBreakerDevice();
            TripUnitDevice protectionDevice = new TripUnitDevice();

            CircuitBreaker circuitBreakerComponent = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
            TripUnit protectionComponent = ElectricalComponentFactory.Instance.CreateTripUnit();

            designedSolution.IsObsolete = (Boolean)designRow["Old"];
            designedSolution.CaseSize = (String)designRow["CBCaseSize"];

            breakerDevice.AddComponentToElectricalComponentCollection(circuitBreakerComponent);
            protectionDevice.AddComponentToElectricalComponentCollection(protectionComponent);

            designedSolution.DeviceCollection.Add(breakerDevice);
            designedSolution.DeviceCollection.Add(protectionDevice);

            designedSolution.BddBreakerId = (Int32)designRow["CBBreakerId"];
            designedSolution.BddBreakerRangeId = (Int32)designRow["CBBreakerRangeId"];
            designedSolution.BddTripUnitId = (Int32)designRow["CBTripUnitId"];

            breakerDevice.Designation.Value = (String)designRow["Designation"];
            breakerDevice.Range.Value = (String)designRow["Range"];

            breakerDevice.VoltageMin = (Int32)designRow["VoltageMin"];
            breakerDevice.VoltageMax = (Int32)designRow["VoltageMax"];

            Boolean isIndustrial = (Boolean)designRow["Industrial"];
            Boolean isHouseHold = (Boolean)designRow["HouseHoldOrAnalog"];

            if (isIndustrial)
            {
                circuitBreakerComponent.StandardTypeOf.Value = SwitchgearStandardTypeOf.IEC.ToString();
            }
            else
            {
                circuitBreakerComponent.StandardTypeOf.Value = SwitchgearStandardTypeOf.Ul.ToString();
            }

            // This second check overrides the first only when the two catalogue flags disagree
            // with each other. A row flagged as both industrial and household, or as neither,
            // raises an error message and yields no solution.
            if (isIndustrial && !isHouseHold)
            {
                circuitBreakerComponent.StandardTypeOf.Value = SwitchgearStandardTypeOf.IEC.ToString();
            }
            else if (!isIndustrial && isHouseHold)
            {
                circuitBreakerComponent.StandardTypeOf.Value = SwitchgearStandardTypeOf.Ul.ToString();
            }
            else if (!isIndustrial && !isHouseHold)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.Error, new LocalizedMessage("ManualChoiceController.Error.ManualChoiceController.Error.ManualChoiceNeitherHouseAndIndustrial", NeutralDictionaryAccessor.Instance));
                return null;
            }
            else if (isIndustrial && isHouseHold)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.Error, new LocalizedMessage("ManualChoiceController.Error.ManualChoiceController.Error.ManualChoiceController.Error.ManualChoiceBothHouseAndIndustrial", NeutralDictionaryAccessor.Instance));
                return null;
            }

            if ((Boolean)designRow["Withdrawable"])
            {
                designedSolution.IsWithdrawable = true;
            }
            else
            {
                designedSolution.IsWithdrawable = false;
            }

            if ((Boolean)designRow["MotorMechanism"])
            {
                designedSolution.HasMotorMechanism = true;
            }
            else
            {
                designedSolution.HasMotorMechanism = false;
            }

            SwitchgearMesure mesureProperty = (SwitchgearMesure)designRow["MesureFlags"];
            circuitBreakerComponent.Mesure.Value = mesureProperty.ToString();

            // Only one breaking capacity is filled in, and the other is forced to zero. Industrial
            // breakers get Icu and the rest get Icn, both looked up for the given voltage.
            // EndPropertiesUpdate reads Icu for IEC and Icn for UL.
            if (isIndustrial)
            {
                circuitBreakerComponent.Icn.Value = 0.0;
                circuitBreakerComponent.Icu.Value = ManualChoiceSwitchgearRuntimeDatabase.GetCircuitBreakerIndustrialBreakingCapacity(designedSolution.BddBreakerId, voltage);
            }
            else
            {
                circuitBreakerComponent.Icu.Value = 0.0;
                circuitBreakerComponent.Icn.Value = ManualChoiceSwitchgearRuntimeDatabase.GetCircuitBreakerDomesticBreakingCapacity(designedSolution.BddBreakerId, voltage);
            }

            // Ir and the trip unit rating take the user's requested protection rating, while the
            // breaker's InPhase takes the catalogue rating.
            circuitBreakerComponent.Ir.Value = wishes.ProtectionRating;
            designedSolution.IBreakDevice.CircuitBreakerComponent.InPhase.Value = (Double)designRow["Rating"];

            // StartClass is optional, so a missing column or a DBNull value leaves the trip class
            // unset.
            if (designRow.Table.Columns.Contains("StartClass") && designRow["StartClass"] != System.DBNull.Value)
            {
                designedSolution.IBreakDevice.CircuitBreakerComponent.TripClass.Value = (String)designRow["StartClass"];
            }

            designedSolution.NeutralPhaseRatioCapacity = (NeutralPhaseRatioCapacityEnum)designRow["NeutralTypeFlags"];
            circuitBreakerComponent.InterruptedPoles.Value = polarity.InterruptedPoles;

            protectionDevice.Designation.Value = (String)designRow["ProtectDesignation"];

            // get the bit mask stored in the database.
            protectionComponent.Applications.Value = 0;
            // Applications is cleared first so the flags from the row replace the old value
            // instead of adding to it.
            protectionComponent.SetApplicationTypeList((Int32)designRow["ApplicationFlags"]);

            // insert the neutral type & CSA ratio into the design solution object.
            designedSolution.NeutralPhaseRatio = polarity.NeutralPhaseCsaRatio;

            // The database value is used as is only for the TimeNeutral4th0th ratio. For every
            // other neutral ratio one pole is taken off, so a row storing 4 gives 3 detected poles
            // here.
            if (designedSolution.NeutralPhaseRatio != NeutralPhaseRatioEnum.TimeNeutral4th0th)
            {
                // Decrease the number of detected pole by 1 because it was incorrectly calculated
                protectionComponent.DetectedPoles.Value = (Int32)designRow["DetectedPoles"] - 1;
            }
            else
            {
                // Detected poles is the good value
                protectionComponent.DetectedPoles.Value = (Int32)designRow["DetectedPoles"];
            }

            // insert the trip unit size in the protective device comments.
            designedSolution.IProtectDevice.TripUnitComponent.InPhase.Value = wishes.ProtectionRating;
            designedSolution.NeutralPhaseRatio = polarity.NeutralPhaseCsaRatio;
            return designedSolution;
        }

        protected override Solution BuildAlternateSolutionFromUserSelection()
        {
            // Alternate solutions keep the contextual voltage unchanged, so CurrentVoltage is
            // reset here in case a catalogue build converted it earlier.
            this.CurrentVoltage = this.ContextualVoltage;

            return base.BuildAlternateSolutionFromUserSelection();
        }

        protected override Solution BuildDbSolutionFromUserSelection()
        {
            ProtectionWishes wishes = new ProtectionWishes
            (
                this.Range.Value,
                this.BreakDeviceDesignation.Value,
                this.Rating.Value,
                PolesConvertor.GetPoleEnum(this.PolesCount.Value),
                this.ProtectDeviceDesignation.Value,
                this.ProtectionRating.Value,
                this.TripClass.Value
            );

            // A phase-to-phase context is converted to its phase-to-neutral equivalent before the
            // breaking capacity is looked up. Listeners are told the working voltage through
            // CurrentVoltageChanged before the solution is built.
            this.CurrentVoltage = this.ContextualVoltage;
            // This fix is requested to get the correct voltage when the protection rating is based on PN
            if (this.ContextualPolarity == PolarityEnumeration.PhasePhase)
            {
                CurrentVoltage = (int)SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage(this.ContextualVoltage);
            }

            if (this.CurrentVoltageChanged != null)
            {
                this.CurrentVoltageChanged(this, null);
            }

            SwitchgearStandardTypeOf standard = (SwitchgearStandardTypeOf)Enum.Parse(typeof(SwitchgearStandardTypeOf), StandardTypeOf.Value);
            return BuildDbSolutionFromUserSelection(wishes, standard, this.CurrentVoltage);
        }

        /// <summary>
        /// Matches on every choice including trip class, and yields at most one id. Ordering by id
        /// makes the pick repeatable when several solutions match.
        /// </summary>
        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            SwitchgearStandardTypeOf standard = (SwitchgearStandardTypeOf)Enum.Parse(typeof(SwitchgearStandardTypeOf), StandardTypeOf.Value);
            return this.solutionsSelectionValuesListItem.OrderBy(selection => selection.SolutionId).Where(selection => selection.Standard == standard && selection.Range == this.Range.Value && selection.BreakDeviceDesignation == this.BreakDeviceDesignation.Value && selection.Rating == this.Rating.Value && selection.Poles == this.PolesCount.Value && selection.ProtectDeviceDesignation == this.ProtectDeviceDesignation.Value && selection.ProtectionRating == this.ProtectionRating.Value && selection.TripClass == this.TripClass.Value).Select(selection => selection.SolutionId).Distinct().Take(1);
        }

        #endregion Design data building
    }
}
