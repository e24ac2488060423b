using System.Collections.Generic;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    /// <summary>
    /// BTS sizing inputs. Per-branch data lives in BtsSizingWhishesCoordinationList, and feeder
    /// currents are kept in FeederCurrents.
    /// </summary>
    public class BtsSizingWishes : SizingWishes
    {
        public BtsSizingWishes()
		{
			// The list is created up front so that SizedBtsWhishes and IsDistribution can query it
			// straight away. The public setter can still replace it.
			BtsSizingWhishesCoordinationList = new List<BtsSizingWhishesCoordination>();
			// KUser starts at 1.0, whereas every other numeric property here starts at 0.
			KUser = 1.0;
		}

        /// <summary>
        /// Collection
        /// </summary>
        public List<BtsSizingWhishesCoordination> BtsSizingWhishesCoordinationList { get; set; }

        /// <summary>
        /// Gets the sized BTS whishes, the element that's not null. There should be a unique element in the collection that has a non null IsSizedBtsWhishes property.
        /// </summary>
        public BtsSizingWhishesCoordination SizedBtsWhishes
        {
            get
            {
                // First() throws InvalidOperationException when no branch has IsSizedBtsWhishes
                // set. If several branches have it set, the earliest in list order wins, so keep
                // exactly one flagged.
                return BtsSizingWhishesCoordinationList.Where(whish => whish.IsSizedBtsWhishes).First();
            }
        }

        /// <summary>
        /// Gets or sets FeederCurrents is a dictionnary to specify the feeders current of the circuit breaker feeding the BTS
        /// </summary>
        /// <value>
        /// The feeder currents.
        /// </value>
        private Dictionary<System.Guid, FeederInfo> _feederCurrents = new Dictionary<System.Guid, FeederInfo>();
        /// <summary>
        /// Keyed by Guid, so each feeder appears at most once. Both GetMaxFeederCurrent overloads
        /// read this dictionary.
        /// </summary>
        public Dictionary<System.Guid, FeederInfo> FeederCurrents
        {
            get { return _feederCurrents; }
            set { _feederCurrents = value; }
        }

        /// <summary>
        /// Gets or sets thePE Type.
        /// </summary>
        ///
        /// <value>
        /// The PE Type.
        /// </value>
        public BtsPeType RequestedPeType { get; set; }

        /// <summary>
        /// Gets or sets the polarity.
        /// </summary>
        /// <value>
        /// The polarity.
        /// </value>
        public PolarityEnumeration Polarity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether coordination with the circuit breaker is allowed.
        /// </summary>
        /// <value>
        /// <c>true</c> if coordination is allowed; otherwise, <c>false</c>.
        /// </value>
        public bool AllowCoordinationWithCircuitBreaker { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is connected to DL.
        /// </summary>
        /// <value>
        ///  <c>true</c> if this instance is connected to DL; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnectedToDL { get; set; }

        /// <summary>
        /// Gets or sets the range designation
        /// </summary>
        /// <value>
        ///  The allowed ranges for Distribution Link.
        /// </value>
        public List<string> AllowedRangesforDL { get; set; }

        /// <summary>
        /// Adds nothing beyond the base GenerateKey, so BTS-specific values reach the cache key
        /// only as far as GenerateKey includes them.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            var cachingKey = new StringBuilder();

            cachingKey.Append(GenerateKey());

            return cachingKey.ToString();
        }

        /// <summary>
        /// Gets or sets the requested designation filter.
        /// </summary>
        /// <value>
        /// The requested designation filter.
        /// </value>
        public string RequestedRangeDesignation { get; set; }

        /// <summary>
        /// Gets or sets the requested designation filter.
        /// </summary>
        /// <value>
        /// The requested designation filter.
        /// </value>
        public string RequestedDesignation { get; set; }

        /// <summary>
        /// Gets or sets the voltage.
        /// </summary>
        /// <value>
        /// The voltage.
        /// </value>
        public double Voltage { get; set; }

        /// <summary>
        /// Gets or sets the conductor of the cable sizing whishes.
        /// </summary>
        /// <value>
        /// The conductor.
        /// </value>
        public DistributedConstantConductorCore Conductore { get; set; }

        /// <summary>
        /// Gets or sets the THDI of the electrical network
        /// </summary>
        /// <value>
        /// The THDI.
        /// </value>
        public double Thdi { get; set; }

        /// <summary>
        /// Gets or sets IK3MAX, the maximum icc calculation
        /// </summary>
        /// <value>
        /// IK3max
        /// </value>
        public double Ik3Max { get; set; }

        /// <summary>
        /// Gets or sets the CBBreaker Id
        /// </summary>
        /// <value>
        /// CBBreaker Id.
        /// </value>
        public int CBBreakerId { get; set; }

        /// <summary>
        /// Gets or sets the IP Required, used to select proper enclosure
        /// </summary>
        public BtsRequestIp RequestedIp { get; set; }

        /// <summary>
        /// Gets or sets the IK degree of protection required.
        /// </summary>
        public BtsRequestIK RequestedIk { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hold lightning requested].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [hold lightning requested]; otherwise, <c>false</c>.
        /// </value>
        public bool HoldLightningRequested { get; set; }

        /// <summary>
        /// Gets or sets the fixing distance.
        /// </summary>
        /// <value>
        /// The fixing distance.
        /// </value>
        public BtsFixingDistance FixingDistance { get; set; }

        /// <summary>
        /// Gets or sets the sea.
        /// </summary>
        /// <value>
        /// The sea.
        /// </value>
        public SystemEarthingArrangementEnumeration Sea { get; set; }

        /// <summary>
        /// Gets or sets the temperature of the location.
        /// </summary>
        /// <value>
        /// The temperature.
        /// </value>
        public int Temperature { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is protected by fuse.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is protected by fuse; otherwise, <c>false</c>.
        /// </value>
        public bool IsProtectedByFuse { get; set; }

        /// <summary>
        /// Returns true if the Whishes is for distribution Feeder type of CB or Fuse. False for final distribution
        /// </summary>
        public bool IsDistribution
        {
            // True when at least one branch is a distribution feeder, either CB or fuse. An empty
            // list gives false.
            get { return BtsSizingWhishesCoordinationList.Any(whishes => whishes.Application == BtsApplicationTypeOf.DistributionFeederCB || whishes.Application == BtsApplicationTypeOf.DistributionFeederFuse); }
        }

        /// <summary>
        /// Gets or sets the upstream circuit breaker'sMaximum Icc in 1 second.
        /// </summary>
        /// <value>
        /// The  upstream circuit breaker'sMaximum Icc in 1 second.
        /// </value>
        public double UpstreamCircuitBreakerMaximumIcc1second { get; set; }

        /// <summary>
        /// Gets the maximum feeder current, depending on the protection feeder type.
        /// </summary>
        /// <param name="protectionType">Type of the protection.</param>
        /// <returns></returns>
        public double? GetMaxFeederCurrent(BtsProtectionFeederType protectionType)
        {
            // double.MinValue is the sentinel for "no matching feeder seen yet".
            var maxFeederCurrent = double.MinValue;

            foreach (var key in FeederCurrents.Keys)
            {
                // Only feeders with the requested protection type are compared. The test is
                // strictly greater, so an equal later current does not replace the first.
                if ((FeederCurrents[key].ProtectionType ==  protectionType) && FeederCurrents[key].Current >maxFeederCurrent)
                    maxFeederCurrent = FeederCurrents[key].Current;
            }

            // Returns null when the dictionary is empty or no feeder has this protection type. For
            // example, with a 250 A CB feeder and a 400 A fuse feeder, asking for the CB type
            // gives 250.
            if (maxFeederCurrent == double.MinValue)
                return null;

            return maxFeederCurrent;
        }

        public double ISize { get; set; }

        public double KUser { get; set; }

        public double CosPhi { get; set; }

        /// <summary>
        /// Gets the maximum feeder current over all feeders.
        /// </summary>
        /// <returns></returns>
        public double? GetMaxFeederCurrent()
        {
            // Every feeder counts, regardless of protection type. For example, feeders of 160, 250
            // and 400 A give 400.
            var maxFeederCurrent = double.MinValue;

            foreach (var key in FeederCurrents.Keys)
            {
                if (FeederCurrents[key].Current > maxFeederCurrent)
                    maxFeederCurrent = FeederCurrents[key].Current;
            }

            // Unlike the typed overload, an empty dictionary yields 0 rather than null, so this
            // overload never returns null.
            if (maxFeederCurrent == double.MinValue)
                return 0;

            return maxFeederCurrent;
        }

        /// <summary>
        /// Gets or sets the Length, needed to calculate optimum Icw Icc when length is greater than 30m but still up to hundreds of meters
        /// </summary>
        /// <value>
        /// Length
        /// </value>
        public double Length { get; set; }
    }

    /// <summary>
    /// Represents a Sizing Whish for one branch, to be used by the BtsSizingwhishes
    /// </summary>
    public class BtsSizingWhishesCoordination
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="BtsSizingWhishesCoordination"/> class.
		/// </summary>
	    private BtsSizingWhishesCoordination()
	    {
			
	    }

		/// <summary>
		/// Initializes a new instance of the <see cref="BtsSizingWhishesCoordination" /> class.
		/// </summary>
		/// <param name="isSizedBtsWhishes">if set to <c>true</c> [is sized BTS whishes].</param>
		public BtsSizingWhishesCoordination(bool isSizedBtsWhishes)
		{
			// The parameterless constructor is private, so every branch must state at creation
			// whether it is the sized one.
			IsSizedBtsWhishes = isSizedBtsWhishes;
		}

        /// <summary>
        /// Represents the selected BTS. Life cyle is either UserSelected or SystemSelected
        /// </summary>
        public bool IsSizedBtsWhishes { get; set; }

        /// <summary>
        /// Gets or sets the Application.
        /// </summary>
        /// <value>
        /// The Application.
        /// </value>
        public BtsApplicationTypeOf Application { get; set; }

        /// <summary>
        /// Gets or sets MaxDeltaU, needed to retrieve Icc3 depending on short circuit if part of asubzone/zone calculation
        /// </summary>
        /// <value>
        /// MaxDeltaU
        /// </value>
        /// <remarks>
        /// Needed to sis Busbar and Branches at ISize.
        /// </remarks>
        public double MaxDeltaU { get; set; }

        /// <summary>
        /// Gets or sets the length.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public double Length { get; set; }
        public int FeederNumber { get; set; }

        /// <summary>
        /// Gets or sets KC for applicable conductors. Derating method is different for BTS depending on placement (vertical or not) and multi circuit coefficient
        /// </summary>
        /// <value>
        /// KC
        /// </value>
        public double Kc { get; set; }

        /// <summary>
        /// Gets or sets the requested power supply location.
        /// </summary>
        /// <value>
        /// The requested power supply location.
        /// </value>
        public BtsPowerSupplyLocation RequestedPowerSupplyLocation { get; set; }
    }
}
