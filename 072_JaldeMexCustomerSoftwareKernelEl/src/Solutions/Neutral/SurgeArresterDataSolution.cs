namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    using System;
    using System.Data;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    /// <summary>
    /// Catalogue entry for one surge arrester as read from a database row; the linked protection is
    /// either a breaker or a fuse, chosen when the row is loaded.
    /// </summary>
    [Serializable]
    public class SurgeArresterDataSolution
    {
        public long SpdId { get; set; }
        public string RangeName { get; set; }
        public string Designation { get; set; }
        public double MinVoltage { get; set; }
        public double MaxVoltage { get; set; }
        public double Imax { get; set; }
        public double MinIsc { get; set; }
        public double MaxIsc { get; set; }
        public PolarityEnumeration Polarity { get; set; }
        public bool IsIT440Device { get; set; }
        public SurgeArresterType TypeOrClass { get; set; }
        public string ReferenceNumber { get; set; }
        public DisconnectorType DisconnectorType { get; set; }
        public string AdditionalInstructions { get; set; }
        public long SPDToCBLinkId { get; set; }
        public long CBLinkId { get; set; }
        public double CBRating { get; set; }

        /// <summary>
        /// Every column is read through a null check, so a missing value becomes zero, an empty
        /// string or a default enum instead of throwing. The row must still contain each named
        /// column, or the indexer throws.
        /// </summary>
        public void UpdateFromDataRow(DataRow rowSurgeArrester, bool IsFuseCombinationUnit)
        {
            // The id column carries a table prefix, so the row is expected to come from a query
            // that keeps the alias in the column name.
            string idFieldName = "spd.SPDId";
            SpdId = rowSurgeArrester[idFieldName] == DBNull.Value
                        ? 0
                        : Convert.ToInt64(rowSurgeArrester[idFieldName], CultureInfo.InvariantCulture);

            Imax = rowSurgeArrester["Imax"] == DBNull.Value
                        ? 0.0
                        : Convert.ToDouble(rowSurgeArrester["Imax"], CultureInfo.InvariantCulture);

            MinVoltage = rowSurgeArrester["MinOperatingVoltage"] == DBNull.Value
                        ? 0.0
                        : Convert.ToDouble(rowSurgeArrester["MinOperatingVoltage"], CultureInfo.InvariantCulture);

            MaxVoltage = rowSurgeArrester["MaxOperatingVoltage"] == DBNull.Value
                        ? 0.0
                        : Convert.ToDouble(rowSurgeArrester["MaxOperatingVoltage"], CultureInfo.InvariantCulture);

            RangeName = rowSurgeArrester["Range"] == DBNull.Value
                        ? string.Empty
                        : rowSurgeArrester["Range"].ToString();

            Designation = rowSurgeArrester["Designation"] == DBNull.Value
                        ? string.Empty
                        : rowSurgeArrester["Designation"].ToString();

            // A null value reads as not applicable, never as applicable.
            IsIT440Device = rowSurgeArrester["IsApplicableForIT"] != DBNull.Value
                            && Convert.ToBoolean(rowSurgeArrester["IsApplicableForIT"], CultureInfo.InvariantCulture);

            // A null polarity falls back to one phase, while an unrecognised text maps to Unknown;
            // the two cases give different results.
            Polarity = rowSurgeArrester["Polarity"] == DBNull.Value
                        ? PolarityEnumeration.OnePhase
                        : ConvertToPolarityEnum(rowSurgeArrester["Polarity"].ToString());

            ReferenceNumber = rowSurgeArrester["ReferenceNumber"] == DBNull.Value
                        ? string.Empty
                        : rowSurgeArrester["ReferenceNumber"].ToString();

            // Unlike the other columns this one has no null check; a null value becomes an empty
            // string through ToString and so maps to SurgeArresterType.None.
            TypeOrClass = ConvertType(rowSurgeArrester["Class"].ToString());

            // Three outcomes: null gives None, true gives with integrated disconnector, false
            // gives without.
            DisconnectorType =
                rowSurgeArrester["HasIntegratedDisconnector"] == DBNull.Value
                ? DisconnectorType.None
                : Convert.ToBoolean(rowSurgeArrester["HasIntegratedDisconnector"], CultureInfo.InvariantCulture)
                ? DisconnectorType.WithIntegratedDisconnector
                : DisconnectorType.WithoutIntegratedDisconnector;

            AdditionalInstructions = rowSurgeArrester["AdditionalInstructions"] == DBNull.Value
                                   ? string.Empty
                                   : rowSurgeArrester["AdditionalInstructions"].ToString();

            SPDToCBLinkId = rowSurgeArrester["ID"] == DBNull.Value ? 0 : Convert.ToInt64(rowSurgeArrester["ID"]);

            // For a fuse combination the link and rating come from the fuse columns and the
            // breaker link id is reset to zero, so a nonzero SPDToCBLinkId means a breaker link.
            if (IsFuseCombinationUnit)
            {
                SPDToCBLinkId = 0;
                CBLinkId = rowSurgeArrester["FuseId"] == DBNull.Value ? 0 : Convert.ToInt64(rowSurgeArrester["FuseId"]);
                CBRating = rowSurgeArrester["FuseRating"] == DBNull.Value
                        ? 0.0
                        : Convert.ToDouble(rowSurgeArrester["FuseRating"]);
            }
            else
            {
                CBLinkId = rowSurgeArrester["CBLinkId"] == DBNull.Value ? 0 : Convert.ToInt64(rowSurgeArrester["CBLinkId"]);
                CBRating = rowSurgeArrester["CBRating"] == DBNull.Value
                        ? 0.0
                        : Convert.ToDouble(rowSurgeArrester["CBRating"]);
            }

            // The short-circuit range columns are read the same way for both fuse and breaker
            // rows.
            MinIsc = rowSurgeArrester["minIsc"] == DBNull.Value
                     ? 0.0
                     : Convert.ToDouble(rowSurgeArrester["minIsc"]);

            MaxIsc = rowSurgeArrester["maxIsc"] == DBNull.Value
                     ? 0.0
                     : Convert.ToDouble(rowSurgeArrester["maxIsc"]);
        }

        /// <summary>
        /// Accepts both Type and Class spellings in Roman and Arabic numerals, e.g. "ClassII" and
        /// "Type2" both give Type2. Matching is exact and case-sensitive; any other text gives
        /// None.
        /// </summary>
        private static SurgeArresterType ConvertType(string surgeArresterType)
        {
            switch (surgeArresterType)
            {
                case "TypeI":
                case "ClassI":
                case "Type1":
                case "Class1": return SurgeArresterType.Type1;
                case "TypeII":
                case "ClassII":
                case "Type2":
                case "Class2": return SurgeArresterType.Type2;
                case "TypeIII":
                case "ClassIII":
                case "Type3":
                case "Class3": return SurgeArresterType.Type3;
                case "TypeI+II":
                case "ClassI+II":
                case "Type1+2":
                case "Class1+2": return SurgeArresterType.Mixed;
                default: return SurgeArresterType.None;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the pole notation; anything else, including an empty
        /// string, gives Unknown.
        /// </summary>
        private static PolarityEnumeration ConvertToPolarityEnum(string polarityString)
        {
            switch (polarityString)
            {
                case "1P": return PolarityEnumeration.OnePhase;
                case "1P+N": return PolarityEnumeration.OnePhaseNeutral;
                case "3P": return PolarityEnumeration.ThreePhase;
                case "3P+N": return PolarityEnumeration.ThreePhaseNeutral;
                case "2P": return PolarityEnumeration.TwoPhases;
                default: return PolarityEnumeration.Undefined;
            }
        }
    }
}
