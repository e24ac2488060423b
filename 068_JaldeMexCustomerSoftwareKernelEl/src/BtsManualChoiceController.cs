/*
 * Drives a cascading manual choice of a BTS solution in three steps: Range, then Designation, then
 * Constitution. Each step's allowed values are filtered by the choices above it. The values come
 * from one of two sources. When IsFullDatabaseCatalog is false, they come from a snapshot of the
 * alternate solution collection taken at construction. When it is true, they come from every
 * repository solution matching the possible applications, loaded once and cached. Once the choice
 * is complete, the selected solution supplies the read-only Rating and IsObsolete results, and
 * BuildDbSolutionFromUserSelection insists on exactly one repository match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    ///  BtsManualChoiceController
    /// </summary>
    public sealed class BtsManualChoiceController : ManualChoiceController
    {
        /// <summary>
        /// First cascading choice after Range; its allowed values depend on Range.Value.
        /// </summary>
        ManualChoiceStringCollectionElectricalProperty _designation;
        public ManualChoiceStringCollectionElectricalProperty Designation
        {
            get { return _designation; }
            set { _designation = value; }
        }
        /// <summary>
        /// Last cascading choice; its allowed values depend on both Range.Value and
        /// Designation.Value.
        /// </summary>
        ManualChoiceStringCollectionElectricalProperty _constitution;
        public ManualChoiceStringCollectionElectricalProperty Constitution
        {
            get { return _constitution; }
            set { _constitution = value; }
        }

        /// <summary>
        /// Result property filled from the selected solution in EndPropertiesUpdate, not chosen by
        /// the user.
        /// </summary>
        DoubleElectricalProperty _rating;
        public DoubleElectricalProperty Rating
        {
            get
            {
                return _rating;
            }
            set{_rating=value;}
        }

        /// <summary>
        /// Lazily loaded repository list. Its first read also refreshes the Range choices through
        /// InitDbSolution, so reading it has side effects on the property selector.
        /// </summary>
        List<BtsSolution> _dbSolutions;
        List<BtsSolution> DbSolutions
        {
            get
            {
                if (_dbSolutions == null)
                {
                    InitDbSolution();
                }
                return _dbSolutions;
            }
        }
        /// <summary>
        /// Snapshot of the alternate collection, built only when the catalog is not the full
        /// database; stays null in full-catalog mode.
        /// </summary>
        List<BtsSelectionValues> _solutionsSelectionValuesItem;
        /// <summary>
        /// Filter passed to the repository; it must be set before any repository read.
        /// </summary>
        List<BtsApplicationTypeOf> _possibleApplications;

        /// <summary>
        /// Prefix for resource keys of this controller's properties; it matches the literal key
        /// given to Rating in BuildProperties.
        /// </summary>
        protected override string ElectricalPropertyKeyPrefix
        {
            get
            {
                return (@"BTS.MAN.ATT.");
            }
        }

        /// <summary>
        /// Order matters here. The alternate collection and the applications must be in place
        /// before properties are built and lists are computed. The properties must exist before
        /// GetListOfValues compares against them.
        /// </summary>
        public BtsManualChoiceController(SolutionCollection solutionCollection
                                          , List<BtsApplicationTypeOf> possibleApplications
                                        )
            : base(ManualChoiceControllerTypeEnumeration.Bts)
        {
            InitializeAlternateSolutionsCollection(solutionCollection);
            _possibleApplications = possibleApplications;
            BuildProperties();
            if (!IsFullDatabaseCatalog)
            {
                // The snapshot is built from AlternateSolutionsCollection, so this needs the
                // collection initialised above. The repository list stays unloaded in this branch
                // until DbSolutions is first read.
                BuildSelectionsListsWithSolutionList();
                List<string> rangeValues = GetListOfValues(Range);
                PropertiesSelectorController.UpdateAuthorizedValuesAndDisableEditingOfNextProperties(Range, rangeValues);
                UpdateAllLowerProperties(Range);
            }
            else
            {
                InitDbSolution();
            }
        }
        /// <summary>
        /// Reads the repository only when nothing is cached yet.
        /// </summary>
        void ReadSolutionApplications()
        {
              if (_dbSolutions == null)
              {
                  BtsSolutionRepository rep = BtsSolutionRepository.Instance;
                  _dbSolutions = rep.ReadAllBtsSolutionForApplication(_possibleApplications);
              }
          }

        /// <summary>
        /// _dbSolutions is assigned before GetListOfValues(Range) runs. That call reads
        /// DbSolutions, and because the field is already non-null, it does not re-enter this
        /// method.
        /// </summary>
        void InitDbSolution()
        {
            ReadSolutionApplications();
            
            BtsSolutionRepository r = BtsSolutionRepository.Instance;
            _dbSolutions = r.ReadAllBtsSolutionForApplication(_possibleApplications);
            List<string> rangeValues = GetListOfValues(Range);
            // Publishes the Range choices and then cascades, so the lower properties are
            // recomputed against the new Range values.
            PropertiesSelectorController.UpdateAuthorizedValuesAndDisableEditingOfNextProperties(Range, rangeValues);
            UpdateAllLowerProperties(Range);
        }

        /// <summary>
        /// Build list of properties
        /// </summary>
        void BuildProperties()
        {
            _designation = BuildStringCollectionProperty("Designation");
            _constitution = BuildStringCollectionProperty("Constitution");
            _rating = new DoubleElectricalProperty(PropertiesSelectorController.ResourcesAssembly, "BTS.MAN.ATT.Rating", this.GetType(), this, "Rating");
            // The order added here is the cascade order: Range, then Designation, then
            // Constitution.
            ChooseOrderList.Add(Range);
            ChooseOrderList.Add(_designation);
            ChooseOrderList.Add(_constitution);
            // Subscribes only after all three properties exist, so every value change in the
            // cascade is observed.
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

        public override bool CheckRequiredData()
        {
            return true;
        }

        void BuildSelectionsListsWithSolutionList()
        {
            // Copies the fields the filters need. It also precomputes Priority, which the
            // Constitution list sorts on.
            _solutionsSelectionValuesItem = new List<BtsSelectionValues>();
            foreach (BtsSolution solution in AlternateSolutionsCollection)
            {
                BtsSelectionValues item = new BtsSelectionValues();
                item.DesignationOrder = solution.DesignationOrder;
                item.RangeOrder = solution.MarketingOrder;
                // Enum.Parse throws if ConstitutionString does not name a BtsConstitution member,
                // which aborts the constructor.
                BtsConstitutionPriotityAssign(solution, item);
                item.SolutionId = solution.Id;
                item.RangeDesignation = solution.RangeDesignation;
                item.Designation = solution.Designation;
                item.Constitution = solution.ConstitutionString;
                item.IsObsolet = solution.IsObsolete;
                _solutionsSelectionValuesItem.Add(item);
            }
        }

        public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            // The cast throws InvalidCastException for a non-BTS solution; for a BTS solution the
            // method always reports true.
            BtsSolution bs = (BtsSolution)theSolution;

            Range.Value = bs.RangeDesignation;
            Designation.Value = bs.Designation;
            Constitution.Value = bs.ConstitutionString;

            return (true);
        }

        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            bool bRet = false;
            // For other wish types, nothing is assigned and false is returned, so the current
            // choices remain.
            if (theSolutionWishes is BtsSolutionWishes)
            {
                BtsSolutionWishes btsSolutionWishes = (BtsSolutionWishes)theSolutionWishes;
                Range.Value = btsSolutionWishes.Range;
                Designation.Value = btsSolutionWishes.Designation;
                Constitution.Value = btsSolutionWishes.Constitution;
                bRet = true;          
            }
            return bRet;
        }

        /// <summary>
        /// The query is deferred, so it filters on the Range, Designation and Constitution values
        /// current when the caller enumerates it, not when this method returns.
        /// </summary>
        protected override IEnumerable<System.Guid> ReadSelectedIdList()
        {
            // As the database lookup, this filter matches on the three choices only; the obsolete
            // flag is a result read from the chosen solution afterwards. Distinct guards against
            // the same solution appearing more than once in the alternate collection.
            var r = from BtsSelectionValues selection in _solutionsSelectionValuesItem
                        where selection.RangeDesignation == Range.Value
                        && selection.Designation == Designation.Value        
                        && selection.Constitution == Constitution.Value
                        orderby selection.SolutionId
                        select selection.SolutionId;
            return (r.Distinct());
        }

        protected override Solution BuildDbSolutionFromUserSelection()
        {

            // Searches the full repository list even outside full-catalog mode; that read triggers
            // the lazy load.
            List<BtsSolution> selectedSolutionList = (from BtsSolution selection in DbSolutions
                                                                where selection.RangeDesignation == Range.Value 
                                                                && selection.Designation == Designation.Value
                                                                && selection.ConstitutionString == Constitution.Value
                                                                select selection).ToList();
            // Exactly one match is required. Two repository rows sharing the same range,
            // designation and constitution give the "more than one" message, and no match gives
            // the "no solution" message. Both cases return null.
            if (selectedSolutionList.Count > 1)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.NotAcceptable, new LocalizedMessage("ManualChoiceController.Error.ManualChoiceMoreThanOneSolution", Utilities.NeutralDictionaryAccessor.Instance));
                return null;
            }
            else if (selectedSolutionList.Count==0)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.NotAcceptable, new LocalizedMessage("ManualChoiceController.Error.ManualChoiceNoSolution", Utilities.NeutralDictionaryAccessor.Instance));
                return null;                
            }
            else{
            return selectedSolutionList[0];
            }
       }

        /// <summary>
        /// constitution priority setup
        /// </summary>
        static void BtsConstitutionPriotityAssign(BtsSolution btsSolution, BtsSelectionValues btsSelectionValues)
        {
            // Values not covered by the switch leave Priority at its default of 0, which sorts
            // ahead of 1, 2 and 3.
            BtsConstitution btsConstitution = (BtsConstitution)Enum.Parse(typeof(BtsConstitution), btsSolution.ConstitutionString);
            switch (btsConstitution)
            {
                case BtsConstitution.MechanicalElectronicAssociationDevices:
                    btsSelectionValues.Priority = 1;
                    break;
                case BtsConstitution.MechanicalAssociatedDevices:
                    btsSelectionValues.Priority = 2;
                    break;
                case BtsConstitution.MechanicalAlone:
                    btsSelectionValues.Priority = 3;
                    break;
            }
        }


        /// <summary>
        /// The property is compared by reference against the three choice properties. Any other
        /// property yields an empty list.
        /// </summary>
        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<string> list = new List<string>();
            try
            {
                // Range property
                if (electricalProperty == Range)
                {
                    // The full-catalog branch sorts repository rows by MarketingOrder. The
                    // snapshot branch sorts by RangeOrder, which was copied from the same
                    // MarketingOrder field.
                    if (IsFullDatabaseCatalog == true)
                    {
                        list =(from BtsSolution selection in DbSolutions
                                 orderby selection.MarketingOrder ascending
                                 select selection.RangeDesignation).Distinct().ToList();
                    }
                    else
                    {
                        list = (from BtsSelectionValues selection in _solutionsSelectionValuesItem
                                orderby selection.RangeOrder ascending
                                select selection.RangeDesignation).Distinct().ToList();
                    }
                }
                // Designation property
                if (electricalProperty == Designation)
                {
                    // Designations are restricted to the current Range.Value; an unset Range
                    // matches only rows whose RangeDesignation equals that same value.
                    if (IsFullDatabaseCatalog == true)
                    {
                        list = (from BtsSolution selection in DbSolutions
                                orderby selection.DesignationOrder ascending
                                where selection.RangeDesignation == Range.Value
                                select selection.Designation).Distinct().ToList();
                    }
                    else
                    {
                        list = (from BtsSelectionValues selection in _solutionsSelectionValuesItem
                                orderby selection.DesignationOrder ascending
                                where selection.RangeDesignation == Range.Value
                                select selection.Designation).Distinct().ToList();
                    }
                }
                // Constitution property
                if (electricalProperty == _constitution)
                {
                    // Constitutions are ordered by Priority, ascending. For example, a designation
                    // offered as MechanicalAlone (3) and MechanicalAssociatedDevices (2) lists the
                    // associated-devices constitution first.
                    if (IsFullDatabaseCatalog == true)
                    {
                        list = (from BtsSolution selection in DbSolutions
                                orderby selection.Priority ascending
                                where selection.RangeDesignation == Range.Value
                                && selection.Designation == Designation.Value
                                select selection.ConstitutionString).Distinct().ToList();
                    }
                    else
                    {
                        list = (from BtsSelectionValues selection in _solutionsSelectionValuesItem
                                orderby selection.Priority ascending
                                where selection.RangeDesignation == Range.Value
                                && selection.Designation == Designation.Value
                                select selection.Constitution).Distinct().ToList();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return(list);
         }

        public override void EndPropertiesUpdate()
        {
            // The result properties are registered only on the first call, after the base adds its
            // own. Later calls only refresh their values.
            if(ResultOrderList.Count == 0)
            {
                base.EndPropertiesUpdate();
                ResultOrderList.Add(_rating);
                ResultOrderList.Add(IsObsolete);
            }
            // If the selection does not resolve to a BtsSolution, Rating and IsObsolete keep their
            // previous values.
            Solution sol = BuildSelectedSolution();
            if (sol is BtsSolution)
            {
                Rating.Value = (sol as BtsSolution).Rating;
                IsObsolete.Value = (sol as BtsSolution).IsObsolete;
                // IsApplicable follows the obsolete flag, so the obsolete result is shown only
                // when the chosen solution is obsolete.
                if (IsObsolete.Value == true)
                {
                    IsObsolete.IsApplicable = true;
                }
                else
                {
                    IsObsolete.IsApplicable = false;
                }
            }
        }
    }

    /// <summary>
    /// A flat record of one alternate solution, holding just the fields used to filter and sort the
    /// three choices. IsObsolet is copied but not read by the filters.
    /// </summary>
    class BtsSelectionValues
    {
        public Guid SolutionId { get; set; }
        public string Designation { get; set; }
        public string RangeDesignation { get; set; }
        public string Constitution { get; set; }
        public bool IsObsolet { get; set; }
        public int DesignationOrder { get; set; }
        public int RangeOrder { get; set; }
        public int Priority { get; set; }
    }
}
