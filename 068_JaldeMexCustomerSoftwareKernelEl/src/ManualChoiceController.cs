namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElectricalEquipment.ElectricalProperties;
    using ElectricalResources.Neutral.Utilities;
    using ElectricalSolution.Collections;
    using ElectricalSolution.Solutions;
    using ElectricalSolution.SolutionsWishes;
    using Notifying;
    using Utilities;
    using NeutralDictionaryAccessor = JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities.NeutralDictionaryAccessor;

    /// <summary>
    /// this class is the base class for the manual choice controllers
    /// </summary>
    public abstract class ManualChoiceController : PropertiesSelectorController
    {
        #region Fields

        /// <summary>
        /// this property contains the list of alternate solutions
        /// </summary>
        private SolutionCollection _alternateSolutionsCollection;

        /// <summary>
        /// this property indicates if we want to choose in the whole database or not
        /// </summary>
        private bool _isFullDatabaseCatalog;

        /// <summary>
        /// this property locks _isFullDatabaseCatalog
        /// </summary>
        private bool _isFullDatabaseCatalogDisabled;

        /// <summary>
        /// this property concerns the Range manual choice controller attribute
        /// </summary>
        private ManualChoiceStringCollectionElectricalProperty _range;

        /// <summary>
        /// this property concerns the IsObsolete manual choice controller attribute
        /// </summary>
        private BooleanElectricalProperty _isObsolete;
        #endregion

        #region Methods

        #region Public Methods
        /// <summary>
        /// this method returns the selected solution given by the user
        /// </summary>
        /// <returns>the selected solution</returns>
        public Solution BuildSelectedSolution()
        {
            // When the required data check fails, no solution is built and null is returned.
            if (!
            CheckRequiredData())
            {
                return null;
            }

            // The active source decides which builder runs; the database builder returns null here
            // unless a derived class overrides it.
            return
                IsFullDatabaseCatalog
                    ? BuildDbSolutionFromUserSelection()
                    : BuildAlternateSolutionFromUserSelection();
        }

        /// <summary>
        /// Init another controller.
        /// </summary>
        /// <param name="theSourceManualChoiceController">The ManualChoiceController which we init this one with.</param>
        public void InitAnotherController(PropertiesSelectorController theSourceManualChoiceController)
        {
            if (theSourceManualChoiceController == null)
                return;

            // Properties are copied position by position; the loop stops at the first one that is
            // not a string collection property, that has no counterpart in the source, or whose
            // key differs, so only a matching leading run of properties is copied.
            foreach (ElectricalProperty electricalProperty in ChooseOrderList)
            {
                var varProperty = electricalProperty as ManualChoiceStringCollectionElectricalProperty;
                if (varProperty == null)
                {
                    return;
                }
                // IndexOf is used rather than a counter; with the same property object listed
                // twice, both passes read the source at the first index.
                int controllerPropertyIndex = ChooseOrderList.IndexOf(varProperty);
                if (theSourceManualChoiceController.ChooseOrderList.Count <= controllerPropertyIndex)
                {
                    return;
                }
                var sourceVarProperty =
                    theSourceManualChoiceController.ChooseOrderList[controllerPropertyIndex]
                    as ManualChoiceStringCollectionElectricalProperty;
                if (sourceVarProperty == null || sourceVarProperty.Key != varProperty.Key)
                {
                    return;
                }
                varProperty.Value = sourceVarProperty.Value;
            }
        }

        /// <summary>
        /// Init current ManualChoiceController with a Solution.
        /// </summary>
        /// <param name="theSolution">This represent the choices already realized</param>
        /// <param name="theElectricalComponent">The concerned component</param>
        public virtual bool InitWithSolution(Solution theSolution, ElectricalEquipment.ElectricalComponent theElectricalComponent)
        {
            // Returns false unless a derived class supports starting from an existing solution.
            return false;
        }

        /// <summary>
        /// Init current ManualChoiceController with a solution wishes.
        /// </summary>
        public virtual bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalEquipment.ElectricalComponent theElectricalComponent)
        {
            // Returns false unless a derived class supports starting from solution wishes.
            return false;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// this method return the selected Solution built from AlternateSolutionsCollection
        /// </summary>
        /// <returns>the selected Solution built from AlternateSolutionsCollection</returns>
        protected virtual Solution BuildAlternateSolutionFromUserSelection()
        {
            IEnumerable<Guid> theSelectedIdList = ReadSelectedIdList();
            // Exactly one id must be selected: more than one and none each send their own error
            // and produce no solution.
            if (theSelectedIdList.Count() > 1)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.Error,
                    new LocalizedMessage("ManualChoiceController.Error.ManualChoiceMoreThanOneSolution",
                                         NeutralDictionaryAccessor.Instance));
                return null;
            }
            if (!theSelectedIdList.Any())
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.Error,
                    new LocalizedMessage("ManualChoiceController.Error.ManualChoiceNoSolution",
                                         NeutralDictionaryAccessor.Instance));
                return null;
            }
            Solution theSelectedSolution = null;
            // The selected id is matched against the alternates only; a null
            // AlternateSolutionsCollection makes this loop throw.
            foreach (Solution currentSolution in AlternateSolutionsCollection)
            {
                if (currentSolution.Id == theSelectedIdList.First())
                {
                    theSelectedSolution = currentSolution;
                    break;
                }
            }

            // An id that is not in the alternates sends an error and the method returns null.
            if (theSelectedSolution == null)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.Error,
                            new LocalizedMessage("ManualChoiceController.Error.ManualChoiceSolutionNotFound",
                                                            NeutralDictionaryAccessor.Instance));
            }
            return theSelectedSolution;
        }

        /// <summary>
        /// this method return the selected Solution built from database
        /// </summary>
        /// <returns>the selected Solution built from database</returns>
        protected virtual Solution BuildDbSolutionFromUserSelection()
        {
            // Returns null by default; derived controllers that offer the full catalog build the
            // solution here.
            return null;
        }

        /// <summary>
        /// this method disables lock on FullCatalog
        /// </summary>
        /// <param name="value">value to set lock on</param>
        protected void EnableFullCatalog(bool value)
        {
            // The argument means "enabled", so the stored lock flag is its negation.
            _isFullDatabaseCatalogDisabled = !value;
        }

        /// <summary>
        /// this method read current values of the controled IDs values from the ManualChoiceController
        /// </summary>
        protected abstract IEnumerable<Guid> ReadSelectedIdList();

        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// this property represents the list of alternate solutions
        /// </summary>
        public SolutionCollection AlternateSolutionsCollection
        {
            get { return _alternateSolutionsCollection; }
            set { _alternateSolutionsCollection = value; }
        }

        /// <summary>
        /// this property represents the label of the manual choice controller
        /// </summary>
        public override string ControllerLabel
        {
            get
            {
                // The label key carries the controller type, with an "Alternate" prefix when
                // choosing from the alternate list, so both forms must exist in the dictionary.
                return _isFullDatabaseCatalog
                           ? NeutralDictionaryAccessor.Instance.GetString("ManualChoiceController.ControllerLabel." +
                                                                          _manualChoiceControllerType)
                           : NeutralDictionaryAccessor.Instance.GetString("ManualChoiceController.ControllerLabel.Alternate" +
                                                                          _manualChoiceControllerType);
            }
        }

        /// <summary>
        /// this property concerns the IsObsolete manual choice controller attribute.
        /// </summary>
        public BooleanElectricalProperty IsObsolete
        {
            get { return _isObsolete; }
            protected set { _isObsolete = value; }
        }


        /// <summary>
        /// this property indicates if we want to chose in the whole database
        /// or not
        /// </summary>
        public bool IsFullDatabaseCatalog
        {
            get
            {
                return _isFullDatabaseCatalog;
            }
            set
            {
                var newValue = _isFullDatabaseCatalog;
                // Going to the alternate list is honoured only when there are at least two
                // alternates; with zero or one the flag stays as it was, so a pick with nothing to
                // pick from is never shown.
                if (!value && (_alternateSolutionsCollection != null && _alternateSolutionsCollection.Count > 1))
                {
                    newValue = false;
                }
                // Switching to the full catalog is always accepted here; the lock read by
                // FullCatalogCanBeSelected is not checked in this setter.
                if (value)
                {
                    newValue = true;
                }
                // Notifications and the refresh of lower properties fire only on a real change, so
                // repeated writes of the same value, or a refused switch to the alternates, raise
                // no events.
                if (_isFullDatabaseCatalog != newValue)
                {
                    _isFullDatabaseCatalog = newValue;
                    OnPropertyChanged("IsFullDatabaseCatalog");
                    OnPropertyChanged("IsAlternateSolutionCatalog");
                    OnPropertyChanged("AlternateCatalogCanBeSelected");
                    OnPropertyChanged("FullCatalogCanBeSelected");
                    OnPropertyChanged("ControllerLabel");
                    // The choice source changed, so every dependent property below is refreshed,
                    // starting from the top (null).
                    UpdateAllLowerProperties(null);
                }
            }
        }

        /// <summary>
        /// this property concerns the Range manual choice controller attribute
        /// </summary>
        public ManualChoiceStringCollectionElectricalProperty Range
        {
            get { return _range; }
            protected set { _range = value; }
        }

        /// <summary>
        /// this property indicates if we want to chose in the selected equipment
        /// </summary>
        public bool IsAlternateSolutionCatalog
        {
            get
            {
                return !_isFullDatabaseCatalog;
            }
            set
            {
                IsFullDatabaseCatalog = !value;
            }
        }

        /// <summary>
        /// this property indicates if we are allowed to chose in the selected equipment
        /// </summary>
        public bool AlternateCatalogCanBeSelected
        {
            get
            {
                // The alternate list can be picked only while the full catalog is active and holds
                // at least two items; with one alternate there is no real choice.
                return AlternateSolutionsCollection != null && AlternateSolutionsCollection.Count > 1 &&
                       _isFullDatabaseCatalog;
            }
        }

        /// <summary>
        /// this property indicates if we are allowed to chose in the whole database
        /// </summary>
        public bool FullCatalogCanBeSelected
        {
            get
            {
                // False both while the full catalog is already active and while it has been locked
                // with EnableFullCatalog(false).
                return (!_isFullDatabaseCatalog) && (!_isFullDatabaseCatalogDisabled);
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="theManualChoiceControllerType">the manual choice controller type</param>
        protected ManualChoiceController(ManualChoiceControllerTypeEnumeration theManualChoiceControllerType)
            : base(theManualChoiceControllerType)
        {
            // The full catalog starts unlocked; derived classes can lock it through
            // EnableFullCatalog.
            _isFullDatabaseCatalogDisabled = false;
            // Runs from the base constructor, so GetType() already returns the concrete derived
            // type while derived constructors have not run yet.
            BuildProperties();
        }

        #endregion

        #region Methods

        /// <summary>
        /// this method initializes the alternate solutions collection
        /// </summary>
        protected void InitializeAlternateSolutionsCollection(SolutionCollection theSolutionCollection)
        {
            AlternateSolutionsCollection = theSolutionCollection;
            // Two or more alternates start the user on the alternate list; null, empty or a single
            // alternate falls back to the full catalog.
            if ((theSolutionCollection != null) && (theSolutionCollection.Count > 1))
            {
                // The collection is stored first so the setter's count check sees the new list.
                IsFullDatabaseCatalog = false;
            }
            else
            {
                IsFullDatabaseCatalog = true;
            }
        }


        /// <summary>
        /// this method builds the electrical properties of the manual choice controller
        /// </summary>
        private void BuildProperties()
        {
            // Both properties are owned by this controller and bound to it under the property
            // paths "Range" and "IsObsolete".
            AbstractAssemblyResources theResources = ElectricalManualChoiceControllerResources.Instance;
            _range = new ManualChoiceStringCollectionElectricalProperty
                            (
                            theResources,
                            "SOL.MAN.ATT.Range",
                            GetType(),
                            this, //hasElectricalProperty
                            "Range"   //propertyPath
                            );

            _isObsolete = new BooleanElectricalProperty(
                                theResources,
                                "SOL.MAN.ATT.IsObsolete",
                                GetType(),
                                this, //hasElectricalProperty
                                "IsObsolete" //propertyPath
                                );
        }
        #endregion
    }
}
