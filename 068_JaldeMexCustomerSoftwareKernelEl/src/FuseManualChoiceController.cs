namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    #region Using Directive(s)

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
    using NeutralDictionaryAccessor = JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities.NeutralDictionaryAccessor;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    #endregion

    /// <summary>
    /// Class which handles manual user choice concerning fuse combination units
    /// </summary>
    public class FuseManualChoiceController : ManualChoiceController
    {
        #region Private Variables

        /// <summary>
        /// Internal variable for FuseType
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseType = null;

        /// <summary>
        /// Internal variable for FuseTechnology
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseTechnology = null;

        /// <summary>
        /// Internal variable for NominalBreakingCapacity
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _breakingCapacity = null;

        /// <summary>
        /// Internal variable for FuseCarrierSize
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseSize = null;

        /// <summary>
        /// Internal variable for PhaseRating
        /// </summary>
        private ManualChoiceDoubleCollectionElectricalProperty _phaseRating = null;

        /// <summary>
        /// Internal variable for HasNeutralFuse
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _hasNeutralFuse = null;

        /// <summary>
        /// Internal variable for NeutralRating
        /// </summary>
        private ManualChoiceDoubleCollectionElectricalProperty _neutralRating = null;
      
        /// <summary>
        /// Internal variable concerning if the Fuse combination unit has a carrier
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _hasFuseCarrier = null;

        /// <summary>
        /// Internal variable concerning the Fuse Carrier Range
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseCarrierRange = null;

        /// <summary>
        /// Internal variable concerning the Fuse Carrier Designation
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseCarrierDesignation = null;

        /// <summary>
        /// Internal variable concerning the Fuse Carrier Polarity
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseCarrierPolarity = null;

        /// <summary>
        /// Internal variable concerning if the Fuse Carrier is Inter
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseCarrierIsInter = null;

        /// <summary>
        /// Internal variable concerning if the Fuse Carrier is Mobile
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseCarrierIsMobil = null;

        /// <summary>
        /// Internal variable concerning if the Fuse Carrier is Section
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _fuseCarrierIsSect = null;

        /// <summary>
        /// Internal voltage property
        /// </summary>
        private double _voltage;

        /// <summary>
        /// Details description for Fuse category of values
        /// </summary>
        private FuseManualChoiceDataList _fuseSelectionDataListItem = null;

        /// <summary>
        /// Build a list of SelectionValues for Fuse 
        /// </summary>
        private List<SelectionValues> _fuseSelectionValuesListItem;

        #endregion Private Variables

        #region Public Properties
        /// <summary>
        /// Implementation of ContextualVoltage for a fuse manual choice controller
        /// Set by constructor
        /// </summary>
        public int ContextualVoltage { get; private set; }

        /// <summary>
        /// Implementation of ControllerLabel for a fuse manual choice controller
        /// </summary>
        public override string ControllerLabel
        {
            get
            {
                // The contextual voltage is formatted with the current culture and inserted into
                // the localized label. For example, 400 gives "400" in the label text.
                return NeutralDictionaryAccessor.Instance.GetString("ManualChoiceController.ControllerLabel.FuseCombinationUnit", new string[] { ContextualVoltage.ToString(CultureInfo.CurrentCulture) });
            }
        }

        /// <summary>
        /// Implementation of ElectricalPropertyKeyPrefix for a fuse manual choice controller
        /// </summary>
        protected override string ElectricalPropertyKeyPrefix
        {
            get
            {
                // Prefix joined to the names given to BuildStringCollectionProperty and
                // BuildDoubleCollectionProperty. It forms the keys of the electrical properties of
                // this controller.
                return "FCU.MAN.ATT.";
            }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseType.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseType
        {
            get { return this._fuseType; }
            set { this._fuseType = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseTechnology.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseTechnology
        {
            get { return this._fuseTechnology; }
            set { this._fuseTechnology = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseSize.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseSize
        {
            get { return this._fuseSize; }
            set { this._fuseSize = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty HasNeutralFuse.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty HasNeutralFuse
        {
            get { return this._hasNeutralFuse; }
            set { this._hasNeutralFuse = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty HasFuseCarrier.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty HasFuseCarrier
        {
            get { return this._hasFuseCarrier; }
            set { this._hasFuseCarrier = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseBreakingCapacity.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty BreakingCapacity
        {
            get { return this._breakingCapacity; }
            set { this._breakingCapacity = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseCarrierRange.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseCarrierRange
        {
            get { return this._fuseCarrierRange; }
            set { this._fuseCarrierRange = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseCarrierDesignation.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseCarrierDesignation
        {
            get { return this._fuseCarrierDesignation; }
            set { this._fuseCarrierDesignation = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseCarrierPolarity.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseCarrierPolarity
        {
            get { return this._fuseCarrierPolarity; }
            set { this._fuseCarrierPolarity = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseCarrierIsInter.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseCarrierIsInter
        {
            get { return this._fuseCarrierIsInter; }
            set { this._fuseCarrierIsInter = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseCarrierIsMobil.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseCarrierIsMobil
        {
            get { return this._fuseCarrierIsMobil; }
            set { this._fuseCarrierIsMobil = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty FuseCarrierIsSect.
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty FuseCarrierIsSect
        {
            get { return this._fuseCarrierIsSect; }
            set { this._fuseCarrierIsSect = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty PhaseRating.
        /// </summary>
        public ManualChoiceDoubleCollectionElectricalProperty PhaseRating
        {
            get { return this._phaseRating; }
            set { this._phaseRating = value; }
        }

        /// <summary>
        /// Property for the ElectricalProperty NeutralRating.
        /// </summary>
        public ManualChoiceDoubleCollectionElectricalProperty NeutralRating
        {
            get { return this._neutralRating; }
            set { this._neutralRating = value; }
        }

        #endregion Public Properties        

        #region Construction

        /// <summary>
        /// Initializes a new instance of the FuseManualChoiceController class.
        /// </summary>
        /// <param name="theSolutionCollection">Alternate solution collection.</param>
        /// <param name="contextualVoltage">The contextual voltage</param>
        public FuseManualChoiceController(SolutionCollection theSolutionCollection, int contextualVoltage)
            : this(theSolutionCollection)
        {
            // ContextualVoltage feeds the controller label. _voltage holds the same value as a
            // double and is passed to the catalogue query in BuildDbSolutionFromUserSelection.
            // With the one-argument constructor both stay 0.
            this.ContextualVoltage = contextualVoltage;
            this._voltage = contextualVoltage;
        }

        /// <summary>
        /// Initializes a new instance of the FuseManualChoiceController class.
        /// </summary>
        /// <param name="theSolutionCollection"> The Solution Collection</param>        
        public FuseManualChoiceController(SolutionCollection theSolutionCollection)
            : base(ManualChoiceControllerTypeEnumeration.FuseCombinationUnit)
        {
            // Must run before BuildSelectionsListsWithSolutionList, which enumerates
            // AlternateSolutionsCollection rather than the parameter.
            InitializeAlternateSolutionsCollection(theSolutionCollection);

            // Every property must exist before the selection lists are filled, the lower
            // properties are updated and the value-changed subscription is made. All of those read
            // the fields set here, and the fields start as null.
            BuildProperties();

            // Without a solution collection, _fuseSelectionDataListItem and
            // _fuseSelectionValuesListItem stay null. Only the full-catalogue branch of
            // GetListOfValues reads no selection list.
            if (theSolutionCollection != null)
                BuildSelectionsListsWithSolutionList();

            // Initalize High Level Properties
            this.UpdateAllLowerProperties(null);
        }        

        /// <summary>
        /// Build all the Electrical properties for the fuse manual choice controller.
        /// </summary>
        private void BuildProperties()
        {
            #region High Level Construction

            // Property names here are key suffixes. Changing one changes the key built from
            // ElectricalPropertyKeyPrefix.
            this._hasFuseCarrier = BuildStringCollectionProperty("HasFuseCarrier");
            this._hasNeutralFuse = BuildStringCollectionProperty("HasNeutralFuse");

            this._fuseTechnology = BuildStringCollectionProperty("FuseTechnology");
            this._fuseType = BuildStringCollectionProperty("TypeOf");
            this._fuseSize = BuildStringCollectionProperty("FuseSize");
            this._phaseRating = BuildDoubleCollectionProperty("PhaseRating");
            this._neutralRating = BuildDoubleCollectionProperty("NeutralRating");

            this._fuseCarrierRange = BuildStringCollectionProperty("FuseCarrierRange");
            this._fuseCarrierDesignation = BuildStringCollectionProperty("FuseCarrierDesignation");
            this._fuseCarrierPolarity = BuildStringCollectionProperty("FuseCarrierPolarity");

            this._breakingCapacity = BuildStringCollectionProperty("BreakingCapacity");

            this._fuseCarrierIsMobil = BuildStringCollectionProperty("FuseCarrierIsMobil");
            this._fuseCarrierIsSect = BuildStringCollectionProperty("FuseCarrierIsSect");
            this._fuseCarrierIsInter = BuildStringCollectionProperty("FuseCarrierIsInter");

            #endregion High Level Construction

            #region Apply custom specification

            // Only range, designation and polarity are tagged as component 1. The carrier flags
            // IsInter, IsMobil and IsSect keep the default component number.
            this._fuseCarrierRange.ComponentNumber = 1;
            this._fuseCarrierDesignation.ComponentNumber = 1;
            this._fuseCarrierPolarity.ComponentNumber = 1;

            #endregion Apply custom specification

            #region Apply Order

            // Choose Order
            ChooseOrderList.Add(this.HasFuseCarrier);
            // The order of ChooseOrderList is the order in which the user is asked.
            // GetListOfValues filters each property on those asked before it, so reordering
            // changes which filters apply.
            ChooseOrderList.Add(this.HasNeutralFuse);

            ChooseOrderList.Add(this.FuseTechnology);
            ChooseOrderList.Add(this.FuseType);
            ChooseOrderList.Add(this.FuseSize);

            ChooseOrderList.Add(this.PhaseRating);
            ChooseOrderList.Add(this.NeutralRating);

            // The carrier choices come last because their lists are read from carriers that match
            // an already chosen fuse.
            ChooseOrderList.Add(this.FuseCarrierRange);
            ChooseOrderList.Add(this.FuseCarrierDesignation);
            ChooseOrderList.Add(this.FuseCarrierPolarity);

            #endregion Apply Order

            // Subscribing is the last step, so building and ordering the properties raises no
            // value-changed handling.
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Update the applicaïbility of the properties, depending on their value.
        /// </summary>
        protected override void UpdateIsApplicableProperties()
        {
            // Update IsApplicable Electrical Properties
            if (Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture))
            {
                // With a carrier, all six carrier properties become applicable. Convert.ToBoolean
                // on a null string gives false, so an unset HasFuseCarrier hides them. Any text
                // other than "True" or "False" throws FormatException.
                this.FuseCarrierPolarity.IsApplicable = true;
                this.FuseCarrierRange.IsApplicable = true;
                this.FuseCarrierDesignation.IsApplicable = true;
                this.FuseCarrierIsInter.IsApplicable = true;
                this.FuseCarrierIsMobil.IsApplicable = true;
                this.FuseCarrierIsSect.IsApplicable = true;
            }
            else
            {
                this.FuseCarrierPolarity.IsApplicable = false;
                this.FuseCarrierRange.IsApplicable = false;
                this.FuseCarrierDesignation.IsApplicable = false;
                this.FuseCarrierIsInter.IsApplicable = false;
                this.FuseCarrierIsMobil.IsApplicable = false;
                this.FuseCarrierIsSect.IsApplicable = false;
            }

            // NeutralRating is applicable only when a neutral fuse is chosen. A null value counts
            // as false here, as it does for the carrier flag.
            if (Convert.ToBoolean(this.HasNeutralFuse.Value, CultureInfo.CurrentCulture))
            {
                this.NeutralRating.IsApplicable = true;
            }
            else
            {
                this.NeutralRating.IsApplicable = false;
            }

            // Reset all order lists
            this.ResultOrderList.Clear();
        }

        /// <summary>
        /// Return a list of value string depending on an electrical property.
        /// </summary>
        /// <param name="electricalProperty">An electrical property.</param>
        /// <returns>Returns a list of values.</returns>
        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<string> theStringList = new List<string>();

            // Values come from the whole product catalogue in full-catalogue mode. Otherwise they
            // come only from the alternative solutions gathered in the constructor.
            if (this.IsFullDatabaseCatalog)
            {
                // The catalogue fuse list is read on every call, for every property, before the
                // branch for the property is picked.
                List<FuseOfferMainData> dataList = FuseCombinationUnitRuntimeDatabase.ReadFuseOfferData(-1, -1);

                if (this.HasFuseCarrier != null && System.Convert.ToBoolean(this.HasFuseCarrier.Value, System.Globalization.CultureInfo.CurrentCulture))
                {
                    dataList = FuseCombinationUnitRuntimeDatabase.ReadFuseWithoutFuseCarrierOfferData(-1, -1);
                }

                try
                {
                    // Each branch compares object references, so only the property instances built
                    // by this controller match.
                    if (electricalProperty == this.HasFuseCarrier)
                    {
                        // Under the AustraliaCenelec regulation area only "False" is offered. A
                        // carrier, or a neutral fuse below, cannot be chosen there.
                        if (ElectricalResourcesResources.Instance.RegulationAreaSetting != "AustraliaCenelec")
                            theStringList.Add("True");
                        theStringList.Add("False");
                    }
                    else if (electricalProperty == this.HasNeutralFuse)
                    {
                        // These null checks test the property objects, not their values. Once the
                        // constructor has run they always pass, so the lists do not depend on
                        // earlier values being set.
                        if (this.HasFuseCarrier != null)
                        {
                            if (ElectricalResourcesResources.Instance.RegulationAreaSetting != "AustraliaCenelec")
                                theStringList.Add("True");
                            theStringList.Add("False");
                        }
                    }
                    else if (electricalProperty == this.FuseTechnology)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null)
                        {
                            // Distinct keeps the first occurrence of each value in source order,
                            // so the order follows the catalogue rows.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuse in dataList select fuse.FuseTechnology.ToString()).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseType)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null && this.FuseTechnology != null)
                        {
                            // The filter compares the enum text of each row with the ToString of
                            // the chosen property. It matches only if that ToString yields the
                            // same text as the enum name.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuse in dataList where fuse.FuseTechnology.ToString() == this.FuseTechnology.ToString() select fuse.FuseType.ToString()).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseSize)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null && this.FuseTechnology != null && this.FuseType != null && this.PhaseRating != null && this.NeutralRating != null)
                        {
                            // The order is taken from FuseSize before conversion to text, and
                            // Distinct then keeps that order.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuse in dataList where fuse.FuseTechnology.ToString() == this.FuseTechnology.ToString() && fuse.FuseType.ToString() == this.FuseType.ToString() orderby fuse.FuseSize select fuse.FuseSize.ToString()).Distinct());
                        }
                    }
                    else if (electricalProperty == this.PhaseRating)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null && this.FuseTechnology != null && this.FuseType != null)
                        {
                            // The sort uses the numeric Rating, so for example 6, 10, 16 stay in
                            // that order rather than "10", "16", "6" as text. The text is then
                            // formatted with the current culture, and the same formatting is used
                            // when the chosen rating is compared later.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuse in dataList where fuse.FuseTechnology.ToString() == this.FuseTechnology.ToString() && fuse.FuseType.ToString() == this.FuseType.ToString() && fuse.FuseSize.ToString() == this.FuseSize.ToString() orderby fuse.Rating select fuse.Rating.ToString(System.Globalization.CultureInfo.CurrentCulture)).Distinct());
                        }
                    }
                    else if (electricalProperty == this.NeutralRating)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null && this.FuseTechnology != null && this.FuseType != null && this.PhaseRating != null)
                        {
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuse in dataList where fuse.FuseTechnology.ToString() == this.FuseTechnology.ToString() && fuse.FuseType.ToString() == this.FuseType.ToString() && fuse.FuseSize.ToString() == this.FuseSize.ToString() orderby fuse.Rating select fuse.Rating.ToString(System.Globalization.CultureInfo.CurrentCulture)).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseCarrierRange)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null && this.FuseTechnology != null && this.FuseType != null && this.PhaseRating != null && this.NeutralRating != null && this.FuseSize != null)
                        {
                            // The chosen fuse is found by technology, type, size and phase rating
                            // compared as current-culture text, and only the first matching FuseId
                            // is used for the carrier lookup. First throws
                            // InvalidOperationException when no catalogue fuse matches, and the
                            // catch below passes it on.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuseCarrier in FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferData(dataList.Where(fuse => fuse.FuseTechnology.ToString() == this.FuseTechnology.ToString() && fuse.FuseType.ToString() == this.FuseType.ToString() && fuse.FuseSize.ToString() == this.FuseSize.ToString() && fuse.Rating.ToString(System.Globalization.CultureInfo.CurrentCulture) == this.PhaseRating.ToString()).Select(fuse => fuse.FuseId).First(), true) select fuseCarrier.FuseCarrierRange.ToString()).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseCarrierDesignation)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null && this.FuseTechnology != null && this.FuseType != null && this.PhaseRating != null && this.NeutralRating != null && this.FuseSize != null && this.FuseCarrierRange != null)
                        {
                            // The carrier rows come from the same first matching fuse as the range
                            // list. Only those in the chosen range are kept.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuseCarrier in FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferData(dataList.Where(fuse => fuse.FuseTechnology.ToString() == this.FuseTechnology.ToString() && fuse.FuseType.ToString() == this.FuseType.ToString() && fuse.FuseSize.ToString() == this.FuseSize.ToString() && fuse.Rating.ToString(System.Globalization.CultureInfo.CurrentCulture) == this.PhaseRating.ToString()).Select(fuse => fuse.FuseId).First(), true) where fuseCarrier.FuseCarrierRange.ToString() == this.FuseCarrierRange.ToString() select fuseCarrier.FuseCarrierDesignation.ToString()).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseCarrierPolarity)
                    {
                        if (this.HasFuseCarrier != null && this.HasNeutralFuse != null && this.FuseTechnology != null && this.FuseType != null && this.PhaseRating != null && this.NeutralRating != null && this.FuseSize != null && this.FuseCarrierRange != null && this.FuseCarrierDesignation != null)
                        {
                            // The polarity list narrows the same carrier rows by both the chosen
                            // range and the chosen designation.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from fuseCarrier in FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferData(dataList.Where(fuse => fuse.FuseTechnology.ToString() == this.FuseTechnology.ToString() && fuse.FuseType.ToString() == this.FuseType.ToString() && fuse.FuseSize.ToString() == this.FuseSize.ToString() && fuse.Rating.ToString(System.Globalization.CultureInfo.CurrentCulture) == this.PhaseRating.ToString()).Select(fuse => fuse.FuseId).First(), true) where fuseCarrier.FuseCarrierRange.ToString() == this.FuseCarrierRange.ToString() && fuseCarrier.FuseCarrierDesignation.ToString() == this.FuseCarrierDesignation.ToString() select fuseCarrier.Polarity.ToString()).Distinct());
                        }
                    }
                }
                catch (Exception)
                {
                    // A bare throw rethrows the exception with its original stack trace, so
                    // callers see the failure from the query itself.
                    throw;
                }
            }
            else
            {
                theStringList = new List<string>();

                try
                {
                    if (electricalProperty == this.HasFuseCarrier)
                    {
                        // The first choice offers only the carrier flags present among the
                        // alternative solutions. If all alternatives have a carrier, only "True"
                        // is listed.
                        theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem select selection.HasFuseCarrier).Distinct());
                    }
                    else if (electricalProperty == this.HasNeutralFuse)
                    {
                        // This branch tests the Value of the earlier choices. The catalogue branch
                        // tests only the objects.
                        if (this.HasFuseCarrier.Value != null)
                        {
                            // The stored bool is formatted with the current culture and compared
                            // with the text of the chosen property, so "True" matches only a
                            // property whose text is exactly "True".
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem where selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() select selection.HasNeutralFuse).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseTechnology)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null)
                        {
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem where selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString() && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() select selection.FuseTechnology.ToString()).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseType)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null && this.FuseTechnology.Value != null)
                        {
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem where selection.FuseTechnology.ToString() == this.FuseTechnology.ToString() && selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString() && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() select selection.FuseType.ToString()).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseSize)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null && this.FuseTechnology.Value != null && this.FuseType.Value != null && this.NeutralRating != null && this.PhaseRating != null)
                        {
                            // FuseSize is a string in SelectionValues, so the sort is by text. For
                            // example, "10" comes before "2".
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem
                                                                                                         where selection.FuseTechnology.ToString() == this.FuseTechnology.ToString() && selection.FuseType.ToString() == this.FuseType.ToString() && selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString()
                                                                                                         && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() orderby selection.FuseSize select selection.FuseSize).Distinct());
                        }
                    }
                    else if (electricalProperty == this.PhaseRating)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null && this.FuseTechnology.Value != null && this.FuseType.Value != null)
                        {
                            // PhaseRating is a double here, so the sort is numeric before the
                            // values become strings.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem where selection.FuseTechnology.ToString() == this.FuseTechnology.ToString() && selection.FuseType.ToString() == this.FuseType.ToString() && selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString() && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() && selection.FuseSize.ToString() == this.FuseSize.ToString() orderby selection.PhaseRating select selection.PhaseRating).Distinct());
                        }
                    }
                    else if (electricalProperty == this.NeutralRating)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null && this.FuseTechnology.Value != null && this.FuseType.Value != null && this.PhaseRating != null)
                        {
                            // The neutral ratings are limited to alternatives that share every
                            // earlier choice, including the chosen phase rating compared as
                            // current-culture text.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem where selection.FuseTechnology.ToString() == this.FuseTechnology.ToString() && selection.FuseType.ToString() == this.FuseType.ToString() && selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString() && selection.PhaseRating.ToString(CultureInfo.CurrentCulture) == this.PhaseRating.ToString() && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() && selection.FuseSize.ToString() == this.FuseSize.ToString() orderby selection.NeutralRating select selection.NeutralRating).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseCarrierRange)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null && this.FuseTechnology.Value != null && this.FuseType.Value != null && this.NeutralRating != null && this.PhaseRating != null && this.FuseSize != null)
                        {
                            // Carrier ranges come only from alternatives that match every fuse
                            // choice. Alternatives without a carrier hold a null range.
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem
                                                                                                         where selection.FuseTechnology.ToString() == this.FuseTechnology.ToString() && selection.FuseType.ToString() == this.FuseType.ToString() && selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString()
                                                                                                         && selection.PhaseRating.ToString(CultureInfo.CurrentCulture) == this.PhaseRating.ToString() && selection.NeutralRating.ToString(CultureInfo.CurrentCulture) == this.NeutralRating.ToString() && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() && selection.FuseSize.ToString() == this.FuseSize.ToString() select selection.FuseCarrierRange).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseCarrierDesignation)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null && this.FuseTechnology.Value != null && this.FuseType.Value != null && this.NeutralRating != null && this.PhaseRating != null && this.FuseSize != null && this.FuseCarrierRange != null)
                        {
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem
                                                                                                         where selection.FuseTechnology.ToString() == this.FuseTechnology.ToString() && selection.FuseType.ToString() == this.FuseType.ToString() && selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString()
                                                                                                         && selection.PhaseRating.ToString(CultureInfo.CurrentCulture) == this.PhaseRating.ToString() && selection.NeutralRating.ToString(CultureInfo.CurrentCulture) == this.NeutralRating.ToString() && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() && selection.FuseSize.ToString() == this.FuseSize.ToString()
                                                                                                         && selection.FuseCarrierRange.ToString() == this.FuseCarrierRange.ToString() select selection.FuseCarrierDesignation).Distinct());
                        }
                    }
                    else if (electricalProperty == this.FuseCarrierPolarity)
                    {
                        if (this.HasFuseCarrier.Value != null && this.HasNeutralFuse.Value != null && this.FuseTechnology.Value != null && this.FuseType.Value != null && this.NeutralRating != null && this.PhaseRating != null && this.FuseSize != null && this.FuseCarrierRange != null && this.FuseCarrierDesignation != null)
                        {
                            theStringList = PropertiesSelectorController.ConvertIEnumerableToStringList((from selection in this._fuseSelectionDataListItem
                                                                                                         where selection.FuseTechnology.ToString() == this.FuseTechnology.ToString() && selection.FuseType.ToString() == this.FuseType.ToString() && selection.HasNeutralFuse.ToString(CultureInfo.CurrentCulture) == this.HasNeutralFuse.ToString()
                                                                                                         && selection.PhaseRating.ToString(CultureInfo.CurrentCulture) == this.PhaseRating.ToString() && selection.NeutralRating.ToString(CultureInfo.CurrentCulture) == this.NeutralRating.ToString() && selection.HasFuseCarrier.ToString(CultureInfo.CurrentCulture) == this.HasFuseCarrier.ToString() && selection.FuseSize.ToString() == this.FuseSize.ToString()
                                                                                                         && selection.FuseCarrierRange.ToString() == this.FuseCarrierRange.ToString() && selection.FuseCarrierDesignation.ToString() == this.FuseCarrierDesignation.ToString() select selection.FuseCarrierPolarity).Distinct());
                        }
                    }                    
                }
                catch (Exception)
                {
                    throw;
                }                
            }

            return theStringList;
        }

        /// <summary>
        /// Check if all properties has a value or not.
        /// </summary>
        /// <returns>Returns true if no properties value is NULL. Otherwise return false.</returns>
        public override bool CheckRequiredData()
        {
            // The &= operator evaluates every check, even after one fails, so each property gets
            // its own required-data check.
            bool returnValue = true;

            returnValue &= PropertiesSelectorController.CheckRequiredData(this.HasFuseCarrier);
            returnValue &= PropertiesSelectorController.CheckRequiredData(this.HasNeutralFuse);

            returnValue &= PropertiesSelectorController.CheckRequiredData(this.FuseTechnology);
            returnValue &= PropertiesSelectorController.CheckRequiredData(this.FuseType);
            returnValue &= PropertiesSelectorController.CheckRequiredData(this.FuseSize);
            returnValue &= PropertiesSelectorController.CheckRequiredData(this.PhaseRating);

            // Convert.ToBoolean accepts "True" or "False" in any letter case. A null value gives
            // false, and the missing value has already made the result false above.
            if (Convert.ToBoolean(this.HasNeutralFuse.Value, CultureInfo.CurrentCulture))
            {
                returnValue &= PropertiesSelectorController.CheckRequiredData(this.NeutralRating);
            }

            // The carrier fields are required only when a carrier is chosen. NeutralRating above
            // follows the same rule for the neutral fuse.
            if (Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture))
            {
                returnValue &= PropertiesSelectorController.CheckRequiredData(this.FuseCarrierRange);
                returnValue &= PropertiesSelectorController.CheckRequiredData(this.FuseCarrierDesignation);
                returnValue &= PropertiesSelectorController.CheckRequiredData(this.FuseCarrierPolarity);
            }

            return returnValue;
        }

        /// <summary>
        /// Optimize the set of available values of each component for one special machine
        /// </summary>
        /// <param name="theSolution">Solution inscance.</param>
        /// <param name="theElectricalComponent">electrical component.</param>
        /// <returns>Returns true if manualchoice properties are initialized by all component properties, Otherwise return false.</returns>
        public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            bool returnValue = false;
            FuseCombinationUnitSolution fuseSolution = theSolution as FuseCombinationUnitSolution;

            if (fuseSolution != null)
            {
                // The bool is stored as its text, "True" or "False", which the Convert.ToBoolean
                // and bool.Parse calls in this class read back.
                this.HasFuseCarrier.Value = fuseSolution.HasFuseCarrier.ToString();
                this.HasNeutralFuse.Value = fuseSolution.HasNeutralFuse.ToString();
                // The second result list, which holds the carrier details, is shown only for a
                // solution with a carrier.
                this.HasSecondResultOrderList = Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture);

                this.FuseTechnology.Value = fuseSolution.FuseTechnology.ToString();
                this.FuseType.Value = fuseSolution.FuseType.ToString();
                this.FuseSize.Value = fuseSolution.FuseSize.ToString();
                this.PhaseRating.Value = fuseSolution.PhaseRating;
                this.NeutralRating.Value = fuseSolution.NeutralRating;
                // The breaking capacity is shown as a current-culture string and is not a user
                // choice.
                this.BreakingCapacity.Value = fuseSolution.PhaseBreakingCapacity.ToString(CultureInfo.CurrentCulture);

                if (Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture))
                {
                    List<FuseCarrierOfferMainData> dataList = FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferData(fuseSolution.FuseCarrierId);

                    // The carrier flags are copied only when exactly one carrier row is found for
                    // the id. If none or several are found, the flags keep their previous values.
                    if (dataList.Count == 1)
                    {
                        this.FuseCarrierIsInter.Value = dataList[0].IsInter.ToString();
                        this.FuseCarrierIsMobil.Value = dataList[0].IsMobil.ToString();
                        this.FuseCarrierIsSect.Value = dataList[0].IsSect.ToString();
                    }

                    // The range, designation and polarity come from the solution, not from the
                    // carrier row read above.
                    this.FuseCarrierRange.Value = fuseSolution.FuseCarrierRange.ToString();
                    this.FuseCarrierDesignation.Value = fuseSolution.FuseCarrierDesignation.ToString();
                    this.FuseCarrierPolarity.Value = fuseSolution.FuseCarrierPolarity.ToString();
                }

                // True means the solution was a fuse combination unit. Any other solution type
                // leaves every property unchanged and returns false.
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Initialize Manual Choice properties with the solution wishes.
        /// </summary>
        /// <param name="theSolutionWishes">Solution Wishes instance.</param>
        /// <param name="theElectricalComponent">Electrical Component instance.</param>
        /// <returns>Returns true if manual choice properties are initialized by all solution wishes properties, Otherwise return false.</returns>        
        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            bool returnValue = false;
            FuseSolutionWishes fuseSolutionWishes = theSolutionWishes as FuseSolutionWishes;

            if (fuseSolutionWishes != null)
            {
                // Mirrors InitWithSolution, but technology, type, size and carrier fields are
                // taken from the wishes as they are, without ToString.
                this.HasFuseCarrier.Value = fuseSolutionWishes.HasFuseCarrier.ToString();
                this.HasNeutralFuse.Value = fuseSolutionWishes.HasNeutralFuse.ToString();
                this.HasSecondResultOrderList = Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture);

                this.FuseTechnology.Value = fuseSolutionWishes.FuseTechnology;
                this.FuseType.Value = fuseSolutionWishes.FuseType;
                this.FuseSize.Value = fuseSolutionWishes.FuseSize;
                this.PhaseRating.Value = fuseSolutionWishes.PhaseRating;
                this.NeutralRating.Value = fuseSolutionWishes.NeutralRating;
                this.BreakingCapacity.Value = fuseSolutionWishes.BreakingCapacity;
                if (Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture))
                {
                    // The carrier flags are looked up by the carrier id of the wishes. They are
                    // set only if that lookup gives exactly one row.
                    List<FuseCarrierOfferMainData> dataList = FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferData(fuseSolutionWishes.FuseCarrierId);

                    if (dataList.Count == 1)
                    {
                        this.FuseCarrierIsInter.Value = dataList[0].IsInter.ToString();
                        this.FuseCarrierIsMobil.Value = dataList[0].IsMobil.ToString();
                        this.FuseCarrierIsSect.Value = dataList[0].IsSect.ToString();
                    }

                    this.FuseCarrierRange.Value = fuseSolutionWishes.FuseCarrierRange;
                    this.FuseCarrierDesignation.Value = fuseSolutionWishes.FuseCarrierDesignation;
                    this.FuseCarrierPolarity.Value = fuseSolutionWishes.FuseCarrierPolarity;
                }

                // False is returned only when the wishes are not FuseSolutionWishes.
                returnValue = true;
            }

            return returnValue;
        }
        #region Private methods

        #region Initialization Methods

        /// <summary>
        /// Build the selections list from solution collection
        /// </summary>
        private void BuildSelectionsListsWithSolutionList()
        {
            // Both lists receive the same SelectionValues instances. One is used for the offered
            // values and the other to find the matching solution ids.
            this._fuseSelectionDataListItem = new FuseManualChoiceDataList();
            this._fuseSelectionValuesListItem = new List<SelectionValues>();

            // Alternatives that are not fuse combination units are skipped.
            foreach (Solution theSolution in AlternateSolutionsCollection)
            {
                FuseCombinationUnitSolution fuseSolution = theSolution as FuseCombinationUnitSolution;

                if (fuseSolution != null)
                {
                    SelectionValues fuseSelectionValues;

                    if (fuseSolution.HasFuseCarrier)
                    {
                        // A null polarity is stored as an empty string, so the string comparison
                        // in ReadSelectedIdList does not depend on a null polarity.
                        fuseSelectionValues = new SelectionValues()
                        {
                            FuseSize = fuseSolution.FuseSize,
                            FuseTechnology = fuseSolution.FuseTechnology,
                            FuseType = fuseSolution.FuseType,
                            PhaseRating = fuseSolution.PhaseRating,
                            SolutionId = theSolution.Id,
                            NeutralRating = fuseSolution.NeutralRating,
                            HasNeutralFuse = fuseSolution.HasNeutralFuse,
                            HasFuseCarrier = fuseSolution.HasFuseCarrier,
                            FuseCarrierRange = fuseSolution.FuseCarrierRange,
                            FuseCarrierDesignation = fuseSolution.FuseCarrierDesignation,
                            FuseCarrierPolarity = fuseSolution.FuseCarrierPolarity != null ? fuseSolution.FuseCarrierPolarity.ToString() : string.Empty
                        };
                    }
                    else
                    {
                        // Without a carrier, the range, designation and polarity stay null.
                        // ReadSelectedIdList therefore does not compare them in that case.
                        fuseSelectionValues = new SelectionValues()
                        {
                            FuseSize = fuseSolution.FuseSize,
                            FuseTechnology = fuseSolution.FuseTechnology,
                            FuseType = fuseSolution.FuseType,
                            NeutralRating = fuseSolution.NeutralRating,
                            PhaseRating = fuseSolution.PhaseRating,
                            SolutionId = theSolution.Id,
                            HasNeutralFuse = fuseSolution.HasNeutralFuse,
                            HasFuseCarrier = fuseSolution.HasFuseCarrier,                            
                        };
                    }

                    // Add the definition concerning this selection list
                    this._fuseSelectionDataListItem.Add(fuseSelectionValues);
                    this._fuseSelectionValuesListItem.Add(fuseSelectionValues);
                }
            }            
        }       

        #endregion Initialization Methods

        #region Database Viewer Method

        /// <summary>
        /// Method called to create a fuse solution based on a user selection
        /// The solution is not created and filled on the selection and not validated. This means that it has not been stored in the database
        /// This method is called by the database viewer.
        /// </summary>
        /// <param name="wishes">The IFuseProtectionChoice forms the selection informations</param>
        /// <returns>The created solution or NULL in case of error</returns>
        public static Solution BuildDbSolutionFromUserSelection(IFuseProtectionChoice wishes)
        {
            // Call the GetManualChoiceFuseSolutionInformation with the informations from user selection
            System.Data.DataTable solutionTable = FuseCombinationUnitRuntimeDatabase.GetManualChoiceFuseSolutionInformation(false, false, wishes.FuseSize, wishes.FuseTechnology, wishes.FuseType, wishes.FuseRating, 0, string.Empty, string.Empty, null, 0);
            // Null signals that no catalogue row matches the selection, or that the query returned
            // no table.
            if (solutionTable == null || solutionTable.Rows.Count <= 0)
                return null;

            // The DataTable contains a line telling information of a PFCU DataBase Catalog with the given informations
            System.Data.DataRow dr = solutionTable.Rows[0];

            // We have now all the informations for our FuseCombinationUnitSolution
            FuseCombinationUnitSolution fuse = ElectricalSolutionRessources.Instance.FuseCombinationUnitSolutionFactory.CreateFuseCombinationUnitSolution();

            // Direct casts throw InvalidCastException if a column is DBNull or has another type.
            // Enum.Parse throws if the text is not a member name.
            fuse.PhaseFuseId = (int)dr["FuseId"];
            fuse.FuseType = (FuseTypeOf)Enum.Parse(typeof(FuseTypeOf), (string)dr["FuseType"]);
            fuse.FuseTechnology = (FuseTechnologyTypeOf)Enum.Parse(typeof(FuseTechnologyTypeOf), (string)dr["FuseTechnology"]);
            fuse.FuseSize = (string)dr["FuseSize"];
                        
            // The ManualChoiceSolution is always empty of solution or option
            fuse.HasNeutralFuse = false;
            // Neither a neutral fuse nor a carrier is read from the row, because the query was
            // made with both flags false.
            fuse.PhaseRating = (double)dr["PhaseRating"];
            fuse.PhaseBreakingCapacity = (int)dr["PhaseBreakingCapacity"];
            fuse.VoltageMin = (int)dr["VoltageMin"];
            fuse.VoltageMax = (int)dr["VoltageMax"];            
                        
            // The ManualChoicesolution is always empty of solution or option
            fuse.HasFuseCarrier = false;
            
            return fuse;
        }
        #endregion Database Viewer Method
        #region Execute Method

        /// <summary>
        /// Call by ManualChoiceController.Execute() method to create a FuseCombinationUnitSolution
        /// </summary>
        /// <returns>the created solution or null in case of error</returns>
        protected override Solution BuildDbSolutionFromUserSelection()
        {
            // Call the GetManualChoiceFuseSolutionInformation with the informations from user selection
            System.Data.DataTable solutionTable = FuseCombinationUnitRuntimeDatabase.GetManualChoiceFuseSolutionInformation(
                bool.Parse(this.HasFuseCarrier.Value), bool.Parse(this.HasNeutralFuse.Value),
                this.FuseSize.Value, this.FuseTechnology.Value, this.FuseType.Value, this.PhaseRating.Value, this.NeutralRating.Value,                
                this.FuseCarrierRange.Value, this.FuseCarrierDesignation.Value, this.FuseCarrierPolarity.Value, this._voltage);
            // Only the first returned row is used when several rows match.
            if (solutionTable == null || solutionTable.Rows.Count <= 0)
                return null;

            // The DataTable contains a line telling information of a PFCU DataBase Catalog with the given informations
            System.Data.DataRow dr = solutionTable.Rows[0];

            // We have now all the informations we need to create a FuseCombinationUnitSolution
            FuseCombinationUnitSolution fuse = ElectricalSolutionRessources.Instance.FuseCombinationUnitSolutionFactory.CreateFuseCombinationUnitSolution();

            fuse.PhaseFuseId = (int)dr["FuseId"];
            fuse.FuseType = (FuseTypeOf)Enum.Parse(typeof(FuseTypeOf), (string)dr["FuseType"]);
            fuse.FuseTechnology = (FuseTechnologyTypeOf)Enum.Parse(typeof(FuseTechnologyTypeOf), (string)dr["FuseTechnology"]);
            fuse.FuseSize = (string)dr["FuseSize"];
            
            // The neutral and carrier flags come from the user's choice, not from the row.
            fuse.HasNeutralFuse = Convert.ToBoolean(this.HasNeutralFuse.Value, CultureInfo.CurrentCulture);            
            fuse.PhaseRating = (double)dr["PhaseRating"];            
            fuse.PhaseBreakingCapacity = (int)dr["PhaseBreakingCapacity"];
            fuse.VoltageMin = (int)dr["VoltageMin"];
            fuse.VoltageMax = (int)dr["VoltageMax"];

            fuse.HasFuseCarrier = Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture);
            // Keeps the visibility of the carrier result list in line with the solution just
            // built.
            this.HasSecondResultOrderList = Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture);
            
            // The neutral columns are read only when a neutral fuse is chosen. Without one, the
            // row need not hold them.
            if (bool.Parse(this.HasNeutralFuse.Value))
            {
                fuse.NeutralFuseId = (int)dr["NeutralFuseId"];
                fuse.NeutralRating = (double)dr["NeutralRating"];
                fuse.NeutralBreakingCapacity = (int)dr["NeutralBreakingCapacity"];
            }

            // The carrier columns, including the IsInter, IsSect and IsMobil flags, are read only
            // when a carrier is chosen.
            if (bool.Parse(this.HasFuseCarrier.Value))
            {
                fuse.FuseCarrierDesignation = (string)dr["FuseCarrierDesignation"];
                fuse.FuseCarrierRange = (string)dr["FuseCarrierRange"];
                fuse.FuseCarrierRangeDesignation = (string)dr["FuseCarrierRangeDesignation"];
                fuse.FuseCarrierPolarity = new Polarity((string)dr["FuseCarrierPolarity"]);
                fuse.FuseCarrierId = (int)dr["FuseCarrierId"];
                // The three flags are passed in the order inter, sect, mobil, which is not the
                // order in which they are shown.
                fuse.FuseCapacity = FuseCombinationUnitSolution.ConvertCapacitiesToFuseCapacityTypeOf((bool)dr["IsInter"], (bool)dr["IsSect"], (bool)dr["IsMobil"]);
            }

            // The cable behind sizes its neutral by the fuses' ratio, as behind a sized fuse.
            fuse.NeutralPhaseRatio = fuse.FuseCarrierPolarity == null ? NeutralPhaseRatioEnum.Equal : fuse.FuseCarrierPolarity.NeutralPhaseCsaRatio;
            // Work done, returning  the result
            return fuse;
        }
        
        /// <summary>
        /// Build the list of solution id corresponding to selection values
        /// </summary>
        /// <returns>List of Guid</returns>
        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            // With a carrier, the matching solutions must also agree on polarity, range and
            // designation. Without a carrier those fields are null in the selection values and are
            // not compared.
            if (Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture))
            {
                // The ids are sorted by Guid order, so for the same selection the same order is
                // always returned.
                return (from selection in this._fuseSelectionValuesListItem orderby selection.SolutionId
                        where selection.FuseTechnology.ToString() == this.FuseTechnology.Value
                        && selection.FuseType.ToString() == this.FuseType.Value && selection.FuseSize == this.FuseSize.Value
                        && selection.PhaseRating == Convert.ToDouble(this.PhaseRating.Value, CultureInfo.CurrentCulture)
                        && selection.HasNeutralFuse.ToString() == this.HasNeutralFuse.Value && selection.HasFuseCarrier.ToString() == this.HasFuseCarrier.Value
                        && selection.NeutralRating == Convert.ToDouble(this.NeutralRating.Value, CultureInfo.CurrentCulture) && selection.FuseCarrierPolarity == this.FuseCarrierPolarity.Value
                        && selection.FuseCarrierRange == this.FuseCarrierRange.Value && selection.FuseCarrierDesignation == this.FuseCarrierDesignation.Value
                        select selection.SolutionId).Distinct();
            }
            return (from selection in this._fuseSelectionValuesListItem orderby selection.SolutionId
                    where selection.FuseTechnology.ToString() == this.FuseTechnology.Value
                    && selection.FuseType.ToString() == this.FuseType.Value && selection.FuseSize == this.FuseSize.Value
                    && selection.PhaseRating == Convert.ToDouble(this.PhaseRating.Value, CultureInfo.CurrentCulture)
                    && selection.HasNeutralFuse.ToString() == this.HasNeutralFuse.Value && selection.HasFuseCarrier.ToString() == this.HasFuseCarrier.Value
                    && selection.NeutralRating == Convert.ToDouble(this.NeutralRating.Value, CultureInfo.CurrentCulture)
                    select selection.SolutionId).Distinct();
        }
        #endregion Execute Method

        /// <summary>
        /// End properties Update.
        /// </summary>
        public override void EndPropertiesUpdate()
        {
            // Filling ResultOrderList
            if (this.ResultOrderList.Count == 0)
            {
                // The result lists are filled only when empty, so they are not duplicated by
                // repeated calls. UpdateIsApplicableProperties clears the first list to force a
                // rebuild.
                this.ResultOrderList.Add(this.FuseTechnology);
                this.ResultOrderList.Add(this.FuseType);
                this.ResultOrderList.Add(this.FuseSize);

                this.ResultOrderList.Add(this.PhaseRating);
                this.ResultOrderList.Add(this.NeutralRating);

                this.ResultOrderList.Add(this.BreakingCapacity);
                this.ResultOrderList.Add(this.IsObsolete);
            }

            // Filling SecondResultOrderList
            if (this.SecondResultOrderList.Count == 0)
            {                
                // The second list is never cleared in this class, so it is built once per
                // controller.
                this.SecondResultOrderList.Add(this.FuseCarrierRange);
                this.SecondResultOrderList.Add(this.FuseCarrierDesignation);
                this.SecondResultOrderList.Add(this.FuseCarrierPolarity);

                this.SecondResultOrderList.Add(this.FuseCarrierIsInter);
                this.SecondResultOrderList.Add(this.FuseCarrierIsMobil);
                this.SecondResultOrderList.Add(this.FuseCarrierIsSect);
            }

            // When no solution can be built, the breaking capacity, carrier details and obsolete
            // flag keep their previous values.
            FuseCombinationUnitSolution fuse = this.BuildSelectedSolution() as FuseCombinationUnitSolution;

            if (fuse != null)
            {
                this.BreakingCapacity.Value = fuse.PhaseBreakingCapacity.ToString(CultureInfo.CurrentCulture);

                if (Convert.ToBoolean(this.HasFuseCarrier.Value, CultureInfo.CurrentCulture))
                {
                    // The carrier flags are copied only when the carrier id gives exactly one row.
                    List<FuseCarrierOfferMainData> dataList = FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferData(fuse.FuseCarrierId);

                    if (dataList.Count == 1)
                    {
                        this.FuseCarrierIsInter.Value = dataList[0].IsInter.ToString();
                        this.FuseCarrierIsMobil.Value = dataList[0].IsMobil.ToString();
                        this.FuseCarrierIsSect.Value = dataList[0].IsSect.ToString();
                    }

                    this.FuseCarrierRange.Value = fuse.FuseCarrierRange.ToString();
                    this.FuseCarrierDesignation.Value = fuse.FuseCarrierDesignation.ToString();
                    this.FuseCarrierPolarity.Value = fuse.FuseCarrierPolarity.ToString();
                }

                this.IsObsolete.Value = fuse.IsObsolete;
                // The obsolete flag is shown only for an obsolete solution.
                if (this.IsObsolete.Value)
                {
                    this.IsObsolete.IsApplicable = true;
                }
                else
                {
                    this.IsObsolete.IsApplicable = false;
                }
            }
        }
        #endregion Private methods

        #endregion Methods

        #region SelectionValues helper class

        /// <summary>
        /// Class to help selections
        /// </summary>
        private class SelectionValues : IFuseManualChoiceData
        {
            /// <summary>
            /// Gets or sets a value indicating the type of the fuse
            /// </summary>
            public FuseTypeOf FuseType { get; set; }

            /// <summary>
            /// Gets or sets a value indicating the fuse technology
            /// </summary>
            public FuseTechnologyTypeOf FuseTechnology { get; set; }

            /// <summary>
            /// Gets or sets a value indicating the Fuse size
            /// </summary>
            public string FuseSize { get; set; }

            /// <summary>
            /// Gets or sets a value indicating PhaseRating
            /// </summary>
            public double PhaseRating { get; set; }

            /// <summary>
            /// Gets or sets SolutionId
            /// </summary>
            public Guid SolutionId { get; set; }

            /// <summary>
            /// Gets or sets if the fuse has a neutral one
            /// </summary>
            public bool HasNeutralFuse { get; set; }

            /// <summary>
            /// Gets or sets if the fuse has a carrier
            /// </summary>
            public bool HasFuseCarrier { get; set; }

            /// <summary>
            /// Gets or sets the value of the neutral rating
            /// </summary>
            public double NeutralRating { get; set; }

            /// <summary>
            /// Gets or sets the Range of the Fuse Carrier
            /// </summary>
            public string FuseCarrierRange { get; set; }

            /// <summary>
            /// Gets or sets the Designation of the Fuse Carrier
            /// </summary>
            public string FuseCarrierDesignation { get; set; }

            /// <summary>
            /// Gets or sets the Polarity of the Fuse Carrier
            /// </summary>
            public string FuseCarrierPolarity { get; set; }
        }
        #endregion SelectionValues helper class

        /// <summary>
        /// Helper class to simplify details descriptions definition
        /// </summary>
        private class FuseManualChoiceDataList : List<IFuseManualChoiceData>
        {
        }
    }
}
