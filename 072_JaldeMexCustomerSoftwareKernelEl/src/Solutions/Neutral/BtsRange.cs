using System.Collections.Generic;
using System.Globalization;
using System.Data;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Catalogue description of one busbar trunking range, filled from a single database row. The
    /// parameterless constructor leaves every field at its default, with an empty application list
    /// and a new bounds object.
    /// </summary>
    [Serializable]
    public class BtsRange
    {
        #region Private fields
        private int _rangeId;
        private string _designation;
        private List<BtsApplicationTypeOf> _availableApplications = new List<BtsApplicationTypeOf>();
        private int _ip;
        private string _btsIk;
        private bool _fixingDistanceLessThan3;
        private bool _fixingDistanceMoreThan3;
        private DistributedConstantConductorCore _conductorCore;
        private IntBounds _voltageBounds = new IntBounds();
        private bool _centralPowerSupllyAutorized;
        private bool _isObsolete;
        private int _ikValue;
        private int _marcketingOrder;
        private bool canHoldLighting;
        private int _maxTapOffRatingWithdrawableCircuitBreaker;
        private int _maxTapOffRatingFixedCircuitBreaker;
        private int _maxTapOffRatingWithdrawableFuseNF;
        private int _maxTapOffRatingFixedFuseNF;
        private int _maxTapOffRatingWithdrawableFuseDIN;
        private int _maxTapOffRatingFixedFuseDIN;
        private int _maxTapOffRatingWithdrawableFuseBS;
        private int _maxTapOffRatingFixedFuseBS;
        private bool _supportCentralPowerSupply;
        #endregion


        public BtsRange()
        {
        }


        public BtsRange(DataRow dataRow)
        {
            UpdateFromDataRow(dataRow);
        }

        /// <summary>
        /// Reads every column by name with a direct cast. A missing column, a DBNull value or a
        /// value of another type throws, so the row must carry all of these columns and none may be
        /// null.
        /// </summary>
        public void UpdateFromDataRow(DataRow dataRow)
        {
            _rangeId = (int)dataRow["BtsRangeId"];

            _designation = (string)dataRow["Range"];

            // Clears the existing application list in place, then fills it from this row.
            _availableApplications.Clear();
            UpdateApplication(dataRow);

            // The catalogue stores protection ratings as text with a prefix. For example, "IP55"
            // becomes 55.
            _ip = ExtractIpValue((string)dataRow["Ip"]);
            // Ik is kept twice: as the parsed number for comparisons and, on the next line, as the
            // raw catalogue text.
            _ikValue = ExtractIkValue((string)dataRow["Ik"]);
            _btsIk = (string)dataRow["Ik"];

            canHoldLighting = (bool)dataRow["HoldsLighting"];
            _fixingDistanceLessThan3 = (bool)dataRow["FixingDistanceLessThan3"];
            _fixingDistanceMoreThan3 = (bool)dataRow["FixingDistanceMoreThan3"];

            // Only "Copper" and "Alu" are accepted. Any other text throws NotSupportedException,
            // which aborts loading of the whole row.
            _conductorCore = ExtractCondutorCore((string)dataRow["ConductorType"]);

            // Writes into the IntBounds instance this object already holds rather than creating a
            // new one.
            _voltageBounds.Min = (int)dataRow["VoltageMin"];
            _voltageBounds.Max = (int)dataRow["VoltageMax"];

            _isObsolete = (bool)dataRow["Old"];
            _marcketingOrder = (int)dataRow["MarketingOrder"];

            _maxTapOffRatingFixedCircuitBreaker = (int)dataRow["MaxTapOffRatingFixedCircuitBreaker"];
            _maxTapOffRatingWithdrawableCircuitBreaker = (int)dataRow["MaxTapOffRatingWithdrawableCircuitBreaker"];

            _maxTapOffRatingFixedFuseNF = (int)dataRow["MaxTapOffRatingFixedFuseNF"];
            _maxTapOffRatingWithdrawableFuseNF = (int)dataRow["MaxTapOffRatingWithdrawableFuseNF"];

            _maxTapOffRatingFixedFuseDIN = (int)dataRow["MaxTapOffRatingFixedFuseDIN"];
            _maxTapOffRatingWithdrawableFuseDIN = (int)dataRow["MaxTapOffRatingWithdrawableFuseDIN"];

            _maxTapOffRatingFixedFuseBS = (int)dataRow["MaxTapOffRatingFixedFuseBS"];
            _maxTapOffRatingWithdrawableFuseBS = (int)dataRow["MaxTapOffRatingWithdrawableFuseBS"];

            _supportCentralPowerSupply = (bool)dataRow["CentralPowerSupplyAutorized"];

        }

        /// <summary>
        /// Strips every "IK" substring and parses the rest with the invariant culture. For example,
        /// "IK08" gives 8. Text that leaves no plain integer, such as "ik08" or an empty string,
        /// makes Int32.Parse throw FormatException.
        /// </summary>
        private static int ExtractIkValue(string ikValue)
        {
            return Int32.Parse(ikValue.Replace("IK", ""), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule as for Ik, using the "IP" prefix. For example, "IP40" gives 40. The match is
        /// case-sensitive and the remainder must be a plain integer.
        /// </summary>
        private static int ExtractIpValue(string s)
        {
            return Int32.Parse(s.Replace("IP", ""), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Maps the catalogue conductor text to the enum. The comparison is exact and
        /// case-sensitive.
        /// </summary>
        private static DistributedConstantConductorCore ExtractCondutorCore(string dataBaseConductorCore)
        {
            switch (dataBaseConductorCore)
            {
                case "Copper":
                    return DistributedConstantConductorCore.Copper;
                case "Alu":
                    return DistributedConstantConductorCore.Aluminium;
            }

            throw new NotSupportedException();
        }

        

        /// <summary>
        /// Catalogue sort position for this range, read from the MarketingOrder column.
        /// </summary>
        public int MarcketingOrder
        {
            get
            {
                return _marcketingOrder;
            }
        }

        /// <summary>
        /// Turns five boolean columns into a list of allowed applications. The list is built in a
        /// fixed order: horizontal transport, vertical transport, lighting, vertical distribution,
        /// horizontal distribution. If every flag is false, the list stays empty.
        /// </summary>
        private void UpdateApplication(DataRow dataRow)
        {
            bool horizontalTransport = (bool)dataRow["HorizontalTransportAllowed"];
            bool verticalTransport = (bool)dataRow["VerticalTransportAllowed"];
            bool horizontalDistribution = (bool)dataRow["HorizontalDistributionAllowed"];
            bool verticalDistribution = (bool)dataRow["VerticalDistributionAllowed"];
            bool lighting = (bool)dataRow["LightingAllowed"];

            if (horizontalTransport)
            {
                _availableApplications.Add(BtsApplicationTypeOf.HorizontalTransport);
            }

            if (verticalTransport)
            {
                _availableApplications.Add(BtsApplicationTypeOf.VerticalTransport);
            }

            if (lighting)
            {
                _availableApplications.Add(BtsApplicationTypeOf.Lighting);
            }

            if (verticalDistribution)
            {
                _availableApplications.Add(BtsApplicationTypeOf.VerticalDistribution);
            }

            if (horizontalDistribution)
            {
                _availableApplications.Add(BtsApplicationTypeOf.HorizontalDistribution);
            }



        }

        #region Public Fields
        public int RangeId
        {
            get { return _rangeId; }
            set { _rangeId = value; }
        }

        public string Designation
        {
            get { return _designation; }
        }

        /// <summary>
        /// Returns the live list itself, so callers that modify it change this range.
        /// </summary>
        public List<BtsApplicationTypeOf> AvailableApplications
        {
            get { return _availableApplications; }
        }

        public int IpValue
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public string BtsIk
        {
            get { return _btsIk; }
            set { _btsIk = value; }
        }

        public DistributedConstantConductorCore ConductorCore
        {
            get { return _conductorCore; }
            set { _conductorCore = value; }
        }

        /// <summary>
        /// The setter replaces the bounds object. Any later UpdateFromDataRow call then writes into
        /// the new object.
        /// </summary>
        public IntBounds VoltageBounds
        {
            get { return _voltageBounds; }
            set { _voltageBounds = value; }
        }

        /// <summary>
        /// Backed by a separate field from SupportCentralPowerSupply. UpdateFromDataRow fills only
        /// the latter, from the CentralPowerSupplyAutorized column.
        /// </summary>
        public bool CentralPowerSupllyAutorized
        {
            get { return _centralPowerSupllyAutorized; }
            set { _centralPowerSupllyAutorized = value; }
        }

        public bool IsObsolete
        {
            get { return _isObsolete; }
        }
        #endregion

        public int IkValue
        {
            get { return _ikValue; }
        }

        public bool CanHoldLighting
        {
            get
            {
                return canHoldLighting;
            }
            set
            {
                canHoldLighting = value;
            }
        }

        /// <summary>
        /// Mirrors the FixingDistanceLessThan3 column.
        /// </summary>
        public bool SupportFixingDistanceInferiorOrEqualTo3
        {
            get
            {
                return _fixingDistanceLessThan3;
            }
            set
            {
                _fixingDistanceLessThan3 = value;
            }
        }

        public bool SupportFixingDistanceStrictlySuperiorTo3
        {
            get
            {
                return _fixingDistanceMoreThan3;
            }
            set
            {
                _fixingDistanceMoreThan3 = value;
            }
        }

        /// <summary>
        /// All tap-off limits below are read-only and come straight from the row. Each of the three
        /// fuse systems (NF, DIN and BS) and circuit breakers has separate fixed and withdrawable
        /// limits.
        /// </summary>
        public int MaxTapOffRatingWithdrawableCircuitBreaker
        {
            get { return _maxTapOffRatingWithdrawableCircuitBreaker; }
        }

        public int MaxTapOffRatingFixedCircuitBreaker
        {
            get { return _maxTapOffRatingFixedCircuitBreaker; }
        }

        public int MaxTapOffRatingWithdrawableFuseNF
        {
            get { return _maxTapOffRatingWithdrawableFuseNF; }
        }

        public int MaxTapOffRatingFixedFuseNF
        {
            get { return _maxTapOffRatingFixedFuseNF; }
        }

        public int MaxTapOffRatingWithdrawableFuseDIN
        {
            get { return _maxTapOffRatingWithdrawableFuseDIN; }
        }

        public int MaxTapOffRatingFixedFuseDIN
        {
            get { return _maxTapOffRatingFixedFuseDIN; }
        }

        public int MaxTapOffRatingWithdrawableFuseBS
        {
            get { return _maxTapOffRatingWithdrawableFuseBS; }
        }

        public int MaxTapOffRatingFixedFuseBS
        {
            get { return _maxTapOffRatingFixedFuseBS; }
        }

        public bool SupportCentralPowerSupply
        {
            get
            {
                return _supportCentralPowerSupply;
            }
        }
    }
}
