using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using Neutral = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    /// <summary>
    /// Protection wishes shared by circuit breakers, fuse units and switches. The public properties
    /// without NotAutomaticallyAddToSizingCaching feed the solution cache key automatically.
    /// </summary>
    public class ProtectionSizingWishes : SizingWishes
    {
        #region Arguments d'entrée d'algo

        private IProtectApplication _applicationType;

        private ElectricalEquipment.Switchgear _switchgearItem;

        private RcdImplementation _ddrImplementation;

        private RcdClass _ddrClassType;

        /// <summary>
        /// Courant nominal au neutre
        /// </summary>
        private double _iSizeNeutral;

        /// <summary>
        /// Courant nominal
        /// </summary>
        private double _iSizePhase;

        /// <summary>
        /// Courant de défaut bipolaire maximum
        /// </summary>
        private double _if2Max;

        private double _iefmax;

        private double _ikmax;
        private string _ikmaxLabel;

        private double _ik1max;

        private double _ik2max;

        private double _ik3max;

        private bool _isBtsFeederProtection;
        private bool _isDDRAssociation;
        private bool _isDsFeederProtection;
        private bool _isDsIncomerProtection;
        private bool _isFiliation;
        private bool _isMlvsFeederProtection;
        private bool _isMlvsIncomerProtection;
        private bool _isSelectivity;

        private WithDrawability _isWithdrawable;
        /// <summary>
        /// Mesures électriques au départ
        /// </summary>
        private MesureType _mesures;

        private PolarityEnumeration _polarity;
        private List<PolarityForSizing> _polarityList;
        private List<PolarityForSizing> _polarityListAlternative;

        private ProtectionSituation _protectionSituation;

        /// <summary>
        /// Schema de mise à la terre
        /// </summary>
        private ElectricalResources.SystemEarthingArrangementEnumeration _sea;

        //protection filiation amont
        private int _theLvSwitchBoardRangeId;
        //protection filiation amont CB
        private List<ProtectionSolutionForFiliation> _upstreamCircuitBreakerSolutions;
        private SwitchgearStandardTypeOf _usage;
        private double _voltage;

        //BTS upstream
        private int _upstreamBtsRangeId;

        private bool _isMotorMechanismRequired;

        private bool _isHeader;

        /// <summary>
        /// Wishes for coordination between CB source and BTS downstream
        /// </summary>
        private bool _isBTSDownstreamCoordinateWithCB;
        private int _downstreamBtsIdForCB;

        public bool IsMotorMechanismRequired
        {
            get { return _isMotorMechanismRequired; }
            set { _isMotorMechanismRequired = value; }
        }

        public bool IsDSIncomerProtection
        {
            get { return _isDsIncomerProtection; }
            set { _isDsIncomerProtection = value; }
        }

        public bool IsDSFeederProtection
        {
            get { return _isDsFeederProtection; }
            set { _isDsFeederProtection = value; }
        }

        public bool IsBTSFeederProtection
        {
            get { return _isBtsFeederProtection; }
            set { _isBtsFeederProtection = value; }
        }

        public bool IsMLVSIncomerProtection
        {
            get { return _isMlvsIncomerProtection; }
            set { _isMlvsIncomerProtection = value; }
        }

        public bool IsMLVSFeederProtection
        {
            get { return _isMlvsFeederProtection; }
            set { _isMlvsFeederProtection = value; }
        }

        /// <summary>
        /// Situation de la protection
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public ProtectionSituation ProtectionSituation
        {
            get { return _protectionSituation; }
            set { _protectionSituation = value; }
        }

        /// <summary>
        /// Mesures électriques au départ
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public MesureType Mesures
        {
            get { return _mesures; }
            set { _mesures = value; }
        }

        /// <summary>
        /// Schema de mise à la terre
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public ElectricalResources.SystemEarthingArrangementEnumeration Sea
        {
            get { return _sea; }
            set { _sea = value; }
        }

        public bool IsDDRAssociation
        {
            get { return _isDDRAssociation; }
            set { _isDDRAssociation = value; }
        }

        [NotAutomaticallyAddToSizingCaching]
        public IProtectApplication ApplicationType
        {
            get { return _applicationType; }
            set { _applicationType = value; }
        }

        public double Voltage
        {
            get { return _voltage; }
            set { _voltage = value; }
        }

        [NotAutomaticallyAddToSizingCaching]
        public SwitchgearStandardTypeOf Usage
        {
            get { return _usage; }
            set { _usage = value; }
        }

        public int TheLVSwitchBoardRangeId
        {
            get { return _theLvSwitchBoardRangeId; }
            set { _theLvSwitchBoardRangeId = value; }
        }

        public bool IsUpsFeederProtection { get; set; }

        public bool IsUpsIncomerProtection { get; set; }

        public int TheUpstreamUpsId { get; set; }

        public int TheDownstreamUpsId { get; set; }

        [NotAutomaticallyAddToSizingCaching]
        public CableActiveConductor SizingConductor { get; set; }

        [NotAutomaticallyAddToSizingCaching]
        public NeutralPhaseRatioEnum NeutralPhaseRatio { get; set; }

        #endregion Arguments d'entrée d'algo

        [NotAutomaticallyAddToSizingCaching]
        public ElectricalEquipment.Switchgear SwitchgearItem
        {
            get { return this._switchgearItem; }
            set { this._switchgearItem = value; }
        }

        public double ISize
        {
            // Sizing uses the larger of the two currents, so an unset neutral current of 0 leaves
            // the phase current in charge.
            get { return Math.Max(this.ISizePhase, this.ISizeNeutral); }
        }

        public double ISizePhase
        {
            get { return this._iSizePhase; }

            set { this._iSizePhase = value; }
        }

        /// <summary>
        /// Courant nominal au neutre
        /// </summary>
        public double ISizeNeutral
        {
            get { return this._iSizeNeutral; }

            set { this._iSizeNeutral = value; }
        }

        public double Ikmax
        {
            get { return this._ikmax; }

            set { this._ikmax = value; }
        }

        public string IkmaxLabel
        {
            get { return this._ikmaxLabel; }

            set { this._ikmaxLabel = value; }
        }

        public double Ik1max
        {
            get { return this._ik1max; }

            set { this._ik1max = value; }
        }

        public double Ik2max
        {
            get { return this._ik2max; }

            set { this._ik2max = value; }
        }

        public double Ik3max
        {
            get { return this._ik3max; }

            set { this._ik3max = value; }
        }

        /// <summary>
        /// Courant de défaut bipolaire maximum
        /// </summary>
        public double If2max
        {
            get { return this._if2Max; }

            set { this._if2Max = value; }
        }

        public double iefmax
        {
            get { return this._iefmax; }

            set { this._iefmax = value; }
        }

        /// <summary>
        /// Polarity
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public List<PolarityForSizing> PolarityList
        {
            get { return this._polarityList; }

            set { this._polarityList = value; }
        }

        /// <summary>
        /// Polarity
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public PolarityEnumeration Polarity
        {
            get { return this._polarity; }

            set { this._polarity = value; }
        }

        /// <summary>
        /// Polarity
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public List<PolarityForSizing> PolarityListAlternative
        {
            get { return this._polarityListAlternative; }

            set { this._polarityListAlternative = value; }
        }

        [NotAutomaticallyAddToSizingCaching]
        public WithDrawability IsWithdrawable
        {
            get { return this._isWithdrawable; }
            set { this._isWithdrawable = value; }
        }

        /// <summary>
        /// Mise en oeuvre de la fonction association DDR dans l'armoire MLVS ou dans le Tableau DS
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public RcdImplementation DDRImplementation
        {
            get { return this._ddrImplementation; }
            set { this._ddrImplementation = value; }
        }

        public RcdClass DDRClassType
        {
            get { return this._ddrClassType; }
            set { this._ddrClassType = value; }
        }

        public bool IsSelectivity
        {
            get { return this._isSelectivity; }

            set { this._isSelectivity = value; }
        }
        
        public bool IsFiliation
        {
            get { return this._isFiliation; }

            set { this._isFiliation = value; }
        }

        public bool IsHeader
        {
            get { return this._isHeader; }

            set { this._isHeader = value; }
        }

        #region Protections amont pour filiation

        /// <summary>
        /// Liste des coupleurs possible pour arriver au disjoncteur final par filiation
        /// Diminue si le disjoncteur est déclasser
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public List<ProtectionSolutionForFiliation> UpstreamProtectionSolutionList
        {
            get { return this._upstreamCircuitBreakerSolutions; }
            set { this._upstreamCircuitBreakerSolutions = value; }
        }

        //Protection amont BTS
        public int BtsRangeId
        {
            get { return this._upstreamBtsRangeId; }
            set { this._upstreamBtsRangeId = value; }
        }

        /// <summary>
        /// Utilisé pour le dimensionnement CB selon courbe de fusion BTS downstream
        /// </summary>
        public bool IsBTSDownstreamCoordinateWithCB
        {
            get { return _isBTSDownstreamCoordinateWithCB; }
            set { _isBTSDownstreamCoordinateWithCB = value; }
        }

        /// <summary>
        /// Utilisé pour le dimensionnement CB selon courbe de fusion BTS downstream
        /// 0 par défaut, et non valorisé actuellement
        /// </summary>
        public int BtsIdForCB
        {
            get { return _downstreamBtsIdForCB; }
            set { _downstreamBtsIdForCB = value; }
        }

        /// <summary>
        /// Not marked, so it is part of the automatic cache key. A null value adds nothing after
        /// "=".
        /// </summary>
        public string TheLVSwitchBoardRangeName { get; set; }

        public string BtsSolutionRangeName { get; set; }

        public double BtsSolutionRating { get; set; }

        public int TheLVTransformerId { get; set; }

        #endregion Protections amont pour filiation

        [NotAutomaticallyAddToSizingCaching]
        public MotorStarterSizingWishes MotorStarterWishes { get; set; }

        public ModularContactorSizingWishes ModularContactorSizingWishes { get; set; }

        /// <summary>
        /// Not marked, so only the list's type name reaches the key, not its elements.
        /// </summary>
        public List<Solutions.Neutral.AssociatedProtection> DownstreamSurgeArresterSolution { get; set; }

        #region Constructeurs

        /// <summary>
        /// Stockage d'information pour l'ensemble des protections
        /// </summary>
        public ProtectionSizingWishes()
        {
            #region Valeurs par défaut

            // Defaults give a downstream distribution protection in TN-S earthing, with no
            // measurement and no RCD implementation. Keys built before these are changed reflect
            // these values.
            _applicationType = IProtectApplication.Distribution;
            _ddrImplementation = RcdImplementation.NullOnNull;
            _mesures = MesureType.Null;
            _protectionSituation = ProtectionSituation.downstream;
            _sea = ElectricalResources.SystemEarthingArrangementEnumeration.TN_S;
            // 0 means no downstream busbar trunking is given for breaker sizing against its fusing
            // curve.
            _downstreamBtsIdForCB = 0; //valeur inexploitable pour le dimensionnement CB selon courbe de fusion BTS downstream

            #endregion Valeurs par défaut
        }

        #endregion Constructeurs

        /// <summary>
        /// Builds the text key used to cache and reuse computed solutions. Two wishes objects that
        /// give the same key are treated as asking for the same solutions, so every input that
        /// changes the result has to appear here.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            StringBuilder sbKey = new StringBuilder();
            sbKey.Append(this.GenerateKey());
            // The fields below are marked NotAutomaticallyAddToSizingCaching, so GenerateKey skips
            // them and they are appended here explicitly. The lists are reduced to their pole
            // values because their own string conversion would not describe their contents.
            sbKey.Append(",AppType=" + this._applicationType);
            sbKey.Append(",DDRImp=" + this._ddrImplementation);
            sbKey.Append(",WithDraw=" + this._isWithdrawable);
            sbKey.Append(",Mesure=" + this._mesures);
            sbKey.Append(",ProtectionSituation=" + this._protectionSituation);
            sbKey.Append(",SEA=" + this._sea);
            sbKey.Append(",Polarity=" + this._polarity);
            sbKey.Append(",SwitchgearStandardTypeOf=" + this._usage);

            string listKeys = "{";
            string separated = "";
            // A null list and an empty list both give "{}", so they produce the same key.
            if (_polarityList != null)
            {
                foreach (PolarityForSizing polarityForSizing in _polarityList)
                {
                    listKeys += separated;
                    listKeys += polarityForSizing.Pole;
                    separated = ",";
                }
            }
            listKeys += "}";
            sbKey.Append(",MainPoleList=" + listKeys);

            listKeys = "{";
            separated = "";
            if (_polarityListAlternative != null)
            {
                foreach (PolarityForSizing polarityForSizing in _polarityListAlternative)
                {
                    listKeys += separated;
                    listKeys += polarityForSizing.Pole;
                    separated = ",";
                }
            }
            listKeys += "}";
            sbKey.Append(",AlterPoleList=" + listKeys);

            string temp = "{";
            separated = "";
            if (_upstreamCircuitBreakerSolutions != null)
            {
                // Only circuit breaker and fuse combination unit solutions add an identifier pair.
                // Any other SolutionSwitchgear adds nothing, and the separator stays unchanged so
                // no empty entry appears.
                foreach (ProtectionSolutionForFiliation item in _upstreamCircuitBreakerSolutions)
                {
                    temp += separated;
                    var solution = item.SolutionSwitchgear as CircuitBreakerSolution;
                    if (solution != null)
                    {
                        // Identifiers are written with the invariant culture so that the key does
                        // not change with the machine's regional settings.
                        temp += solution.BddBreakerId.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"/" +
                                solution.BddTripUnitId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        separated = ",";
                    }
                    else
                    {
                        var solution1 = item.SolutionSwitchgear as FuseCombinationUnitSolution;
                        if (solution1 != null)
                        {
                            temp += solution1.PhaseFuseId.ToString(System.Globalization.CultureInfo.InvariantCulture) + @"/" +
                                    solution1.NeutralFuseId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            separated = ",";
                        }
                    }
                }
            }
            temp += "}";
            sbKey.Append(",UpstreamProtections=" + temp);

            // Only present when motor starter wishes are set, so a null value leaves the key
            // without a motor segment.
            if (this.MotorStarterWishes != null)
            {
                sbKey.Append(this.MotorStarterWishes.GenerateKeyAsStringForSolutionsCaching());
            }

            sbKey.Append(",IsHeader=" + this._isHeader);

            return sbKey.ToString();
        }

        /// <summary>
        /// Retourne le courant réel pour régler les protections
        /// </summary>
        /// <param name="isOverSizedNeutral">true quand la rehausse neutre est mis en oeuvre</param>
        /// <returns></returns>
        public double GetCurrentForSetting(bool isOverSizedNeutral)
        {
            // When the neutral is oversized, only 63% of the neutral sizing current is counted
            // against the phase current. For example, with phase 100 A and neutral 200 A the
            // setting current is max(100, 126) = 126 A. Without oversizing it would be 200 A.
            if (isOverSizedNeutral)
            {
                double iNTrueValue = ISizeNeutral*0.63;
                return Math.Max(ISizePhase, iNTrueValue);
            }
            // Without oversizing the result equals ISize, the larger of the phase and neutral
            // currents.
            return Math.Max(ISizePhase, ISizeNeutral);
        }
    }

    /// <summary>
    /// Wishes for fuse combination units. The rating filters start at -1, and overload protection
    /// is requested by default.
    /// </summary>
    public class FuseCombinationUnitSizingWishes : ProtectionSizingWishes
    {
        /// <summary>
        /// -1 means no rating filter is applied.
        /// </summary>
        private double _phaseFuseRatingFilter = -1;
        private double _neutralFuseRatingFilter = -1;

        private FuseTechnologyTypeOf _fuseTechnology;
        private FuseTypeOf _fuseType;

        /// <summary>
        /// Overload protection is requested unless it is turned off.
        /// </summary>
        private bool _wantOverloadProtection = true;

        private string _fuseSizeFilter;
        private string _fuseCarrierRangeFilter;
        private string _fuseCarrierDesignationFilter;
        private Neutral.Polarity _fuseCarrierPolarityFilter;
        private bool _isFuseSizedAlone;

        [NotAutomaticallyAddToSizingCaching]
        public FuseTechnologyTypeOf FuseTechnology
        {
            get { return this._fuseTechnology; }
            set { this._fuseTechnology = value; }
        }

        /// <summary>
        /// Type de fusible (GL, AM, Ferraz)
        /// </summary>
        [NotAutomaticallyAddToSizingCaching]
        public FuseTypeOf FuseType
        {
            get { return this._fuseType; }
            set { this._fuseType = value; }
        }

        /// <summary>
        /// Protection thermique requise
        /// </summary>

        public bool WantOverloadProtection
        {
            get { return this._wantOverloadProtection; }
            set { this._wantOverloadProtection = value; }
        }

        /// <summary>
        /// Capacité du fusible uniquement. Pas de reference catalogue pour le porte fusible
        /// </summary>
        public string FuseSizeFilter
        {
            get { return this._fuseSizeFilter; }
            set { this._fuseSizeFilter = value; }
        }

        public double PhaseFuseRatingFilter
        {
            get { return this._phaseFuseRatingFilter; }
            set { this._phaseFuseRatingFilter = value; }
        }

        public double NeutralFuseRatingFilter
        {
            get { return this._neutralFuseRatingFilter; }
            set { this._neutralFuseRatingFilter = value; }
        }

        public bool IsFuseSizedAlone
        {
            get { return this._isFuseSizedAlone; }

            set { this._isFuseSizedAlone = value; }
        }

        public Neutral.Polarity FuseCarrierPolarityFilter
        {
            get { return this._fuseCarrierPolarityFilter; }
            set { this._fuseCarrierPolarityFilter = value; }
        }

        public string FuseCarrierRangeFilter
        {
            get { return this._fuseCarrierRangeFilter; }
            set { this._fuseCarrierRangeFilter = value; }
        }

        /// <summary>
        /// Description globale (Ex. "SIEMENS 3NC72")
        /// </summary>
        public string FuseCarrierDesignationFilter
        {
            get { return this._fuseCarrierDesignationFilter; }
            set { this._fuseCarrierDesignationFilter = value; }
        }

        /// <summary>
        /// Le fonctionnnement, l'intégration pour FuseTechnologyTypeOf.SquarticA, FuseTechnologyTypeOf.ACB440, FuseTechnologyTypeOf.ACB100.
        /// Nécessaire pour éviter les associations cohérence fusible techno A et ACB du SURG et fusible techno B et close du surg
        /// C'est le même pour tous les fusibles de l'association
        /// </summary>
        public long SpdIdForFuse { get; set; }

        #region Constructeurs

        /// <summary>
        /// Stockage d'information pour le dimensionnement des sectionneurs porte fusible
        /// </summary>
        public FuseCombinationUnitSizingWishes()
        {
        }

        #endregion

        /// <summary>
        /// Base properties are already covered by GenerateKey through reflection on the runtime
        /// type. FuseType and FuseTechnology are excluded from it by attribute, so they are added
        /// explicitly here. This override does not call the protection-level explicit parts such as
        /// the polarity lists or the upstream protections.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            StringBuilder sbKey = new StringBuilder();
            sbKey.Append(this.GenerateKey());
            sbKey.Append(",FuseType=" + this.FuseType);
            sbKey.Append(",FuseTechnology=" + this.FuseTechnology);
            return sbKey.ToString();
        }
    }

    /// <summary>
    /// Wishes for switches, including the short-circuit currents of the upstream protection used
    /// for coordination.
    /// </summary>
    public class SwitchSizingWishes : ProtectionSizingWishes
    {
        private bool _isMlvsProtection;
        private bool _isFiliationRequired;

        private bool _isInCoupling;

        #region Protections amont pour filiation

        /// <summary>
        /// Nom de la protection supportant la filiation, dans le but de connaître son pouvoir de coupure pour filiation
        /// </summary>
        private string _upstreamCircuitBreakerDesignation;

        /// <summary>
        /// Calibre de la protection deja pose contre laquelle on coordonne
        /// </summary>
        private double _upstreamProtectionRating = 0.0;

        /// <summary>
        /// Nombre de pole de la protection contre laquelle on coordonne
        /// </summary>
        private int _upstreamProtectionPolesCount = 0;

        /// <summary>
        /// Icc maxi pouvant apparaître en 1 seconde de durée de CC sur le couleur de la protection contre laquelle on coordonne (après filiation par exemple) 
        /// </summary>
        private double _upstreamProtectionMaximumIcc1Second = 0.0;

        /// <summary>
        /// Identique à UpstreamProtectionMaximumIcc1Second mais pour 500ms de durée de CC sur la liaison
        /// </summary>
        private double _upstreamProtectionMaximumIcc05Second = 0.0;

        private double _upstreamProtectionMaximumIcc3Second = 0.0;

        /// <summary>
        /// Si IsMLVSFeederProtection alors on veut de l'auto-canalisation sur une coordination de deux protections
        /// </summary>
        private bool _onlyCanalizationBetweenSwitchAndProtection;

        #endregion

        /// <summary>
        /// -1 means no switch identifier filter is applied.
        /// </summary>
        private int _switchIdFilter = -1;

        private double _upstreamCircuitBreakerBreakingCapacity = 0.0;

        private string _switchBoardRange;

        private ElectricalEquipment.BreakingVisibilityTypeEnumeration _isBreakingVisible;
        private ElectricalEquipment.HasRemoteOpeningTypeEnumeration _hasRemoteOpening;

        bool motorMechanismRequired;
        
        #region Constructeurs

        /// <summary>
        /// Stockage d'information pour le dimensionnement des interrupteurs
        /// </summary>
        public SwitchSizingWishes()
        {
        }

        public bool IsFiliationRequired
        {
            get { return this._isFiliationRequired; }

            set { this._isFiliationRequired = value; }
        }

        public bool IsInCoupling
        {
            get { return this._isInCoupling; }

            set { this._isInCoupling = value; }
        }

        [NotAutomaticallyAddToSizingCaching]
        public string SwitchBoardRange
        {
            get { return this._switchBoardRange; }
            set { this._switchBoardRange = value; }
        }

        [NotAutomaticallyAddToSizingCaching]
        public ElectricalEquipment.BreakingVisibilityTypeEnumeration IsBreakingVisible
        {
            get { return this._isBreakingVisible; }
            set { this._isBreakingVisible = value; }
        }

        [NotAutomaticallyAddToSizingCaching]
        public ElectricalEquipment.HasRemoteOpeningTypeEnumeration HasRemoteOpening
        {
            get { return this._hasRemoteOpening; }
            set { this._hasRemoteOpening = value; }
        }

        [NotAutomaticallyAddToSizingCaching]
        public bool MotorMechanismRequired
        {
			get { return this.motorMechanismRequired; }
            set { this.motorMechanismRequired = value; }
        }

        #endregion

        #region Criteres interdisjoncteurs differentes filières

        public bool IsMlvsProtection
        {
            get { return this._isMlvsProtection; }

            set { this._isMlvsProtection = value; }
        }

        #endregion

        #region Critères SURG fixés dans SwitchSize**.On fournit titre, filtres fabricants, techno des fusibles pour sizefuses

        public int SwitchBddIdFilter
        {
            get { return this._switchIdFilter; }

            set { this._switchIdFilter = value; }
        }

        #endregion

        #region Protections amont pour filiation

        public int UpstreamProtectionPolesCount
        {
            get { return this._upstreamProtectionPolesCount; }
            set { this._upstreamProtectionPolesCount = value; }
        }

        /// <summary>
        /// L'Icc 0,5 sec maximum issu du coupleur pour coordonner
        /// </summary>
        public double UpstreamProtectionMaximumIcc05Second
        {
            get { return this._upstreamProtectionMaximumIcc05Second; }
            set { this._upstreamProtectionMaximumIcc05Second = value; }
        }

        /// <summary>
        /// L'Icc maximum filié issu du coupleur
        /// </summary>
        public double UpstreamProtectionMaximumIcc1Second
        {
            get { return this._upstreamProtectionMaximumIcc1Second; }
            set { this._upstreamProtectionMaximumIcc1Second = value; }
        }
        public double UpstreamProtectionMaximumIcc3Second
        {
            get { return this._upstreamProtectionMaximumIcc3Second; }
            set { this._upstreamProtectionMaximumIcc3Second = value; }
        }
        /// <summary>
        /// Retourne l'Icc maximum filié issu du coupleur pour 0.5, 1 ou 3 secondes
        /// </summary>
        /// <param name="breakingTime"></param>
        /// <returns></returns>
        public double ReadUpstreamCircuitBreakerMaximumIccAtBreakingTime(double breakingTime)
        {
            // Only exact durations of 0.5, 1 and 3 seconds are matched, using floating-point
            // equality. Any other value, such as 0.4 or 2, returns 0.
            if (breakingTime == 0.5)
            {
                return this.UpstreamProtectionMaximumIcc05Second;
            }
            if (breakingTime == 1)
            {
                return this.UpstreamProtectionMaximumIcc1Second;
            }
            if (breakingTime == 3)
            {
                return this.UpstreamProtectionMaximumIcc3Second;
            }
            return 0;
        }

        /// <summary>
        /// Methode d'implementation des protections DDR dans le SURG
        /// </summary>
        public Neutral.Enumerations.RcdImplementation EarthLeakageImplementation
        {
            get { return _earthLeakageImplementation; }
            set { _earthLeakageImplementation = value; }
        }

        /// <summary>
        /// UI Only
        /// </summary>
        public bool IsInSwitchboard
        {
            get { return _isInSwitchboard; }
            set { _isInSwitchboard = value; }
        }

        public string UpstreamCircuitBreakerDesignation
        {
            get { return this._upstreamCircuitBreakerDesignation; }

            set { this._upstreamCircuitBreakerDesignation = value; }
        }

        public double UpstreamCircuitBreakerBreakingCapacity
        {
            get { return this._upstreamCircuitBreakerBreakingCapacity; }

            set { this._upstreamCircuitBreakerBreakingCapacity = value; }
        }

        public double UpstreamProtectionRating
        {
            get { return this._upstreamProtectionRating; }

            set { this._upstreamProtectionRating = value; }
        }

        /// <summary>
        /// Si IsMLVSFeederProtection alors on veut de l'auto-canalisation sur une coordination de deux protections
        /// </summary>
        public bool OnlyCanalizationBetweenSwitchAndProtection
        {
            get { return this._onlyCanalizationBetweenSwitchAndProtection; }
            set { this._onlyCanalizationBetweenSwitchAndProtection = value; }
        }
        private Neutral.Enumerations.RcdImplementation _earthLeakageImplementation;
        private bool _isInSwitchboard;
        #endregion
        /// <summary>
        /// Recomputes the key from GenerateKey plus a few attribute-excluded values. It does not
        /// use the parent override, so parent-only explicit parts such as the polarity lists are
        /// not part of a switch key.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            StringBuilder sbKey = new StringBuilder();

            sbKey.Append(this.GenerateKey());
            sbKey.Append(",AppType=" + this.ApplicationType);
            sbKey.Append(",WithDraw=" + this.IsWithdrawable);
            sbKey.Append(",SEA=" + this.Sea);
            // A null range is written as the text "null" so that it stays visible in the key.
            sbKey.Append(",SwitchBoardRange=" + (this._switchBoardRange ?? "null"));
            
            // Always adds an empty upstream protection list, whatever
            // UpstreamProtectionSolutionList holds.
            string temp = "{";
            temp += "}";
            sbKey.Append(",UpstreamProtections=" + temp);

            return sbKey.ToString();
        }
    }

    /// <summary>
    /// RCD wishes. They are not a ProtectionSizingWishes, and their cache key is always empty.
    /// </summary>
    public class RcdSizingWishes : SizingWishes, ISensitivityAndBreaktimeNormativeInfo
    {
        #region Rcd sizing criteria
        public bool HasDirectContactProtection { get; set; }

        public bool HasProtectionAgainstFire { get; set; }

        public RcdClass RequestedClass { get; set; }

        public RcdImplementation RequestedImplementation { get; set; }

        public RcdLocation Location { get; set; }

        public bool OnAModulareCircuitBreaker { get; set; }

        /// <summary>
        /// Determine one potentiel change in the way the unit functionnal works
        /// </summary>
        public int CBBreakerId { get; set; }

        public int CBTripUnitId { get; set; }

        public string CBTripUnitName { get; set; }

        /// <summary>
        /// if no modular circuit breaker : first found, can be from different brand
        /// </summary>
        public int SwitchId { get; set; }

        public double ProtectionRating { get; set; }

        public int ProtectionInterruptedPoles { get; set; }

        public double BestSelectivitySettingForUnprotectedLoad { get; set; }

        public bool IsTerminalWithNoProtections
        {
            // True only for terminal blocks that ask for neither fire protection nor direct
            // contact protection.
            get { return IsTerminal && (!HasProtectionAgainstFire && !HasDirectContactProtection); }
        }

        public double Voltage { get; set; }

        public double PhaseNeutralVoltage
        {
            // Voltage is cast to int, which truncates, so 399.9 becomes 399 before the lookup.
            get { return ConvertPhasePhaseToPhaseNeutralVoltage((int)Voltage); }
        }

        public bool IsTerminal
        {
            get
            {
                // Terminal, socket-outlet and lighting blocks all count as terminal.
                return (FromFunctionnalBlock == RcdFunctionnalBlock.BloTerminal || FromFunctionnalBlock ==
                    RcdFunctionnalBlock.BloPrises || FromFunctionnalBlock == RcdFunctionnalBlock.BloEclairages);
            }
        }

        public bool IsSourceBlock
        {
            get { return FromFunctionnalBlock == RcdFunctionnalBlock.BloSourceRef; }
        }

        public RcdFunctionnalBlock FromFunctionnalBlock { get; set; }

        public bool HasAdditionnalProtection
        {
            get { return HasDirectContactProtection || HasProtectionAgainstFire; }
        }

        public ElectricalResources.SystemEarthingArrangementEnumeration Sea { get; set; }

        public double DefaultCurrent { get; set; }

        public double ISize { get; set; }
        #endregion

        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            // Every RCD wishes object returns the same empty key, so no property of it
            // distinguishes one cached entry from another.
            return string.Empty;
        }

    }

    /// <summary>
    /// Base for all sizing wish sets. Each subclass must supply a cache key built from the inputs
    /// that affect the computed solutions.
    /// </summary>
    public abstract class SizingWishes
    {
        public abstract string GenerateKeyAsStringForSolutionsCaching();

        #region Helpers

        /// <summary>
        /// GenerateKey
        /// </summary>
        /// <returns></returns>
        protected string GenerateKey()
        {
            StringBuilder sbKey = new StringBuilder();

            // GetProperties on the runtime type, so a derived wishes class also puts its own
            // public properties and every inherited public property into the key.
            var pinfos = this.GetType().GetProperties();

            pinfos = pinfos.OrderBy(x => x.Name).ToArray();
            var separated = "";
            foreach (PropertyInfo p in pinfos)
            {
                // Any public property without NotAutomaticallyAddToSizingCaching goes into the
                // key. A new public property therefore changes every key unless it carries the
                // attribute. A property that has the attribute must be appended by hand in
                // GenerateKeyAsStringForSolutionsCaching if the solutions depend on it.
                if (p.GetCustomAttributes(typeof(NotAutomaticallyAddToSizingCaching), false).Count() == 0)
                {
                    sbKey.Append(separated);
                    sbKey.Append(p.Name);
                    sbKey.Append(@"=");
                    // The value is written with its default string conversion, so a null value
                    // adds nothing after "=". A list or other reference type without its own
                    // ToString adds only its type name, not its contents.
                    sbKey.Append(p.GetValue(this, null));
                    separated = ",";
                }
            }
            return sbKey.ToString();
        }

        /// <summary>
        /// Maps a phase-to-phase voltage to the phase-to-neutral voltage used for sizing. For
        /// example, 400 gives 230, 690 gives 400, and 220, 230 or 240 give 130. Any value not
        /// listed falls to the default and gives 230.
        /// </summary>
        public static double ConvertPhasePhaseToPhaseNeutralVoltage(int theVoltage)
        {
            // Matching is on exact integers only. A voltage of 399 or 410 is not listed and so
            // gets the default 230.
            switch (theVoltage)
            {
                case 220:
                    return 130;
                case 230:
                    return 130;
                case 240:
                    return 130;
                case 360:
                case 370:
                case 380:
                case 390:
                case 400:
                case 415:
                case 420:
                    return 230;
                case 690:
                    return 400;
                default:
			return 230;
            }
        }

        #endregion Helpers
    }

    /// <summary>
    /// So program will know that you don't really want to shoot that property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property |
    AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public sealed class NotAutomaticallyAddToSizingCaching : System.Attribute { }
}
