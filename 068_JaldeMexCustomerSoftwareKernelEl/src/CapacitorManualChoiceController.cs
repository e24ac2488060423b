using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// Capacitor specific class
    /// </summary>
    public class CapacitorManualChoiceController : ManualChoiceController
    {
        /// <summary>
        /// Flattened catalogue row. Everything the cascade filters on is stored as the same string
        /// form that the choice properties hold, so the filters can compare with plain string
        /// equality.
        /// </summary>
        class CapacitorValue
        {
            public string RangeName { get; set; }
            public string Type { get; set; }
            public string ReactivePowerInstalled { get; set; }
            public string ReactivePowerDecomposed { get; set; }
            public string Nature { get; set; }
            public int CapacitorId { get; set; }
            public int Accord { get; set; }
            public int MarketingOrder { get; set; }
        }

        
        #region Fields
        private ManualChoiceStringCollectionElectricalProperty _rangeName = null;
        private ManualChoiceStringCollectionElectricalProperty _type = null;
        private ManualChoiceStringCollectionElectricalProperty _installedReactivePower = null;
        private ManualChoiceStringCollectionElectricalProperty _decomposedInstalledReactivePower = null;
        private ManualChoiceStringCollectionElectricalProperty _installationType = null;
        private ManualChoiceStringCollectionElectricalProperty _nature = null;
        private ManualChoiceStringCollectionElectricalProperty _networkPollution = null;
        private ManualChoiceStringCollectionElectricalProperty _cosPhiAfterCompensation = null;
        private ManualChoiceStringCollectionElectricalProperty _accord = null;
        
        private List<CapacitorValue> capacitorSolutions = null;
        #endregion

        #region properties
        protected override string ElectricalPropertyKeyPrefix
        {
            // Prefix used to build the resource keys of this controller's properties.
            get { return "CAP.MAN.ATT."; }
        }

        public ManualChoiceStringCollectionElectricalProperty RangeName
        {
            get { return _rangeName; }
            set
            {
                _rangeName = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty CapacitorType
        {
            get { return _type; }
            set
            {
                _type = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty InstalledReactivePower
        {
            get { return _installedReactivePower; }
            set
            {
                _installedReactivePower = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty DecomposedInstalledReactivePower
        {
            get { return _decomposedInstalledReactivePower; }
            set
            {
                _decomposedInstalledReactivePower = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty InstallationType
        {
            get { return _installationType; }
            set
            {
                _installationType = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty Nature
        {
            get { return _nature; }
            set
            {
                _nature = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty NetworkPollution
        {
            get { return _networkPollution; }
            set
            {
                _networkPollution = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty CosPhiAfterCompensation
        {
            get { return _cosPhiAfterCompensation; }
            set
            {
                _cosPhiAfterCompensation = value;
            }
        }

        public ManualChoiceStringCollectionElectricalProperty Accord
        {
            get { return _accord; }
            set
            {
                _accord = value;
            }
        }

        #endregion

        #region constructors
        public CapacitorManualChoiceController(SolutionCollection theSolutionCollection)
            : base(ManualChoiceControllerTypeEnumeration.Capacitor)
        {
            // The properties must exist before the catalogue cache is filled.
            // UpdateAllLowerProperties comes last so that the first lists are computed from the
            // filled cache.
            EnableFullCatalog(false);
            InitializeAlternateSolutionsCollection(theSolutionCollection);
            BuildProperties();
            // With a null collection the cache stays null. ReadSelectedIdList then returns an
            // empty list.
            if (theSolutionCollection != null)
            {
                    GetCapacitorSolutionsList(theSolutionCollection);

                }
            UpdateAllLowerProperties(null);
        }

        #endregion

        #region private methods
        void GetCapacitorSolutionsList(SolutionCollection theSolutionCollection)
        {
            // The cache is rebuilt from scratch, one row for each solution in the collection,
            // duplicates included. Distinct is applied later when the choice lists are built.
            capacitorSolutions = new List<CapacitorValue>();
            foreach (Solution solution in theSolutionCollection)
            {
                CapacitorSolution capacitorSolution = solution as CapacitorSolution;
                CapacitorValue masterSolution = new CapacitorValue()
                {
                    RangeName = capacitorSolution.RangeName,
                    ReactivePowerDecomposed = capacitorSolution.ReactivePowerDecomposed,
                    ReactivePowerInstalled = capacitorSolution.ReactivePowerInstalled.ToString(CultureInfo.InvariantCulture),
                    Type = capacitorSolution.Type.ToString(),
                    CapacitorId = capacitorSolution.CapacitorId,
                    Nature = capacitorSolution.Nature.ToString(),
                    Accord = capacitorSolution.Accord,
                    MarketingOrder = capacitorSolution.MarketingOrder
                };
                capacitorSolutions.Add(masterSolution);
            }

            
        }

        /// <summary>
        /// Create electrical properties for this controller
        /// </summary>
        private void BuildProperties()
        {
            _rangeName = BuildStringCollectionProperty("RangeName");
            _type = BuildStringCollectionProperty("Type");
            _installedReactivePower = BuildStringCollectionProperty("InstalledReactivePower");
            _decomposedInstalledReactivePower = BuildStringCollectionProperty("DecomposedInstalledReactivePower");
            _accord = BuildStringCollectionProperty("Accord");

            _installationType = BuildStringCollectionProperty("InstallationType");
            _nature = BuildStringCollectionProperty("Nature");
            _networkPollution = BuildStringCollectionProperty("NetworkPollution");
            _cosPhiAfterCompensation = BuildStringCollectionProperty("CosPhiAfterCompensation");

            // This list sets the cascade order. Each property's choices in GetListOfValues are
            // filtered by the ones before it, so Nature has to stay ahead of
            // DecomposedInstalledReactivePower.
            ChooseOrderList.Add(RangeName);
            ChooseOrderList.Add(CapacitorType);
            ChooseOrderList.Add(InstalledReactivePower);
            ChooseOrderList.Add(Nature);
            ChooseOrderList.Add(DecomposedInstalledReactivePower);
            ChooseOrderList.Add(Accord);

            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

        /// <summary>
        /// use { IsApplicable = ... } when properties are dependent
        /// </summary>
        protected override void UpdateIsApplicableProperties()
        {
           // Only automatic capacitors are split into switched steps, so the breakdown is offered
           // for the Automatic nature alone.
           if (Nature.Value != null && Nature.Value == "Automatic")
            {
                DecomposedInstalledReactivePower.IsApplicable = true;
            }
           else
            {
                DecomposedInstalledReactivePower.IsApplicable = false;
            }

            InstallationType.IsApplicable = true;
            Nature.IsApplicable = true;
            NetworkPollution.IsApplicable = true;
            CosPhiAfterCompensation.IsApplicable = true;
            // An accord of "0" means the capacitor has no tuning, so the field is hidden. A null
            // value still counts as applicable.
            Accord.IsApplicable = Accord.Value != "0";
        }

        /// <summary>
        /// Recover list of value for an electrical property
        /// </summary>
        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<string> listOfValues = new List<string>();
            // In full-catalogue mode no values come from this cache, and an empty list is
            // returned.
            if (!IsFullDatabaseCatalog && capacitorSolutions != null)
            {
                listOfValues = new List<string>();
                try
                {

                    // Range is the root of the cascade and needs no earlier choice. Every range in
                    // the cache is offered once.
                    if (electricalProperty == RangeName)
                        listOfValues = PropertiesSelectorController.ConvertIEnumerableToStringList(capacitorSolutions.Select(selection => selection.RangeName).Distinct());
                    else if (electricalProperty == CapacitorType)
                    {
                        // Each later level returns an empty list until all the choices above it
                        // are made.
                        if (RangeName.Value != null)
                        listOfValues = PropertiesSelectorController.ConvertIEnumerableToStringList(capacitorSolutions.Where(selection => selection.RangeName == RangeName.Value).Select(selection=>selection.Type).Distinct());
                    }
                    else if (electricalProperty == InstalledReactivePower)
                    {
                        // Values are sorted by their numeric value, not as text, so "12.5" comes
                        // before "100"; a plain string sort would put "100" first. Each value must
                        // parse with the invariant culture, or Double.Parse throws.
                        if (RangeName.Value != null && CapacitorType.Value != null)
                        listOfValues = PropertiesSelectorController.ConvertIEnumerableToStringList(capacitorSolutions.Where(selection => selection.RangeName == RangeName.Value&& selection.Type == CapacitorType.Value).OrderBy(selection => Double.Parse(selection.ReactivePowerInstalled, CultureInfo.InvariantCulture)).Select(selection => selection.ReactivePowerInstalled).Distinct());
                    }
                    else if (electricalProperty == Nature)
                    {
                        if (RangeName.Value != null && CapacitorType.Value != null && InstalledReactivePower.Value!=null)
                        listOfValues = PropertiesSelectorController.ConvertIEnumerableToStringList(capacitorSolutions.Where(selection => selection.RangeName == RangeName.Value && selection.Type == CapacitorType.Value && selection.ReactivePowerInstalled==InstalledReactivePower.Value).Select(s => s.Nature).Distinct());
                        
                    }
                    else if (electricalProperty == DecomposedInstalledReactivePower)
                    {
                        // The step breakdown depends on all four earlier choices, including
                        // nature.
                        if (RangeName.Value != null && CapacitorType.Value != null && InstalledReactivePower.Value != null&&Nature.Value!=null)
                        {
                            listOfValues = PropertiesSelectorController.ConvertIEnumerableToStringList(capacitorSolutions.Where(selection => selection.RangeName == RangeName.Value &&
                                                                                                                    selection.Type == CapacitorType.Value &&
                                                                                                                    selection.ReactivePowerInstalled == InstalledReactivePower.Value &&
                                                                                                                    selection.Nature == Nature.Value).Select(selection => selection.ReactivePowerDecomposed).Distinct());
                        }
                    }
                    else if (electricalProperty == Accord)
                    {
                        // Accord choices need the whole chain, breakdown included. For a fixed
                        // nature this means a breakdown value must still be set before accords are
                        // listed.
                        if (RangeName.Value != null && CapacitorType.Value != null && InstalledReactivePower.Value != null && Nature.Value != null && DecomposedInstalledReactivePower.Value != null)
                        {
                            listOfValues = PropertiesSelectorController.ConvertIEnumerableToStringList(capacitorSolutions.Where(selection => selection.RangeName == RangeName.Value &&
                                                                                                                        selection.Type == CapacitorType.Value &&
                                                                                                                        selection.ReactivePowerInstalled == InstalledReactivePower.Value &&
                                                                                                                        selection.Nature == Nature.Value &&
                                                                                                                        selection.ReactivePowerDecomposed == DecomposedInstalledReactivePower.Value).Select(selection => selection.Accord).Distinct());
                        }
                    }
                    
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return listOfValues;
        }
        #endregion
        #region public methods
        /// <summary>
        /// Control data that are ok of not
        /// </summary>
        /// <returns>Boolean : true if ok</returns>
        public override bool CheckRequiredData()
        {
            bool isOk = true;
            // The &= operator does not short-circuit, so every property is checked, and each one
            // can report its own missing-data state even after an earlier one fails.
            isOk &= PropertiesSelectorController.CheckRequiredData(RangeName);
            isOk &= PropertiesSelectorController.CheckRequiredData(InstalledReactivePower);
            isOk &= PropertiesSelectorController.CheckRequiredData(CapacitorType);
            isOk &= PropertiesSelectorController.CheckRequiredData(DecomposedInstalledReactivePower);
            isOk &= PropertiesSelectorController.CheckRequiredData(InstallationType);
            isOk &= PropertiesSelectorController.CheckRequiredData(Nature);
            isOk &= PropertiesSelectorController.CheckRequiredData(NetworkPollution);
            isOk &= PropertiesSelectorController.CheckRequiredData(CosPhiAfterCompensation);
            isOk &= PropertiesSelectorController.CheckRequiredData(Accord);
            
            return isOk;
        }

        /// <summary>
        /// Init current controller, with solution
        /// </summary>
        /// <param name="theSolution">A solution</param>
        /// <param name="theElectricalComponent">An electrical component</param>
        /// <returns>A boolean indicating the success</returns>
        public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            // The method returns false and leaves every property unchanged when the solution is
            // not a CapacitorSolution.
            bool initSolutionSuccess = false;
            CapacitorSolution capacitorSolution = theSolution as CapacitorSolution;
            if (capacitorSolution != null)
            {

                RangeName.Value = capacitorSolution.RangeName;
                CapacitorType.Value = capacitorSolution.Type.ToString();
                // Same invariant formatting as the cached rows, so the equality filters in
                // GetListOfValues and ReadSelectedIdList find this solution.
                InstalledReactivePower.Value = capacitorSolution.ReactivePowerInstalled.ToString(CultureInfo.InvariantCulture);
                Nature.Value = capacitorSolution.Nature.ToString();
                DecomposedInstalledReactivePower.Value = capacitorSolution.ReactivePowerDecomposed;
                // Written with the invariant culture so it matches the Accord.ToString comparison
                // in ReadSelectedIdList.
                Accord.Value = capacitorSolution.Accord.ToString(CultureInfo.InvariantCulture);
                
                InstallationType.Value = capacitorSolution.InstallationType.ToString();
                // The same "0.###" formatting as in EndPropertiesUpdate, so a restored solution
                // shows identical text.
                NetworkPollution.Value = string.Format(CultureInfo.InvariantCulture, "{0:0.###}", capacitorSolution.Pollution);
                CosPhiAfterCompensation.Value = string.Format(CultureInfo.InvariantCulture, "{0:0.###}", capacitorSolution.FinalCosPhi);
               
                initSolutionSuccess = true;
            }
            return initSolutionSuccess;
        }

        /// <summary>
        /// Init current controller, with solution wishes
        /// </summary>
        /// <param name="theSolutionWishes">A solution wishes</param>
        /// <param name="theElectricalComponent">An electrical component</param>
        /// <returns>A boolean indicating the success</returns>
        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            bool initSolutionSuccess = false;
            CapacitorSolutionWishes capacitorSolutionWishes = theSolutionWishes as CapacitorSolutionWishes;
            if (capacitorSolutionWishes != null)
            {
                // Wish values are copied as stored strings with no reformatting. They must already
                // use the catalogue's string forms to match the cascade filters. Accord is not
                // restored from wishes.
                RangeName.Value = capacitorSolutionWishes.RangeName;
                CapacitorType.Value = capacitorSolutionWishes.CapacitorType;
                InstalledReactivePower.Value = capacitorSolutionWishes.InstalledReactivePower;
                Nature.Value = capacitorSolutionWishes.Nature;
                DecomposedInstalledReactivePower.Value = capacitorSolutionWishes.DecomposedInstalledReactivePower;
                InstallationType.Value = capacitorSolutionWishes.InstallationType;
                NetworkPollution.Value = capacitorSolutionWishes.NetworkPollution;
                CosPhiAfterCompensation.Value = capacitorSolutionWishes.CosPhiAfterCompensation;
                initSolutionSuccess = true;
            }
            return initSolutionSuccess;
        }

        /// <summary>
        /// Building Database Object from User Selection
        /// </summary>
        /// <returns>Solution</returns>
        protected override Solution BuildDbSolutionFromUserSelection()
        {
            return null;
        }

        /// <summary>
        /// Retrieving selected IDs
        /// </summary>
        /// <returns>IList of result IDs</returns>
        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            // An empty list means that no catalogue entry matches the current choices.
            List<Guid> solutionIdList = new List<Guid>();
            if (capacitorSolutions != null)
            {

                IEnumerable<CapacitorValue> solutions;
                // Nature.Value must be null or the name of a CapacitorNature member here; Enum.Parse
                // throws on an unknown name. A fixed capacitor has no step breakdown, so
                // that branch leaves out the decomposed power, which is not applicable unless the
                // nature is Automatic.
                if (Nature.Value != null && (CapacitorNature)Enum.Parse(typeof(CapacitorNature), Nature.Value) == CapacitorNature.Fixed)
                {
                    // Sorting by MarketingOrder makes the first element the preferred catalogue
                    // entry when several rows match the same choices.
                    solutions = capacitorSolutions.Where(capacitorSolution => capacitorSolution.RangeName == RangeName.Value &&
                                                                                capacitorSolution.ReactivePowerInstalled == InstalledReactivePower.Value &&
                                                                                capacitorSolution.Nature == Nature.Value &&
                                                                                capacitorSolution.Type == CapacitorType.Value &&
                                                                                capacitorSolution.Accord.ToString(CultureInfo.InvariantCulture) == Accord.Value).OrderBy(capacitorSolution => capacitorSolution.MarketingOrder);
                }
                else
                {
                    solutions = capacitorSolutions.Where(capacitorSolution => capacitorSolution.RangeName == RangeName.Value &&
                                                                                capacitorSolution.ReactivePowerDecomposed == DecomposedInstalledReactivePower.Value &&
                                                                                capacitorSolution.ReactivePowerInstalled == InstalledReactivePower.Value &&
                                                                                capacitorSolution.Nature == Nature.Value &&
                                                                                capacitorSolution.Type == CapacitorType.Value &&
                                                                                capacitorSolution.Accord.ToString(CultureInfo.InvariantCulture) == Accord.Value).OrderBy(capacitorSolution => capacitorSolution.MarketingOrder);
                }


                if (solutions.Any())
                {
                    foreach (Solution solution in AlternateSolutionsCollection)
                    {
                        CapacitorSolution capacitorSolution = solution as CapacitorSolution;
                        // Only the first row by marketing order counts. Every alternate solution
                        // that shares its CapacitorId is returned, so the list can hold several
                        // Ids for one catalogue capacitor.
                        if (capacitorSolution.CapacitorId == solutions.ElementAt(0).CapacitorId)
                        {
                            solutionIdList.Add(capacitorSolution.Id);
                        }
                    }
                }
            }
            return solutionIdList;
        }

        /// <summary>
        /// Processing final Electrical property from found solutions
        /// </summary>
        public override void EndPropertiesUpdate()
        {
            // The result display order is built only once. Later changes to IsApplicable do not
            // add or remove the decomposed-power or accord rows after this first build.
            if (ResultOrderList.Count == 0)
            {

                ResultOrderList.Add(RangeName);
                ResultOrderList.Add(InstalledReactivePower);
                ResultOrderList.Add(CapacitorType);
                // The step breakdown is listed only for automatic capacitors, following
                // UpdateIsApplicableProperties.
                if (DecomposedInstalledReactivePower.IsApplicable)
                {
                    ResultOrderList.Add(DecomposedInstalledReactivePower);
                }
                if (Accord.IsApplicable)
                {
                    ResultOrderList.Add(Accord);
                }

                ResultOrderList.Add(InstallationType);
                ResultOrderList.Add(Nature);
                ResultOrderList.Add(NetworkPollution);
                ResultOrderList.Add(CosPhiAfterCompensation);

               
            }

            // ReadSelectedIdList runs the whole filter again on each call, so the check and the
            // read below each query the catalogue.
            if (ReadSelectedIdList().Any())
            {
                Guid selectedCapacitorId = ReadSelectedIdList().ElementAt(0);

                CapacitorSolution s = null;
                foreach (Solution solution in AlternateSolutionsCollection)
                {

                    CapacitorSolution capacitorSolution = solution as CapacitorSolution;
                    // No break is used, so if several solutions share the Id, the last one in the
                    // collection wins.
                    if (selectedCapacitorId == solution.Id)
                    {
                        s = capacitorSolution;
                    }

                }

                if (s != null)
                {
                    // These display-only properties are refreshed from the chosen catalogue
                    // solution, so they always show that entry's own data and not values typed
                    // earlier.
                    InstallationType.Value = s.InstallationType.ToString();
                    Nature.Value = s.Nature.ToString();
                    // The "0.###" format keeps at most three decimals and drops trailing zeros,
                    // for example 0.95 gives "0.95" and 0.9567 gives "0.957".
                    NetworkPollution.Value = string.Format(CultureInfo.InvariantCulture, "{0:0.###}", s.Pollution);
                    CosPhiAfterCompensation.Value = string.Format(CultureInfo.InvariantCulture, "{0:0.###}", s.FinalCosPhi);
                    Accord.Value = s.Accord.ToString(CultureInfo.InvariantCulture);
                    NetworkPollution.Value = string.Format(CultureInfo.InvariantCulture, "{0:0.###}", s.Pollution);
                    CosPhiAfterCompensation.Value = string.Format(CultureInfo.InvariantCulture, "{0:0.###}", s.FinalCosPhi);
                }
            }
        }

            
        #endregion
    }
}
