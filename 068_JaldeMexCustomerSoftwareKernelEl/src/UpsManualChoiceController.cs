using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// UPS manual choices controller
    /// </summary>
    public class UpsManualChoiceController : ManualChoiceController
    {
        #region Local Variables

        /// <summary>List of UPS solutions</summary>
        private List<UpsValue> upsSolutions;

        /// <summary>Wrapping list of Alternate solutions</summary>
        private List<UpsSolution> upsAlternateSolutions;

        /// <summary>Selection of possible UPS ranges</summary>
        ManualChoiceStringCollectionElectricalProperty _rangeName;

        /// <summary>Selection of possible UPS SR</summary>
        ManualChoiceStringCollectionElectricalProperty _sr;

        /// <summary>Selection of possible UPS NbUnit</summary>
        ManualChoiceStringCollectionElectricalProperty _nbUnit;

        /// <summary>Selection of possible UPS NbRedundancy</summary>
        ManualChoiceStringCollectionElectricalProperty _nbRedundancy;

        /// <summary>Selection of possible NbR2</summary>
        ManualChoiceStringCollectionElectricalProperty _nbR2;

        /// <summary>Selection of possible Pertes</summary>
        ManualChoiceStringCollectionElectricalProperty _pLosses;

        /// <summary>Selection of possible HasInternalTransfo</summary>
        ManualChoiceStringCollectionElectricalProperty _hasInternalTransfo;

        /// <summary>Selection of possible SrTotal</summary>
        ManualChoiceStringCollectionElectricalProperty _srTotal;

        #endregion

        #region Properties

        /// <summary>Selection of possible UPS ranges</summary>
        public ManualChoiceStringCollectionElectricalProperty RangeName
        {
            get { return _rangeName; }
            set { _rangeName = value; }
        }

        /// <summary>Selection of possible UPS SR</summary>
        public ManualChoiceStringCollectionElectricalProperty Sr
        {
            get { return _sr; }
            set { _sr = value; }
        }

        /// <summary>Selection of possible UPS NbUnit</summary>
        public ManualChoiceStringCollectionElectricalProperty NbUnit
        {
            get { return _nbUnit; }
            set { _nbUnit = value; }
        }

        /// <summary>Selection of possible UPS NbRedundancy</summary>
        public ManualChoiceStringCollectionElectricalProperty NbRedundancy
        {
            get { return _nbRedundancy; }
            set { _nbRedundancy = value; }
        }

        /// <summary>Selection of possible NbR2</summary>
        public ManualChoiceStringCollectionElectricalProperty NbR2
        {
            get { return _nbR2; }
            set { _nbR2 = value; }
        }

        /// <summary>Selection of possible Pertes</summary>
        public ManualChoiceStringCollectionElectricalProperty Plosses
        {
            get { return _pLosses; }
            set { _pLosses = value; }
        }

        /// <summary>Selection of possible HasInternalTransfo</summary>
        public ManualChoiceStringCollectionElectricalProperty HasInternalTransfo
        {
            get { return _hasInternalTransfo; }
            set { _hasInternalTransfo = value; }
        }

        /// <summary>Selection of possible SrTotal</summary>
        public ManualChoiceStringCollectionElectricalProperty SrTotal
        {
            get { return _srTotal; }
            set { _srTotal = value; }
        }

        /// <summary>
        /// Property keys for this controller are built on this prefix, so changing it changes every
        /// key built for the UPS properties.
        /// </summary>
        protected override string ElectricalPropertyKeyPrefix
        {
            get { return "UPS.MAN.ATT."; }
        }

        #endregion

        #region Constructor

        /// <summary>Ups MC with all the selection properties</summary>
        public UpsManualChoiceController(SolutionCollection theSolutionCollection, SolutionCollection alternateSolutions) : base(ManualChoiceControllerTypeEnumeration.Ups)
        {
            // Suggestions come only from the solutions passed in; GetListOfValues returns an empty
            // list whenever the full catalogue is enabled.
            EnableFullCatalog(false);

            // Alternate solution initialization
            InitializeAlternateSolutionsCollection(theSolutionCollection);

            // Properties must exist before the lists are filled and before
            // UpdateAllLowerProperties reads their values.
            BuildProperties();

            // With a null collection upsSolutions stays null; ReadSelectedIdList then returns no
            // id, and GetListOfValues fails once it queries the list.
            if (theSolutionCollection != null)
            {
                //Get the values from the solution collection and insert them in a list of all possible upsValues
                GetUpsSolutionsList(theSolutionCollection);
            }

            if (alternateSolutions != null)
            {
                //Get the values from the alternate solution collection and insert them in a list of UPS solutions
                GetUpsAlternateSolutionsList(alternateSolutions);
            }

            // Check other dependent properties

            UpdateAllLowerProperties(null );
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the four choice properties enter ChooseOrderList, in the order the user narrows the
        /// choice; the other four are results filled from the chosen solution.
        /// </summary>
        private void BuildProperties()
        {
            _rangeName = BuildStringCollectionProperty("RangeName");
            _sr = BuildStringCollectionProperty("Sr");
            _nbUnit = BuildStringCollectionProperty("NbUnit");
            _nbRedundancy = BuildStringCollectionProperty("NbRedundancy");
            _nbR2 = BuildStringCollectionProperty("NbR2");
            _pLosses = BuildStringCollectionProperty("Plosses");
            _hasInternalTransfo = BuildStringCollectionProperty("HasInternalTransfo");
            _srTotal = BuildStringCollectionProperty("SrTotal");

            // The order matters because each list in GetListOfValues is filtered by the values of
            // the properties before it.
            ChooseOrderList.Add(RangeName);
            ChooseOrderList.Add(Sr);
            ChooseOrderList.Add(NbUnit);
            ChooseOrderList.Add(NbRedundancy);

            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

        /// <summary>
        /// Gets the UPS solution list from the solution collection.
        /// </summary>
        private void GetUpsSolutionsList(SolutionCollection theSolutionCollection)
        {
            // Numbers are stored as invariant-culture strings so they compare equal to the
            // invariant strings written into the property values elsewhere.
            upsSolutions = new List<UpsValue>();
            
            foreach (Solution solution in theSolutionCollection)
            {
                // Every item is assumed to be a UpsSolution; any other type gives null here and
                // the next statement throws.
                UpsSolution upsSolution = solution as UpsSolution;

                var tempUpsValue = new UpsValue
                                        {
                                            RangeName = upsSolution.Range,
                                            Sr = upsSolution.Sr.ToString(CultureInfo.InvariantCulture),
                                            NbUnit = upsSolution.NbUps.ToString(CultureInfo.InvariantCulture),
                                            NbRedundancy = upsSolution.NbUpsForRedundancy.ToString(CultureInfo.InvariantCulture),
                                            Id = upsSolution.DataBaseId
                                        };
                
                // Add the possible solution to a list of possible UPSes.
                upsSolutions.Add(tempUpsValue);
            }
        }

        private void GetUpsAlternateSolutionsList(SolutionCollection theSolutionCollection)
        {
            // The list is rebuilt on each call, so a second call replaces rather than extends the
            // previous content.
            upsAlternateSolutions = new List<UpsSolution>();
            
            foreach (Solution solution in theSolutionCollection)
            {
                UpsSolution upsSolution = solution as UpsSolution;
                
                upsAlternateSolutions.Add(upsSolution);
            }
        }

        /// <summary>
        /// Yields at most one id: the first alternate solution whose DataBaseId equals the Id of
        /// the first catalogue entry matching all four choices. An empty list means the choices do
        /// not yet match any entry.
        /// </summary>
        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            var result = new List<Guid>();

            if (upsSolutions != null)
            {
                var upsSolutionsCollection = from upsSolution in upsSolutions
                                             where upsSolution.RangeName == RangeName.Value && 
                                                   upsSolution.Sr == Sr.Value && 
                                                   upsSolution.NbUnit == NbUnit.Value && 
                                                   upsSolution.NbRedundancy == NbRedundancy.Value 
                                             select upsSolution;

                // Only the first match is used; if several entries share the four values, the
                // others are ignored.
                if (upsSolutionsCollection.Count() >= 1)
                {
                    // First we search into all alternate solutions if at least one match with the UPS solution
                    foreach (var alternateSolution in AlternateSolutionsCollection)
                    {
                        // Each alternate solution is assumed to be a UpsSolution; otherwise the
                        // DataBaseId access throws.
                        var upsAlternateSolution = alternateSolution as UpsSolution;
                        if (upsAlternateSolution.DataBaseId == upsSolutionsCollection.ElementAt(0).Id)
                        {
                            if (!result.Contains(upsAlternateSolution.Id))
                            {
                                result.Add(upsAlternateSolution.Id);
                                // Stops after the first match, so later alternate solutions with
                                // the same DataBaseId are never added.
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Each list is filtered by the choices above it and stays empty until those are set, e.g.
        /// NbRedundancy offers nothing while NbUnit is null.
        /// </summary>
        protected override List<String> GetListOfValues(ElectricalProperty electricalProperty)
        {
            var result = new List<String>();

            if (IsFullDatabaseCatalog == false)
            {
                try
                {
                    // Properties are compared by reference, so this works only with the instances
                    // created in BuildProperties.
                    if (electricalProperty == RangeName)
                    {
                        result = PropertiesSelectorController.ConvertIEnumerableToStringList((from item in upsSolutions
                                                                                              select item.RangeName).Distinct());
                    }
                    else
                        if (electricalProperty == Sr)
                        {
                            if (RangeName.Value != null)
                            {
                                result = PropertiesSelectorController.ConvertIEnumerableToStringList((from item in upsSolutions
                                                                                                      where item.RangeName == RangeName.Value
                                                                                                      select item.Sr).Distinct());
                            }
                        }
                        else
                            if (electricalProperty == NbUnit)
                            {
                                if ((RangeName.Value != null) && (Sr.Value != null))
                                {
                                    // Units are ordered numerically before Distinct so that "10"
                                    // follows "2"; a plain string sort would put "10" first.
                                    // Parsing throws if a stored NbUnit is not a number.
                                    result = PropertiesSelectorController.ConvertIEnumerableToStringList((from item in (from item in upsSolutions
                                                                                                                        where item.RangeName == RangeName.Value &
                                                                                                                              item.Sr == Sr.Value
                                                                                                                        select item).OrderBy(selection => Double.Parse(selection.NbUnit, CultureInfo.InvariantCulture))
                                                                                                          select item.NbUnit).Distinct());
                                }
                            }
                            else
                                if ((electricalProperty == NbRedundancy) && (RangeName.Value != null) && (Sr.Value != null) && (NbUnit.Value != null))
                                {
                                    result = PropertiesSelectorController.ConvertIEnumerableToStringList((from item in upsSolutions
                                                                                                          where item.RangeName == RangeName.Value &
                                                                                                                item.Sr == Sr.Value &
                                                                                                                item.NbUnit == NbUnit.Value
                                                                                                          select item.NbRedundancy).Distinct());
                                }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Every property is checked, with no short-circuit, so each missing value can be flagged
        /// at once.
        /// </summary>
        public override Boolean CheckRequiredData()
        {
            Boolean check = true;

            check &= PropertiesSelectorController.CheckRequiredData(RangeName);
            check &= PropertiesSelectorController.CheckRequiredData(Sr);
            check &= PropertiesSelectorController.CheckRequiredData(NbUnit);
            check &= PropertiesSelectorController.CheckRequiredData(NbRedundancy);
            
            return check;
        }

        public override void EndPropertiesUpdate()
        {
            // The result order list is filled only once; later calls just refresh the result
            // values.
            if (ResultOrderList.Count == 0)
            {
                // Only initialize one time
                ResultOrderList.Add(RangeName);
                ResultOrderList.Add(Sr);
                ResultOrderList.Add(SrTotal);
                ResultOrderList.Add(Plosses);
                ResultOrderList.Add(HasInternalTransfo);
                ResultOrderList.Add(NbUnit);
                ResultOrderList.Add(NbR2);
                ResultOrderList.Add(NbRedundancy);
            }

            // The selection is queried twice; both calls use the same current values and return
            // the same id.
            if (ReadSelectedIdList().Any())
            {
                var selectedId = ReadSelectedIdList().ElementAt(0);

                UpsSolution upsSolution = null;
                // With no break, the last solution with the selected Id wins if several share it.
                foreach (var solution in AlternateSolutionsCollection)
                {
                    if (selectedId == solution.Id)
                    {
                        upsSolution = solution as UpsSolution;
                    }
                }

                if (upsSolution != null)
                {
                    NbR2.Value = upsSolution.NbR2.ToString(CultureInfo.InvariantCulture);
                    Plosses.Value = upsSolution.PLosses.ToString(CultureInfo.InvariantCulture);
                    HasInternalTransfo.Value = upsSolution.HasInternalTransfo.ToString(CultureInfo.InvariantCulture);
                    SrTotal.Value = upsSolution.SrTotal.ToString(CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Loads every displayed value from an existing solution; returns false and changes nothing
        /// if the solution is not a UpsSolution.
        /// </summary>
        public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            var result = false;

            UpsSolution upsSolution = theSolution as UpsSolution;

            if (upsSolution != null)
            {
                RangeName.Value = upsSolution.Range;
                NbR2.Value = upsSolution.NbR2.ToString(CultureInfo.InvariantCulture);
                NbRedundancy.Value = upsSolution.NbUpsForRedundancy.ToString(CultureInfo.InvariantCulture);
                NbUnit.Value = upsSolution.NbUps.ToString(CultureInfo.InvariantCulture);
                Sr.Value = upsSolution.Sr.ToString(CultureInfo.InvariantCulture);
                SrTotal.Value = upsSolution.SrTotal.ToString(CultureInfo.InvariantCulture);
                Plosses.Value = upsSolution.PLosses.ToString(CultureInfo.InvariantCulture);
                HasInternalTransfo.Value = upsSolution.HasInternalTransfo.ToString(CultureInfo.InvariantCulture);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Same as InitWithSolution but from the wishes; the transformer flag comes from
        /// IsTransformerRequired.
        /// </summary>
        public override Boolean InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            var result = false;

            var upsSolutionWishes = theSolutionWishes as UpsSolutionWishes;

            if (upsSolutionWishes != null)
            {
                RangeName.Value = upsSolutionWishes.RangeName;
                NbR2.Value = upsSolutionWishes.NbR2.ToString(CultureInfo.InvariantCulture);
                // NbRedundancy is formatted with the current UI culture while the lists use
                // invariant strings; for integer values the two usually agree.
                NbRedundancy.Value = upsSolutionWishes.NbRedundancy.ToString(CultureInfo.CurrentUICulture);
                NbUnit.Value = upsSolutionWishes.NbUnit.ToString(CultureInfo.InvariantCulture);
                Sr.Value = upsSolutionWishes.Sr.ToString(CultureInfo.InvariantCulture);
                SrTotal.Value = upsSolutionWishes.SrTotal.ToString(CultureInfo.InvariantCulture);
                Plosses.Value = upsSolutionWishes.Plosses.ToString(CultureInfo.InvariantCulture);
                HasInternalTransfo.Value = upsSolutionWishes.IsTransformerRequired.ToString(CultureInfo.InvariantCulture);

                result = true;
            }

            return result;
        }


        /// <summary>
        /// Builds the database solution from user selection.
        /// </summary>
        /// <returns></returns>
        protected override Solution BuildDbSolutionFromUserSelection()
        {
            // Matches on range, rating, unit count and redundancy. Conversion throws if Sr, NbUnit
            // or NbRedundancy holds no integer.
            var matchingSolutions = upsAlternateSolutions.Where(solution => (solution.Range == RangeName.Value) && (solution.Sr == Convert.ToInt32(Sr.Value, CultureInfo.InvariantCulture)) && (solution.NbUps == Convert.ToInt32(NbUnit.Value, CultureInfo.InvariantCulture)) && (solution.NbUpsForRedundancy == Convert.ToInt32(NbRedundancy.Value, CultureInfo.InvariantCulture)));

            // Null unless exactly one alternate solution matches, so both no match and several
            // matches give no solution.
            return matchingSolutions.Count() == 1 ? matchingSolutions.First() : null;
        }
        #endregion

        #region UpsValue class

        /// <summary>
        /// Catalogue row kept as strings so its fields compare directly with the string property
        /// values; Id holds the solution's DataBaseId.
        /// </summary>
        private class UpsValue
        {
            public UpsValue()
            {
            }

            public UpsValue(string rangeName, string sr, string nbUnit, string nbRedundancy) : this()
            {
                RangeName = rangeName;
                Sr = sr;
                NbUnit = nbUnit;
                NbRedundancy = nbRedundancy;
            }

            public string RangeName { get; set; }

            public string Sr { get; set; }

            public string NbUnit { get; set; }

            public string NbRedundancy { get; set; }

            public int Id { get; set; }
        }

        #endregion
    }
}
