using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    public class SwitchManualChoiceController : ManualChoiceController
    {
        #region ElectricalProperties

        private ManualChoiceStringCollectionElectricalProperty _designation;
        private ManualChoiceStringCollectionElectricalProperty _rating;
        private ManualChoiceStringCollectionElectricalProperty _interruptedPolesCount;
        private ManualChoiceStringCollectionElectricalProperty _isWithdrawable;
        private ManualChoiceStringCollectionElectricalProperty _hasRemoteOpening;
        private ManualChoiceStringCollectionElectricalProperty _isBreakingVisible;
        private ManualChoiceStringCollectionElectricalProperty _hasMotorMechanism;
        private ManualChoiceStringCollectionElectricalProperty _icm;
        private ManualChoiceStringCollectionElectricalProperty _icw;
        private ManualChoiceStringCollectionElectricalProperty _icwBreakingTime;

        protected override string ElectricalPropertyKeyPrefix
        {
            // Key prefix that separates switch manual-choice property keys from those of other
            // controllers.
            get { return "SWT.MAN.ATT."; }
        }

        public ManualChoiceStringCollectionElectricalProperty Designation
        {
            get { return _designation; }
        }

        public ManualChoiceStringCollectionElectricalProperty Rating
        {
            get { return _rating; }
        }

        public ManualChoiceStringCollectionElectricalProperty InterruptedPolesCount
        {
            get { return _interruptedPolesCount; }
        }

        public ManualChoiceStringCollectionElectricalProperty IsWithdrawable
        {
            get { return _isWithdrawable; }
        }

        public ManualChoiceStringCollectionElectricalProperty HasRemoteOpening
        {
            get { return _hasRemoteOpening; }
        }

        public ManualChoiceStringCollectionElectricalProperty IsBreakingVisible
        {
            get { return _isBreakingVisible; }
        }

        public ManualChoiceStringCollectionElectricalProperty HasMotorMechanism
        {
            get { return _hasMotorMechanism; }
        }

        public ManualChoiceStringCollectionElectricalProperty Icm
        {
            get { return _icm; }
        }

        public ManualChoiceStringCollectionElectricalProperty Icw
        {
            get { return _icw; }
        }

        public ManualChoiceStringCollectionElectricalProperty IcwBreakingTime
        {
            get { return _icwBreakingTime; }
        }

        private void BuildProperties()
        {
            _designation = BuildStringCollectionProperty("Designation");
            _rating = BuildStringCollectionProperty("Rating");
            _interruptedPolesCount = BuildStringCollectionProperty("InterruptedPolesCount");
            _isWithdrawable = BuildStringCollectionProperty("IsWithdrawable");
            _isBreakingVisible = BuildStringCollectionProperty("IsBreakingVisible");
            _hasRemoteOpening = BuildStringCollectionProperty("HasRemoteOpening");
            _hasMotorMechanism = BuildStringCollectionProperty("HasMotorMechanism");
            _icm = BuildStringCollectionProperty("Icm");
            _icw = BuildStringCollectionProperty("Icw");
            _icwBreakingTime = BuildStringCollectionProperty("IcwBreakingTime");

            // This order defines the cascade. Each property's value list in GetListOfValues is
            // filtered by every property added before it. Remote opening is listed before breaking
            // visible here, although BuildProperties creates them the other way round, and the
            // filters follow this list. Moving an entry means changing the matching where clauses
            // too.
            ChooseOrderList.Add(Range);
            ChooseOrderList.Add(_designation);
            ChooseOrderList.Add(_rating);
            ChooseOrderList.Add(_interruptedPolesCount);
            ChooseOrderList.Add(_isWithdrawable);
            ChooseOrderList.Add(_hasRemoteOpening);
            ChooseOrderList.Add(_isBreakingVisible);
            ChooseOrderList.Add(_hasMotorMechanism);
            ChooseOrderList.Add(_icm);
            ChooseOrderList.Add(_icw);
            ChooseOrderList.Add(_icwBreakingTime);

            // The subscription is made only after every property exists and the order list is
            // complete, so a change event never finds a missing property.
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

        #endregion

        #region TaskDatas
        SwitchManualChoiceDataList _switchManualChoiceDataListItem = null;
        private List<SelectionValues> _switchSelectionValuesListItem = null;

        private class SwitchManualChoiceDataList : List<ISwitchManualChoiceData> { }

        // used in BuildSelections functions
        private class SelectionValues : ISwitchManualChoiceData
        {
            public Guid SolutionId { get; set; }
            public int SwitchId { get; set; }
            public string Range { get; set; }
            public string Designation { get; set; }
            public double Rating { get; set; }
            public int InterruptedPoles { get; set; }
            public bool Withdrawable { get; set; }
            public bool BreakVisible { get; set; }
            public bool RemoteOpening { get; set; }
            public bool MotorMechanism { get; set; }
            public double Icm { get; set; }
            public double Icw { get; set; }
            public double IcwBreakingTime { get; set; }
        }

        #endregion

        #region Methods

        public SwitchManualChoiceController(SolutionCollection theSolutionCollection)
            : base(ManualChoiceControllerTypeEnumeration.Switch)
        {
            // This must run before BuildSelectionsListsWithSolutionList, which iterates
            // AlternateSolutionsCollection.
            InitializeAlternateSolutionsCollection(theSolutionCollection);

            BuildProperties();

            if (theSolutionCollection != null)
            {
                // With a null collection no alternative lists are built, and the choices come only
                // from the full catalogue path.
                BuildSelectionsListsWithSolutionList();
            }
            // Passing null refreshes the value lists from the top of the order, so Range is filled
            // first and the lower lists follow.
            UpdateAllLowerProperties(null);
        }

        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<ISwitchManualChoiceData> switchDataNormalized = null;

            // Case of manual choice with database beacon or manual choice without database beacon
            if (IsFullDatabaseCatalog)
            {
                switchDataNormalized = SwitchRuntimeDatabase.ReadSwitchOfferDataAsISwitchManualChoiceDataList(true);
                // The catalogue is sorted by Icm here so that the Icm choices come out in
                // ascending order. LINQ Distinct keeps the first-seen order, so every other list
                // simply follows this same ordering.
                switchDataNormalized = switchDataNormalized.OrderBy(sw => sw.Icm).ToList();
            }
            // Case of routeData
            else
            {
                // The computed alternatives are used in the order they were collected. This list
                // is only built when the controller was given a solution collection.
                switchDataNormalized = _switchManualChoiceDataListItem ;
            }

            List<string> listToReturn = new List<string>();

            try
            {
                #region Range
                // Range has no precondition. It lists every distinct range in the current source.
                if (electricalProperty == Range)
                {
             
                    listToReturn = ConvertIEnumerableToStringList(
                    (
                        from selection in switchDataNormalized select selection.Range
                    ).Distinct<string>()
                );
                }
                #endregion

                #region Designation
                else if (electricalProperty == Designation)
                {
                    // A lower list stays empty until the properties above it hold a value. This
                    // keeps the user choosing in order.
                    if (Range.Value != null)
                    {
                  
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value
                            select selection.Designation
                        ).Distinct<string>()
                    );
                    }
                }
                #endregion

                #region Rating
                else if (electricalProperty == Rating)
                {
                    if (Range.Value != null && Designation.Value != null)
                    {
                        // Ratings are compared as doubles, so the string stored in Rating.Value
                        // must parse back to exactly the catalogue number. Writing and parsing in
                        // the same culture keeps that round trip exact. For example, 630 written
                        // as "630" parses back to 630.
                        listToReturn = listToReturn =ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            select selection.Rating
                        ).Distinct<double>()
                    );
                    }
                }
                #endregion

                #region InterruptedPolesCount
                else if (electricalProperty == InterruptedPolesCount)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null)
                    {
                     
                        // Each further level adds one equality on the value chosen just above. The
                        // candidate set can only shrink as the cascade goes down.
                        listToReturn = listToReturn =ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            select selection.InterruptedPoles
                        ).Distinct<int>()
                    );
                    }
                }
                #endregion

                #region IsWithdrawable
                else if (electricalProperty == IsWithdrawable)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null && _interruptedPolesCount.Value != null)
                    {
                     
                        // Boolean choices are offered as strings and parsed back for the
                        // comparison. Distinct leaves at most two entries.
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            && selection.InterruptedPoles == ConvertManualStringValueToInt(InterruptedPolesCount.Value)
                            select selection.Withdrawable
                        ).Distinct<bool>()
                    );
                    }
                }
                #endregion

                #region HasRemoteOpening
                else if (electricalProperty == HasRemoteOpening)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null
                        && _interruptedPolesCount.Value != null && _isWithdrawable.Value != null)
                    {
                     
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            && selection.InterruptedPoles == ConvertManualStringValueToInt(InterruptedPolesCount.Value)
                            && selection.Withdrawable == ConvertManualStringValueToBoolean(IsWithdrawable.Value)
                            select selection.RemoteOpening
                        ).Distinct<bool>()
                    );
                    }
                }
                #endregion

                #region IsBreakingVisible
                else if (electricalProperty == IsBreakingVisible)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null
                        && _interruptedPolesCount.Value != null && _isWithdrawable.Value != null && _hasRemoteOpening.Value != null)
                    {
                     
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            && selection.InterruptedPoles == ConvertManualStringValueToInt(InterruptedPolesCount.Value)
                            && selection.Withdrawable == ConvertManualStringValueToBoolean(IsWithdrawable.Value)
                            && selection.RemoteOpening == ConvertManualStringValueToBoolean(HasRemoteOpening.Value)
                            select selection.BreakVisible
                        ).Distinct<bool>()
                    );
                    }
                }
                #endregion

                #region HasMotorMechanism
                else if (electricalProperty == HasMotorMechanism)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null
                        && _interruptedPolesCount.Value != null && _isWithdrawable.Value != null && _hasRemoteOpening.Value != null
                        && _isBreakingVisible.Value != null)
                    {
                      
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            && selection.InterruptedPoles == ConvertManualStringValueToInt(InterruptedPolesCount.Value)
                            && selection.Withdrawable == ConvertManualStringValueToBoolean(IsWithdrawable.Value)
                            && selection.RemoteOpening == ConvertManualStringValueToBoolean(HasRemoteOpening.Value)
                            && selection.BreakVisible == ConvertManualStringValueToBoolean(IsBreakingVisible.Value)
                            select selection.MotorMechanism
                        ).Distinct<bool>()
                    );
                    }
                }
                #endregion

                #region Icm
                else if (electricalProperty == Icm)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null
                        && _interruptedPolesCount.Value != null && _isWithdrawable.Value != null && _hasRemoteOpening.Value != null
                        && _isBreakingVisible.Value != null && _hasMotorMechanism.Value != null)
                    {
                        
                        // Icm, Icw and IcwBreakingTime are exact double comparisons on parsed
                        // strings, so a displayed value that is rounded differently from the
                        // stored one matches nothing.
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            && selection.InterruptedPoles == ConvertManualStringValueToInt(InterruptedPolesCount.Value)
                            && selection.Withdrawable == ConvertManualStringValueToBoolean(IsWithdrawable.Value)
                            && selection.RemoteOpening == ConvertManualStringValueToBoolean(HasRemoteOpening.Value)
                            && selection.BreakVisible == ConvertManualStringValueToBoolean(IsBreakingVisible.Value)
                            && selection.MotorMechanism == ConvertManualStringValueToBoolean(HasMotorMechanism.Value)
                            select selection.Icm
                        ).Distinct<double>()
                    );
                    }
                }
                #endregion

                #region Icw
                else if (electricalProperty == Icw)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null
                        && _interruptedPolesCount.Value != null && _isWithdrawable.Value != null && _hasRemoteOpening.Value != null
                        && _isBreakingVisible.Value != null && _hasMotorMechanism.Value != null && _icm.Value != null)
                    {
                        
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            && selection.InterruptedPoles == ConvertManualStringValueToInt(InterruptedPolesCount.Value)
                            && selection.Withdrawable == ConvertManualStringValueToBoolean(IsWithdrawable.Value)
                            && selection.RemoteOpening == ConvertManualStringValueToBoolean(HasRemoteOpening.Value)
                            && selection.BreakVisible == ConvertManualStringValueToBoolean(IsBreakingVisible.Value)
                            && selection.MotorMechanism == ConvertManualStringValueToBoolean(HasMotorMechanism.Value)
                            && selection.Icm == ConvertManualStringValueToDouble(Icm.Value)
                            select selection.Icw
                        ).Distinct<double>()
                    );
                    }
                }
                #endregion

                #region IcwBreakingTime
                else if (electricalProperty == IcwBreakingTime)
                {
                    if (Range.Value != null && Designation.Value != null && _rating.Value != null
                        && _interruptedPolesCount.Value != null && _isWithdrawable.Value != null && _hasRemoteOpening.Value != null
                        && _isBreakingVisible.Value != null && _hasMotorMechanism.Value != null && _icm.Value != null && _icw.Value != null)
                    {
                     
                        // The last level filters on all ten earlier choices. It is empty when no
                        // single source row matches them all.
                        listToReturn = ConvertIEnumerableToStringList(
                        (
                            from selection in switchDataNormalized
                            where selection.Range == Range.Value && selection.Designation == Designation.Value
                            && selection.Rating == ConvertManualStringValueToDouble(Rating.Value)
                            && selection.InterruptedPoles == ConvertManualStringValueToInt(InterruptedPolesCount.Value)
                            && selection.Withdrawable == ConvertManualStringValueToBoolean(IsWithdrawable.Value)
                            && selection.RemoteOpening == ConvertManualStringValueToBoolean(HasRemoteOpening.Value)
                            && selection.BreakVisible == ConvertManualStringValueToBoolean(IsBreakingVisible.Value)
                            && selection.MotorMechanism == ConvertManualStringValueToBoolean(HasMotorMechanism.Value)
                            && selection.Icm == ConvertManualStringValueToDouble(Icm.Value)
                            && selection.Icw == ConvertManualStringValueToDouble(Icw.Value)
                            select selection.IcwBreakingTime
                        ).Distinct<double>()
                    );
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                // The bare throw rethrows the exception and keeps the original stack trace.
                throw;
            }

            return listToReturn;
        }
        #endregion

        #region CheckRequiredData

        /// <summary>
        /// The results are combined with &amp;= rather than &amp;&amp;, so every property is
        /// checked even after one fails. This lets each one flag its own missing value.
        /// </summary>
        public override bool CheckRequiredData()
        {
            bool returnValue = true;

            returnValue &= PropertiesSelectorController.CheckRequiredData(Range);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_designation);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_rating);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_interruptedPolesCount);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_isWithdrawable);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_isBreakingVisible);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_hasRemoteOpening);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_hasMotorMechanism);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_icm);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_icw);
            returnValue &= PropertiesSelectorController.CheckRequiredData(_icwBreakingTime);

            return returnValue;
        }
        #endregion

        #region InitWithSolution
        /// <summary>
        /// Copies a computed switch solution into the properties. It returns false, changing
        /// nothing, when the solution is not a SwitchSolution.
        /// </summary>
        public override bool InitWithSolution(Solution theSolution, ElectricalEquipment.ElectricalComponent theElectricalComponent)
        {
            bool initok = false;

            SwitchSolution theSwitchSolution = theSolution as SwitchSolution;

            if (theSwitchSolution != null)
            {
                Range.Value = theSwitchSolution.Range;
                _designation.Value = theSwitchSolution.Designation;
                // Numbers are written with CurrentCulture, the culture of the value lists, which
                // BuildDbSolutionFromUserSelection parses with. For a culture with a comma decimal
                // separator, 2.5 is stored as "2,5" and reads back as 2.5.
                _rating.Value = theSwitchSolution.Rating.ToString(CultureInfo.CurrentCulture);
                _interruptedPolesCount.Value = theSwitchSolution.InterruptedPoles.ToString(CultureInfo.CurrentCulture);
                // bool.ToString gives "True" or "False", which bool.Parse accepts, ignoring case.
                _isWithdrawable.Value = theSwitchSolution.IsWithdrawable.ToString(CultureInfo.CurrentUICulture);
                _isBreakingVisible.Value = theSwitchSolution.IsBreakingVisible.ToString(CultureInfo.CurrentUICulture);
                _hasRemoteOpening.Value = theSwitchSolution.HasRemoteOpening.ToString(CultureInfo.CurrentUICulture);
                _hasMotorMechanism.Value = theSwitchSolution.HasMotorMechanism.ToString(CultureInfo.CurrentUICulture);
                _icm.Value = theSwitchSolution.Icm.ToString(CultureInfo.CurrentCulture);
                _icw.Value = theSwitchSolution.Icw.ToString(CultureInfo.CurrentCulture);
                _icwBreakingTime.Value = theSwitchSolution.IcwBreakingTime.ToString(CultureInfo.CurrentCulture);

                initok = true;
            }

            return initok;
        }
        #endregion

        #region InitWithSolutionWishes
        /// <summary>
        /// Wishes already hold strings, so they are copied as they are. It returns false when the
        /// wishes are not SwitchSolutionWishes.
        /// </summary>
        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes,
    ElectricalEquipment.ElectricalComponent theElectricalComponent)
        {
            bool initok = false;

            SwitchSolutionWishes theSwitchSolutionWishes = theSolutionWishes as SwitchSolutionWishes;

            if (theSwitchSolutionWishes != null)
            {
                Range.Value = theSwitchSolutionWishes.Range;
                _designation.Value = theSwitchSolutionWishes.Designation;
                _rating.Value = theSwitchSolutionWishes.Rating;
                _interruptedPolesCount.Value = theSwitchSolutionWishes.InterruptedPolesCount;
                _isWithdrawable.Value = theSwitchSolutionWishes.IsWithdrawable;
                _isBreakingVisible.Value = theSwitchSolutionWishes.IsBreakingVisible;
                _hasRemoteOpening.Value = theSwitchSolutionWishes.HasRemoteOpening;
                _hasMotorMechanism.Value = theSwitchSolutionWishes.HasMotorMechanism;
                _icm.Value = theSwitchSolutionWishes.Icm;
                _icw.Value = theSwitchSolutionWishes.Icw;
                _icwBreakingTime.Value = theSwitchSolutionWishes.IcwBreakingTime;
                initok = true;
            }

            return initok;
        }
        #endregion

        #region Build Dt Lists with solutions

        /// <summary>
        /// Flattens every SwitchSolution among the alternates into one row each. Solutions of other
        /// types are skipped.
        /// </summary>
        void BuildSelectionsListsWithSolutionList()
        {
            // UITaskDatas specific
            _switchManualChoiceDataListItem = new SwitchManualChoiceDataList();
            _switchSelectionValuesListItem = new List<SelectionValues>();

            foreach (Solution item in AlternateSolutionsCollection)
            {
                SwitchSolution switchSolutionItem = item as SwitchSolution;
                if (switchSolutionItem != null)
                {
                    // The same object goes into both lists. One serves as the value source for the
                    // choice lists and the other as the source for selected ids.
                    SelectionValues selection = new SelectionValues()
                    {
                        SolutionId = item.Id,
                        SwitchId = switchSolutionItem.SwitchDatabaseId,
                        Range = switchSolutionItem.Range,
                        Designation = switchSolutionItem.Designation,
                        Rating = switchSolutionItem.Rating,
                        InterruptedPoles = switchSolutionItem.InterruptedPoles,
                        Withdrawable = switchSolutionItem.IsWithdrawable,
                        BreakVisible = switchSolutionItem.IsBreakingVisible,
                        RemoteOpening = switchSolutionItem.HasRemoteOpening,
                        MotorMechanism = switchSolutionItem.HasMotorMechanism,
                        Icm = switchSolutionItem.Icm,
                        Icw = switchSolutionItem.Icw,
                        IcwBreakingTime = switchSolutionItem.IcwBreakingTime
                    };

                    // for taskDatas collection
                    _switchManualChoiceDataListItem.Add(selection);
                    _switchSelectionValuesListItem.Add(selection);
                }
            }

        }

        #endregion Build Dt Lists with solutions

        #region BuildDbSolutionFromUserSelection

        /// <summary>
        /// Rebuilds the solution from the catalogue using the chosen values down to Icm. Icw and
        /// its breaking time are not part of the query. When several rows match, the first row is
        /// used. It returns null when none match.
        /// </summary>
        protected override Solution BuildDbSolutionFromUserSelection()
        {
            // Parsing throws when a required value is null or not a number in CurrentCulture, so
            // this runs only once the choices are complete.
            double ratingIn = double.Parse(Rating.Value, CultureInfo.CurrentCulture);
            int interruptedPoles = int.Parse(InterruptedPolesCount.Value, CultureInfo.CurrentCulture);
            bool isWithdrawIn = bool.Parse(IsWithdrawable.Value);
            bool isBreakingVisibleIn = bool.Parse(IsBreakingVisible.Value);
            bool hasRemoteOpeningIn = bool.Parse(HasRemoteOpening.Value);
            bool hasMotorMechanismIn = bool.Parse(HasMotorMechanism.Value);
            double icm = double.Parse(Icm.Value, CultureInfo.CurrentCulture);

            DataTable table = SwitchRuntimeDatabase.GetManualChoiceSwitchSolutionInformation(Range.Value,
                 Designation.Value, ratingIn, interruptedPoles, isWithdrawIn, isBreakingVisibleIn, hasRemoteOpeningIn,
                 hasMotorMechanismIn, icm);

            if (null != table && 0 < table.Rows.Count)
            {
                DataRow row = table.Rows[0];

                SwitchSolution theSolution = ElectricalSolutionRessources.Instance.SwitchSolutionFactory.CreateSwitchSolution();

                theSolution.Range = (string)row["Range"];
                theSolution.IsObsolete = (bool)row["Old"];
                theSolution.SwitchDatabaseId = (int)row["SwitchId"];
                theSolution.Designation = (string)row["Designation"];
                theSolution.VoltageMin = (int)row["VoltageMin"];
                theSolution.VoltageMax = (int)row["VoltageMax"];
                theSolution.HasMotorMechanism = (bool)row["MotorMechanism"];
                theSolution.Icm = (double)row["Icm"];
                theSolution.Icw05 = (double)row["Icw05"];
                theSolution.Icw1 = (double)row["Icw1"];
                theSolution.Icw3 = (double)row["Icw3"];
                theSolution.InterruptedPoles = (int)row["InterruptedPoles"];
                theSolution.IsAC21 = (bool)row["AC21"];
                theSolution.IsAC22 = (bool)row["AC22"];
                theSolution.IsAC23 = (bool)row["AC23"];
                theSolution.IsBreakingVisible = (bool)row["BreakVisible"];
                theSolution.HasRemoteOpening = (bool)row["RemoteOpening"];
                theSolution.IsWithdrawable = (bool)row["Withdrawable"];
                // The Rating column is read as an int and widened to the double property.
                theSolution.Rating = ((int)row["Rating"]);
                theSolution.RatingMin = (double)(row["RatingMin"]);
                theSolution.RatingMin = (double)(row["RatingMin"]);
                theSolution.RatingMax = (double)(row["RatingMax"]);
                return theSolution;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Returns the ids of the alternate solutions matching every chosen value, including
        /// IcwBreakingTime, sorted and without duplicates. Each Convert call runs once per row
        /// because the query is deferred.
        /// </summary>
        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            return (
                       from selection in _switchSelectionValuesListItem
                       where selection.Range == Range.Value
                             && selection.Designation == Designation.Value
                             && selection.Rating == Convert.ToDouble(Rating.Value, CultureInfo.CurrentCulture)
                             && selection.InterruptedPoles == Convert.ToInt32(InterruptedPolesCount.Value, CultureInfo.CurrentCulture)
                             && selection.Withdrawable == Convert.ToBoolean(IsWithdrawable.Value, CultureInfo.CurrentCulture)
                             && selection.BreakVisible == Convert.ToBoolean(IsBreakingVisible.Value, CultureInfo.CurrentCulture)
                             && selection.RemoteOpening == Convert.ToBoolean(HasRemoteOpening.Value, CultureInfo.CurrentCulture)
                             && selection.MotorMechanism == Convert.ToBoolean(HasMotorMechanism.Value, CultureInfo.CurrentCulture)
                             && selection.Icm == Convert.ToDouble(Icm.Value, CultureInfo.CurrentCulture)
                             && selection.Icw == Convert.ToDouble(Icw.Value, CultureInfo.CurrentCulture)
                             && selection.IcwBreakingTime == Convert.ToDouble(IcwBreakingTime.Value, CultureInfo.CurrentCulture)
                             orderby selection.SolutionId
                             select selection.SolutionId).Distinct<Guid>();
        }

        #region EndPropertiesUpdate

        public override void EndPropertiesUpdate()
        {
            // The result order is built only on the first call. IsObsolete is appended after the
            // base entries, so later calls do not add it again.
            if (ResultOrderList.Count == 0)
            {
                base.EndPropertiesUpdate();
                ResultOrderList.Add(IsObsolete);
            }
            // When no solution can be built, the IsObsolete value and its applicability are left
            // as they were.
            Solution selectedSolution = BuildSelectedSolution();
            if (selectedSolution != null)
            {
                IsObsolete.Value = selectedSolution.IsObsolete;

                // The obsolete flag is shown only when the chosen switch is obsolete.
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
        #endregion

    }
}
