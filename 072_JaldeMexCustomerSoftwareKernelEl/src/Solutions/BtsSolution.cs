using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Busbar trunking candidate. Most properties read through to the wrapped BtsDataSolution. K
    /// factors, Iz, voltage drop, priority and coordination are set by the sizing process.
    /// </summary>
    [Serializable()]
    public class BtsSolution : Solution 
    {
        /// <summary>
        /// Tap-off rating limits come from the range and differ by protection type and by
        /// withdrawable or fixed mounting.
        /// </summary>
        public int MaxTapOffRatingWithdrawableCircuitBreaker
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingWithdrawableCircuitBreaker; }
        }

        public int MaxTapOffRatingFixedCircuitBreaker
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingFixedCircuitBreaker; }
        }

        public int MaxTapOffRatingWithdrawableFuseNF
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingWithdrawableFuseNF; }
        }

        public int MaxTapOffRatingFixedFuseNF
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingFixedFuseNF; }
        }

        public int MaxTapOffRatingWithdrawableFuseDIN
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingWithdrawableFuseDIN; }
        }

        public int MaxTapOffRatingFixedFuseDIN
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingFixedFuseDIN; }
        }

        public int MaxTapOffRatingWithdrawableFuseBS
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingWithdrawableFuseBS; }
        }

        public int MaxTapOffRatingFixedFuseBS
        {
            get { return _btsDataSolution.Range.MaxTapOffRatingFixedFuseBS; }
        }

        public bool OnePhaseSupported
        {
            get { return _btsDataSolution.OnePhaseSupported; }
        }

        public bool ThreePhaseSupported
        {
            get { return _btsDataSolution.ThreePhaseSupported; }
        }

        /// <summary>
        /// Each application name is followed by a space, so the text ends with one. When there are
        /// no applications, the result is empty.
        /// </summary>
        public string ReadSupportedApplicationString()
        {
            string res = string.Empty;
            foreach (BtsApplicationTypeOf appTypeOf in AvailableApplications)
            {
                res = res + appTypeOf.ToString() + " ";
            }

            return res;
        }

        /// <summary>
        /// Feeder type per Guid key. It is created once and exposed by reference through
        /// FeederType.
        /// </summary>
        private readonly Dictionary<Guid, BtsFeederType> _feederType = new Dictionary<Guid, BtsFeederType>();

        private double _iz;
        private readonly BtsDataSolution _btsDataSolution;
        private BtsCoordination _coordination;
        private int _cbMaxPeakCurrent;

        #region Constructors

        /// <summary>
        /// Both constructors default the power supply to upstream.
        /// </summary>
        public BtsSolution(BtsDataSolution btsDataSolution)
        {
            _btsDataSolution = btsDataSolution;
            PowerSupplyLocation = BtsPowerSupplyLocation.Upstream;
        }

        /// <summary>
        /// This constructor leaves the data solution null. Every property that reads through to it
        /// then throws NullReferenceException.
        /// </summary>
        public BtsSolution()
        {
            PowerSupplyLocation = BtsPowerSupplyLocation.Upstream;
        }

        #endregion Constructors

        #region Info

        /// <summary>
        /// Iz of the solution.
        /// </summary>
        public double Iz
        {
            get { return _iz; }
            set { _iz = value; }
        }

        /// <summary>
        /// The rating is RatingDim35 from the data solution. It is virtual so derived types can
        /// supply another rating.
        /// </summary>
        public virtual int Rating => _btsDataSolution.RatingDim35;

        public string Designation => _btsDataSolution.Designation.Designation;

        private int priority;
        /// <summary>
        /// used to trie and order solution in balance calcul process
        /// </summary>
        public int Priority { get => priority; set => priority = value; }

        public int DesignationOrder => _btsDataSolution.Designation.Order;

        public List<BtsApplicationTypeOf> AvailableApplications => _btsDataSolution.Range.AvailableApplications;

        public bool IsObsolete => _btsDataSolution.Range.IsObsolete;

        public IntBounds VoltageBounds => _btsDataSolution.Range.VoltageBounds;

        public DistributedConstantConductorCore ConductorCore => _btsDataSolution.Range.ConductorCore;

        /// <summary>
        /// ThDiRating information, Convert distributedResistance (in mOhmPerMeter) to conducteurCapabilities according to temperature
        /// </summary>
        public ThdiRating ThdiRating => _btsDataSolution.ThdiRating;

        #endregion Info

        #region External name calculated data

        public string RangeDesignation => _btsDataSolution.Range.Designation;

        public int RangeId => _btsDataSolution.Range.RangeId;

        public double IntrinsicMaxPeakCurrent => _btsDataSolution.MaxPeakCurrent;

        #endregion External name calculated data

        #region Coordination

        public BtsCoordination Coordination { get => _coordination; set => _coordination = value; }

        public int CbMaxPeakCurrent { get => _cbMaxPeakCurrent; set => _cbMaxPeakCurrent = value; }

        #endregion Coordination

        #region External From Bdd After ThermalSolution

        public int BddId => _btsDataSolution.BddId;

        /// <summary>
        /// <para><b>IP </b> (Ingress Protection rating) is based on <b>IEC center 60529</b> and indicates
        /// the degre of protection provided against <b>intrusion</b>, water, dust , accidental
        /// contact, etc.</para>
        /// <para>An IP code classifies and rates the amount of protection against these phenomena in
        /// electrical enclosures.</para>
        /// </summary>
        public int IpValue => _btsDataSolution.Range.IpValue;

        /// <summary>
        /// The IP and IK class checks are delegated to BtsIpHelper on the raw values.
        /// </summary>
        public bool IsIpStandart => BtsIpHelper.IsIpStandart(IpValue);

        public bool IsIpEnhanced => BtsIpHelper.IsIpEnhanced(IpValue);

        public bool IsIpReinforced => BtsIpHelper.IsIpReinforced(IpValue);

        public bool IsIkStandart => BtsIpHelper.IsIkStandart(IkValue);

        public bool IsIkReinforced => BtsIpHelper.IsIkReinforced(IkValue);

        public bool IsIkEnhanced => BtsIpHelper.IsIkEnhanced(IkValue);

        public bool IsIpOutDoor => BtsIpHelper.IsIpOutDoor(IpValue);

        /// <summary>
        /// <para><b>IK</b> (impact Resistance) is based on <b>IEC 62262</b> and
        /// classifies the degree of protection provided against mechanical impacts</para>
        /// </summary>
        public int IkValue => _btsDataSolution.Range.IkValue;

        /// <summary>
        /// <para><b>Marketing Rank</b> Each element in the BTS bdd have a marketing rank indicating
        /// (after other condition) the priority to take this element in solution list</para>
        /// </summary>
        public int MarketingOrder => _btsDataSolution.Range.MarcketingOrder;

        public bool CanHoldLighting => _btsDataSolution.Range.CanHoldLighting;

        public bool SupportFixingDistanceInferiorOrEqualTo3 => _btsDataSolution.Range.SupportFixingDistanceInferiorOrEqualTo3;

        /// <summary>
        /// true when Support fixing distance sup or equal to 3
        /// </summary>
        public bool SupportFixingDistanceStrictlySuperiorTo3 => _btsDataSolution.Range.SupportFixingDistanceStrictlySuperiorTo3;

        #endregion External From Bdd After ThermalSolution

        #region K Decompose

        private double _k2;
        public double K2
        {
            get { return _k2; }
            set { _k2 = value; }
        }

        private double _k3;
        public double K3
        {
            get { return _k3; }
            set { _k3 = value; }
        }

        #endregion K Decompose

        #region ThreePhasesVoltageDrop part

        private double _deltaU;
        public double DeltaU
        {
            get { return _deltaU; }
            set { _deltaU = value; }
        }

        private double maxThreePhasesVoltageDrop;
        public double MaxThreePhasesVoltageDrop
        {
            get { return maxThreePhasesVoltageDrop; }
            set { maxThreePhasesVoltageDrop = value; }
        }

        private double maximumLengthTNSorTNC;

        public double MaximumLengthTNSorTNC
        {
            get { return maximumLengthTNSorTNC; }
            set { maximumLengthTNSorTNC = value; }
        }

        #endregion ThreePhasesVoltageDrop part

        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }

        /// <summary>
        /// One tab-separated row per candidate, used to compare solutions. K1 and Iz use four
        /// decimals and DeltaU uses the "F" format. All three use the current culture, so the
        /// decimal separator depends on the machine.
        /// </summary>
        public override string ToDebugString()
        {
            var tab = "\t";
            var s = new StringBuilder();
            s.Append(BddId);
            s.Append(tab);
            s.Append(Designation);
            s.Append(tab);
            s.Append(RangeDesignation);
            s.Append(tab);
            s.Append(Rating);
            s.Append(tab);
            s.Append(HasNeutral);
            s.Append(tab);
            s.Append(PeTypeOf); // PE
            s.Append(tab);
            s.Append(IpValue);
            s.Append(tab);
            s.Append(IkValue);
            s.Append(tab);
            s.Append(K1.ToString("0.0000", CultureInfo.CurrentCulture));
            s.Append(tab);
            s.Append(K2);
            s.Append(tab);
            s.Append(K3);
            s.Append(tab);
            s.Append(DeltaU.ToString("F", CultureInfo.CurrentCulture));
            s.Append(tab);
            s.Append(SizingMessageList.Count);

            s.Append(tab);
            s.Append(MarketingOrder);
            s.Append(tab);
            s.Append(Iz.ToString("0.0000", CultureInfo.CurrentCulture));
            return s.ToString();
        }

        /// <summary>
        /// Header row for the debug listing, using tab separators.
        /// </summary>
        public override string TitleDebugString()
        {
            var tab = "\t";
            StringBuilder tit = new StringBuilder();
            tit.Append("BddId");
            tit.Append(tab + "Designation");
            tit.Append(tab + "Range");
            tit.Append(tab + "Rating");
            tit.Append(tab + "HasNeutral");
            tit.Append(tab + "Pe");
            tit.Append(tab + "IP");
            tit.Append(tab + "IK");
            tit.Append(tab + "K1");
            tit.Append(tab + "K2");
            tit.Append(tab + "K3");
            tit.Append(tab + "Iz");
            tit.Append(tab + "DeltaU");
            tit.Append(tab + " Warnings");
            tit.Append(tab + "Mo");
            return tit.ToString();
        }

        #region Extender

        #region K1 Calc

        /// <summary>
        /// This method calc and upate the K1
        /// </summary>
        public void UpdateK1(int temperature)
        {
            // K1 depends on temperature and must be refreshed whenever the ambient temperature
            // changes.
            K1 = _btsDataSolution.ReadK1(temperature);
        }

        public BtsPeType PeTypeOf => _btsDataSolution.PeTypeOf;

        private double _k1;
        /// <summary>
        /// <para>K1 part calculated according to the conductor installation way</para>
        /// </summary>
        public double K1 { get => _k1; set => _k1 = value; }

        #endregion K1 Calc

        #region External Read from the solution

        /// <summary>
        /// indicate the solution have neutral or not !
        /// </summary>
        public bool HasNeutral => _btsDataSolution.HasNeutral;

        /// <summary>
        /// <para>return true if the neutral is cut off !</para>
        /// <list type="bullet">
        /// <item>
        /// <description>article 314.18 of CENELEC 8.D.</description>
        /// </item>
        /// </list>
        /// </summary>
        public bool HalfNeutral => _btsDataSolution.HalfNeutral;

        /// <summary>
        /// <para>return true if the range support Central power supply !</para>
        /// </summary>
        public bool IsCentralPowerSupplySupported => _btsDataSolution.Range.SupportCentralPowerSupply;

        public Dictionary<Guid, BtsFeederType> FeederType => _feederType;

        #endregion External Read from the solution

        #region VoltageDrop Solution

        /// <summary>
        /// solution impedance !
        /// </summary>
        public BtsImpedance Impedances => _btsDataSolution.Impedances;

        public double I2tPh => _btsDataSolution.I2tPh;

        /// <summary>
        /// <para>return I2tNe or I2TPn (in A2.s)</para>
        /// </summary>
        public double I2tNe => _btsDataSolution.I2TNe;

        public double I2tPe => _btsDataSolution.I2TPe;

        public double I2tPn => _btsDataSolution.I2TPn;

        #endregion VoltageDrop Solution

        /// <summary>
        /// Get the constitution string (designation) for this solution
        /// </summary>
        public string ConstitutionString
        {
            // A one-phase range wins over three-phase when both are supported. Three-phase gives
            // IIN with a neutral and III without. Otherwise the result is N_A.
            get
            {
                if (_btsDataSolution.OnePhaseSupported)
                {
                    return BtsConstitution.IL.ToString();
                }
                if (_btsDataSolution.ThreePhaseSupported)
                {
                    if (_btsDataSolution.HasNeutral)
                    {
                        return BtsConstitution.IIN.ToString();
                    }
                    return BtsConstitution.III.ToString();
                }
                return BtsConstitution.N_A.ToString();
            }
        }

        private BtsPowerSupplyLocation _powerSupplyLocation;
        /// <summary>
        /// <para>Location of power supply</para>
        /// </summary>
        public BtsPowerSupplyLocation PowerSupplyLocation { get => _powerSupplyLocation; set => _powerSupplyLocation = value; }

        #endregion Extender

        #region Special Requests

        /// <summary>
        /// return true if solution support at least One of the Application in input
        /// </summary>
        public bool SupportAtLeastOneApplication(List<BtsApplicationTypeOf> applications)
        {
            // True on the first application found in AvailableApplications. An empty input list
            // gives false.
            foreach (BtsApplicationTypeOf appTypeIn in applications)
            {
                if (AvailableApplications.Contains(appTypeIn))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Compares only catalog identity: designation, range, neutral, rating, PE type, IP and IK.
        /// Computed values such as K factors, Iz and DeltaU are ignored, so two sized results can
        /// be equivalent while their figures differ. A null argument throws.
        /// </summary>
        public bool IsEquivalent(BtsSolution solutionTocompareWith)
        {
            if (Designation == solutionTocompareWith.Designation && RangeDesignation == solutionTocompareWith.RangeDesignation && HasNeutral == solutionTocompareWith.HasNeutral && Rating == solutionTocompareWith.Rating && PeTypeOf == solutionTocompareWith.PeTypeOf && IpValue == solutionTocompareWith.IpValue && IkValue == solutionTocompareWith.IkValue)
            {
                return true;
            }
            return false;
        }

        #endregion Special Requests
    }
}
