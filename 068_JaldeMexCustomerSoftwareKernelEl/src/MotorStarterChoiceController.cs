using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
using NeutralDictionaryAccessor = JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities.NeutralDictionaryAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// Allows the user to choose the MotorStarter
    /// Know how to check its state with regards to a potential sizing
    /// </summary>
    public class MotorStarterChoiceController : PropertiesSelectorController, IHasElectricalProperty
    {
        #region Data

        /// <summary>
        /// Type of protection wished
        /// </summary>
        private SwitchgearChoice protectionType;
        private bool isMoreThan19Visible;
        private MotorStarterSizingWishes MotorStarterWishes;
        private double vr;
        private DoubleElectricalProperty irForMotorSizing;
        private DoubleElectricalProperty pmrForMotorSizing;
        private DoubleElectricalProperty ir;
        private double ir400V;
        private List<MotorStarterOfferMainData> motorStarterList;
        private List<MotorStarterOfferMainData> filteredMotorStarterList;
        private List<MotorStarterData> motorStarterLinksList;
        private List<MotorStarterData> filteredMotorStarterLinksList;
        private List<VSDApplicationType> VSDAppTypeList;
        private DoubleElectricalProperty _ilrDividedByIr;
        private ManualChoiceDoubleCollectionElectricalProperty _pmr;
        private ManualChoiceStringCollectionElectricalProperty _startUpTypeOf;
        private ManualChoiceStringCollectionElectricalProperty _ilrSubDividedByIr;
        private ManualChoiceStringCollectionElectricalProperty _hasUpstreamProtection;
        private ManualChoiceStringCollectionElectricalProperty _upstreamProtectionImplementation;
        private ManualChoiceStringCollectionElectricalProperty _startingClass;
        private ManualChoiceStringCollectionElectricalProperty _hasContactor;
        private ManualChoiceStringCollectionElectricalProperty _contactorImplementation;
        private ManualChoiceStringCollectionElectricalProperty _isReversing;
        private ManualChoiceStringCollectionElectricalProperty _coordinationTypeOf;
        private DoubleElectricalProperty _cosPhiRated;
        private ManualChoiceStringCollectionElectricalProperty _VSDPolarity;
        private ManualChoiceStringCollectionElectricalProperty _permissibleTransient0vertorque;
        private ManualChoiceStringCollectionElectricalProperty _iP;
        private ManualChoiceStringCollectionElectricalProperty _VSDApplicationType;
        private bool isVSDappType;
        /// <summary>
        /// Pmr property Information
        /// </summary>
        public ManualChoiceDoubleCollectionElectricalProperty Pmr
        {
            get { return _pmr; }
            set { _pmr = value; }
        }
        public ManualChoiceStringCollectionElectricalProperty StartUpTypeOf
        {
            get
            {
                return _startUpTypeOf;
            }
            set
            {
                _startUpTypeOf = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty ILRSubDividedByIr
        {
            get { return _ilrSubDividedByIr; }
            set { _ilrSubDividedByIr = value; }
        }
        public ManualChoiceStringCollectionElectricalProperty HasUpstreamProtectionBooleanProperty
        {
            get
            {
                return _hasUpstreamProtection;
            }
            set
            {
                _hasUpstreamProtection = value;
                OnPropertyChanged("HasUpstreamProtectionBooleanProperty");
                OnPropertyChanged("HasUpstreamProtectionBooleanProperty.Value");
            }
        }
        public ManualChoiceStringCollectionElectricalProperty UpstreamProtectionImplementation
        {
            get
            {
                return _upstreamProtectionImplementation;
            }
            set
            {
                _upstreamProtectionImplementation = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty StartingClass
        {
            get
            {
                return _startingClass;
            }
            set
            {
                _startingClass = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty HasContactorBooleanProperty
        {
            get
            {
                return _hasContactor;
            }
            set
            {
                _hasContactor = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty ContactorImplementation
        {
            get
            {
                return _contactorImplementation;
            }
            set
            {
                _contactorImplementation = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty IsReversingBooleanProperty
        {
            get
            {
                return _isReversing;
            }
            set
            {
                _isReversing = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty VSDApplicationType
        {
            get
            {
                return _VSDApplicationType;
            }
            set
            {
                _VSDApplicationType = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty CoordinationTypeOf
        {
            get
            {
                return _coordinationTypeOf;
            }
            set
            {
                _coordinationTypeOf = value;
            }
        }
        public DoubleElectricalProperty CosPhiRated
        {
            get
            {
                return _cosPhiRated;
            }
            set
            {
                _cosPhiRated = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty VSDPolarity
        {
            get
            {
                return _VSDPolarity;
            }
            set
            {
                _VSDPolarity = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty PermissibleTransient0vertorque
        {
            get
            {
                return _permissibleTransient0vertorque;
            }
            set
            {
                _permissibleTransient0vertorque = value;
            }
        }
        public ManualChoiceStringCollectionElectricalProperty IP
        {
            get
            {
                return _iP;
            }
            set
            {
                _iP = value;
            }
        }
        /// <summary>
        /// ILRDividedByIr property Information
        /// </summary>
        public DoubleElectricalProperty ILRDividedByIr
        {
            get { return _ilrDividedByIr; }
            set { _ilrDividedByIr = value; OnPropertyChanged("ILRDividedByIr"); }
        }
        #endregion Data
        #region Properties
        #region Properties overriding abstract
        public override string ControllerLabel
        {
            get
            {
                return NeutralDictionaryAccessor.Instance.GetString("MotorStarterChoiceController.ControllerLabel", Vr.ToString(CultureInfo.CurrentCulture));
            }
        }
        protected override string ElectricalPropertyKeyPrefix
        {
            get
            {
                return "EC.ASMFB.ATT.";
            }
        }
        #endregion Properties overriding abstract
        #region Properties
        /// <summary>
        /// Indicates if MoreThan19 can be chosen
        /// </summary>
        public bool IsMoreThan19Visible
        {
            get
            {
                return isMoreThan19Visible;
            }
            set
            {
                isMoreThan19Visible = value;
                OnPropertyChanged("IsMoreThan19Visible");
            }
        }
        public double Vr
        {
            get
            {
                return vr;
            }
            set
            {
                vr = value;
            }
        }
        public DoubleElectricalProperty IrForMotorSizing
        {
            get
            {
                return irForMotorSizing;
            }
            set
            {
                irForMotorSizing = value;
                OnPropertyChanged("IrForMotorSizing");
            }
        }
        public DoubleElectricalProperty PmrForMotorSizing
        {
            get
            {
                return pmrForMotorSizing;
            }
            set
            {
                pmrForMotorSizing = value;
                OnPropertyChanged("PmrForMotorSizing");
            }
        }
        public DoubleElectricalProperty Ir
        {
            get
            {
                return ir;
            }
            set
            {
                ir = value;
            }
        }
        public double Ir400V
        {
            get
            {
                return ir400V;
            }
            set
            {
                ir400V = value;
            }
        }
        #endregion Properties
        #endregion Properties
        #region Constructors / Destructor
        /// <summary>
        /// Default constructor loads the full starter offer, the starter-to-drive link table and
        /// the drive application types, then builds every property. Handlers are attached only
        /// after BuildProperties, because the properties do not exist before it.
        /// UpdateAllLowerProperties runs last so that every value list is filled with handlers
        /// already in place.
        /// </summary>
        public MotorStarterChoiceController()
            : base(ManualChoiceControllerTypeEnumeration.MotorStarter)
        {
            // Import the complete Motorstarter list
            motorStarterList = MotorStarterRuntimeDatabase.ReadMotorStarterOffer();
            //Import the complete MotorStarterLinks list
            motorStarterLinksList = MotorStarterRuntimeDatabase.ReadMotorStarterLinks();
            // Import the complete VSD AppType list
            VSDAppTypeList = MotorStarterRuntimeDatabase.ReadVSDAppType();
            // Initializes the electrical properties
            BuildProperties();
            // For the list of next electrical properties, we need to specify which controls to call when the related property.Value changes
            this.Pmr.ValueChanged += Pmr_ValueChanged;
            // Changing upstream protection re-evaluates whether the "more than 19" choice is
            // offered and recomputes the sizing power.
            this.HasUpstreamProtectionBooleanProperty.ValueChanged += HasUpstreamProtectionImplementation_ValueChanged;
            this.StartUpTypeOf.ValueChanged += StartUpTypeOf_ValueChanged;
            // ValueChanging widens the ILRDividedByIr bounds to 0..100 before a value written by
            // code is checked. ValueChanged then narrows them back to the start-up range, so a
            // value computed from the database is never refused by stale bounds.
            this.ILRDividedByIr.ValueChanging += new EventHandler<CancelValueChangeEventArgs>(ILRDividedByIr_ValueChanging);
            this.ILRDividedByIr.ValueChanged += ILRDividedByIr_ValueChanged;
            // A new Ir refreshes Ir400V and the sizing power.
            this.Ir.ValueChanged += new EventHandler(Ir_ValueChanged);
            this.ILRSubDividedByIr.ValueChanged += new EventHandler(ILRSubDividedByIr_ValueChanged);
            // Updates the lists of values for all properties
            UpdateAllLowerProperties(null);
        }

        /// <summary>
        /// MotorStarterChoiceController constructor.
        /// </summary>
        /// <param name="motorStarterSizingWishes"> The wishes on motor starter sizing. </param>
        public MotorStarterChoiceController(MotorStarterSizingWishes motorStarterSizingWishes) : this()
        {
            // VSDApplicationType is applied before the wishes are stored and before
            // UpdatePropertiesWithWishes, so the property already holds it while the other wishes
            // cascade. It is written again near the end of UpdatePropertiesWithWishes if it is
            // still in the value list.
            if (motorStarterSizingWishes.VSDApplicationType != null)
            {
                this.VSDApplicationType.Value = motorStarterSizingWishes.VSDApplicationType.Value;
            }
            // The wishes must be stored before UpdatePropertiesWithWishes, because that method
            // reads every field from MotorStarterWishes.
            MotorStarterWishes = motorStarterSizingWishes;
            this.CosPhiRated.Value = MotorStarterWishes.CosPhiRated;
            UpdatePropertiesWithWishes();
            //Determination of ILrDividedByIr from db, if it has not been locked in UpdatePropertiesWithWishes
            if (!ILRDividedByIr.IsLocked)
            {
                EvaluateIlrDividedByIrFromDb();
            }
            // Ir400V is computed last, once Ir and Vr both come from the wishes.
            EvaluateIr400V();
        }
        /// <summary>
        /// Ir400V is evaluated before the sizing power so both reflect the same Ir.
        /// </summary>
        private void Ir_ValueChanged(object sender, EventArgs e)
        {
            //Update Ir400V
            EvaluateIr400V();
            //Update PmrForMotorSizing
            UpdatePmrForSizing();
        }

        #endregion Constructors / Destructor
        #region OnEvents
        /// <summary>
        /// Launch logic when HasUpstreamProtectionImplementation.Value is changed
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Event parameters (empty).</param>
        void HasUpstreamProtectionImplementation_ValueChanged(object sender, EventArgs e)
        {
            // Visibility is updated first, because it may force ILRSubDividedByIr to "LessThan19",
            // and UpdatePmrForSizing branches on that value.
            UpdateIsMoreThan19VisibleParameter();
            UpdatePmrForSizing();
        }
        /// <summary>
        /// Launch logic when Pmr.Value is changed
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Event parameters (empty).</param>
        void Pmr_ValueChanged(object sender, EventArgs e)
        {
            // Order matters here. The upstream-protection list is rebuilt and reset to "True"
            // first, visibility depends on that value, and the sizing power depends on both. Ir
            // and the ratio are read from the database only afterwards.
            UpdateHasUpstreamProtectionValueList();
            UpdateIsMoreThan19VisibleParameter();
            UpdatePmrForSizing();
            //Determination of Ir from db, only in case there is no 'Locked' after the use of the wizard wishes.
            Ir.IsLocked = false;
            EvaluateIrFromDb();
            // This ratio lookup reads PmrForMotorSizing, so it must come after UpdatePmrForSizing.
            EvaluateIlrDividedByIrFromDb();
            EvaluateCosPhiFromDb();
        }
        /// <summary>
        /// Switching between "LessThan19" and more than 19 changes the oversizing factor, so the
        /// sizing power and Ir are recomputed.
        /// </summary>
        private void ILRSubDividedByIr_ValueChanged(object sender, EventArgs e)
        {
            UpdatePmrForSizing();
            //Determination of Ir from db, only in case there is no 'Locked' after the use of the wizard wishes.
            Ir.IsLocked = false;
            EvaluateIrFromDb();
        }
        /// <summary>
        /// PmrForMotorSizing is the catalogue power the starter is sized on, and IrForMotorSizing
        /// is the matching current. Only with upstream protection and "LessThan19" is the motor's
        /// own Pmr and Ir used, and only then is Ir left editable. In every other case Pmr is
        /// oversized: by 1.2 with protection and more than 19, by 1.5 without protection. The
        /// result is rounded up to the smallest catalogue Pmr at or above that value. For example,
        /// Pmr 10 with factor 1.5 gives 15, and the first catalogue value at or above 15 is taken.
        /// If nothing fits, the sizing power becomes 0.
        /// </summary>
        private void UpdatePmrForSizing()
        {
            if (ILRSubDividedByIr.Value == "LessThan19")
            {
                // Short-circuit evaluation lets a null value fall through to the oversizing
                // branch. That branch still calls Boolean.Parse on the same value, which throws on
                // null.
                if (HasUpstreamProtectionBooleanProperty != null && HasUpstreamProtectionBooleanProperty.Value != null && Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value))
                {
                    // With protection and "LessThan19", no oversizing is applied, and Ir stays
                    // applicable so the user can edit it.
                    PmrForMotorSizing.Value = Pmr.Value;
                    IrForMotorSizing.Value = Ir.Value;
                    Ir.IsApplicable = true;
                    return;
                }
                else
                {
                    // Without upstream protection the power is oversized by 1.5 regardless of the
                    // ratio choice.
                    double tempPmr = Pmr.Value * 1.5;
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                && motorstarter.VoltageMax >= Vr
                                                && motorstarter.ProtectionType == protectionType
                                                && motorstarter.Pmr >= tempPmr
                                                && motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)
                                                orderby motorstarter.Pmr
                                                select motorstarter;
                    var tempMotorStarterOfferList = tempMotorStarterOffer.ToList();
                    double tempPmrForMotorSizing = 0;
                    if (tempMotorStarterOfferList.Count > 0)
                    {
                        // The list is ordered by Pmr, so First is the smallest fitting catalogue
                        // power. Int32.Parse on the invariant string means a non-integer catalogue
                        // Pmr would throw.
                        tempPmrForMotorSizing = Int32.Parse(tempMotorStarterOfferList.Select(motorstarter => motorstarter.Pmr.ToString(CultureInfo.InvariantCulture)).Distinct().First(), CultureInfo.InvariantCulture);
                    }
                    PmrForMotorSizing.Value = tempPmrForMotorSizing;
                }
                // The sizing current is read back from the motor table at the rounded power. Ir
                // itself is hidden because it no longer drives sizing.
                IrForMotorSizing.Value = EvaluateIrFromDb(PmrForMotorSizing.Value);
                Ir.IsApplicable = false;
            }
            else
            {
                if (HasUpstreamProtectionBooleanProperty != null && HasUpstreamProtectionBooleanProperty.Value != null && Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value))
                {
                    // With upstream protection and a ratio above 19, the power is oversized by
                    // 1.2, less than the 1.5 used without protection.
                    double tempPmr = Pmr.Value * 1.2;
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                && motorstarter.VoltageMax >= Vr
                                                && motorstarter.ProtectionType == protectionType
                                                && motorstarter.Pmr >= tempPmr
                                                && motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)
                                                orderby motorstarter.Pmr
                                                select motorstarter;
                    var tempMotorStarterOfferList = tempMotorStarterOffer.ToList();
                    double tempPmrForMotorSizing = 0;
                    if (tempMotorStarterOfferList.Count > 0)
                    {
                        tempPmrForMotorSizing = Int32.Parse(tempMotorStarterOfferList.Select(motorstarter => motorstarter.Pmr.ToString(CultureInfo.InvariantCulture)).Distinct().First(), CultureInfo.InvariantCulture);
                    }
                    PmrForMotorSizing.Value = tempPmrForMotorSizing;
                    IrForMotorSizing.Value = EvaluateIrFromDb(PmrForMotorSizing.Value);
                    Ir.IsApplicable = false;
                }
                else
                {
                    double tempPmr = Pmr.Value * 1.5;
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                && motorstarter.VoltageMax >= Vr
                                                && motorstarter.ProtectionType == protectionType
                                                && motorstarter.Pmr >= tempPmr
                                                && motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)
                                                orderby motorstarter.Pmr
                                                select motorstarter;
                    var tempMotorStarterOfferList = tempMotorStarterOffer.ToList();
                    double tempPmrForMotorSizing = 0;
                    if (tempMotorStarterOfferList.Count > 0)
                    {
                        tempPmrForMotorSizing = Int32.Parse(tempMotorStarterOfferList.Select(motorstarter => motorstarter.Pmr.ToString(CultureInfo.InvariantCulture)).Distinct().First(), CultureInfo.InvariantCulture);
                    }
                    PmrForMotorSizing.Value = tempPmrForMotorSizing;
                    IrForMotorSizing.Value = EvaluateIrFromDb(PmrForMotorSizing.Value);
                    Ir.IsApplicable = false;
                }
            }
        }
        /// <summary>
        /// Code-driven changes (HasBeenSetByDisplayValue false) open the bounds to 0..100 so the
        /// database ratio is accepted even when it lies outside the current start-up range.
        /// </summary>
        private void ILRDividedByIr_ValueChanging(object sender, CancelValueChangeEventArgs e)
        {
            if (ILRDividedByIr.HasBeenSetByDisplayValue==false)
            {
                ILRDividedByIr.Minimum = 0;
                ILRDividedByIr.Maximum = 100;
            }
        }
        private void ILRDividedByIr_ValueChanged(object sender, EventArgs e)
        {
            // After a code-driven change, the bounds are narrowed back to the start-up type's
            // range so that later user input is checked against it. Enum.Parse throws if the
            // start-up string is not a MotorBlockStartUpTypeOf name.
            if (ILRDividedByIr.HasBeenSetByDisplayValue == false)
            {
                if (StartUpTypeOf != null && StartUpTypeOf.Value != null)
                {
                    ILRDividedByIr.Minimum = AsynchronousMotor.GetIlrDividedByIrMinimumWithStartupType((MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), StartUpTypeOf.Value));
                    ILRDividedByIr.Maximum = AsynchronousMotor.GetIlrDividedByIrMaximumWithStartupType((MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), StartUpTypeOf.Value));
                }
            }
        }

        /// <summary>
        /// Launch logic when StartUpTypeOf.Value is changed
        /// </summary>
        /// <param name="sender">The object raising the event.</param>
        /// <param name="e">Event parameters (empty).</param>
        void StartUpTypeOf_ValueChanged(object sender, EventArgs e)
        {
            EvaluateIlrDividedByIrFromDb();
        }
        #endregion OnEvents
        #region Private methods
        /// <summary>
        /// Properties using "EC.ASM", "EC.SWG", "EC.CMP" or "EC.VSD" keys reuse other prefixes than
        /// ElectricalPropertyKeyPrefix. The string names given are the ones used for change
        /// notification and must match the public property names.
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources localResources = ElectricalManualChoiceControllerResources.Instance;
            _pmr = BuildDoubleCollectionProperty("EC.ASM.ATT.Pmr", "Pmr");
            _startUpTypeOf = BuildStringCollectionProperty("EC.ASM.ATT.StartUpTypeOf", "StartUpTypeOf");
            _upstreamProtectionImplementation = BuildStringCollectionProperty("EC.SWG.ATT.UpstreamProtectionImplementation", "UpstreamProtectionImplementation");
            _startingClass = BuildStringCollectionProperty("EC.SWG.ATT.StartingClass", "StartingClass");
            _contactorImplementation = BuildStringCollectionProperty("EC.SWG.ATT.ContactorImplementation", "ContactorImplementation");
            _coordinationTypeOf = BuildStringCollectionProperty("EC.ASMFB.ATT.CoordinationTypeOf", "CoordinationTypeOf");
            _cosPhiRated = new DoubleElectricalProperty(localResources, "EC.ASM.ATT.CosPhi", GetType(), this, "CosPhi");
            // This goes through the property setter rather than the field. For
            // HasUpstreamProtection this raises OnPropertyChanged during construction.
            IsReversingBooleanProperty = BuildStringCollectionProperty("EC.ASMFB.ATT.Reversing", "Reversing");
            HasContactorBooleanProperty = BuildStringCollectionProperty("EC.SWG.ATT.HasContactor", "HasContactor");
            HasUpstreamProtectionBooleanProperty = BuildStringCollectionProperty("EC.SWG.ATT.HasUpstreamProtection", "HasUpstreamProtection");
            _VSDPolarity = BuildStringCollectionProperty("EC.CMP.ATT.Polarity", "Polarity");
            _permissibleTransient0vertorque = BuildStringCollectionProperty("EC.VSD.ATT.PermissibleTransientOvertorque", "PermissibleTransientOvertorque");
            _iP = BuildStringCollectionProperty("EC.VSD.ATT.IP", "IP");
            _ilrSubDividedByIr = BuildStringCollectionProperty("EC.ASM.ATT.ILRSubDividedByIr", "ILRSubDividedByIr");
            _ilrDividedByIr = new DoubleElectricalProperty(localResources, "EC.ASM.ATT.ILRDividedByIr", GetType(), this, "ILRDividedByIr");
            ir = new DoubleElectricalProperty(localResources, "EC.ASM.ATT.Ir", GetType(), this, "Ir");
            pmrForMotorSizing = new DoubleElectricalProperty(localResources, "EC.ASM.ATT.PmrForMotorstarterSizing", GetType(), this, "PmrForMotorstarterSizing");
            irForMotorSizing = new DoubleElectricalProperty(localResources, "EC.ASM.ATT.IrForMotorstarterSizing", GetType(), this, "IrForMotorstarterSizing");
            _VSDApplicationType = BuildStringCollectionProperty("EC.VSD.ATT.ApplicationType", "ApplicationType");
            // ChooseOrderList fixes the order in which choices cascade. Each value list in
            // GetListOfValues filters on the values of the properties listed before it, so
            // reordering changes which options are offered.
            ChooseOrderList.Add(Pmr);
            ChooseOrderList.Add(HasUpstreamProtectionBooleanProperty);
            ChooseOrderList.Add(ILRSubDividedByIr);
            ChooseOrderList.Add(Ir);
            ChooseOrderList.Add(StartUpTypeOf);
            ChooseOrderList.Add(IsReversingBooleanProperty);
            ChooseOrderList.Add(VSDApplicationType);
            ChooseOrderList.Add(StartingClass);
            ChooseOrderList.Add(UpstreamProtectionImplementation);
            ChooseOrderList.Add(HasContactorBooleanProperty);
            ChooseOrderList.Add(CoordinationTypeOf);
            ChooseOrderList.Add(ContactorImplementation);
            ChooseOrderList.Add(VSDPolarity);
            ChooseOrderList.Add(PermissibleTransient0vertorque);
            ChooseOrderList.Add(IP);
        }

        /// <summary>
        /// Updates CosPhiRated from the motor power table
        /// </summary>
        private void UpdateOtherValues()
        {
            //update the "cosPhiRated" attribute only by setting the "Pmr" value, which is used to estimate the CosPhiRated in the database
            if (PmrForMotorSizing != null)
            {
                // The lookup uses Pmr, not PmrForMotorSizing, even though the guard tests
                // PmrForMotorSizing. A locked CosPhiRated is left untouched. The first table row's
                // value is parsed with the current culture.
                List<MotorPower> tempMotorPower = MotorStarterRuntimeDatabase.ReadMotorPower(Pmr.Value);
                if (tempMotorPower.Count > 0 && !CosPhiRated.IsLocked)
                {
                    Double cosPhiRated = Double.Parse(ConvertIEnumerableToStringList(tempMotorPower.Select(motorPower => motorPower.CosPhi)).First(), CultureInfo.CurrentCulture);
                    CosPhiRated.Value = cosPhiRated;
                }
            }
        }

        //Evaluation of Ir400V, using Ir and Vr.
        private void EvaluateIr400V()
        {
            {
                // Ir is scaled to a 400 V reference. For example, Ir 20 A at Vr 230 gives 400 × 20
                // / 230 ≈ 34.8 A. A zero or negative Ir leaves the previous Ir400V in place. Vr
                // must be non-zero.
                if (Ir.Value > 0)
                {
                    Ir400V = (400 * Ir.Value) / Vr;
                }
            }
        }

        /// <summary>
        /// Returns the value of IlrDividedByIr from db
        /// </summary>
        private double getIlrDividedByIrFromDb()
        {
            // The ratio is looked up at the sizing power, not at Pmr, so UpdatePmrForSizing must
            // run first. Only DOL, soft starter and automatic star-delta have catalogue ratios;
            // any other start-up type returns 1. First throws when no motor-power row matches, and
            // the catch only rethrows.
            try
            {
                List<MotorPower> tempMotorPower = MotorStarterRuntimeDatabase.ReadMotorPower(PmrForMotorSizing.Value);
                if (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.DirectOnLine.ToString())
                    return Double.Parse(ConvertIEnumerableToStringList(tempMotorPower.Select(motorPower => motorPower.ILRByIrDol).Distinct()).First(), CultureInfo.CurrentCulture);
                else if (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.SoftStarter.ToString())
                    return Double.Parse(ConvertIEnumerableToStringList(tempMotorPower.Select(motorPower => motorPower.ILRByIrSoft).Distinct()).First(), CultureInfo.CurrentCulture);
                else if (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.StarDeltaAuto.ToString())
                {
                    return Double.Parse(ConvertIEnumerableToStringList(tempMotorPower.Select(motorPower => motorPower.ILRByIrSda).Distinct()).First(), CultureInfo.CurrentCulture);
                }
                else
                    return 1;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Update Has Upstream Protection value list
        /// </summary>
        private void UpdateHasUpstreamProtectionValueList()
        {
            //This first test is needed to know if a pmr product at 1.5x pmr value exists at all. If it doesn't exist at all, we shouldn't propose 2 values for Has Upstream Protection. 
            var tempMotorStarterOfferSorted = from motorstarter in motorStarterList
                                              where motorstarter.VoltageMin <= Vr
                                              && motorstarter.VoltageMax >= Vr
                                              && motorstarter.ProtectionType == protectionType
                                              orderby motorstarter.Pmr
                                              select motorstarter;
            // An empty offer for this voltage and protection type leaves the authorized list as it
            // is, but the value is still forced to "True".
            var tempMotorStarterOfferListSorted = tempMotorStarterOfferSorted.ToList();
            if (tempMotorStarterOfferListSorted.Count > 0)
            {
                // This compares the largest catalogue power against 1.5 × Pmr. If even the largest
                // starter is below 1.5 × Pmr, the unprotected case can never be sized, so only
                // "True" is offered. For example, with Pmr 40 and a top rating of 55, 55 < 60, so
                // only "True" is offered.
                if (Int32.Parse(tempMotorStarterOfferListSorted.Select(motorstarter => motorstarter.Pmr.ToString(CultureInfo.InvariantCulture)).Distinct().Last(), CultureInfo.InvariantCulture) >= 1.5 * Pmr.Value)
                {
                    //Check if 1.5 upperPmr exists only when HasUpstreamProtection is false.
                    var querytempMotorStarterOffer = from motorstarter in motorStarterList
                                                     where motorstarter.VoltageMin <= Vr
                                                     && motorstarter.VoltageMax >= Vr
                                                     && motorstarter.Pmr >= 1.5 * Pmr.Value
                                                     && motorstarter.ProtectionType == protectionType
                                                     && motorstarter.HasUpstreamProtection == false
                                                     orderby motorstarter.Pmr
                                                     select motorstarter;
                    var querytempMotorStarterOfferList = querytempMotorStarterOffer.ToList();
                    if (querytempMotorStarterOfferList.Count > 0)
                    {
                        // "False" is offered only when an unprotected starter of at least 1.5 ×
                        // Pmr exists. The default is "True" in every case.
                        HasUpstreamProtectionBooleanProperty.UpdateAuthorizedValues(new List<string> { "True", "False" }, "True");
                    }
                    else
                    {
                        HasUpstreamProtectionBooleanProperty.UpdateAuthorizedValues(new List<string> { "True" }, "True");
                    }
                }
                else
                {
                    HasUpstreamProtectionBooleanProperty.UpdateAuthorizedValues(new List<string> { "True" }, "True");
                }
            }
            // Every Pmr change resets upstream protection to "True", discarding an earlier
            // "False".
            HasUpstreamProtectionBooleanProperty.Value = "True";
        }
        /// <summary>
        ///Update IsMoreThan19Visible parameter accordingly
        /// </summary>
        private void UpdateIsMoreThan19VisibleParameter()
        {
            // Boolean.Parse throws if HasUpstreamProtection has no value. The filter is for the
            // currently chosen protection flag only.
            var tempMotorStarterOfferSorted = from motorstarter in motorStarterList
                                              where motorstarter.VoltageMin <= Vr
                                              && motorstarter.VoltageMax >= Vr
                                              && motorstarter.ProtectionType == protectionType
                                              && motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)
                                              orderby motorstarter.Pmr
                                              select motorstarter;
            var tempMotorStarterOfferListSorted = tempMotorStarterOfferSorted.ToList();
            if (tempMotorStarterOfferListSorted.Count > 0)
            {
                // This is the largest catalogue power for the current flag. "More than 19" is
                // offered only if that power covers the oversized Pmr: 1.2 × Pmr with protection,
                // 1.5 × Pmr without. Otherwise the choice is hidden and the ratio is forced to
                // "LessThan19". For example, with protection and Pmr 50, the largest rating must
                // be at least 60.
                Double tempPmrAtLeast20Percents = Int32.Parse(tempMotorStarterOfferListSorted.Select(motorstarter => motorstarter.Pmr.ToString(CultureInfo.InvariantCulture)).Distinct().Last(), CultureInfo.InvariantCulture);
                if (Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value))
                {
                    if (tempPmrAtLeast20Percents >= 1.2 * Pmr.Value)
                    {
                        IsMoreThan19Visible = true;
                    }
                    else
                    {
                        IsMoreThan19Visible = false;
                        ILRSubDividedByIr.Value = "LessThan19";
                    }
                }
                else
                {
                    if (tempPmrAtLeast20Percents >= 1.5 * Pmr.Value)
                    {
                        IsMoreThan19Visible = true;
                    }
                    else
                    {
                        IsMoreThan19Visible = false;
                        ILRSubDividedByIr.Value = "LessThan19";
                    }
                }
            }
            else
            {
                // When no starter matches at all, the ratio is also forced to "LessThan19".
                IsMoreThan19Visible = false;
                ILRSubDividedByIr.Value = "LessThan19";
            }
        }

        /// <summary>
        /// To evaluate IlrDividedByIr from Db, fill the SelectedValue and the min/max bounds
        /// to avoid dialog box
        /// This is made visible to the StateController object
        /// It handles only the case where IlrDividedByIr is not 'locked'
        /// </summary>
        public void EvaluateIlrDividedByIrFromDb()
        {
            // The ratio is unlocked and its bounds are opened before the write, so the database
            // value is always accepted. The ValueChanged handler then narrows the bounds to the
            // start-up range.
            ILRDividedByIr.IsLocked = false;
            ILRDividedByIr.HasBeenSetByDisplayValue = false;//not necessary, but to be safe since getIlrDividedByIrFromDb does not return an incremente.
            ILRDividedByIr.Minimum = 0;
            ILRDividedByIr.Maximum = 100;
            ILRDividedByIr.Value = getIlrDividedByIrFromDb();
        }
        /// <summary>
        /// To evaluate CosPhi from db and fill the SelectedValue
        /// This is made visible to the StateController object
        /// CosPhi is unlocked before being evaluated
        /// </summary>
        public void EvaluateCosPhiFromDb()
        {
            // Unlocking first means this overwrites any cos phi the user locked. If the lookup
            // fails, the old value stays but is unlocked.
            CosPhiRated.HasBeenSetByDisplayValue = false;
            CosPhiRated.IsLocked = false;
            double efficiency, ir, cosPhi;
            if (MotorSearch.GetCosPhiEfficiencyIrFromPmr(Pmr.Value, Vr, out cosPhi, out ir, out efficiency))
            {
                CosPhiRated.Value = cosPhi;
            }
        }

        /// <summary>
        /// To evaluate Ir from db, using the pmrForIr parameter.
        /// </summary>
        /// <param name="pmrForIr">The power used to look up Ir.</param>
        /// <returns>Ir from db, or 0 if not found</returns>
        public double EvaluateIrFromDb(double pmrForIr)
        {
            // Returns 0 when the motor table has no entry for this power and voltage. Callers
            // store that 0 as the sizing current.
            double efficiency, ir, cosPhi;
            if (MotorSearch.GetCosPhiEfficiencyIrFromPmr(pmrForIr, Vr, out cosPhi, out ir, out efficiency))
            {
                return ir;
            }
            return 0;
        }

        /// <summary>
        /// To evaluate Ir from db, fill the SelectedValue and the min/max bounds
        /// to avoid dialog box
        /// This is made visible to the StateController object
        /// </summary>
        public void EvaluateIrFromDb()
        {
            double efficiency, cosPhi, ir;
            if (MotorSearch.GetCosPhiEfficiencyIrFromPmr(Pmr.Value, Vr, out cosPhi, out ir, out efficiency))
            {
                // The bounds are opened before the write so a new Ir cannot be refused by the
                // previous ±10 % window.
                Ir.Minimum = Double.MinValue;
                Ir.Maximum = Double.MaxValue;
                Ir.Value = ir;
                // After the write, user edits are limited to ±10 % of the catalogue value. For
                // example, 20 A allows 18 to 22 A.
                Ir.Minimum = ir * 0.9;
                Ir.Maximum = ir * 1.1;
            }
        }
        #endregion Private methods

        #region Public methods

        /// <summary>
        /// To update the properties with wishes
        /// </summary>
        public void UpdatePropertiesWithWishes()
        {
            // Toggling IsApplicable from false to true forces a change notification, even when Ir
            // was already applicable.
            Ir.IsApplicable = false;
            Ir.IsApplicable = true;
            // Protection type and Vr are set before Pmr, because writing Pmr fires the handlers
            // that filter the catalogue on them. A Vr of zero or less falls back to the voltage at
            // which the wizard was launched.
            protectionType = MotorStarterWishes.ProtectionType;
            Vr = MotorStarterWishes.Vr;
            if (Vr <= 0)
            {
                Vr = MotorStarterWishes.MotorStarterWizardLaunchVr;
            }
            // Writing Pmr resets upstream protection to "True" through its handler, so the wished
            // value is applied right after.
            this.Pmr.Value = MotorStarterWishes.Pmr;
            this.HasUpstreamProtectionBooleanProperty.Value = MotorStarterWishes.HasUpstreamProtection.ToString();
            ILRSubDividedByIr.Value = MotorStarterWishes.ILRSubDividedByIr;
            // Ir and its lock come from the wishes only with upstream protection. Without it, Ir
            // is derived from the oversized power and is not applicable.
            if (MotorStarterWishes.HasUpstreamProtection)
            {
                Ir.Value = MotorStarterWishes.Ir;
                Ir.IsLocked = MotorStarterWishes.IsLockedIr;
            }
            else
            {
                Ir.IsLocked = false;
            }
            //Startup Type
            if (StartUpTypeOf.ValueList.ContainsKey(MotorStarterWishes.StartupTypeOf.ToString()))
            {
                StartUpTypeOf.Value = MotorStarterWishes.StartupTypeOf.ToString();
                // A wished ratio outside the start-up type's range is replaced by that range's
                // minimum and unlocked. A ratio inside the range is kept with its wished lock.
                if (MotorStarterWishes.ILRDividedByIr < AsynchronousMotor.GetIlrDividedByIrMinimumWithStartupType((MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), StartUpTypeOf.Value)) || MotorStarterWishes.ILRDividedByIr > AsynchronousMotor.GetIlrDividedByIrMaximumWithStartupType((MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), StartUpTypeOf.Value)))
                {
                    ILRDividedByIr.Value = AsynchronousMotor.GetIlrDividedByIrMinimumWithStartupType((MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), StartUpTypeOf.Value));
                    ILRDividedByIr.IsLocked = false;
                }
                else
                {
                    ILRDividedByIr.Value = MotorStarterWishes.ILRDividedByIr;
                    ILRDividedByIr.IsLocked = MotorStarterWishes.IsLockedIlrByIr;
                }
                // Bounds are set after the value so the write above is not checked against stale
                // bounds.
                ILRDividedByIr.Minimum = AsynchronousMotor.GetIlrDividedByIrMinimumWithStartupType((MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), StartUpTypeOf.Value));
                ILRDividedByIr.Maximum = AsynchronousMotor.GetIlrDividedByIrMaximumWithStartupType((MotorBlockStartUpTypeOf)Enum.Parse(typeof(MotorBlockStartUpTypeOf), StartUpTypeOf.Value));
            }
            _isReversing.Value = MotorStarterWishes.IsReversing.ToString();

            // Trip class and protection implementation apply only with upstream protection,
            // matching the applicability rules in UpdateIsApplicableProperties.
            if (Boolean.Parse(_hasUpstreamProtection.Value))
            {
                //TripClass
                if (StartingClass.ValueList.ContainsKey(MotorStarterWishes.TripClass.ToString()))
                {
                    StartingClass.Value = MotorStarterWishes.TripClass.ToString();
                }
                //UpStreamProtection Implementation
                if (UpstreamProtectionImplementation.ValueList.ContainsKey(MotorStarterWishes.UpstreamProtectionImplementation.ToString()))
                {
                    UpstreamProtectionImplementation.Value = MotorStarterWishes.UpstreamProtectionImplementation.ToString();
                }
            }
            //ContactorIntegrated/Separated
            HasContactorBooleanProperty.Value = MotorStarterWishes.HasContactor.ToString();
            // ContactorImplementation is made applicable before its value is checked, so the
            // wished value can be matched against a populated list.
            ContactorImplementation.IsApplicable = true;
            if (Boolean.Parse(_hasContactor.Value))
            {
                //CoordinationTypeOf
                if (CoordinationTypeOf.ValueList.ContainsKey(MotorStarterWishes.CoordinationTypeOf))
                {
                    CoordinationTypeOf.Value = MotorStarterWishes.CoordinationTypeOf;
                }
                //ContactorImplementation
                if (ContactorImplementation.ValueList.ContainsKey(MotorStarterWishes.ContactorImplementation.ToString()))
                {
                    ContactorImplementation.Value = MotorStarterWishes.ContactorImplementation.ToString();
                }
            }
            //VSDPolarity
            if (VSDPolarity.ValueList.ContainsKey(MotorStarterWishes.VSDPolarity.ToString()))
            {
                VSDPolarity.Value = MotorStarterWishes.VSDPolarity.ToString();
            }
            if (MotorStarterWishes.IP != null && IP.ValueList.ContainsKey(MotorStarterWishes.IP))
            {
                IP.Value = MotorStarterWishes.IP;
            }
            //Permissible Transient Overtorque
            if (PermissibleTransient0vertorque.ValueList.ContainsKey(MotorStarterWishes.PermissibleTransient0vertorque.ToString()))
            {
                PermissibleTransient0vertorque.Value = MotorStarterWishes.PermissibleTransient0vertorque.ToString();
            }
            //VSD Application Type
            if (MotorStarterWishes.VSDApplicationType != null && VSDApplicationType.ValueList.ContainsKey(MotorStarterWishes.VSDApplicationType.Value.ToString()))
            {
                VSDApplicationType.Value = MotorStarterWishes.VSDApplicationType.Value;
            }
            // Cos phi and its lock are applied last so that no handler fired earlier in this
            // method overwrites the wished value.
            _cosPhiRated.Value = MotorStarterWishes.CosPhiRated;
            _cosPhiRated.IsLocked = MotorStarterWishes.IsLockedCosPhi;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Updates which properties are applicable with regards to the current values
        /// </summary>
        protected override void UpdateIsApplicableProperties()
        {
            #region Protection Class
            //'HasUpstreamProtection' true enables the 'TripClass' frame
            if (HasUpstreamProtectionBooleanProperty.Value != null && Boolean.Parse(HasUpstreamProtectionBooleanProperty.Value))
            {
                // Trip class and protection implementation are shown only with upstream
                // protection, and the value lists filter on them only in that case.
                UpstreamProtectionImplementation.IsApplicable = true;
                StartingClass.IsApplicable = true;
            }
            else
            {
                UpstreamProtectionImplementation.IsApplicable = false;
                StartingClass.IsApplicable = false;
            }
            #endregion

            #region Contactor
            //'HasContactor' true enables the 'CoordinationTypeOf' field
            if (HasContactorBooleanProperty.Value != null && Boolean.Parse(HasContactorBooleanProperty.Value))
            {
                ContactorImplementation.IsApplicable = true;
                CoordinationTypeOf.IsApplicable = true;
                OnPropertyChanged("ContactorImplementation.IsApplicable");
                OnPropertyChanged("CoordinationTypeOf");
            }
            else
            {
                ContactorImplementation.IsApplicable = false;
                CoordinationTypeOf.IsApplicable = false;
            }
            #endregion

            #region Others
            //Selecting 'Direct On Line' startup enables the 'IsReversingBooleanProperty's list
            IsReversingBooleanProperty.IsApplicable = (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.DirectOnLine.ToString());
            //'VSD' startup type
            if (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.VariableSpeedDrive.ToString())
            {
                //VSD startup enables the VSDPolarity field
                VSDPolarity.IsApplicable = true;
                //VSD startup enables the PermissibleTransient0vertorque field
                PermissibleTransient0vertorque.IsApplicable = true;
                //Add 'IP'  field when VSD is selected
                IP.IsApplicable = true;
                //Change 'VSD' startup enables
                ILRDividedByIr.IsApplicable = false;
                VSDApplicationType.IsApplicable = true;
            }
            else
            {
                VSDPolarity.IsApplicable = false;
                PermissibleTransient0vertorque.IsApplicable = false;
                IP.IsApplicable = false;
                ILRDividedByIr.IsApplicable = true;
                VSDApplicationType.IsApplicable = false;
            }
            // ILRSubDividedByIr is shown only when the catalogue can cover the oversized power, as
            // decided in UpdateIsMoreThan19VisibleParameter.
            if (IsMoreThan19Visible)
            {
                ILRSubDividedByIr.IsApplicable = true;
            }
            else
            {
                ILRSubDividedByIr.IsApplicable = false;
            }
            // Cos phi is refreshed on every applicability pass, unless it is locked.
            UpdateOtherValues();
            #endregion
        }

        /// <summary>
        /// CheckRequiredData
        /// </summary>
        public override bool CheckRequiredData()
        {
            return true;
        }
        #endregion Protected methods

        public void RefreshBinding()
        {
            this.OnPropertyChanged("PropertiesSelectorController");
            OnPropertyChanged("ContactorImplementation");
            OnPropertyChanged("StartingClass");
            OnPropertyChanged("ContactorImplementation.IsApplicable");
            OnPropertyChanged("Ir.IsApplicable");
            OnPropertyChanged("IsApplicable");
            OnPropertyChanged("ChooseOrderList");
            //This update is required  to handle the case where the controller is created after the completion of the first computing (CurrentSolution), and where the load is not locked. : When you change the motorstarter, these properties are not masked. Calling only onpropertychanged does not allow the masking
            OnPropertyChanged("HasContactorBooleanProperty");
            // Setting both flags false and then true forces change notifications, so a view bound
            // after the first computation hides or shows these fields again. Both always end
            // applicable, whatever HasContactor holds, until the next applicability pass.
            ContactorImplementation.IsApplicable = false;
            CoordinationTypeOf.IsApplicable = false;
            ContactorImplementation.IsApplicable = true;
            CoordinationTypeOf.IsApplicable = true;
        }

        #region Get List of value

        /// <summary>
        /// Based on the parameter electricalProperty, returns the list of possible value
        /// </summary>
        ///<param name="electricalProperty">ElectricalProperty of the component we want to have the list of possible value</param> 
        ///<returns>List of value for the electricalProperty</returns>
        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            // Pmr
            if (electricalProperty == Pmr)
            {
                // Filter the list following the selected protection type
                var tempMotorStarterOffer = from motorstarter in motorStarterList
                                            where motorstarter.VoltageMin <= Vr
                                            && motorstarter.VoltageMax >= Vr
                                            && motorstarter.ProtectionType == protectionType
                                            orderby motorstarter.Pmr
                                            select motorstarter;
                filteredMotorStarterList = tempMotorStarterOffer.ToList();
                return ConvertIEnumerableToStringList(
                  (from motorstarter in filteredMotorStarterList
                   select motorstarter.Pmr.ToString(CultureInfo.InvariantCulture)).Distinct());
            }
            // ILRSubDividedByIr
            if (electricalProperty == ILRSubDividedByIr)
            {
                // This list is taken from the property's own keys, so it is never filtered by the
                // catalogue.
                return ConvertIEnumerableToStringList((from motorStarterInternal in ILRSubDividedByIr.ValueList.Keys
                                                       select motorStarterInternal).ToList<string>());
            }
            // Start Up Type
            if (electricalProperty == StartUpTypeOf)
            {
                if (PmrForMotorSizing != null)
                {
                    // From here on, filtering uses PmrForMotorSizing, which is the oversized
                    // catalogue power, not the motor's Pmr. Each further property adds the filter
                    // of the choice listed before it in ChooseOrderList.
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                   && motorstarter.VoltageMax >= Vr
                                                   && motorstarter.ProtectionType == protectionType
                                                   && motorstarter.Pmr == PmrForMotorSizing.Value
                                                   && motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)
                                                orderby motorstarter.StartUpTypeOf
                                                select motorstarter;
                    filteredMotorStarterList = tempMotorStarterOffer.ToList();
                    // When a drive starter exists at this power, the list is rebuilt from starters
                    // that have link rows, and isVSDappType records whether any were found. The
                    // join drops starters without links, including non-drive start types, and
                    // repeats a starter once per link row.
                    if (filteredMotorStarterList.Select(motorstarter => motorstarter).Where(motorstarter => motorstarter.StartUpTypeOf == MotorBlockStartUpTypeOf.VariableSpeedDrive).Select(motorstarter => motorstarter.StartUpTypeOf.ToString()).Distinct().Count() > 0)
                    {
                        //var joinList : variable speed drive sizing
                        filteredMotorStarterList = (from motorstarter in motorStarterList
                                                    join motorstarterLinks in motorStarterLinksList on motorstarter.MotorStarterId equals motorstarterLinks.MotorStarterId
                                                    where motorstarter.VoltageMin <= Vr
                                                       && motorstarter.VoltageMax >= Vr
                                                       && motorstarter.ProtectionType == protectionType
                                                       && motorstarter.Pmr == PmrForMotorSizing.Value
                                                       && motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)
                                                    orderby motorstarter.StartUpTypeOf
                                                    select motorstarter).ToList();
                        isVSDappType = filteredMotorStarterList.Count() > 0;
                    }
                    return ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                           select motorstarter.StartUpTypeOf.ToString()).Distinct());
                }
            }
            // Is Reversing
            // Only available if Startup type is DOL
            if (electricalProperty == IsReversingBooleanProperty)
            {
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                   && motorstarter.VoltageMax >= Vr
                                                   && motorstarter.ProtectionType == protectionType
                                                   && motorstarter.Pmr == PmrForMotorSizing.Value
                                                   && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)))
                                                orderby motorstarter.IsReversing
                                                select motorstarter;
                    filteredMotorStarterList = tempMotorStarterOffer.ToList();
                    return ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                           select motorstarter.IsReversing).Distinct());
                }
            }
            // The list is taken from the property's own keys. UpdateHasUpstreamProtectionValueList
            // narrows those keys when Pmr changes.
            if (electricalProperty == HasUpstreamProtectionBooleanProperty)
            {
                //Value did not depends on Pmr : all combination exists for low power (below 6kw at least)
                return ConvertIEnumerableToStringList((from motorStarterInternal in this.HasUpstreamProtectionBooleanProperty.ValueList.Keys
                                                       select motorStarterInternal).ToList<string>());
            }
            // Starting Class
            if (electricalProperty == StartingClass)
            {
                // The reversing filter applies only to DOL starters, so other start types ignore
                // an unset reversing choice.
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                   && motorstarter.VoltageMax >= Vr
                                                   && motorstarter.ProtectionType == protectionType
                                                   && motorstarter.Pmr == PmrForMotorSizing.Value
                                                   && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (!(motorstarter.StartUpTypeOf.ToString() == (MotorBlockStartUpTypeOf.DirectOnLine.ToString())) || (motorstarter.IsReversing == Boolean.Parse(this.IsReversingBooleanProperty.Value))) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)))
                                                orderby motorstarter.StartingClass
                                                select motorstarter;
                    filteredMotorStarterList = tempMotorStarterOffer.ToList();
                    return ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                           select motorstarter.StartingClass).Distinct());
                }
            }
            // Upstream Protection implementation
            if (electricalProperty == UpstreamProtectionImplementation)
            {
                List<string> returnedList = new List<string>();
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    if (Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value))
                    {
                        var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                    where motorstarter.VoltageMin <= Vr
                                                    && motorstarter.VoltageMax >= Vr
                                                    && motorstarter.ProtectionType == protectionType
                                                    && motorstarter.Pmr == PmrForMotorSizing.Value
                                                    && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (!(motorstarter.StartUpTypeOf.ToString() == (MotorBlockStartUpTypeOf.DirectOnLine.ToString())) || (motorstarter.IsReversing == Boolean.Parse(this.IsReversingBooleanProperty.Value))) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || motorstarter.StartingClass == StartingClass.Value) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)))
                                                    orderby motorstarter.UpstreamProtectionImplementation
                                                    select motorstarter;
                        filteredMotorStarterList = tempMotorStarterOffer.ToList();
                        returnedList = ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                                       select motorstarter.UpstreamProtectionImplementation.ToString()).Distinct());
                        // Add both if there are more than one
                        if (returnedList.Count > 1)
                        {
                            returnedList.Add(UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString());
                        }
                    }
                }
                return returnedList;
            }
            // Has contactor
            if (electricalProperty == HasContactorBooleanProperty)
            {
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                   && motorstarter.VoltageMax >= Vr
                                                   && motorstarter.ProtectionType == protectionType
                                                   && motorstarter.Pmr == PmrForMotorSizing.Value
                                                   && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (!(motorstarter.StartUpTypeOf.ToString() == (MotorBlockStartUpTypeOf.DirectOnLine.ToString())) || (motorstarter.IsReversing == Boolean.Parse(this.IsReversingBooleanProperty.Value))) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || ((UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString() || motorstarter.UpstreamProtectionImplementation.ToString() == (UpstreamProtectionImplementation.Value)) && motorstarter.StartingClass == StartingClass.Value)))
                                                orderby motorstarter.HasContactor
                                                select motorstarter;
                    filteredMotorStarterList = tempMotorStarterOffer.ToList();
                    if (filteredMotorStarterList.Count > 0)
                        return ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                               select motorstarter.HasContactor.ToString()).Distinct());
                    // If no starter remains, "False" is offered alone, so no contactor is chosen.
                    return new List<string> { Boolean.FalseString };
                }
            }
            // Coordination Type Of
            if (electricalProperty == CoordinationTypeOf)
            {
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                   && motorstarter.VoltageMax >= Vr
                                                   && motorstarter.ProtectionType == protectionType
                                                   && motorstarter.Pmr == PmrForMotorSizing.Value
                                                   && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (!(motorstarter.StartUpTypeOf.ToString() == (MotorBlockStartUpTypeOf.DirectOnLine.ToString())) || (motorstarter.IsReversing == Boolean.Parse(this.IsReversingBooleanProperty.Value))) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || ((UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString() || motorstarter.UpstreamProtectionImplementation.ToString() == (UpstreamProtectionImplementation.Value)) && motorstarter.StartingClass == StartingClass.Value)) && motorstarter.HasContactor == Boolean.Parse(this.HasContactorBooleanProperty.Value))
                                                orderby motorstarter.CoordinationType
                                                select motorstarter;
                    filteredMotorStarterList = tempMotorStarterOffer.ToList();
                    // The drive application type filter applies only when drive starters with
                    // links were found and the field is shown. A starter is repeated for each
                    // matching link row, but Distinct removes the duplicates from the output.
                    if (isVSDappType && VSDApplicationType.IsApplicable == true)
                    {
                        filteredMotorStarterList =
                            (
                            from motorstarter in filteredMotorStarterList
                            join motorstarterLinks in motorStarterLinksList on motorstarter.MotorStarterId equals motorstarterLinks.MotorStarterId
                            where
                                    motorstarterLinks.VSDAppType == VSDApplicationType.Value.ToString()
                            select motorstarter).ToList();
                    }
                    return ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                           select motorstarter.CoordinationType).Distinct());
                }
            }
            // Contactor implementation
            if (electricalProperty == ContactorImplementation)
            {
                List<string> returnedList = new List<string>();
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                   && motorstarter.VoltageMax >= Vr
                                                   && motorstarter.ProtectionType == protectionType
                                                   && motorstarter.Pmr == PmrForMotorSizing.Value
                                                   && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (!(motorstarter.StartUpTypeOf.ToString() == (MotorBlockStartUpTypeOf.DirectOnLine.ToString())) || (motorstarter.IsReversing == Boolean.Parse(this.IsReversingBooleanProperty.Value))) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || ((UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString() || motorstarter.UpstreamProtectionImplementation.ToString() == (UpstreamProtectionImplementation.Value)) && motorstarter.StartingClass == StartingClass.Value)) && (motorstarter.HasContactor == Boolean.Parse(this.HasContactorBooleanProperty.Value)) && (!Boolean.Parse(this.HasContactorBooleanProperty.Value) || (motorstarter.CoordinationType == (CoordinationTypeOf.Value))))
                                                orderby motorstarter.ContactorIntegrated
                                                select motorstarter;
                    filteredMotorStarterList = tempMotorStarterOffer.ToList();
                    // Integrated and Separated are offered separately, depending on which flags
                    // occur among the remaining starters.
                    if (ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                        select motorstarter.ContactorIntegrated.ToString()).Distinct()).Contains(Boolean.TrueString))
                    {
                        returnedList.Add(ElectricalResources.ContactorImplementation.Integrated.ToString());
                    }
                    // This query repeats the one above, with the same filter, ordered by the
                    // separated flag instead.
                    var tempMotorStarterSeparatedOffer = from motorstarter in motorStarterList
                                                         where motorstarter.VoltageMin <= Vr
                                                            && motorstarter.VoltageMax >= Vr
                                                            && motorstarter.ProtectionType == protectionType
                                                            && motorstarter.Pmr == PmrForMotorSizing.Value
                                                            && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (!(motorstarter.StartUpTypeOf.ToString() == (MotorBlockStartUpTypeOf.DirectOnLine.ToString())) || (motorstarter.IsReversing == Boolean.Parse(this.IsReversingBooleanProperty.Value))) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || ((UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString() || motorstarter.UpstreamProtectionImplementation.ToString() == (UpstreamProtectionImplementation.Value)) && motorstarter.StartingClass == StartingClass.Value)) && (motorstarter.HasContactor == Boolean.Parse(this.HasContactorBooleanProperty.Value)) && (!Boolean.Parse(this.HasContactorBooleanProperty.Value) || (motorstarter.CoordinationType == (CoordinationTypeOf.Value))))
                                                         orderby motorstarter.ContactorSeparated
                                                         select motorstarter;
                    filteredMotorStarterList = tempMotorStarterSeparatedOffer.ToList();
                    List<string> filteredMotorStarterListSeparated = ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                                                                     select motorstarter.ContactorSeparated.ToString()).Distinct());
                    if (filteredMotorStarterListSeparated.Contains(Boolean.TrueString))
                    {
                        returnedList.Add(ElectricalResources.ContactorImplementation.Separated.ToString());
                    }
                    // "Both" is added when the separated flag takes both true and false values
                    // among the remaining starters.
                    if (filteredMotorStarterListSeparated.Count > 1)
                    {
                        returnedList.Add(ElectricalResources.ContactorImplementation.Both.ToString());
                    }
                }
                return returnedList;
            }
            // VSD Polarity
            if (electricalProperty == VSDPolarity)
            {
                // The VSD Polarity and later lists filter on ContactorImplementation. "Both"
                // accepts either flag.
                if (PmrForMotorSizing != null)
                {
                    var tempMotorStarterOffer = from motorstarter in motorStarterList
                                                where motorstarter.VoltageMin <= Vr
                                                && motorstarter.VoltageMax >= Vr
                                                && motorstarter.ProtectionType == protectionType
                                                && motorstarter.Pmr == PmrForMotorSizing.Value
                                                && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || ((UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString() || motorstarter.UpstreamProtectionImplementation.ToString() == (UpstreamProtectionImplementation.Value)) && motorstarter.StartingClass == StartingClass.Value)) && (motorstarter.HasContactor == Boolean.Parse(this.HasContactorBooleanProperty.Value)) && (!Boolean.Parse(this.HasContactorBooleanProperty.Value) || ((ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Both.ToString() || (ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Integrated.ToString() && motorstarter.ContactorIntegrated) || (ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Separated.ToString() && motorstarter.ContactorSeparated)) && motorstarter.CoordinationType == CoordinationTypeOf.Value)))
                                                orderby motorstarter.VariableSpeedDrivePoles
                                                select motorstarter;
                    filteredMotorStarterList = tempMotorStarterOffer.ToList();
                    return ConvertIEnumerableToStringList((from motorstarter in filteredMotorStarterList
                                                           select motorstarter.VariableSpeedDrivePoles.ToString()).Distinct());
                }
            }
            // Permissible Transient 0vertorque
            if (electricalProperty == PermissibleTransient0vertorque)
            {
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    // Overtorque, IP and application type come from the link rows, so they exist
                    // only for a drive start. Any other start type falls through to an empty list.
                    if (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.VariableSpeedDrive.ToString())
                    {
                        filteredMotorStarterLinksList = (
                            from motorstarter in motorStarterList
                            join motorstarterLinks in motorStarterLinksList on motorstarter.MotorStarterId equals motorstarterLinks.MotorStarterId
                            where motorstarter.VoltageMin <= Vr
                                && motorstarter.VoltageMax >= Vr
                                && motorstarter.ProtectionType == protectionType
                                && motorstarter.Pmr == PmrForMotorSizing.Value
                                && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || ((UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString() || motorstarter.UpstreamProtectionImplementation.ToString() == (UpstreamProtectionImplementation.Value)) && motorstarter.StartingClass == StartingClass.Value)) && (motorstarter.HasContactor == Boolean.Parse(this.HasContactorBooleanProperty.Value)) && (!Boolean.Parse(this.HasContactorBooleanProperty.Value) || ((ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Both.ToString() || (ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Integrated.ToString() && motorstarter.ContactorIntegrated) || (ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Separated.ToString() && motorstarter.ContactorSeparated)) && motorstarter.CoordinationType == CoordinationTypeOf.Value)) && motorstarter.VariableSpeedDrivePoles.ToString() == VSDPolarity.Value)
                            orderby motorstarterLinks.PermissibleTransientOvertorque
                            select motorstarterLinks).ToList();
                        // var joinList : variable speed drive sizing
                        if (isVSDappType && VSDApplicationType.IsApplicable == true)
                        {

                            filteredMotorStarterLinksList =
                                filteredMotorStarterLinksList.Where(filteredMotorStarterLinks => filteredMotorStarterLinks.VSDAppType == VSDApplicationType.Value.ToString()).ToList();
                        }
                        return ConvertIEnumerableToStringList((from motorstarterLinks in filteredMotorStarterLinksList
                                                               select motorstarterLinks.PermissibleTransientOvertorque.ToString()).Distinct());
                    }
                }
            }
            // IP
            if (electricalProperty == IP)
            {
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    if (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.VariableSpeedDrive.ToString())
                    {
                        filteredMotorStarterLinksList = (
                            from motorstarter in motorStarterList
                            join motorstarterLinks in motorStarterLinksList on motorstarter.MotorStarterId equals motorstarterLinks.MotorStarterId
                            where motorstarter.VoltageMin <= Vr
                                && motorstarter.VoltageMax >= Vr
                                && motorstarter.ProtectionType == protectionType
                                && motorstarter.Pmr == PmrForMotorSizing.Value
                                && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value) || ((UpstreamProtectionImplementation.Value == UpstreamProtectionImplementationEnumeration.CircuitBreakerAndFuses.ToString() || motorstarter.UpstreamProtectionImplementation.ToString() == (UpstreamProtectionImplementation.Value)) && motorstarter.StartingClass == StartingClass.Value)) && (motorstarter.HasContactor == Boolean.Parse(this.HasContactorBooleanProperty.Value)) && (!Boolean.Parse(this.HasContactorBooleanProperty.Value) || ((ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Both.ToString() || (ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Integrated.ToString() && motorstarter.ContactorIntegrated) || (ContactorImplementation.Value == ElectricalResources.ContactorImplementation.Separated.ToString() && motorstarter.ContactorSeparated)) && motorstarter.CoordinationType == CoordinationTypeOf.Value)) && motorstarter.VariableSpeedDrivePoles.ToString() == VSDPolarity.Value && motorstarterLinks.PermissibleTransientOvertorque.ToString() == PermissibleTransient0vertorque.Value)
                            orderby motorstarterLinks.IP
                            select motorstarterLinks).ToList();
                        // var joinList : variable speed drive sizing
                        if (isVSDappType && VSDApplicationType.IsApplicable == true)
                        {

                            filteredMotorStarterLinksList =
                                filteredMotorStarterLinksList.Where(filteredMotorStarterLinks => filteredMotorStarterLinks.VSDAppType == VSDApplicationType.Value.ToString()).ToList();
                        }
                        return ConvertIEnumerableToStringList((from motorstarterLinks in filteredMotorStarterLinksList
                                                               select motorstarterLinks.IP).Distinct());
                    }
                }
            }
            // Application type choices are shown only while the field is applicable. Link rows
            // with no application type are skipped.
            if (electricalProperty == VSDApplicationType && VSDApplicationType.IsApplicable == true)
            {
                if (PmrForMotorSizing != null && StartUpTypeOf != null)
                {
                    if (StartUpTypeOf.Value == MotorBlockStartUpTypeOf.VariableSpeedDrive.ToString())
                    {
                        filteredMotorStarterLinksList = (
                            from motorstarter in motorStarterList
                            join motorstarterLinks in motorStarterLinksList on motorstarter.MotorStarterId equals motorstarterLinks.MotorStarterId
                            where motorstarter.VoltageMin <= Vr
                                && motorstarter.VoltageMax >= Vr
                                && motorstarter.ProtectionType == protectionType
                                && motorstarter.Pmr == PmrForMotorSizing.Value
                                && ((motorstarter.StartUpTypeOf.ToString() == (StartUpTypeOf.Value)) && (motorstarter.HasUpstreamProtection == Boolean.Parse(this.HasUpstreamProtectionBooleanProperty.Value)) && (!String.IsNullOrEmpty(motorstarterLinks.VSDAppType)))
                            orderby motorstarterLinks.IP
                            select motorstarterLinks).ToList();
                        if (filteredMotorStarterLinksList.Count > 0)
                        {
                            return ConvertIEnumerableToStringList((from motorstarterLinks in filteredMotorStarterLinksList
                                                                   select motorstarterLinks.VSDAppType).Distinct());

                        }
                    }
                }
            }
            // Any property with no matching branch, or whose guards fail, gets an empty list.
            return new List<string>();
        }
        #endregion Get List of value
    }
}
