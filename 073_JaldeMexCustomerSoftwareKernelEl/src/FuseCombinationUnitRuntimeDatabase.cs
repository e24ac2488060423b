/*
 * Reads fuse, fuse-carrier, busway-integration and surge-arrester-to-fuse catalogue data through
 * KernelManager SQL queries, and turns the rows into offer objects, lists and dictionaries. Most
 * public readers follow one pattern. They build a cache key from their own parameter metadata and
 * values, and look in the shared static fuse cache under their own method name. On a miss they run
 * a private DataTable query, convert each row and store the result. Fuse rows from three different
 * queries all pass through one converter, so each of those queries must return the same column
 * names. The parameterised queries use positional ? markers, so parameters must be added in the
 * order their markers appear.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// A class that provide all high level service (level 1) 
    /// </summary>
    [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    public sealed class FuseCombinationUnitRuntimeDatabase : BaseRuntimeDatabase
    {
        /// <summary>
        /// Unique static cache manager used to keep the fuse data already read
        /// </summary>
        static readonly ObjectCachManager FuseObjectCatchManagerProperty = new ObjectCachManager("Cache fuse", 10, 10, false);

        /// <summary>
        ///     @brief Private constructor, the class only exposes static services
        /// </summary>
        private FuseCombinationUnitRuntimeDatabase()
        {
        }

        #region FuseOffer Method
        /// <summary>
        ///     .brief Return fuse offer data, empty list if not found.
        /// </summary>
        public static List<FuseOfferMainData> ReadFuseOfferData(double voltage, int fuseId)
        {
            // The key combines this method's parameter metadata with the actual voltage and
            // fuseId, so each distinct pair gets its own entry. The same key is used for the
            // lookup and for the store below.
            string cacheKey = BaseCacheManager.BuildParameterKey(MethodInfo.GetCurrentMethod().GetParameters(),
                                                                 voltage, fuseId);

            // The entry lives in section CatchName.FuseRuntimeDatabase under this method's own
            // name, obtained by reflection. Renaming the method, or moving this code into a
            // helper, changes that name and so changes which entries are found. A null return is
            // treated as a cache miss.
            List<FuseOfferMainData> listOfFuseOfferData = (List<FuseOfferMainData>)FuseObjectCatchManagerProperty.RetrieveCachedObject(
                            CatchName.FuseRuntimeDatabase,
                            MethodInfo.GetCurrentMethod().Name,
                            true,
                            cacheKey);

            // Only a null list counts as a miss. A query that returns no rows still produces an
            // empty, non-null list, which is stored like any other result and is not mistaken for
            // a miss once retrieved.
            if (listOfFuseOfferData == null)
            {
                // Negative arguments switch filters off. A voltage below 0 drops the voltage range
                // test, and a fuseId below 0 drops the id test. So (-1, -1) reads the whole fuse
                // catalogue joined with its rating range, breaking capacity and size order.
                DataTable theTable = ReadFuseOfferDataTable(voltage, fuseId);
                listOfFuseOfferData = new List<FuseOfferMainData>();

                foreach (DataRow row in theTable.Rows)
                {
                    // The converter throws if a required column holds DBNull, or if a type or
                    // technology text is not an enum member. That aborts the whole read before
                    // anything is stored in the cache.
                    FuseOfferMainData fuseOfferData = ConvertFuseRowOfferToFuseOfferData(row);

                    listOfFuseOfferData.Add(fuseOfferData);

                }

                // Stored under the same section, method name and key used for the lookup above, so
                // the next identical call finds it.
                FuseObjectCatchManagerProperty.AddCachedObject(
                    CatchName.FuseRuntimeDatabase,
                    MethodInfo.GetCurrentMethod().Name,
                    listOfFuseOfferData,
                    cacheKey);
            }

            return listOfFuseOfferData;
        }

        /// <summary>
        /// Builds the plain fuse offer query. Fuse is joined to FuseRangeRating on type, technology
        /// and size, to FuseTypeBreakingCapacity on type and technology, and to FuseSize on size
        /// and technology. Only fuses with a matching row in all three tables come back. The query
        /// text and the parameter list are built in separate steps but must line up, because
        /// markers bind by position.
        /// </summary>
        private static DataTable ReadFuseOfferDataTable(double voltage, int fuseId)
        {
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // 2) Creation the query 
            string query = "";
            // With a non-negative voltage, the query ends in a WHERE clause that keeps
            // breaking-capacity rows whose range contains that voltage. For example, 400 matches
            // VoltageMin 0 with VoltageMax 690, but not VoltageMax 250. A voltage of 0 counts as a
            // real value here.
            if (voltage >= 0)
            {
                query = @"
                    SELECT Fuse.FuseId, Fuse.FuseType, Fuse.FuseTechnology, Fuse.FuseSize, Fuse.Rating, FuseRangeRating.RatingMin, FuseRangeRating.RatingMax, FuseTypeBreakingCapacity.VoltageMin, FuseTypeBreakingCapacity.VoltageMax, FuseTypeBreakingCapacity.PDC, FuseTypeBreakingCapacity.ApplicationFlags, FuseSize.MarketingOrder
FROM ((Fuse INNER JOIN FuseRangeRating ON (Fuse.FuseType = FuseRangeRating.FuseType) AND (Fuse.FuseTechnology = FuseRangeRating.FuseTechnology) AND (Fuse.FuseSize = FuseRangeRating.FuseSize)) INNER JOIN FuseTypeBreakingCapacity ON (Fuse.FuseType = FuseTypeBreakingCapacity.FuseType) AND (Fuse.FuseTechnology = FuseTypeBreakingCapacity.FuseTechnology)) INNER JOIN FuseSize ON (Fuse.FuseSize = FuseSize.FuseSize) AND (Fuse.FuseTechnology = FuseSize.FuseTechnology)
                           WHERE FuseTypeBreakingCapacity.VoltageMin<=? AND FuseTypeBreakingCapacity.VoltageMax>=[?] ";
            }
            else
            {
                // Without a voltage, the same SELECT and joins are used with no WHERE clause, so
                // the fuse id step below has to open one itself.
                query = @"
                    SELECT Fuse.FuseId, Fuse.FuseType, Fuse.FuseTechnology, Fuse.FuseSize, Fuse.Rating, FuseRangeRating.RatingMin, FuseRangeRating.RatingMax, FuseTypeBreakingCapacity.VoltageMin, FuseTypeBreakingCapacity.VoltageMax, FuseTypeBreakingCapacity.PDC, FuseTypeBreakingCapacity.ApplicationFlags, FuseSize.MarketingOrder
FROM ((Fuse INNER JOIN FuseRangeRating ON (Fuse.FuseType = FuseRangeRating.FuseType) AND (Fuse.FuseTechnology = FuseRangeRating.FuseTechnology) AND (Fuse.FuseSize = FuseRangeRating.FuseSize)) INNER JOIN FuseTypeBreakingCapacity ON (Fuse.FuseType = FuseTypeBreakingCapacity.FuseType) AND (Fuse.FuseTechnology = FuseTypeBreakingCapacity.FuseTechnology)) INNER JOIN FuseSize ON (Fuse.FuseSize = FuseSize.FuseSize) AND (Fuse.FuseTechnology = FuseSize.FuseTechnology)";
            }

            // Two parameters with the same name are needed because the query has two voltage
            // markers. They bind in order: the first to VoltageMin<= and the second to
            // VoltageMax>=.
            if (voltage >= 0)
            {
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Voltage", voltage));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Voltage", voltage));
            }

            if (fuseId >= 0)
            {
                // The id test is appended with And when a WHERE clause already exists, and with
                // WHERE otherwise. For voltage -1 and fuseId 12 the query ends in WHERE FuseId=?
                // with a single parameter. For voltage 400 and fuseId 12 the parameter list is
                // 400, 400, 12.
                query += voltage >= 0 ? "And FuseId=?" : " WHERE FuseId=?";

                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseId", fuseId));
            }

            // The raw table is returned as is; row conversion and caching happen in the public
            // caller.
            return KernelManager.ExecuteQueryToDataTable(query, parameters);
        }

        #endregion


        #region Fuse Offer Method
        /// <summary>
        ///     .brief Search Fuse only offer
        /// </summary>
        public static List<FuseOfferMainData> ReadFuseWithoutFuseCarrierOfferData(double voltage, int fuseId)
        {
            // Same caching scheme as the plain offer reader, but under this method's own name. The
            // two readers therefore keep separate entries even for the same voltage and fuseId.
            string cacheKey = BaseCacheManager.BuildParameterKey(MethodInfo.GetCurrentMethod().GetParameters(),
                                                                 voltage, fuseId);

            List<FuseOfferMainData> listOfFuseOfferData = (List<FuseOfferMainData>)FuseObjectCatchManagerProperty.RetrieveCachedObject(CatchName.FuseRuntimeDatabase,
                                                           MethodInfo.GetCurrentMethod().Name,
                                                           true,
                                                           cacheKey);

            if (listOfFuseOfferData == null)
            {
                // Fills the list from the carrier-compatible fuse query. An empty table gives an
                // empty list, not null.
                DataTable theTable = ReadFuseWithoutFuseCarrierOfferDataTable(voltage, fuseId);
                listOfFuseOfferData = new List<FuseOfferMainData>();

                foreach (DataRow row in theTable.Rows)
                {
                    FuseOfferMainData fuseOfferData = ConvertFuseRowOfferToFuseOfferData(row);

                    listOfFuseOfferData.Add(fuseOfferData);
                }

                FuseObjectCatchManagerProperty.AddCachedObject(CatchName.FuseRuntimeDatabase,
                                                               MethodInfo.GetCurrentMethod().Name,
                                                               listOfFuseOfferData,
                                                               cacheKey);
            }

            return listOfFuseOfferData;
        }

        /// <summary>
        /// Returns only fuses that fit at least one fuse carrier. The LEFT OUTER JOIN to
        /// FuseCarrierToFuse matches technology, type, size and a fuse rating inside the carrier's
        /// RatingMin..RatingMax. The IS NOT NULL test then drops fuses with no match. DISTINCT
        /// collapses the repeated rows that appear when one fuse fits several carriers. For
        /// example, a fuse accepted by three carriers joins to three identical rows, and one is
        /// kept.
        /// </summary>
        private static DataTable ReadFuseWithoutFuseCarrierOfferDataTable(double voltage, int fuseId)
        {
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // 2) Creation the query
            string query = "";
            // The voltage branch puts the range test and the carrier test into one parenthesised
            // WHERE condition, while the other branch has only the carrier test. Both variants
            // therefore already contain a WHERE clause.
            if (voltage >= 0)
            {
                query = @"SELECT DISTINCT Fuse.FuseId, Fuse.FuseType, Fuse.FuseTechnology, Fuse.FuseSize, Fuse.Rating, 
                           FuseRangeRating.RatingMin, FuseRangeRating.RatingMax, 
                           FuseTypeBreakingCapacity.VoltageMin, FuseTypeBreakingCapacity.VoltageMax, 
                           FuseTypeBreakingCapacity.PDC, FuseTypeBreakingCapacity.ApplicationFlags,
                           FuseSize.MarketingOrder
                           FROM ((((Fuse INNER JOIN FuseRangeRating ON 
                                (Fuse.FuseSize = FuseRangeRating.FuseSize) 
                                AND (Fuse.FuseTechnology = FuseRangeRating.FuseTechnology) 
                                AND (Fuse.FuseType = FuseRangeRating.FuseType))
                           INNER JOIN FuseSize ON (FuseSize.FuseSize = Fuse.FuseSize) AND (FuseSize.FuseTechnology = Fuse.FuseTechnology)) 
                           INNER JOIN FuseTypeBreakingCapacity ON 
                           (Fuse.FuseTechnology = FuseTypeBreakingCapacity.FuseTechnology) 
                           AND (Fuse.FuseType = FuseTypeBreakingCapacity.FuseType))
                           LEFT OUTER JOIN FuseCarrierToFuse ON (Fuse.FuseTechnology = FuseCarrierToFuse.FuseTechnology)
                           AND (Fuse.FuseType = FuseCarrierToFuse.FuseType) 
                           AND (Fuse.FuseSize = FuseCarrierToFuse.FuseSize)
                           AND (Fuse.Rating <= FuseCarrierToFuse.RatingMax)
                           AND (Fuse.Rating >= FuseCarrierToFuse.RatingMin))
                           WHERE (FuseTypeBreakingCapacity.VoltageMin<=? AND FuseTypeBreakingCapacity.VoltageMax>=[?] 
                           AND(FuseCarrierToFuse.FuseType IS NOT NULL))";
            }
            else
            {
                query = @"
                    SELECT DISTINCT Fuse.FuseId, Fuse.FuseType, Fuse.FuseTechnology, Fuse.FuseSize, Fuse.Rating, 
                           FuseRangeRating.RatingMin, FuseRangeRating.RatingMax, 
                           FuseTypeBreakingCapacity.VoltageMin, FuseTypeBreakingCapacity.VoltageMax, 
                           FuseTypeBreakingCapacity.PDC, FuseTypeBreakingCapacity.ApplicationFlags,
                           FuseSize.MarketingOrder
                           FROM ((((Fuse INNER JOIN FuseRangeRating ON 
                                (Fuse.FuseSize = FuseRangeRating.FuseSize) 
                                AND (Fuse.FuseTechnology = FuseRangeRating.FuseTechnology) 
                                AND (Fuse.FuseType = FuseRangeRating.FuseType))
                           INNER JOIN FuseSize ON (FuseSize.FuseSize = Fuse.FuseSize) AND (FuseSize.FuseTechnology = Fuse.FuseTechnology)) 
                           INNER JOIN FuseTypeBreakingCapacity ON 
                           (Fuse.FuseTechnology = FuseTypeBreakingCapacity.FuseTechnology) 
                           AND (Fuse.FuseType = FuseTypeBreakingCapacity.FuseType))
                           LEFT OUTER JOIN FuseCarrierToFuse ON (Fuse.FuseTechnology = FuseCarrierToFuse.FuseTechnology)
                           AND (Fuse.FuseType = FuseCarrierToFuse.FuseType) 
                           AND (Fuse.FuseSize = FuseCarrierToFuse.FuseSize)
                           AND (Fuse.Rating <= FuseCarrierToFuse.RatingMax)
                           AND (Fuse.Rating >= FuseCarrierToFuse.RatingMin))
                           WHERE (FuseCarrierToFuse.FuseType IS NOT NULL)";
            }

            // Same pair of positional voltage parameters as in the plain query, bound to
            // VoltageMin<= and VoltageMax>= in that order.
            if (voltage >= 0)
            {
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Voltage", voltage));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Voltage", voltage));
            }

            if (fuseId >= 0)
            {
                // And is used in every case because both query variants already contain a WHERE
                // clause. The id parameter is added last to match its marker being last.
                query += "And FuseId=?";

                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseId", fuseId));
            }

            return KernelManager.ExecuteQueryToDataTable(query, parameters);
        }

        /// <summary>
        /// Maps one fuse row to an offer object by column name. Every query feeding it (both fuse
        /// offer queries and the surge arrester query) must select or alias FuseId, FuseType,
        /// FuseTechnology, FuseSize, Rating, RatingMin, RatingMax, VoltageMin, VoltageMax, PDC,
        /// ApplicationFlags and MarketingOrder. All conversions use the invariant culture and have
        /// no fallback, so a DBNull in a numeric column or an unknown enum name throws. PDC becomes
        /// BreakingCapacity, and ApplicationFlags is expanded into a dictionary.
        /// </summary>
        private static FuseOfferMainData ConvertFuseRowOfferToFuseOfferData(DataRow theRow)
        {
            return new FuseOfferMainData
            {
                FuseId = Convert.ToInt32(theRow["FuseId"], CultureInfo.InvariantCulture),
                FuseType = (FuseTypeOf)Enum.Parse(typeof(FuseTypeOf), Convert.ToString(theRow["FuseType"], CultureInfo.InvariantCulture)),
                FuseTechnology = (FuseTechnologyTypeOf)Enum.Parse(typeof(FuseTechnologyTypeOf), Convert.ToString(theRow["FuseTechnology"], CultureInfo.InvariantCulture)),
                BreakingCapacity = Convert.ToDouble(theRow["PDC"], CultureInfo.InvariantCulture),
                VoltageMin = Convert.ToDouble(theRow["VoltageMin"], CultureInfo.InvariantCulture),
                VoltageMax = Convert.ToDouble(theRow["VoltageMax"], CultureInfo.InvariantCulture),
                FuseSize = Convert.ToString(theRow["FuseSize"], CultureInfo.InvariantCulture),
                Rating = Convert.ToDouble(theRow["Rating"], CultureInfo.InvariantCulture),
                RatingMin = Convert.ToDouble(theRow["RatingMin"], CultureInfo.InvariantCulture),
                RatingMax = Convert.ToDouble(theRow["RatingMax"], CultureInfo.InvariantCulture),
                ApplicationTypeDictionary = ConvertApplicationTypeFlagToDistionary(Convert.ToInt32(theRow["ApplicationFlags"], CultureInfo.InvariantCulture)),
                MarketingOrder = Convert.ToInt32(theRow["MarketingOrder"], CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// convert database flags to IProtectApplicationDictionaryApplication type
        /// </summary>
        /// <param name="applicationTypeFlags">convert database flags</param>
        /// <returns>IProtectApplicationDictionaryApplication</returns>
        private static IProtectApplicationDictionary ConvertApplicationTypeFlagToDistionary(int applicationTypeFlags)
        {
            // The dictionary is used as a set: each IProtectApplication whose bits appear in the
            // flags is added as a key with a null value. Each test ANDs the flags with the enum
            // value and checks for a positive result, so when an enum value spans several bits,
            // any one of them is enough. A flags value of 0 yields an empty dictionary.
            IProtectApplicationDictionary theApplicationTypeDictionary = new IProtectApplicationDictionary();

            if ((applicationTypeFlags & (int)IProtectApplication.CutOffTransformersSpecialApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.CutOffTransformersSpecialApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.CutOffTransformersGeneralApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.CutOffTransformersGeneralApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.CutOffSpecialApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.CutOffSpecialApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.CutOffGeneralApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.CutOffGeneralApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.ProtectMotorApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.ProtectMotorApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.ProtectTransformersSpecialApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.ProtectTransformersSpecialApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.ProtectTransformersGeneralApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.ProtectTransformersGeneralApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.ProtectGeneralApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.ProtectGeneralApplication, null);
            }

            if ((applicationTypeFlags & (int)IProtectApplication.ProtectCombinationUnitsApplication) > 0)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.ProtectCombinationUnitsApplication, null);
            }

            // ExpulsionSeparate is not tested bit by bit. It is added only when the whole flags
            // value equals one of these four exact integers, so any other combination leaves it
            // out, even one that shares bits with them.
            if (applicationTypeFlags == 7
                || applicationTypeFlags == 3
                || applicationTypeFlags == 292 || applicationTypeFlags == 295)
            {
                theApplicationTypeDictionary.Add(IProtectApplication.ExpulsionSeparate, null);
            }

            return theApplicationTypeDictionary;
        }

        #endregion


        /// <summary>
        ///     .brief Search fuse Parameters
        /// </summary>
        public static DataTable GetManualChoiceFuseSolutionInformation(bool HasFuseCarrier,
                                                          bool HasNeutralFuse,
                                                          string Size,
                                                          string FuseTechnology,
                                                          string FuseType,
                                                          double PhaseRating,
                                                          double NeutralRating,
                                                          string FuseCarrierRange,
                                                          string FuseCarrierDesignation,
                                                          string FuseCarrierPolarity,
                                                          double voltage = 0)
        {

            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // 2) Creation the query
            string query = @"SELECT DISTINCT Fuse.FuseId,
                         Fuse.FuseType,
                         Fuse.FuseTechnology,
                         Fuse.FuseSize,
                         Fuse.Rating as PhaseRating,
                         ftbc.PDC as PhaseBreakingCapacity,
                         ftbc.VoltageMin,
                         ftbc.VoltageMax";

            // Check if user has chosen a neutral pole
            if (HasNeutralFuse)
            {
                // Neutral columns come from a second Fuse alias, FuseNeut, which is added to FROM
                // further down. NeutralBreakingCapacity reads the same ftbc row as the phase fuse,
                // so it always equals PhaseBreakingCapacity.
                query += @",FuseNeut.Rating as NeutralRating,
                         FuseNeut.FuseId AS NeutralFuseId,
                         ftbc.PDC as NeutralBreakingCapacity";
            }

            // Check if user has chosen a fuse carrier
            if (HasFuseCarrier)
            {
                // Choosing carrier columns also supplies the FROM clause, because the carrier
                // tables must be joined in. Fuse is joined to FuseCarrierToFuse on technology,
                // type, size and a rating inside the carrier's RatingMin..RatingMax, then to
                // FuseCarrier and FuseCarrierRange. As a result only fuses that fit a carrier are
                // returned.
                query += @",FuseCarrier.Designation AS FuseCarrierDesignation,
                         FuseCarrier.FuseCarrierRange,
                         FuseCarrierRange.Designation AS FuseCarrierRangeDesignation,
                         FuseCarrier.nbPoles AS FuseCarrierPolarity,
                         FuseCarrier.FuseCarrierId,
                         FuseCarrier.IsMobil,
                         FuseCarrierRange.IsSect,
                         FuseCarrierRange.IsInter


                         FROM (((Fuse  INNER JOIN FuseTypeBreakingCapacity ftbc ON fuse.FuseType = ftbc.FuseType AND fuse.FuseTechnology = ftbc.FuseTechnology)
                            INNER JOIN FuseCarrierToFuse fctf ON Fuse.FuseTechnology = fctf.FuseTechnology
                               AND Fuse.FuseType = fctf.FuseType 
                               AND Fuse.FuseSize = fctf.FuseSize
                               AND Fuse.Rating <= fctf.RatingMax AND Fuse.Rating >= fctf.RatingMin)
                            INNER JOIN FuseCarrier ON FuseCarrier.FuseCarrierId = fctf.FuseCarrierId)
                            INNER JOIN FuseCarrierRange ON FuseCarrier.FuseCarrierRange = FuseCarrierRange.FuseCarrierRange";
            }
            else
            {
                // Without a carrier, only the breaking-capacity join is needed. It matches on type
                // and technology, so each breaking-capacity entry of the chosen fuse gives its own
                // row.
                query += " FROM Fuse  INNER JOIN FuseTypeBreakingCapacity ftbc ON fuse.FuseType = ftbc.FuseType AND fuse.FuseTechnology = ftbc.FuseTechnology";
            }

            if (HasNeutralFuse)
            {
                // The neutral fuse is added as a comma-joined second copy of Fuse, appended after
                // either FROM variant. This forms a cross product of every phase row with every
                // Fuse row, until the WHERE conditions below narrow FuseNeut to one size,
                // technology, type and rating.
                query += ",Fuse FuseNeut";
            }

            // The four phase filters are always present. Their parameters are added immediately
            // after, so they take the first four positions in the list.
            query += @" WHERE
                          Fuse.FuseSize = ?
                          AND Fuse.FuseTechnology = ?
                          AND Fuse.FuseType = ?
                          AND Fuse.Rating = ?";
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Size", Size));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseTechnology", FuseTechnology));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseType", FuseType));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_PhaseRating", PhaseRating));

            if (HasNeutralFuse)
            {
                query += @" AND FuseNeut.FuseSize = ?
                            AND FuseNeut.FuseTechnology = ?
                            AND FuseNeut.FuseType = ?
                            AND FuseNeut.Rating = ?";
                // The neutral fuse must share the phase fuse's size, technology and type; only its
                // rating comes from NeutralRating. For example, a 100 A phase with a 63 A neutral
                // keeps only FuseNeut rows of that family at 63 A. If the catalogue has no such
                // rating, no rows are returned at all.
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_NeutralSize", Size));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_NeutralFuseTechnology", FuseTechnology));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_NeutralFuseType", FuseType));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_NeutralRating", NeutralRating));
            }

            if (HasFuseCarrier)
            {


                // Carrier filters are appended only when the carrier tables are in FROM. Their
                // order (range, designation, number of poles) must match the three parameters
                // added below.
                query += @" AND FuseCarrier.FuseCarrierRange = ?
                            AND FuseCarrier.Designation = ?
                            AND FuseCarrier.nbPoles = ?";
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseCarrierRange", FuseCarrierRange));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseCarrierDesignation", FuseCarrierDesignation));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseCarrierPolarity", FuseCarrierPolarity));
            }

            // Check if voltage value has benn sent
            if (voltage > 0)
            {
                query += " AND ftbc.VoltageMin<=? AND ftbc.VoltageMax>=[?]";
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Voltage", voltage));
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Voltage", voltage));
            }

            // This method does not use the fuse cache. Each call runs the query and returns the
            // raw DataTable, whose columns depend on the two flags.
            DataTable theDataTable = KernelManager.ExecuteQueryToDataTable(query, parameters);



            return theDataTable;

        }

        #region read fuse carrier offer

        /// <summary>
        /// Read Fuse Carrier Offer Data Related To Voltage and fuse carrier's id
        /// </summary>
        /// <param name="voltage"></param>
        /// <param name="fuseCarrierIdFilter"></param>
        /// <returns></returns>
        public static List<FuseCarrierOfferMainData> ReadFuseCarrierOfferDataFilteredByVoltage(double voltage, int fuseCarrierIdFilter)
        {
            // The voltage-filtered list is cached under its own method name and key, separately
            // from the unfiltered list it is derived from.
            string cacheKey = BaseCacheManager.BuildParameterKey(MethodInfo.GetCurrentMethod().GetParameters(),
                                                    voltage, fuseCarrierIdFilter);

            List<FuseCarrierOfferMainData> result = (List<FuseCarrierOfferMainData>)FuseObjectCatchManagerProperty.RetrieveCachedObject(
                CatchName.FuseRuntimeDatabase,
                MethodInfo.GetCurrentMethod().Name,
                true,
                cacheKey);

            if (result == null)
            {
                // The full carrier list for the id comes from ReadFuseCarrierOfferData, which has
                // its own cache entry, and is then narrowed in memory.
                result = ReadFuseCarrierOfferData(fuseCarrierIdFilter);
                // A carrier is kept when the voltage lies within MinVoltageMin..MaxVoltageMax,
                // bounds included. For 400 V, a carrier spanning 230..690 stays and one spanning
                // 24..250 is dropped. If nothing passes, an empty list is cached.
                result = result.Where(fuseCarrierData => fuseCarrierData.MinVoltageMin <= voltage && fuseCarrierData.MaxVoltageMax >= voltage).ToList();

                FuseObjectCatchManagerProperty.AddCachedObject(
                    CatchName.FuseRuntimeDatabase,
                    MethodInfo.GetCurrentMethod().Name,
                    result,
                    cacheKey);
            }

            return result;
        }

        /// <summary> 
        ///     .brief Search Fuse Carrier offers
        /// </summary>
        /// <param name="fuseCarrierIdFilter"></param>
        /// <returns></returns>
        public static List<FuseCarrierOfferMainData> ReadFuseCarrierOfferData(int fuseCarrierIdFilter)
        {
            // Calls the two-argument overload with isFuseId false, so the integer is read as a
            // carrier id, and a negative value reads every carrier.
            return ReadFuseCarrierOfferData(fuseCarrierIdFilter, false);
        }

        /// <summary> 
        ///     .brief Search Fuse Carrier offers
        /// </summary>
        public static List<FuseCarrierOfferMainData> ReadFuseCarrierOfferData(int id, bool isFuseId)
        {
            MethodBase theCurrentMethod = MethodInfo.GetCurrentMethod();
            List<FuseCarrierOfferMainData> listOfFuseCarrierOfferData = null;

            string cacheKey = null;

            // The key includes isFuseId, so the same number used as a fuse id and as a carrier id
            // produces two separate cache entries.
            cacheKey = BaseCacheManager.BuildParameterKey(theCurrentMethod.GetParameters(),
                                                                 id,
                                                                 isFuseId);
            listOfFuseCarrierOfferData = (List<FuseCarrierOfferMainData>)FuseObjectCatchManagerProperty.RetrieveCachedObject(
                                                                                    CatchName.FuseRuntimeDatabase,
                                                                                    MethodInfo.GetCurrentMethod().Name,
                                                                                    true,
                                                                                    cacheKey);

            if (listOfFuseCarrierOfferData == null)
            {
                // With isFuseId true, a carrier appears once per matching FuseCarrierToFuse and
                // Fuse combination, so the list can hold several offers for the same carrier.
                DataTable theTable = ReadFuseCarrierOfferDataTable(id, isFuseId);
                listOfFuseCarrierOfferData = new List<FuseCarrierOfferMainData>();

                foreach (DataRow row in theTable.Rows)
                {
                    // For each carrier row, two more queries run, both filtered to this row's
                    // carrier id: one for the rating dictionary and one for the Icm dictionary.
                    // Both return dictionaries keyed by carrier id, which is why the same id is
                    // looked up below. If the id reads as -1, those queries apply no filter, since
                    // they filter only on ids of 0 or more.
                    FuseCarrierVoltageRatingDictionary fusesForFuseCarrierDictionary = ReadFuseCarrierRatingDictionary(ToInt32(row["FuseCarrierId"], -1));
                    VoltageRatingSizeDictionary fuseCarrierRatingDictionary = null;

                    FuseCarrierVoltageIcmDictionary theFuseCarrierIcmDictionary = ReadFuseCarrierIcmDictionary(ToInt32(row["FuseCarrierId"], -1));

                    // A carrier with no FuseCarrierToFuse rows gets an empty rating dictionary
                    // instead of null. The Icm dictionary is handled the same way below, so the
                    // offers built here never hold null dictionaries.
                    fusesForFuseCarrierDictionary.TryGetValue(Convert.ToInt32(row["FuseCarrierId"], CultureInfo.InvariantCulture), out fuseCarrierRatingDictionary);
                    if (fuseCarrierRatingDictionary == null)
                    {
                        fuseCarrierRatingDictionary = new VoltageRatingSizeDictionary();
                    }

                    VoltageIcmDictionary theVoltageIcmDictionary;
                    theFuseCarrierIcmDictionary.TryGetValue(Convert.ToInt32(row["FuseCarrierId"], CultureInfo.InvariantCulture), out theVoltageIcmDictionary);
                    if (theVoltageIcmDictionary == null)
                    {
                        theVoltageIcmDictionary = new VoltageIcmDictionary();
                    }


                    FuseCarrierOfferMainData fuseCarrierOfferData = ConvertFuseCarrierRowOfferToFuseCarrierOfferData(row, fuseCarrierRatingDictionary, theVoltageIcmDictionary);

                    listOfFuseCarrierOfferData.Add(fuseCarrierOfferData);
                }

                FuseObjectCatchManagerProperty.AddCachedObject(CatchName.FuseRuntimeDatabase,
                                                          MethodInfo.GetCurrentMethod().Name,
                                                          listOfFuseCarrierOfferData,
                                                          cacheKey);
            }

            // ToList hands the caller a new list, so adding or removing items does not change the
            // list instance kept for the cache. The offer objects inside it are still the same
            // instances.
            return listOfFuseCarrierOfferData.ToList();
        }


        /// <summary>
        /// Read The fuse carrier icm dictionary
        /// </summary>
        /// <param name="fuseCarrierIdFilter"></param>
        /// <returns></returns>
        private static FuseCarrierVoltageIcmDictionary ReadFuseCarrierIcmDictionary(int fuseCarrierIdFilter)
        {
            // Builds a two-level map. The outer key is the carrier id. The inner key comes from
            // BuildFuseIcmKey, using the Icm designation and voltage bounds, and points to the Icm
            // value for that voltage range. Icm rows are joined to carriers by designation text,
            // so carriers with the same designation get the same Icm rows.
            FuseCarrierVoltageIcmDictionary theFuseCarrierIcmDictionary = new FuseCarrierVoltageIcmDictionary();

            foreach (DataRow theRow in ReadFuseCarrierIcmDataTable(fuseCarrierIdFilter).Rows)
            {
                int fuseCarrierId = ToInt32(theRow["FuseCarrierId"], -1);
                // A carrier id is added the first time it appears, so the outer dictionary holds
                // only carriers that have at least one Icm row.
                if (!theFuseCarrierIcmDictionary.ContainsKey(fuseCarrierId))
                {
                    theFuseCarrierIcmDictionary.Add(fuseCarrierId, new VoltageIcmDictionary());
                }

                string voltageIcmKey = FuseCarrierOfferMainData.BuildFuseIcmKey(ToString(theRow["Designation"], null),
                                                                                ToDouble(theRow["VoltageMin"], -1d),
                                                                                ToDouble(theRow["VoltageMax"], -1d));

                VoltageIcmDictionary voltageIcmRatingDictionary = theFuseCarrierIcmDictionary[fuseCarrierId];
                // When two rows build the same key, the first one is kept and later ones are
                // ignored. This differs from the rating reader below, which merges duplicates by
                // widening RatingMax.
                if (!voltageIcmRatingDictionary.ContainsKey(voltageIcmKey))
                {
                    FuseCarrierVoltageIcm icm = new FuseCarrierVoltageIcm { VoltageMin = Convert.ToDouble(theRow["VoltageMin"], CultureInfo.InvariantCulture), VoltageMax = Convert.ToDouble(theRow["VoltageMax"], CultureInfo.InvariantCulture), Icm = Convert.ToDouble(theRow["Icm"], CultureInfo.InvariantCulture) };
                    voltageIcmRatingDictionary.Add(voltageIcmKey, icm);
                }
            }

            return theFuseCarrierIcmDictionary;
        }

        /// <summary>
        /// Read The fuse carrier ratings dictionnary
        /// </summary>
        /// <param name="fuseCarrierIdFilter"></param>
        /// <returns></returns>
        private static FuseCarrierVoltageRatingDictionary ReadFuseCarrierRatingDictionary(int fuseCarrierIdFilter)
        {
            // Builds a two-level map from carrier id to a key from BuildFuseRatingKey, made of
            // fuse type, technology, size and voltage bounds. Each key points to the accepted
            // size, voltage range and rating range. The type and technology texts go through
            // Enum.Parse, which throws on a name that is not an enum member, so one bad row aborts
            // the whole read.
            FuseCarrierVoltageRatingDictionary theFuseCarrierRatingDictionary = new FuseCarrierVoltageRatingDictionary();

            foreach (DataRow theRow in ReadFuseCarrierRatingDataTable(fuseCarrierIdFilter).Rows)
            {
                int fuseCarrierId = Convert.ToInt32(theRow["FuseCarrierId"], CultureInfo.InvariantCulture);
                if (!theFuseCarrierRatingDictionary.ContainsKey(fuseCarrierId))
                {
                    theFuseCarrierRatingDictionary.Add(fuseCarrierId, new VoltageRatingSizeDictionary());
                }

                string fuseRatingKey = FuseCarrierOfferMainData.BuildFuseRatingKey((FuseTypeOf)Enum.Parse(typeof(FuseTypeOf), ToString(theRow["FuseType"], null)),
                                                                 (FuseTechnologyTypeOf)Enum.Parse(typeof(FuseTechnologyTypeOf), ToString(theRow["FuseTechnology"], null)),
                                                                 ToString(theRow["FuseSize"], null),
                                                                 ToDouble(theRow["VoltageMin"], -1d),
                                                                 ToDouble(theRow["VoltageMax"], -1d));

                VoltageRatingSizeDictionary fuseCarrierRatingDictionary = theFuseCarrierRatingDictionary[fuseCarrierId];
                if (!fuseCarrierRatingDictionary.ContainsKey(fuseRatingKey))
                {
                    FuseCarrierSizeVoltageRating sizeVoltageRating = new FuseCarrierSizeVoltageRating
                    {
                        FuseSize = ToString(theRow["FuseSize"], null),
                        VoltageMin = Convert.ToDouble(theRow["VoltageMin"], CultureInfo.InvariantCulture),
                        VoltageMax = Convert.ToDouble(theRow["VoltageMax"], CultureInfo.InvariantCulture),
                        RatingMin = Convert.ToDouble(theRow["RatingMin"], CultureInfo.InvariantCulture),
                        RatingMax = Convert.ToDouble(theRow["RatingMax"], CultureInfo.InvariantCulture)
                    };

                    fuseCarrierRatingDictionary.Add(fuseRatingKey, sizeVoltageRating);
                }
                else // is not supposed to happen, but in case of
                {
                    // On a repeated key, the stored entry is kept and only its RatingMax is raised
                    // to the larger value; RatingMin, VoltageMin and VoltageMax stay as in the
                    // first row. For example, rows with RatingMax 63 and then 100 end at 100, and
                    // 100 followed by 63 also stays at 100.
                    double ratingMax = Convert.ToDouble(theRow["RatingMax"], CultureInfo.InvariantCulture);
                    if (fuseCarrierRatingDictionary[fuseRatingKey].RatingMax < ratingMax)
                    {
                       fuseCarrierRatingDictionary[fuseRatingKey].RatingMax = ratingMax;
                    }
                }
            }

            return theFuseCarrierRatingDictionary;
        }


        /// <summary>
        /// read fuse carrier offer data table
        /// </summary>
        /// <param name="id">fuseCarrierFilter or fuse Id</param>
        /// <param name="isFuse">indicate if id passed is a fuse id or a fuse carrier id</param>
        /// <returns></returns>
        private static DataTable ReadFuseCarrierOfferDataTable(int id, bool isFuse)
        {
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // 2) Creation the query
            string query;
            // With isFuse false, the query lists carriers joined to their range, and a
            // non-negative id filters on FuseCarrierId. Both branches select the columns the
            // carrier converter reads, with the two designations aliased to FuseCarrierDesignation
            // and FuseCarrierRangeDesignation.
            if (!isFuse)
            {
                query = @"
                        SELECT FuseCarrier.FuseCarrierId, FuseCarrier.FuseCarrierRange, FuseCarrier.Designation AS FuseCarrierDesignation, 
                        FuseCarrier.FuseTechnology, FuseCarrier.nbPoles,
                        FuseCarrier.IntegratedRCD, FuseCarrier.SeparatedRCD, FuseCarrier.CaseSize, 
                        FuseCarrierRange.Designation AS FuseCarrierRangeDesignation, FuseCarrierRange.MarketingOrder, FuseCarrierRange.IsInter, 
                        FuseCarrierRange.IsSect, FuseCarrierRange.IsMobil, FuseCarrierRange.ApplicationFlags
                        FROM FuseCarrier INNER JOIN FuseCarrierRange ON FuseCarrier.FuseCarrierRange = FuseCarrierRange.FuseCarrierRange
                        ";

                if (id >= 0)
                {
                    query += "WHERE FuseCarrierId=?";
                    parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseCarrierId", id));
                }
            }
            else // fuse carrier of specific fuse
            {
                // For a fuse id, carriers are reached through FuseCarrierToFuse and Fuse, matching
                // technology, type, size and a fuse rating inside the carrier's
                // RatingMin..RatingMax. There is no DISTINCT, so each matching combination is its
                // own row.
                query = @"
                       SELECT FuseCarrier.FuseCarrierId, FuseCarrier.FuseCarrierRange, FuseCarrier.Designation AS FuseCarrierDesignation, 
                        FuseCarrier.FuseTechnology, FuseCarrier.nbPoles,
                        FuseCarrier.IntegratedRCD, FuseCarrier.SeparatedRCD, FuseCarrier.CaseSize, 
                        FuseCarrierRange.Designation AS FuseCarrierRangeDesignation, FuseCarrierRange.MarketingOrder, FuseCarrierRange.IsInter, 
                        FuseCarrierRange.IsSect, FuseCarrierRange.IsMobil, FuseCarrierRange.ApplicationFlags,
                        FuseCarrierToFuse.FuseType, FuseCarrierToFuse.FuseSize
                        FROM ((FuseCarrier INNER JOIN FuseCarrierRange ON FuseCarrier.FuseCarrierRange = FuseCarrierRange.FuseCarrierRange)
                        INNER JOIN FuseCarrierToFuse ON FuseCarrierToFuse.FuseCarrierId = FuseCarrier.FuseCarrierId)
                        INNER JOIN Fuse ON Fuse.FuseTechnology = FuseCarrierToFuse.FuseTechnology
                               AND Fuse.FuseType = FuseCarrierToFuse.FuseType 
                               AND Fuse.FuseSize = FuseCarrierToFuse.FuseSize
                               AND Fuse.Rating <= FuseCarrierToFuse.RatingMax AND Fuse.Rating >= FuseCarrierToFuse.RatingMin
                        ";

                if (id >= 0)
                {
                    // A negative id leaves this branch unfiltered, which returns every
                    // carrier-to-fuse pairing in the catalogue.
                    query += " WHERE FuseId=?";
                    parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseId", id));
                }
            }


            return KernelManager.ExecuteQueryToDataTable(query, parameters);

        }

        /// <summary>
        /// read the datatable containing fuse carrier rating information
        /// </summary>
        /// <param name="fuseCarrierId"></param>
        /// <returns></returns>
        private static DataTable ReadFuseCarrierRatingDataTable(int fuseCarrierId)
        {
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // 2) Creation the query
            string query = @"
                SELECT FuseCarrierToFuse.FuseCarrierId, FuseCarrierToFuse.FuseType, FuseCarrierToFuse.FuseTechnology, 
                FuseCarrierToFuse.FuseSize, FuseCarrierToFuse.VoltageMin, FuseCarrierToFuse.VoltageMax, 
                FuseCarrierToFuse.RatingMin, FuseCarrierToFuse.RatingMax
                FROM FuseCarrierToFuse ";

            // A negative id reads every FuseCarrierToFuse row; the rating reader then groups them
            // by carrier id.
            if (fuseCarrierId >= 0)
            {
                query += "WHERE FuseCarrierId=?";
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseCarrierId", fuseCarrierId));
            }

            return KernelManager.ExecuteQueryToDataTable(query, parameters);
        }

        /// <summary>
        /// read the datatable containing fuse carrier icm information
        /// </summary>
        /// <param name="fuseCarrierId"></param>
        /// <returns></returns>
        private static DataTable ReadFuseCarrierIcmDataTable(int fuseCarrierId)
        {
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // 2) Creation the query
            string query = @"
                SELECT FuseCarrier.FuseCarrierId, FuseCarrierIcm.Designation, FuseCarrierIcm.Icm, FuseCarrierIcm.VoltageMin, FuseCarrierIcm.VoltageMax
                FROM FuseCarrier INNER JOIN FuseCarrierIcm ON FuseCarrier.Designation = FuseCarrierIcm.Designation ";

            // Carriers are matched to Icm rows by designation text. A negative id returns the Icm
            // rows of all carriers.
            if (fuseCarrierId >= 0)
            {
                query += " WHERE FuseCarrier.FuseCarrierId=?";
                parameters.Add(KernelManager.CreateDBDataParameter("PARAM_FuseCarrierId", fuseCarrierId));
            }

            return KernelManager.ExecuteQueryToDataTable(query, parameters);
        }

        /// <summary>
        ///  .brief Convert data row to FuseCarrierOfferMainData object
        /// </summary>
        private static FuseCarrierOfferMainData ConvertFuseCarrierRowOfferToFuseCarrierOfferData
                                    (DataRow theRow, VoltageRatingSizeDictionary theFuseCarrierRatingDictionary, VoltageIcmDictionary theVoltageIcmDictionary)
        {
            // Most columns here go through the ToInt32, ToString and ToBoolean helpers, which take
            // a second argument: 9999 for MarketingOrder, true for SeparatedRcd, and false for the
            // other flags. FuseTechnology and ApplicationFlags instead use Convert and Enum.Parse
            // with no such argument. nbPoles is passed as text to the Polarity constructor, and
            // the two dictionaries are attached as given.
            return new FuseCarrierOfferMainData
            {
                FuseCarrierId = ToInt32(theRow["FuseCarrierId"], -1),
                FuseCarrierDesignation = ToString(theRow["FuseCarrierDesignation"], ""),
                FuseCarrierRange = ToString(theRow["FuseCarrierRange"], ""),
                FuseCarrierRangeDesignation = ToString(theRow["FuseCarrierRangeDesignation"], ""),
                FuseTechnology = (FuseTechnologyTypeOf)Enum.Parse(typeof(FuseTechnologyTypeOf), Convert.ToString(theRow["FuseTechnology"], CultureInfo.InvariantCulture)),
                Polarity = new Polarity(Convert.ToString(theRow["nbPoles"], CultureInfo.InvariantCulture)),
                IntegratedRcd = ToBoolean(theRow["IntegratedRcd"], false),
                SeparatedRcd = ToBoolean(theRow["SeparatedRcd"], true),
                MarketingOrder = ToInt32(theRow["MarketingOrder"],9999),
                IsInter = ToBoolean(theRow["IsInter"],false),
                IsSect = ToBoolean(theRow["IsSect"], false),
                IsMobil = ToBoolean(theRow["IsMobil"], false),
                ApplicationTypeDictionary = ConvertApplicationTypeFlagToDistionary(Convert.ToInt32(theRow["ApplicationFlags"], CultureInfo.InvariantCulture)),
                FuseTypeTechnoSizeVoltageRatingDictionary = theFuseCarrierRatingDictionary,
                FuseCarrierDesignationVoltageIcmDictionary = theVoltageIcmDictionary
            };
        }
        #endregion

        /// <summary>
        /// read the fuse busway integration information
        /// </summary>
        /// <returns></returns>
        public static FuseBtsIntegrationDictionary ReadFuseBtsIntegrationInformation()
        {
            MethodBase theCurrentMethod = MethodInfo.GetCurrentMethod();
            FuseBtsIntegrationDictionary fuseBtsIntegrationDictionaryFromCache = null;

            string cacheKey = null;

            // The key is built from the parameter list alone, which is empty, so the whole busway
            // table is cached as a single entry.
            cacheKey = BaseCacheManager.BuildParameterKey(theCurrentMethod.GetParameters());
            fuseBtsIntegrationDictionaryFromCache = (FuseBtsIntegrationDictionary)FuseObjectCatchManagerProperty.RetrieveCachedObject(
                                                                                    CatchName.FuseRuntimeDatabase,
                                                                                    MethodInfo.GetCurrentMethod().Name,
                                                                                    true,
                                                                                    cacheKey);

            if (fuseBtsIntegrationDictionaryFromCache == null)
            {
                DataTable theTable = ReadFuseBtsIntegrationDataTable();
                fuseBtsIntegrationDictionaryFromCache = new FuseBtsIntegrationDictionary();

                foreach (DataRow theRow in theTable.Rows)
                {
                    FuseBtsIntegration theFuseBtsIntegration = new FuseBtsIntegration
                    {
                        BtsRange = ToString(theRow["BtsRange"], null),
                        BtsRatingMin = ToDouble(theRow["BtsRatingMin"], -1d),
                        BtsRatingMax = ToDouble(theRow["BtsRatingMax"], -1d),
                        FuseRatingMax = ToDouble(theRow["FuseRatingMax"], -1d)
                    };

                    // Rows are grouped by a key built from fuse technology, type and size. All
                    // rows sharing a key are kept in one list in query order, so one fuse family
                    // can map to several busway ranges and rating bands.
                    string fuseBtsIntegrationKey = FuseBtsIntegrationDictionary.BuildFuseBtsIntegrationKey(ToString(theRow["FuseTechnology"], null),
                                                                                                           ToString(theRow["FuseType"], null),
                                                                                                           ToString(theRow["FuseSize"], null));

                    if (!fuseBtsIntegrationDictionaryFromCache.ContainsKey(fuseBtsIntegrationKey))
                    {
                        fuseBtsIntegrationDictionaryFromCache.Add(fuseBtsIntegrationKey, new List<FuseBtsIntegration>());
                    }

                    fuseBtsIntegrationDictionaryFromCache[fuseBtsIntegrationKey].Add(theFuseBtsIntegration);

                }

                FuseObjectCatchManagerProperty.AddCachedObject(CatchName.FuseRuntimeDatabase,
                                                          MethodInfo.GetCurrentMethod().Name,
                                                          fuseBtsIntegrationDictionaryFromCache,
                                                          cacheKey);
            }

            return fuseBtsIntegrationDictionaryFromCache;
        }

        /// <summary>
        /// read the fuse busway integration data table
        /// </summary>
        /// <returns></returns>
        private static DataTable ReadFuseBtsIntegrationDataTable()
        {
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            // 2) Creation the query
            string query = @"
                SELECT BtsToFuse.BtsRange, BtsToFuse.BtsRatingMin, BtsToFuse.BtsRatingMax, BtsToFuse.FuseTechnology, 
                BtsToFuse.FuseSize, BtsToFuse.FuseType, BtsToFuse.FuseRatingMax FROM BtsToFuse; ";

            // The query has no parameters and no WHERE clause, so it returns every BtsToFuse row.
            return KernelManager.ExecuteQueryToDataTable(query, parameters);

        }

        /// <summary>
        /// function to return all the fuse and SPD the MCCB combination 
        /// </summary>
        /// <param name="theMotorStarterSizingWishes">Object containing all the references of the MCCB and SPD</param>
        /// <returns></returns>
        public static Dictionary<int, MotorStarterData> ReadFuseForMotors(MotorStarterSizingWishes theMotorStarterSizingWishes)
        {
            // Matching motor starters are read from MotorStarterRuntimeDatabase and indexed by
            // their FuseId. When several starters share a fuse id, only the first in the list's
            // order is kept. Nothing is cached here.
            MotorStarterDataList theMotorStarterDataList = MotorStarterRuntimeDatabase.ReadMotorStarterFullDataFiltered(theMotorStarterSizingWishes);
            Dictionary<int, MotorStarterData> theMotorStarterAccordingToFuseDictionary = new Dictionary<int, MotorStarterData>();

            foreach (MotorStarterData startData in theMotorStarterDataList)
            {
                if (!theMotorStarterAccordingToFuseDictionary.ContainsKey(startData.FuseId))
                {
                    theMotorStarterAccordingToFuseDictionary.Add(startData.FuseId, startData);
                }
            }
            return theMotorStarterAccordingToFuseDictionary;
        }

        /// <summary>
        /// Finds the fuses linked to a surge protective device through SPDToFuse and converts them
        /// with the shared fuse converter. The GetData arguments are positional: GetDataFromBase
        /// reads the SPD id at index 0, the voltage at 3 and the rating at 4, and unboxes the last
        /// two as double. Result caching is switched off, so every call queries the database.
        /// </summary>
        public static List<FuseOfferMainData> GetFuseCombinationFromBySPDToFuseLink(FuseCombinationUnitSizingWishes fusewishes)
        {
            List<FuseOfferMainData> listOfFuseOfferData;
            
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            double arrerterRating = 0;
            int protectApp = (int)fusewishes.ApplicationType;
            bool expulsion = fusewishes.Usage == SwitchgearStandardTypeOf.AssociationType2 ? true : false;
            // Only the first downstream arrester solution sets the rating. With none, the rating
            // stays 0 and only SPDToFuse rows stored with FuseRating 0 can match.
            if (fusewishes.DownstreamSurgeArresterSolution.Count > 0)
                arrerterRating = fusewishes.DownstreamSurgeArresterSolution[0].Rating;

            DataTable theTable = GetData(RequestCodeName.GetCircuitBreakersBySPDToFuseLink, false, fusewishes.SpdIdForFuse, protectApp, expulsion, fusewishes.Voltage, arrerterRating);
            listOfFuseOfferData = new List<FuseOfferMainData>();
            foreach (DataRow row in theTable.Rows)
            {
                FuseOfferMainData fuseOfferData = ConvertFuseRowOfferToFuseOfferData(row);
                listOfFuseOfferData.Add(fuseOfferData);
            }
            return listOfFuseOfferData ;
        }
                
        #region DataTable Query

        /// <summary>
        /// Query for get fuse according to spd id 
        /// </summary>
        /// <returns></returns>
        private static DataTable GetData(RequestCodeName requestCodeName, bool isResultCachingEnabled
                                            , params object[] whereQuery)
        {
            // With caching on, results are stored as raw DataTables in DatabaseDataCatchManager,
            // not in the fuse object cache. The key joins the request code, the flag and the
            // argument array turned into a string. The entry name is "LoadDataFromBase_" plus the
            // calling method's name, so different callers with identical arguments keep separate
            // entries.
            if (isResultCachingEnabled)
            {
                System.Reflection.MethodBase method = System.Reflection.MethodInfo.GetCurrentMethod();
                // Frame 1 is the direct caller of GetData. Putting another helper between the
                // caller and GetData would change this name, and with it the cache entry.
                string calledBy = new StackTrace().GetFrame(1).GetMethod().Name;
                string cacheKey = BaseCacheManager.BuildParameterKey(method.GetParameters(), requestCodeName.ToString(),
                                                                     isResultCachingEnabled.ToString(),
                                                                     ComponentRuntimeDatabase.ObjectArrayToString(whereQuery));

                DataTable theDataTable = DatabaseDataCatchManager.RetrieveCachedObject(
                    CatchName.FuseCombinationUnitRuntimeDatabase, "LoadDataFromBase_" + calledBy, true,
                    cacheKey);

                // A null table means a miss. The fresh table is stored under the same section,
                // name and key before it is returned.
                if (theDataTable == null)
                {
                    theDataTable = GetDataFromBase(requestCodeName, whereQuery);

                    DatabaseDataCatchManager.AddCachedObject(
                        CatchName.FuseCombinationUnitRuntimeDatabase, "LoadDataFromBase_" + calledBy, theDataTable,
                        cacheKey);
                }

                return theDataTable;
            }

            // Without caching, each call reaches the database directly.
            return GetDataFromBase(requestCodeName, whereQuery);
        }

        /// <summary>
        /// Builds the SPD-to-fuse query. Four positional markers bind in order: the SPD id, the
        /// voltage for VoltageMin&lt;=, the voltage again for VoltageMax&gt;=, and the fuse rating.
        /// Column aliases match the names the fuse converter reads. Rows come back ordered by
        /// FuseSize.MarketingOrder, so the caller's list keeps that order.
        /// </summary>
        private static DataTable GetDataFromBase(RequestCodeName requestCodeName, object[] whereQuery)
        {
            //Building query
            // 1) Using parameters in List<IDbDataParameter>
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_SPDID", whereQuery[0]));
            // (double) is an unboxing cast here, so it throws InvalidCastException unless the
            // argument was boxed as a double. An int voltage, for example, would fail.
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGE1", (double)whereQuery[3]));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGE2", (double)whereQuery[3]));

            // The join to Fuse requires both FuseId and rating to match, so an SPDToFuse row whose
            // FuseRating differs from that fuse's own Rating yields nothing. Rating is therefore
            // taken from STF.FuseRating.
            string query1 = @"SELECT DISTINCT
                     STF.FuseId AS FuseId,
                     Fuse.FuseType AS FuseType,
                     Fuse.FuseTechnology AS FuseTechnology ,
                     Fuse.FuseSize AS FuseSize,
                     STF.FuseRating AS Rating,
                     FRR.RatingMin AS RatingMin,
                     FRR.RatingMax AS RatingMax,
                     FTBC.VoltageMin AS VoltageMin,
                     FTBC.VoltageMax AS VoltageMax,
                     FTBC.PDC AS PDC,
                     FTBC.ApplicationFlags AS ApplicationFlags,
                     FS.MarketingOrder AS MarketingOrder,

                     STF.SpdRangeId AS RangeId, SR.Range,
                     STF.SpdId, SPD.Designation,
                     SPD.Polarity,SPD.Class,
                     SPD.RiskType,SPD.Imax,
                     SPD.MinOperatingVoltage,
                     SPD.MaxOperatingVoltage,
                     STF.minIsc, STF.MaxIsc

                     From (((((SPDToFuse as STF INNER JOIN SPDRange as SR ON STF.SpdRangeId = SR.SpdRangeId)
                     INNER JOIN SPD ON STF.SpdId = SPD.SPdId)
                     INNER JOIN Fuse ON STF.FuseId=Fuse.FuseID AND STF.FuseRating = Fuse.Rating)                 
                     INNER JOIN FuseSize as FS ON Fuse.FuseTechnology = FS.FuseTechnology AND FS.FuseSize = Fuse.FuseSize) 
                     INNER JOIN FuseTypeBreakingCapacity FTBC ON FTBC.FuseTechNology = Fuse.FuseTechnology AND FTBC.FuseType = Fuse.FuseType)
                     INNER JOIN FuseRangeRating FRR ON Fuse.FuseType = FRR.FuseType AND Fuse.FuseTechnology=FRR.FuseTechnology AND Fuse.FuseSize= FRR.FuseSize
                 
                  WHERE
                  spd.SPdId =?  AND 
                  FTBC.VoltageMin <=?  AND 
                  FTBC.VoltageMax >=? AND
                  STF.FuseRating =?
            
                 ORDER BY FS.MarketingOrder";

            // Added after the query text, but still last in the list, which lines it up with the
            // final marker, STF.FuseRating =?.
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_RATING", (double)whereQuery[4]));


            return KernelManager.ExecuteQueryToDataTable(query1, parameters);

        }

        #endregion

    }
}
