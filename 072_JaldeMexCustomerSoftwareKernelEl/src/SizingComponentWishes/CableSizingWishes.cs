using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    /// <summary>
    /// Cable sizing inputs. Properties store values as given, and the only derived member is
    /// IsFixed.
    /// </summary>
    public class CableSizingWishes : SizingWishes
    {
        #region Private variables
        private bool betweenMsbValue;
        private Cable cableItem;
        private double cosPhi;
        private double iSizeNeutral;
        private double iSizePhase;
        private NeutralPhaseRatioEnum phaseNeutralRatio;
        private MvLvPowerTransformerInsulation powerTransformerInsulationValue;
        private double powerTransformerPowerValue;
        private IBreakProtectionTypeOf protectionTypeItem;
        private CableActiveConductor sizingConductor;
        private PolarityEnumeration _polarity;
        private Guid designElectricalNetworkComponentId;
        private double maxCurrentDemand;
        #endregion

        #region Public properties

        /// <summary>
        /// Indicate if the method 1 can be called or not. It always should be true except in CheckMethod2
        /// </summary>
        public bool CanUsePeSizingMethod1 { get; set; }

        /// <summary>
        /// Icc to respect at the end of the line
        /// </summary>
        public double MaxIk { get; set; }

        /// <summary>
        /// Indirect contact break time to respect at the end of the line
        /// </summary>
        public double ShortCircuitBreakTime { get; set; }

        public double CosPhi
        {
            get { return cosPhi; }
            set { cosPhi = value; }
        }

        public double ISizeNeutral
        {
            get { return iSizeNeutral; }
            set { iSizeNeutral = value; }
        }

        public NeutralPhaseRatioEnum PhaseNeutralRatio
        {
            get { return phaseNeutralRatio; }
            set { phaseNeutralRatio = value; }
        }

        /// <summary>
        /// Gets or sets the conductor of the cable sizing whishes.
        /// </summary>
        /// <value>
        /// The conductor.
        /// </value>
        public CableActiveConductor SizingConductor
        {
            get { return sizingConductor; }
            set { sizingConductor = value; }
        }

        public Cable CableToSize
        {
            get { return cableItem; }
            set { cableItem = value; }
        }

        public double ISizePhase
        {
            get { return iSizePhase; }
            set { iSizePhase = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether SizingConneaductor is between MSB.
        /// </summary>
        /// <value>
        /// <c>true</c> if [between MSB]; otherwise, <c>false</c>.
        /// </value>
        public bool BetweenMsb
        {
            get { return betweenMsbValue; }
            set { betweenMsbValue = value; }
        }

        /// <summary>
        /// Determines if method 3 can be called
        /// ICC needs to be set, and either PowerTransformerInsulation & PowerTransformerPower shall be defined, or ProctetionHTTypeOf & ProtectionHTTime
        /// </summary>
        public bool IsMethod3Callable { get; set; }

        /// <summary>
        /// IsMethod3Callable is a separate flag and is not recomputed when
        /// PowerTransformerInsulation, PowerTransformerPower, ProtectionHTTypeOf or
        /// ProtectionHTTime change. Whoever sets these must keep that flag in step.
        /// </summary>
        public MvLvPowerTransformerInsulation PowerTransformerInsulation
        {
            get { return powerTransformerInsulationValue; }
            set { powerTransformerInsulationValue = value; }
        }

        public double PowerTransformerPower
        {
            get { return powerTransformerPowerValue; }
            set { powerTransformerPowerValue = value; }
        }

        public string ProtectionHTTypeOf { get; set; }

        public double ProtectionHTTime { get; set; }

        public IBreakProtectionTypeOf ProtectionType
        {
            get { return protectionTypeItem; }
            set { protectionTypeItem = value; }
        }

        /// <summary>
        /// Gets or sets the fixed solution to be used by Neutral/Sheath size OutputSizingProperties.
        /// </summary>
        /// <value>
        /// The fixed solution.
        /// </value>
        public CableSolution FixedSolution { get; set; }

        /// <summary>
        /// Indicates the CPC or the PE are thermally protected by a protection device upstream of the cable.
        /// </summary>
        public bool IsThermallyProtected { get; set; }

        /// <summary>
        /// Derived from FixedSolution and has no setter of its own: assigning or clearing
        /// FixedSolution flips it.
        /// </summary>
        public bool IsFixed
        {
            get { return FixedSolution != null; }
        }

        /// <summary>
        /// when frequency > 50Hz, we need to multiply the limit time by this ratio in Method2
        /// </summary>
        public double FrequencyRatio { get; set; }

        /// <summary>
        /// indicates that the cable is protected from Icc by a OSN fuse,
        /// so a different PE calculation must be applied to the cable
        /// </summary>
        public bool IsProtectedByOsn { get; set; }

        /// <summary>
        /// Gets or sets the polarity.
        /// </summary>
        /// <value>
        /// The polarity.
        /// </value>
        public PolarityEnumeration Polarity
        {
            get { return _polarity; }
            set { _polarity = value; }
        }

        /// <summary>
        /// Gets or sets the ENC id of the component that is being sized.
        /// </summary>
        /// <value>
        /// The ENC Id.
        /// </value>
        public Guid DesignElectricalNetworkComponentId
        {
            get { return designElectricalNetworkComponentId; }
            set { designElectricalNetworkComponentId = value; }

        }

        /// <summary>
        /// This bool if set to true shall card if DB cable is larger than a max number of cables.
        /// False by default
        /// </summary>
        public bool ErrorIfMoreThanMaxNumberOfCable { get; set; }

        /// <summary>
        /// Max Current demand to automatically retrieve IBn value from Internal Csts DB when needed.
        /// This property is aggregated outside of Customer Sw.
        /// </summary>
        public double MaxCurrentDemand
        {
            get { return maxCurrentDemand; }
            set { maxCurrentDemand = value; }
        }
        
        #endregion

        /// <summary>
        /// Nothing is initialised. CanUsePeSizingMethod1 and IsMethod3Callable start false and
        /// FrequencyRatio starts at 0, so callers must set them explicitly when they are needed.
        /// </summary>
        public CableSizingWishes()
        {
            
        }

        /// <summary>
        /// The key comes only from the base GenerateKey. A cable property affects caching only if
        /// GenerateKey includes it.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            var cachingKey = new StringBuilder();

            cachingKey.Append(GenerateKey());

            return cachingKey.ToString();
        }
    }
}
