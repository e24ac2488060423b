/*
 * Reads circuit breaker, trip unit, residual current device (RCD), breaking capacity and
 * compatibility data from a relational store through Jet-style SQL (CBOOL, CDBL, mod, ^ and
 * First()). Candidate searches build one query with positional "?" parameters and run it through
 * RuntimeDatabaseManager.KernelManager. Their rows then pass FilterCircuitBreakerDatarow, which
 * applies rating, motor mechanism and allowed-couple rules in memory. GetData and the two
 * breaking-capacity loaders share cache managers whose entries are keyed by the name of the
 * calling method. Every caller must add parameters in the exact order their "?" marks appear in
 * the final query text, because the marks are matched by position, not by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{

  /// <summary>
  /// Holds only static members. The private constructor keeps the class from being instantiated, so
  /// all state lives in the cache managers, in CircuitBreakerSearch's preloaded tables and in the
  /// public static one-pole dictionary.
  /// </summary>
  [Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
  public sealed class CircuitBreakerRuntimeDatabase
  {

    // Construction
    private CircuitBreakerRuntimeDatabase()
    {

    }

    /// <summary>
    /// Reads an integer bit mask from the column named by applicationField and tests the bit for
    /// applicationType with isFlagValueOK. This is a true bit test only when the enum value is a
    /// single power of two. For example, a column value of 13 (binary 1101) with type 4 gives
    /// 13/4=3, which is odd, so the result is true. Type 2 gives 6, which is even, so the result is
    /// false. The column must hold a boxed int, or the cast throws InvalidCastException.
    /// </summary>
    public static bool isApplicationTypeAllowed(DataRow circuitBreakerDataRow, IProtectApplication applicationType, string applicationField)
    {
      int application = (int)circuitBreakerDataRow[applicationField];
      int applicationTypeAsInt = (int)applicationType;
      return isFlagValueOK(application, applicationTypeAsInt);
    }


    /// <summary>
    /// Runs the same bit test as isApplicationTypeAllowed, but on the trip unit's TU_MesureFlags
    /// column. The measure type is again the divisor, so only single-bit enum values give a
    /// meaningful answer.
    /// </summary>
    public static bool isMesuresCompatible(DataRow circuitBreakerDataRow, MesureType mesure)
    {
      int mesureFlags = (int)circuitBreakerDataRow["TU_MesureFlags"];
      int mesureType = (int)mesure;
      return isFlagValueOK(mesureFlags, mesureType);
    }

    /// <summary>
    /// Filters the preloaded breaker range rows in memory. A range is kept when its RatingMax
    /// reaches iSizePhase and its SettingMin does not exceed iSizePhase + margin. For example, with
    /// iSizePhase 100 and margin 10, a range with SettingMin 125 is dropped because 125 &gt; 110.
    /// The application test divides by the enum value and checks for an odd quotient, as
    /// isFlagValueOK does. Each switch set to true demands that the matching column is true; a
    /// switch set to false imposes nothing. The result is a new list, empty when nothing matches.
    /// </summary>
    public static List<DataRow> SelectBreakersRangeOptimised(double iSizePhase, double margin, IProtectApplication applicationType, bool isMLVSIncomer, bool isMLVSFeeder, bool isDSIncomer, bool isDSFeeder, bool isBTSFeeder)
    {
      return (from row in CircuitBreakerSearch.BreakerRangeItems.AsEnumerable()
              where ((double)row["BREAKERRANGE_RatingMax"] >= iSizePhase
                  && (double)row["BREAKERRANGE_SettingMin"] <= (iSizePhase + margin)
                  && ((int)row["ApplicationFlags"] / (int)applicationType) % 2 == 1
                  && (isMLVSIncomer ? (bool)row["BREAKERRANGE_MLVSIncomer"] : true)
                  && (isMLVSFeeder ? (bool)row["BREAKERRANGE_MLVSFeeder"] : true)
                  && (isDSIncomer ? (bool)row["BREAKERRANGE_DSIncomer"] : true)
                  && (isDSFeeder ? (bool)row["BREAKERRANGE_DSFeeder"] : true)
                  && (isBTSFeeder ? (bool)row["BREAKERRANGE_BTSFeeder"] : true))
              select row).ToList<DataRow>();
    }

    /// <summary>
    /// Builds a single join over range, breaker, breaker/trip-unit link, trip unit and trip unit
    /// family. It narrows the join by rating window, application bit, standard, voltage, optional
    /// measure and withdrawability, and the listed range ids. It can wrap the query for BTS
    /// coordination. The rows then go through FilterCircuitBreakerDatarow.
    /// </summary>
    public static IEnumerable<DataRow> GetCircuitBreakersOptimized(int[] rangeId, RangeCircuitBreakerTripUnitCoupleDictionary theRangeCircuitBreakerTripUnitCoupleDictionary, double voltage, WithDrawability isWithdrawable, SwitchgearStandardTypeOf usage, MesureType mesureType, IProtectApplication applicationType, double iSizePhase, double iSizePhaseMax, double margin, bool motorMechanismRequired, bool IsBTSDownstreamCoordinateWithCB, double Ik3Max, int btsIdForCB)
    {
      bool isIndustrial = usage == SwitchgearStandardTypeOf.IEC;

      // Gives an exponent, not a mask. For example, a type value of 8 yields 3, which the SQL
      // below turns back into a bit test through 2^3 and 2^4.
      int applicationFlags = nearestpower2((int)applicationType);

      string query = @"SELECT
                        BREAKERRANGE.Range AS BREAKERRANGE_Range,
                        BREAKERRANGE.MarketingOrder AS BREAKERRANGE_MarketingOrder,	
                        BREAKERRANGE.ApplicationFlags as BREAKERRANGE_ApplicationCapacity,
                        BREAKER.CBBreakerId AS BREAKER_BreakerId,
                        BREAKER.CBBreakerRangeId AS BREAKER_RangeId, 
	                        BREAKER.Industrial AS BREAKER_Industrial, 
	                        BREAKER.HouseHoldOrAnalog AS BREAKER_HouseHoldOrAnalog, 
	                        BREAKER.VoltageMin AS BREAKER_UMin, 
	                        BREAKER.VoltageMax AS BREAKER_UMax,
	                        BREAKER.SettingMin AS BREAKER_SettingMin,
	                        BREAKER.Rating AS BREAKER_Rating, 
	                        BREAKER.InterruptedPoles AS BREAKER_InterruptedPoles,
	                        BREAKER.WithDrawable as BREAKER_Withdrawable,
	                        BREAKER.Designation as BREAKER_Designation,
                            BREAKER.BreakingCapacityOrder as BREAKER_BreakingCapacityOrder,
                            BREAKER.CurveType as BREAKER_CurveType,
                            BREAKER.MotorMechanism as BREAKER_MotorMechanism,
                            BREAKER.CaseSize as CBCaseSize,
                            BREAKER.NoVigiAllowed as BREAKER_NoVigiAllowed,
                            -1.0 as BREAKER_Ics,
	                        -1.0 as BREAKER_Icc,
                            -1.0 as BREAKER_EnhancedIcc,
                            -1.0 as BREAKER_OnePoleIcc,
                            TU.CBTripUnitId AS TU_TripUnitId,
	                        TU.Designation AS TU_Designation,
	                        TU.SettingMin AS TU_SettingMin,
	                        TU.Rating AS TU_Rating, 
	                        TU.DetectedPoles AS TU_DetectedPoles, 
	                        TU.ApplicationFlags AS TU_ApplicationFlags, 
	                        TU.MesureFlags AS TU_MesureFlags,
                            TU.NeutralTypeFlags AS TU_NeutralTypeFlags,
                            TU.CBTripUnitFamilyId AS TUFAMILY_FamilyId,
                        TU.GroundFault AS TU_GroundFault,
                        TU.NoThermalProtection AS TU_NoThermalProtection,
                        TU.Options AS TU_Options,
                        TU.OptionOrder AS TU_OptionOrder,
                        TU.FeederMarketingOrder AS TU_FeederMarketingOrder,
                        TU.IncomerMarketingOrder AS TU_IncomerMarketingOrder,
                        TU.DDRFeederMarketingOrder AS TU_DDRFeederMarketingOrder,
                        TU.DDRIncomerMarketingOrder AS TU_DDRIncomerMarketingOrder,
                        TU.Group AS TU_Group,
	                        null AS RCD_RCDId,
	                        null AS RCD_Integration,
	                        CBOOL(false) AS WARNING_ON_NBPOLE,
	                        CBOOL(false) AS WARNING_ON_ICC,
	                        CBOOL(false) AS WARNING_ON_ONEPOLECAPACITY_IT_2P2D,
	                        CBOOL(false) AS WARNING_ON_FILIATION,
	                        CBOOL(false) AS WARNING_ON_CEP,
	                        CBOOL(false) AS WARNING_ON_SWITCHBOARD,
	                        CBOOL(false) AS WARNING_ON_FILIATION_LVLVTRANSFORMER,
	                        0 AS WARNING_COUNT,
	                        CDBL(0.0) AS TECH_CalculatedIr  
                FROM 
                    CBBreakerRange AS BREAKERRANGE
                    INNER JOIN ( CBBreaker AS BREAKER 
                      INNER JOIN ( CircuitBreaker AS CIRCUITBREAKER 
                        INNER JOIN ( CBTripUnit AS TU INNER JOIN CBTripUnitFamily AS TUFAMILY ON (TUFAMILY.CBTripUnitFamilyId = TU.CBTripUnitFamilyId AND TUFAMILY.Old = 0 AND (? OR TUFAMILY.SettingMin <= ?) AND TU.Rating >= ? AND TU.Rating <= ? AND (( TUFAMILY.ApplicationFlags mod 2^?) - (TUFAMILY.applicationFlags mod 2^?))<> 0 )) ON ( CIRCUITBREAKER.CBTripUnitId = TU.CBTripUnitId AND 
                               ( TU.ApplicationFlags mod 2^? ) -( TU.ApplicationFlags mod 2^?)<> 0 
                               {0} )
                      ) ON ( BREAKER.CBBreakerId = CIRCUITBREAKER.CBBreakerId 
                             AND BREAKER.Rating >= ? AND BREAKER.Rating <= ? 
                             AND BREAKER.Industrial = ?
                             AND BREAKER.HouseHoldOrAnalog = ?
                             AND BREAKER.VoltageMax >= ?
                             AND BREAKER.VoltageMin <= ?
                             {1} )
                    ) ON ( BREAKER.CBBreakerRangeId = BREAKERRANGE.CBBreakerRangeId ";

      //Add BreakerRangeId in the request
      string rangeIdString = "";
      // Stays empty for the first id and becomes a comma afterwards, so ids {3,7,12} produce
      // "3,7,12" with no leading or trailing separator.
      string breakerRangeAnd = "";
      foreach (int transformerRatingId in rangeId)
      {
        rangeIdString += breakerRangeAnd + transformerRatingId.ToString(CultureInfo.InvariantCulture);
        breakerRangeAnd = ",";
      }
      // Closes the parenthesis left open by the final ON clause, so this append must stay last on
      // the base text. It holds only digits and commas, so string.Format later finds no extra
      // braces. An empty rangeId array gives an empty "in ()" list.
      query += " AND BREAKERRANGE.CBBreakerRangeId in (" + rangeIdString + ") )";


      //add mesure type filter
      string mesureRestriction = string.Empty;
      // MesureType.None leaves the trip unit's measure flags unchecked. Any other type is inlined
      // as a literal bit test. For example, exponent 2 writes "mod 2^3) - (... mod 2^2)", so this
      // fragment adds no "?" and shifts no parameter position.
      if (mesureType != MesureType.None)
      {
        int mesureTypeToInt = nearestpower2((int)mesureType);
        mesureRestriction = @" AND (( TU.MesureFlags mod 2^" + (mesureTypeToInt + 1).ToString(CultureInfo.InvariantCulture) + ") - (TU.MesureFlags mod 2^" + mesureTypeToInt.ToString(CultureInfo.InvariantCulture) + "))<> 0";
      }

      //add withdrawability filter
      string withdrawUnwithDrawRestriction = string.Empty;
      // Undetermined, Any and AllowChange add no condition, so both fixed and withdrawable breakers
      // pass. The value is inlined as a literal, so no parameter is added.
      if (isWithdrawable != WithDrawability.Undetermined && isWithdrawable != WithDrawability.Any && isWithdrawable != WithDrawability.AllowChange)
      {
        withdrawUnwithDrawRestriction = @" AND BREAKER.Withdrawable = " + ((isWithdrawable == WithDrawability.Withdrawable) ? @"true" : @"false") + " ";
      }

      // Collects the query parameters. Because the marks are positional, each Add below must
      // follow the order in which its "?" appears after formatting and after the optional BTS
      // wrapping.
      List<IDbDataParameter> listError = new List<IDbDataParameter>();

      // Fills {0} and {1}. Neither fragment contains "?", so the number and order of parameters
      // stay as listed below.
      query = string.Format(CultureInfo.InvariantCulture, query, new object[] { mesureRestriction, withdrawUnwithDrawRestriction });

      // 2^x equals 32 only when the application exponent is 5; the power is exact in double,
      // so the equality holds. When true, the first mark makes the TUFAMILY.SettingMin test pass
      // for every family.
      bool disableSettingMinRestriction = (Math.Pow(2, applicationFlags) == 32);

      // These two feed "(? OR TUFAMILY.SettingMin <= ?)". When the first is true, every family
      // passes this test. Otherwise the family's SettingMin must be at most iSizePhase + margin;
      // for example, 100 + 10 admits families with SettingMin up to 110.
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DisableSETTINGMIN", disableSettingMinRestriction));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_TUSettingMin", iSizePhase + margin));
      // Bounds TU.Rating to the closed window [iSizePhase, iSizePhaseMax]. For example, 100 and
      // 160 keep trip units rated 100, 125 or 160.
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IDIM2Min", iSizePhase));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IDIM2Max", iSizePhaseMax));
      // Supplies the k+1 and k exponents, first for the family's bit test and then for the trip
      // unit's. Each pair matches the two "2^?" marks of one test in that order.
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_APPLICATIONFLAG1", applicationFlags + 1));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_APPLICATIONFLAG2", applicationFlags));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_APPLICATIONFLAG3", applicationFlags + 1));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_APPLICATIONFLAG4", applicationFlags));
      // Applies the same [iSizePhase, iSizePhaseMax] window to the breaker's own rating in the
      // middle ON clause.
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_BREAKERRATINGMin", iSizePhase));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_BREAKERRATINGMax", iSizePhaseMax));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ISINDUSTRIAL", isIndustrial));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ISHOUSEHOLD", !isIndustrial));
      // The same voltage goes to "VoltageMax >= ?" and then "VoltageMin <= ?", so a breaker passes
      // only when the voltage lies inside its inclusive range. For example, 400 passes a 220–690
      // breaker.
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGE1", voltage));
      listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGE2", voltage));
      if (IsBTSDownstreamCoordinateWithCB)
      {
        // Turns the whole query into the derived table CBResult and joins it to BtsToBreaker
        // through the WHERE clause. DISTINCT collapses the repeats a breaker would produce when
        // several BtsToBreaker rows match it. These new marks follow all inner ones, so their
        // parameters are appended after the inner list.
        query = @"SELECT Distinct CBResult.* from (" + query + @") CBResult, BtsToBreaker as BTB
                     WHERE
                     BTB.CBBreakerId = CBResult.BREAKER_BreakerId AND
                     BTB.ShortCircuitWithstand >= ? AND
                     BTB.VoltageMax >= ? AND 
                     BTB.VoltageMin <= ? ";
        // The BTS link must withstand at least Ik3Max, and the voltage must lie within the link's
        // VoltageMin–VoltageMax band; the voltage is passed twice, once for each bound.
        listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("Ik3Max", Ik3Max));
        listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("ParamVoltage1", voltage));
        listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("ParamVoltage2", voltage));
        // An id of 0 leaves every matching BTS allowed; any other id limits the join to that BTS
        // through one more trailing mark.
        if (btsIdForCB != default(int))
        {
          query += " AND BTB.btsId = ?";
          listError.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("BtsId", btsIdForCB));
        }
      }


      DataTable dtResult1 = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, listError);

      // The in-memory rules run after the SQL, so rows that the query returns can still be dropped
      // here.
      return FilterCircuitBreakerDatarow(iSizePhase, dtResult1, motorMechanismRequired, theRangeCircuitBreakerTripUnitCoupleDictionary);

    }

    /// <summary>
    /// Walks the rows in table order and keeps those that pass up to three rules. The returned list
    /// holds the same DataRow objects, still attached to dtResult1.
    /// </summary>
    private static List<DataRow> FilterCircuitBreakerDatarow(double iSizePhase, DataTable dtResult1, bool motorMechanismRequired, RangeCircuitBreakerTripUnitCoupleDictionary theRangeCircuitBreakerTripUnitCoupleDictionary)
    {
      List<DataRow> dataRows = new List<DataRow>();

      foreach (DataRow dr in dtResult1.Rows)
      {
        bool isCircuitBreakerAllowed = true;

        // Above 63, the breaker rating must be below three times iSizePhase. For example,
        // iSizePhase 100 drops a 320 breaker and keeps a 250 one. At 63 or below there is no upper
        // limit. BREAKER_Rating must be a boxed double.
        if (iSizePhase > 63.0 && !((double)dr["BREAKER_Rating"] < 3.0 * iSizePhase))
        {
          isCircuitBreakerAllowed = false;
        }

        // When a motor mechanism is required, breakers whose BREAKER_MotorMechanism is false are
        // dropped.
        if ((motorMechanismRequired) && (!(bool)(dr["BREAKER_MotorMechanism"])))
        {
          isCircuitBreakerAllowed = false;
        }
        // When a dictionary is given, its verdict alone decides. The flag is reset to false and
        // set to true only when the range, breaker and trip unit ids are all found, so a row
        // rejected by the two tests above is still kept when its triple is listed.
        if (theRangeCircuitBreakerTripUnitCoupleDictionary != null)
        {
          isCircuitBreakerAllowed = false;
          // Recherche des disjoncteurs compatibles avec les couples disjoncteur / déclencheur fournis

          // Première étape : on controle que les disjoncteurs font partie des gammes de products en sos.
          if (theRangeCircuitBreakerTripUnitCoupleDictionary.Keys.Contains((int)dr["BREAKER_RangeId"]))
          {
            // Deuxième étape : pour les gammes de produits SOS, on controle que les disjoncteurs sont possibles.
            CircuitBreakerTripUnitCoupleDictionary circuitBreakerTripUnitCoupleDictionary = theRangeCircuitBreakerTripUnitCoupleDictionary[(int)dr["BREAKER_RangeId"]];
            if (circuitBreakerTripUnitCoupleDictionary.Keys.Contains((int)dr["BREAKER_BreakerId"]))
            {
              // Troisième étape : pour les disjoncteurs SOS, on controle que les déclencheurs ne sont pas exclus.
              if (circuitBreakerTripUnitCoupleDictionary[(int)dr["BREAKER_BreakerId"]].Keys.Contains((int)dr["TU_TripUnitId"]))
              {
                isCircuitBreakerAllowed = true;
              }
            }
          }
        }

        // Rows are appended in the source order, so any ordering the query produced is preserved.
        if (isCircuitBreakerAllowed)
        {
          dataRows.Add(dr);
        }
      }

      return dataRows;
    }

    /// <summary>
    /// Joins the breaker's range and case size to the switchboard range's limits and reads
    /// MaxCircuitBreaker. The breaker is allowed only when that value exists, is not DBNull and is
    /// non-zero. For example, 4 gives true and 0 gives false.
    /// </summary>
    public static bool IsBreakerAllowedWithSwitchboard(int breakerId, int switchboardRangeId)
    {
      string query = @"
SELECT
SwitchBoardToCBBreakerRange.MaxCircuitBreaker
FROM SwitchBoardToCBBreakerRange
INNER JOIN CBBreaker 
on (CBBreaker.CBBreakerRangeId = SwitchBoardToCBBreakerRange.CBBreakerRangeId and CBBreaker.CaseSize = SwitchBoardToCBBreakerRange.CBCaseSize)
WHERE
    CBBreaker.CBBreakerId = ?
    AND SwitchBoardToCBBreakerRange.SBRangeId = ?
";
      List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_BREAKERID", breakerId));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_SWITCHBOARDRANGEID", switchboardRangeId));

      object nbMaxBreaker = RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(query, queryParam);

      // A null scalar counts as not allowed.
      if (nbMaxBreaker == null)
      {
        return false;
      }

      // The DBNull test runs first because unboxing DBNull.Value as int would throw
      // InvalidCastException. The column must otherwise hold a boxed int.
      return nbMaxBreaker != DBNull.Value && (int)nbMaxBreaker != 0;
    }

    /// <summary>
    /// Loads the whole BtsToCBBreakerRange table once through the cached GetData path, then matches
    /// BTS range, breaker range and case size in memory. A row with MaxCircuitBreaker 0 does not
    /// count. caseSize is compared with string ==, so the match is case-sensitive.
    /// </summary>
    public static bool IsBreakerAllowedWithBTS(int breakerRangeId, int BtsRangeId, string caseSize)
    {
      return (from row in GetData(RequestCodeName.GetBtsRangeBreaker, true).Select()
              where ((int)row["BtsRangeId"] == BtsRangeId && (int)row["CBBreakerRangeId"] == breakerRangeId && (string)row["CBCaseSize"] == caseSize && (int)row["MaxCircuitBreaker"] != 0)
              select row).Any();
    }

    /*Calcul cohérence CB aval*/
    public static bool IsBreakerAllowedDownstreamUps(int breakerId, int UpsId, int tripUnitId)
    {
      // Matches through UPSTOCB.OutputCBLinkID to the breaker/trip-unit link. Any matching row
      // means the pair is listed for this UPS. SELECT * returns all columns, but only the row
      // count is used.
      string query = @"SELECT * FROM UpsToCircuitBreaker AS UPSTOCB
                            INNER JOIN CircuitBreaker ON (UPSTOCB.OutputCBLinkID = CircuitBreaker.CBLinkId)
                            WHERE UPSTOCB.UpsId = ? AND CircuitBreaker.CBBreakerId = ? AND CircuitBreaker.CBTripUnitId = ?";
      List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSID", UpsId));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBBREAKERID", breakerId));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBTRIPUNITID", tripUnitId));

      return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryParam).Rows.Count > 0;
    }

    /*Calcul cohérence CB amont*/
    public static bool IsBreakerAllowedUpstreamUps(int breakerId, int UpsId, int tripUnitId, double tripUnitRating)
    {
      // Uses the input-side link and also requires InputTripUnitRating to be at least
      // tripUnitRating. For example, a listed 250 accepts a rating of 160 or 250 and rejects 320.
      string query = @"SELECT * FROM UpsToCircuitBreaker AS UPSTOCB
                            INNER JOIN CircuitBreaker ON (UPSTOCB.InputCBLinkID = CircuitBreaker.CBLinkId)
                            WHERE UPSTOCB.UpsId = ? AND CircuitBreaker.CBBreakerId = ? AND CircuitBreaker.CBTripUnitId = ? AND UPSTOCB.InputTripUnitRating >= ?";
      List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSID", UpsId));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBBREAKERID", breakerId));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBTRIPUNITID", tripUnitId));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBTRIPUNITRATING", tripUnitRating));
      return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryParam).Rows.Count > 0;
    }

    /// <summary>
    /// Returns the CBLinkId of the breaker/trip-unit pair, not a yes/no answer. The scalar must be
    /// a boxed int for the cast to succeed.
    /// </summary>
    public static int IsBreakerAllowedWithSpd(int breakerId, int tripUnitId)
    {
      string query = @"SELECT CBLinkId from CircuitBreaker where CBBreakerId=? and CBTripUnitId=?";

      List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBBREAKERID", breakerId));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBTRIPUNITID", tripUnitId));

      return (int)RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(query, queryParam);
    }


    /// <summary>
    /// Reads the NoVigiAllowed column of one breaker. The scalar must be a boxed bool for the cast
    /// to succeed.
    /// </summary>
    public static bool NoVigiAllowed(int breakerId)
    {
      string query = @"
                    SELECT CBBreaker.NoVigiAllowed
                    FROM CBBreaker
                    WHERE CBBreaker.CBBreakerId = ?";

      List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_BREAKERID", breakerId));

      return (bool)RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(query, queryParam);
    }

    /// <summary>
    /// Returns the first normalized trip unit rating strictly above iDim, or double.MaxValue when
    /// there is none.
    /// </summary>
    public static double GetMaximumFixedTripUnitRating(double iDim)
    {

      double rating = 0;

      rating = CircuitBreakerSearch.NormalizedTripUnitRatings.Where(value => value > iDim).FirstOrDefault();
      if (rating != 0)
      {
        return rating;
      }
      else
      {
        return double.MaxValue;
      }
    }

    /// <summary>
    /// Uncached. GetDataFromBase reads the arguments by index in this order: voltage, then upstream
    /// breaker, then ikmax.
    /// </summary>
    public static DataTable GetFiliationLinkByVoltageAndUpstreamBreaker(double voltage, string upstreamBreaker, double ikmax)
    {

      return GetData(RequestCodeName.GetFiliationByUpstreamCBAndVoltage, false, voltage, upstreamBreaker, ikmax);
    }

    /// <summary>
    /// Passes voltage, then the L2 breaker, then the L1 breaker, then ikmax. The two breaker
    /// positions must not be swapped, because the SQL compares UpCBBreakerL2 before UpCBBreakerL1.
    /// </summary>
    public static DataTable GetFiliationLinkByVoltageAndTwoUpstreamBreaker(double voltage, string upstreamBreakerL2, string upstreamBreakerL1, double ikmax)
    {

      return GetData(RequestCodeName.GetFiliationByTwoUpstreamCBAndVoltage, false, voltage, upstreamBreakerL2, upstreamBreakerL1, ikmax);
    }

    /// <summary>
    /// Uses the fuse table. The order is still voltage, fuse type, ikmax; GetDataFromBase rebinds
    /// them to the fuse query's own mark order.
    /// </summary>
    public static DataTable GetFiliationLinkByVoltageAndUpstreamFuse(double voltage, string upstreamFuseType, double ikmax)
    {

      return GetData(RequestCodeName.GetFiliationByUpstreamFuseAndVoltage, false, voltage, upstreamFuseType, ikmax);
    }

    /// <summary>
    /// Loads the allowed breaker/trip-unit pairs for one transformer and voltage through the cache,
    /// then looks for an exact pair. Both id columns must hold boxed ints.
    /// </summary>
    public static bool isCircuitBreakerAllowedWithTransformerLV(double voltage, int lvTransformerId, int breakerId, int tripUnitId)
    {
      return (from relation in GetData(RequestCodeName.GetCircuitBreakerLvTransformerTable, true, voltage, lvTransformerId).Select()
              where (int)relation["TRANSFOLVTOCB_BreakerId"] == breakerId && (int)relation["TRANSFOLVTOCB_TripUnitId"] == tripUnitId
              select relation).Any();
    }

    /// <summary>
    /// Returns the same cached table that the bool overload filters, so a caller can test many
    /// pairs from one lookup.
    /// </summary>
    public static DataTable isCircuitBreakerAllowedWithTransformerLV(double voltage, int lvTransformerId)
    {
      return GetData(RequestCodeName.GetCircuitBreakerLvTransformerTable, true, voltage, lvTransformerId);
    }

    public static bool isCircuitBreakerAllowedWithUpstreamUps(int upsId, int breakerId, int tripUnitId, double TU_rating)
    {
      return (from relation in GetData(RequestCodeName.GetOutputCircuitBreakerUpsTable, true, upsId).Select()
              where (int)relation["Output_Ups_CBId"] == breakerId && (int)relation["Output_Ups_TUId"] == tripUnitId && TU_rating <= BaseRuntimeDatabase.ToDouble(relation["Output_Ups_TURating"], -1)
              select relation).Any();
    }

    /// <summary>
    /// Returns the whole cached output-side table for the UPS, for callers that match the pairs
    /// themselves.
    /// </summary>
    public static DataTable isCircuitBreakerAllowedWithUpstreamUps(int upsId)
    {
      return GetData(RequestCodeName.GetOutputCircuitBreakerUpsTable, true, upsId);
    }

    /// <summary>
    /// Checks the input-side links of the UPS. The rating column is named in lowercase here;
    /// DataRow lookup falls back to a case-insensitive match, so it finds Input_Ups_TURating.
    /// </summary>
    public static bool isCircuitBreakerAllowedWithDownstreamUps(int upsId, int breakerId, int tripUnitId, double TU_rating)
    {
      return (from relation in GetData(RequestCodeName.GetInputCircuitBreakerUpsTable, true, upsId).Select()
              where (int)relation["Input_Ups_CBId"] == breakerId && (int)relation["Input_Ups_TUId"] == tripUnitId && TU_rating <= BaseRuntimeDatabase.ToDouble(relation["input_Ups_TURating"], -1)
              select relation).Any();
    }

    /// <summary>
    /// Returns the whole cached input-side table for the UPS.
    /// </summary>
    public static DataTable isCircuitBreakerAllowedWithDownstreamUps(int upsId)
    {
      return GetData(RequestCodeName.GetInputCircuitBreakerUpsTable, true, upsId);
    }

    /// <summary>
    /// Copies every preloaded breaker range row into a new list with no filtering, so changing the
    /// list does not affect the source table.
    /// </summary>
    public static List<DataRow> SelectActiveBreakerRanges()
    {
      return (from row in CircuitBreakerSearch.BreakerRangeItems.AsEnumerable()
              select row).ToList<DataRow>();
    }

    /// <summary>
    /// Queries one breaker range and its trip unit families, then applies the same in-memory rules
    /// as GetCircuitBreakersOptimized.
    /// </summary>
    public static IEnumerable<DataRow> GetCircuitBreakersFromBreakerRangeAndTripUnitFamily(DataRow drRange, RangeCircuitBreakerTripUnitCoupleDictionary theRangeCircuitBreakerTripUnitCoupleDictionary, bool isMotorMechanismRequired, double iSizePhase, double margin, IProtectApplication applicationType, bool isCurrentTooWeakForAllRange)
    {

      DataTable dtResult = null;

      // drRange must carry BREAKERRANGE_RangeId as a boxed int.
      int rangeId = (int)drRange["BREAKERRANGE_RangeId"];

      int applicationFlags = nearestpower2((int)applicationType);

      // Uncached. The argument order (range id, iSizePhase, margin, exponent, flag) is the index
      // order that the GetCircuitBreakersByRangeAndTUFamily case reads and casts.
      dtResult = GetData(RequestCodeName.GetCircuitBreakersByRangeAndTUFamily, false, rangeId, iSizePhase, margin, applicationFlags, isCurrentTooWeakForAllRange);

      return FilterCircuitBreakerDatarow(iSizePhase, dtResult, isMotorMechanismRequired, theRangeCircuitBreakerTripUnitCoupleDictionary);

    }

    /// <summary>
    /// Returns the RCD rows that apply to the given breakers, together with every standalone RCD
    /// row.
    /// </summary>
    public static IEnumerable<DataRow> GetDDRByBreakersId(IEnumerable<DataRow> dt, int cbRangeId)
    {
      // Used as a set of breaker ids; the stored 0 values are never read. Repeated ids in dt are
      // added only once.
      Dictionary<int, int> breakerIdList = new Dictionary<int, int>();

      foreach (DataRow dr in dt)
      {
        int key = (int)dr["BREAKER_BreakerId"];
        if (!breakerIdList.ContainsKey(key))
        {
          breakerIdList.Add((int)dr["BREAKER_BreakerId"], 0);
        }
      }

      // The range id becomes part of the GetData cache key, so each range gets its own cache
      // entry.
      DataTable dtResult1 = GetRcdToBreakerTable(cbRangeId);
      List<DataRow> dataRows = new List<DataRow>();
      foreach (DataRow dr in dtResult1.Rows)
      {
        // Rows with id -1 come from the standalone half of the RCD union and are always kept;
        // integrated rows are kept only for breakers in the set.
        if ((int)dr["RCD_BreakerId"] == -1 || breakerIdList.ContainsKey((int)dr["RCD_BreakerId"]))
        {
          dataRows.Add(dr);
        }
      }

      return dataRows;
    }


    /// <summary>
    /// Returns one breaker's ICC from the cached set for this voltage and standard, or NaN when the
    /// breaker has no row. An InvalidOperationException during the search also gives NaN.
    /// </summary>
    public static double LoadBreakingCapacityData(double voltage, SwitchgearStandardTypeOf usage, int breakerId)
    {
      IEnumerable<DataRow> listRows = LoadBreakingCapacityData(voltage, usage);
      try
      {
        DataRow value = listRows.FirstOrDefault(row => (int)row["BREAKINGCAPACITY_BreakerId"] == breakerId);

        if (value != null)
        {
          // The column is unboxed as int and then widened to double, so it must hold a boxed int.
          return (int)value["BREAKINGCAPACITY_ICC"];
        }
        else
        {
          return double.NaN;
        }
      }
      catch (InvalidOperationException)
      {
        return double.NaN;
      }
    }

    /// <summary>
    /// Returns one ICC row per breaker for a voltage and standard, cached per calling method.
    /// </summary>
    public static IEnumerable<DataRow> LoadBreakingCapacityData(double voltage, SwitchgearStandardTypeOf usage)
    {
      // The caller's method name is part of the cache entry name. The same voltage and standard
      // requested from two different methods are therefore queried and stored separately.
      string callerName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
      // The key pairs this method's parameter list with the values as text, using invariant
      // formatting for the voltage. For example, 400.0 becomes "400".
      string parameterKey = BaseCacheManager.BuildParameterKey(((MethodInfo)MethodInfo.GetCurrentMethod()).GetParameters(), new object[] { 
                voltage.ToString(CultureInfo.InvariantCulture), 
                usage.ToString()});

      IEnumerable<DataRow> result =
            RuntimeDatabaseManager.ObjectDataCatchManager.RetrieveCachedObject("CircuitBreakerRuntimeDatabase", "LoadBreakingCapacityData_" + callerName, true, parameterKey) as IEnumerable<DataRow>;
      if (result == null)
      {
        List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
        string query;
        // IEC reads Icu and Ics from the Icu table; any other standard reads Icn with Ics fixed at
        // 0. Both variants alias to the same column names, so callers handle either shape alike.
        if (usage == SwitchgearStandardTypeOf.IEC)
        {
          // Only VoltageMax >= voltage is required. The inner ORDER BY sorts each breaker's bands
          // before First() takes one value per breaker. For example, with bands 220–240 and
          // 380–415, a voltage of 400 leaves only 380–415. A voltage of 230 leaves both, and
          // 220–240 sorts first.
          query = @"
                    select BREAKINGCAPACITY_BreakerId,
                            first(BREAKINGCAPACITY_ICC) as BREAKINGCAPACITY_ICC,
                            first(BREAKINGCAPACITY_Ics) as BREAKINGCAPACITY_Ics,
                            first(VoltageMin) as VoltageMin,
                            first(VoltageMax) as VoltageMax
                    from (
                            SELECT
                            CBBreakingCapacityIcu.CBBreakerId as BREAKINGCAPACITY_BreakerId,
                            CBBreakingCapacityIcu.Icu as BREAKINGCAPACITY_ICC,
                            CBBreakingCapacityIcu.Ics as BREAKINGCAPACITY_Ics,
                            CBBreakingCapacityIcu.VoltageMin,
                            CBBreakingCapacityIcu.VoltageMax
                        FROM
                            CBBreakingCapacityIcu 
                        WHERE 
                                CBBreakingCapacityIcu.VoltageMax >= ?
                        ORDER BY 
                            CBBreakingCapacityIcu.CBBreakerId,
                            CBBreakingCapacityIcu.VoltageMin,
                            CBBreakingCapacityIcu.VoltageMax
                            )
                        GROUP BY 
                            BREAKINGCAPACITY_BreakerId
                        ";

          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMax", voltage));
        }
        else
        {
          query = @"
                     select cbbreakerId as BREAKINGCAPACITY_BreakerId,
                            first(Icn) as BREAKINGCAPACITY_ICC,
                            0 as BREAKINGCAPACITY_Ics,
                            first(vmin) as VoltageMin,
                            first(vmax) as VoltageMax
                    from (
                       SELECT 
                            cbbreakerId,
                            Icn,
                            voltagemin as vmin,
                            voltagemax as vmax
                        FROM CBBreakingCapacityIcn 
                        WHERE 
                            VoltageMax >= ?
                        ORDER BY 
                            CBBreakerId,
                            VoltageMin,
                            VoltageMax
                            )
                        GROUP BY 
                            cbbreakerId
                        ";


          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMax", voltage));
        }

        // Select() with no filter returns all rows as an array, and that array is what gets cached
        // and returned.
        result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryParam).Select();
        RuntimeDatabaseManager.ObjectDataCatchManager.AddCachedObject("CircuitBreakerRuntimeDatabase", "LoadBreakingCapacityData_" + callerName, result, parameterKey);
      }

      return result;
    }

    /// <summary>
    /// Follows the same cached pattern as LoadBreakingCapacityData, but on the single-pole capacity
    /// table. It exposes the value as BREAKER_OnePoleIcc.
    /// </summary>
    public static IEnumerable<DataRow> LoadOnPoleBreakingCapacityData(double voltage)
    {
      string callerName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
      string parameterKey = BaseCacheManager.BuildParameterKey(((MethodInfo)MethodInfo.GetCurrentMethod()).GetParameters(), new object[] { 
                voltage.ToString(CultureInfo.InvariantCulture)});

      IEnumerable<DataRow> result =
            RuntimeDatabaseManager.ObjectDataCatchManager.RetrieveCachedObject("CircuitBreakerRuntimeDatabase", "LoadOnPoleBreakingCapacityData_" + callerName, true, parameterKey) as IEnumerable<DataRow>;
      if (result == null)
      {
        List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
        // Applies the same VoltageMax >= voltage test and the same per-breaker First() grouping as
        // the ICC queries.
        const string query = @"
                    SELECT  BREAKINGCAPACITY_BreakerId,
                            first(OnePoleBreakingCapacity) as BREAKER_OnePoleIcc,
                            first( CBBreakingCapacityUni.VoltageMin) as VoltageMin,
                            first(CBBreakingCapacityUni.VoltageMax) as VoltageMax
                    from(
                            SELECT CBBreakingCapacityUni.CBBreakerId as BREAKINGCAPACITY_BreakerId,
                                   CBBreakingCapacityUni.OnePoleBreakingCapacity ,
                                   CBBreakingCapacityUni.VoltageMin, 
                                   CBBreakingCapacityUni.VoltageMax 
                            FROM   CBBreakingCapacityUni
                            WHERE  CBBreakingCapacityUni.VoltageMax>=?
                            ORDER BY 
                                    CBBreakingCapacityUni.CBBreakerId,
                                    CBBreakingCapacityUni.VoltageMin,
                                    CBBreakingCapacityUni.VoltageMax
                                    )
                        GROUP BY 
                            BREAKINGCAPACITY_BreakerId
                        ";

        queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMax", voltage));
        result = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryParam).Select();

        RuntimeDatabaseManager.ObjectDataCatchManager.AddCachedObject("CircuitBreakerRuntimeDatabase", "LoadOnPoleBreakingCapacityData_" + callerName, result, parameterKey);
      }

      return result;
    }

    /// <summary>
    /// Keeps thermal protection settings for the trip unit that either name this breaker or carry
    /// -1, which applies to any breaker.
    /// </summary>
    public static List<DataRow> GetDeviceSettingsThermalProtectionByBreakerIdAndTripUnitId(int breakerId, int tripUnitId)
    {
      return (from row in CircuitBreakerSearch.ThermalProtectionItems.AsEnumerable()
              where (((int)row["DEVICESETTING_BreakerId"] == breakerId || (int)row["DEVICESETTING_BreakerId"] == -1) && (int)row["DEVICESETTING_TripUnitId"] == tripUnitId)
              select row).ToList<DataRow>();
    }

    /// <summary>
    /// Reads N values from the columns DEVICESETTING_Value1 through DEVICESETTING_ValueN, where N
    /// is the count stored as text in DEVICESETTING_SettingValueType.
    /// </summary>
    public static List<double> GetIrValuesFromDatarow(DataRow dr)
    {
      List<double> irValues = new List<double>();
      string settingValueType = (string)dr["DEVICESETTING_SettingValueType"];
      string range = "DEVICESETTING_Value";
      // For example, "3" reads Value1, Value2 and Value3, while "0" returns an empty list. A
      // non-numeric text makes int.Parse throw FormatException. Each value column must hold a
      // boxed double.
      for (int position = 1; position <= int.Parse(settingValueType, CultureInfo.InvariantCulture); position++)
      {
        irValues.Add((double)dr[range + position.ToString()]);
      }

      return irValues;
    }

    /// <summary>
    /// Runs a coded request with or without the database cache. The whereQuery items are passed
    /// positionally to GetDataFromBase.
    /// </summary>
    private static DataTable GetData(RequestCodeName requestCodeName, bool isResultCachingEnabled, params object[] whereQuery)
    {

      if (isResultCachingEnabled)
      {
        // Frame 1 is the method that called GetData, such as GetRcdToBreakerTable, so each calling
        // method keeps its own cache entries.
        string callerName = new System.Diagnostics.StackTrace().GetFrame(1).GetMethod().Name;
        // The key combines the request code, the caching flag and the whereQuery values rendered
        // as text. Calls with different values therefore get separate entries.
        string parameterKey = BaseCacheManager.BuildParameterKey(((MethodInfo)MethodInfo.GetCurrentMethod()).GetParameters(), requestCodeName.ToString(), isResultCachingEnabled.ToString(), ComponentRuntimeDatabase.ObjectArrayToString(whereQuery));
        DataTable result = RuntimeDatabaseManager.DatabaseDataCatchManager.RetrieveCachedObject("CircuitBreakerRuntimeDatabase", "LoadDataFromBase_" + callerName, true, parameterKey);
        if (result == null)
        {
          result = GetDataFromBase(requestCodeName, whereQuery);
          RuntimeDatabaseManager.DatabaseDataCatchManager.AddCachedObject("CircuitBreakerRuntimeDatabase", "LoadDataFromBase_" + callerName, result, parameterKey);
        }

        return result;
      }
      else
      {
        // The uncached path queries the database on every call.
        return GetDataFromBase(requestCodeName, whereQuery);
      }


    }

    /// <summary>
    /// Groups the filtered motor starter records into range id, then breaker id, then trip unit id,
    /// then the list of records. This is the nested dictionary that FilterCircuitBreakerDatarow
    /// consults.
    /// </summary>
    public static RangeCircuitBreakerTripUnitCoupleDictionary ReadCbTripunitForMotors(MotorStarterSizingWishes theMotorStarterSizingWishes)
    {

      MotorStarterDataList result = MotorStarterRuntimeDatabase.ReadMotorStarterFullDataFiltered(theMotorStarterSizingWishes);

      RangeCircuitBreakerTripUnitCoupleDictionary rangeCircuitBreakerTripUnitCoupleDictionary = new RangeCircuitBreakerTripUnitCoupleDictionary();
      // Each level is created the first time its id appears. Later records with the same triple
      // are appended to the existing list, so no record is lost.
      foreach (MotorStarterData motorStarterData in result)
      {
        CircuitBreakerTripUnitCoupleDictionary circuitBreakerTripUnitCoupleDictionary = null;
        if (!rangeCircuitBreakerTripUnitCoupleDictionary.ContainsKey(motorStarterData.CBreakerRangeId))
        {
          circuitBreakerTripUnitCoupleDictionary = new CircuitBreakerTripUnitCoupleDictionary();
          rangeCircuitBreakerTripUnitCoupleDictionary.Add(motorStarterData.CBreakerRangeId, circuitBreakerTripUnitCoupleDictionary);
        }
        else
        {
          circuitBreakerTripUnitCoupleDictionary = rangeCircuitBreakerTripUnitCoupleDictionary[motorStarterData.CBreakerRangeId];
        }
        TripUnitDatabaseIdDictionary tripUnitDatabaseIdDictionary = null;
        if (!circuitBreakerTripUnitCoupleDictionary.ContainsKey(motorStarterData.CBreakerId))
        {
          tripUnitDatabaseIdDictionary = new TripUnitDatabaseIdDictionary();
          circuitBreakerTripUnitCoupleDictionary.Add(motorStarterData.CBreakerId, tripUnitDatabaseIdDictionary);
        }
        else
        {
          tripUnitDatabaseIdDictionary = circuitBreakerTripUnitCoupleDictionary[motorStarterData.CBreakerId];
        }

        MotorStarterDataList motorStarterDataList = null;
        if (!tripUnitDatabaseIdDictionary.ContainsKey(motorStarterData.CbTripUnitId))
        {
          motorStarterDataList = new MotorStarterDataList();
          tripUnitDatabaseIdDictionary.Add(motorStarterData.CbTripUnitId, motorStarterDataList);
        }
        else
        {
          motorStarterDataList = tripUnitDatabaseIdDictionary[motorStarterData.CbTripUnitId];
        }

        motorStarterDataList.Add(motorStarterData);
      }

      return rangeCircuitBreakerTripUnitCoupleDictionary;
    }

    /// <summary>
    /// Fetches the breakers linked to the downstream surge arrester's associated protections. The
    /// query is filtered by application bit, standard and voltage.
    /// </summary>
    public static IEnumerable<DataRow> GetCircuitBreakersFromBySPDToCBLink(CircuitBreakerSizingWishes sizingWishes)
    {
      int applicationFlags = nearestpower2((int)sizingWishes.ApplicationType);

      bool isIndustrial = sizingWishes.Usage == SwitchgearStandardTypeOf.IEC;

      // The order (protection list, exponent, industrial flag, voltage) is the index order that
      // the GetCircuitBreakersBySPDToCBLink case reads. The first item must be a
      // List<AssociatedProtection>.
      return GetData(RequestCodeName.GetCircuitBreakersBySPDToCBLink, false, sizingWishes.DownstreamSurgeArresterSolution, applicationFlags, isIndustrial, sizingWishes.Voltage).AsEnumerable();
    }

    /// <summary>
    /// Maps breaker id text to the first parsed single-pole capacity stored for it.
    /// GetSinglePoleBreakingCapacityValue fills it.
    /// </summary>
    public static Dictionary<String, Double> DictOnePoleBreakingCapacityKeyValuePairs = new Dictionary<String, Double>();

    /// <summary>
    /// Returns the single-pole capacity as text for one breaker at one network voltage. It also
    /// records the first numeric value for the breaker in DictOnePoleBreakingCapacityKeyValuePairs.
    /// </summary>
    public static String GetSinglePoleBreakingCapacityValue(String circuitBreakerID, double networkVoltage)
    {
      List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
      string query = string.Empty;

      // BETWEEN includes both ends, so a voltage equal to VoltageMin or VoltageMax matches. The
      // parameters follow the mark order: breaker id, then voltage.
      query = @" SELECT OnePoleBreakingCapacity
                        FROM CBBreakingCapacityUni
                        WHERE CBBreakerId = ?
                        AND ? BETWEEN VoltageMin AND VoltageMax";

      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CBBreakerId", circuitBreakerID));
      queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_NetwokVoltage", networkVoltage));

      object singlePoleBreakingCapacity = RuntimeDatabaseManager.KernelManager.ExecuteQueryToScalar(query, queryParam);
      // Only the first value stored per breaker id is kept. A later call at another voltage
      // returns the new value but leaves the dictionary unchanged.
      if (!DictOnePoleBreakingCapacityKeyValuePairs.ContainsKey(circuitBreakerID))
      {
        double value = 0;
        // TryParse uses the current culture. A null or DBNull scalar becomes text that does not
        // parse, so nothing is stored for it.
        if (double.TryParse(Convert.ToString(singlePoleBreakingCapacity), out value))
          DictOnePoleBreakingCapacityKeyValuePairs.Add(circuitBreakerID, value);
      }

      return Convert.ToString(singlePoleBreakingCapacity);
    }

    #region Private Method

    /// <summary>
    /// Maps each request code to its SQL text and binds the whereQuery items by index. Each case
    /// must add its parameters in the order its "?" marks appear.
    /// </summary>
    private static DataTable GetDataFromBase(RequestCodeName requestCodeName, params object[] whereQuery)
    {
      List<IDbDataParameter> queryParam = new List<IDbDataParameter>();
      string query;
      switch (requestCodeName)
      {
        case RequestCodeName.GetInputCircuitBreakerUpsTable:
          query = @"
SELECT  
UPSTOCB.UpsId,
CIRCUITBREAKER.CBBreakerId as Input_Ups_CBId,
CIRCUITBREAKER.CBTripUnitId as Input_Ups_TUId, 
UPSTOCB.InputTripUnitRating as Input_Ups_TURating
FROM UpsToCircuitBreaker AS UPSTOCB 
INNER JOIN CircuitBreaker AS CIRCUITBREAKER
                          ON (UPSTOCB.InputCBLinkID = CIRCUITBREAKER.CBLinkId) 
WHERE UPSTOCB.UpsId = ? ;";
          // whereQuery[0] is the UPS id, the query's only mark.
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSID", whereQuery[0]));
          break;
        case RequestCodeName.GetOutputCircuitBreakerUpsTable:
          query = @"
SELECT  
UPSTOCB.UpsId,
CIRCUITBREAKER.CBBreakerId as Output_Ups_CBId,
CIRCUITBREAKER.CBTripUnitId as Output_Ups_TUId, 
UPSTOCB.OutputTripUnitRating as Output_Ups_TURating
FROM UpsToCircuitBreaker AS UPSTOCB 
INNER JOIN CircuitBreaker AS CIRCUITBREAKER
                          ON (UPSTOCB.OutputCBLinkID = CIRCUITBREAKER.CBLinkId) 
WHERE UPSTOCB.UpsId = ? ;";
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSID", whereQuery[0]));
          break;
        case RequestCodeName.GetCircuitBreakerLvTransformerTable:
          query = @"
SELECT
    TRANSFOLVTOCB.CBBreakerId as TRANSFOLVTOCB_BreakerId,
    TRANSFOLVTOCB.CBTripUnitId as TRANSFOLVTOCB_TripUnitId
FROM
    TransformerLVLVToCircuitBreaker as TRANSFOLVTOCB
WHERE
    TRANSFOLVTOCB.TransformerLVLVId = ?
    AND TRANSFOLVTOCB.VoltageMin <= ?
    AND TRANSFOLVTOCB.VoltageMax >= ?";
          // The transformer id (whereQuery[1]) is bound first because the WHERE clause tests it
          // first. The voltage (whereQuery[0]) follows twice, once for each bound of the band.
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_LVTRANSFOID", whereQuery[1]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", whereQuery[0]));
          break;
        // Unlike GetCircuitBreakersOptimized, this query has no trip unit rating window. It tests
        // TUFAMILY.RatingMax, restricts the breakers to one range, and applies no voltage or
        // standard filter.
        case RequestCodeName.GetCircuitBreakersByRangeAndTUFamily:
          query = @"SELECT
BREAKERRANGE.Range AS BREAKERRANGE_Range,
BREAKERRANGE.MarketingOrder AS BREAKERRANGE_MarketingOrder,	
BREAKERRANGE.ApplicationFlags as BREAKERRANGE_ApplicationCapacity,
BREAKER.CBBreakerId AS BREAKER_BreakerId,
BREAKER.CBBreakerRangeId AS BREAKER_RangeId, 
	BREAKER.Industrial AS BREAKER_Industrial, 
	BREAKER.HouseHoldOrAnalog AS BREAKER_HouseHoldOrAnalog, 
	BREAKER.VoltageMin AS BREAKER_UMin, 
	BREAKER.VoltageMax AS BREAKER_UMax,
	BREAKER.SettingMin AS BREAKER_SettingMin,
	BREAKER.Rating AS BREAKER_Rating, 
	BREAKER.InterruptedPoles AS BREAKER_InterruptedPoles,
	BREAKER.WithDrawable as BREAKER_Withdrawable,
	BREAKER.Designation as BREAKER_Designation,
    BREAKER.CurveType as BREAKER_CurveType,
    BREAKER.MotorMechanism as BREAKER_MotorMechanism,
    BREAKER.BreakingCapacityOrder as BREAKER_BreakingCapacityOrder,
    BREAKER.NoVigiAllowed as BREAKER_NoVigiAllowed,
    BREAKER.CaseSize as CBCaseSize,
    -1.0 as BREAKER_Ics,
	-1.0 as BREAKER_Icc,
    -1.0 as BREAKER_EnhancedIcc,
    -1.0 as BREAKER_OnePoleIcc,
    TU.CBTripUnitId AS TU_TripUnitId,
	TU.Designation AS TU_Designation,
	TU.SettingMin AS TU_SettingMin,
	TU.Rating AS TU_Rating, 
	TU.DetectedPoles AS TU_DetectedPoles, 
	TU.ApplicationFlags AS TU_ApplicationFlags, 
	TU.MesureFlags AS TU_MesureFlags,
    TU.NeutralTypeFlags AS TU_NeutralTypeFlags,
    TU.CBTripUnitFamilyId AS TUFAMILY_FamilyId,
TU.GroundFault AS TU_GroundFault,
TU.NoThermalProtection AS TU_NoThermalProtection,
TU.Options AS TU_Options,
TU.OptionOrder AS TU_OptionOrder,
TU.FeederMarketingOrder AS TU_FeederMarketingOrder,
TU.IncomerMarketingOrder AS TU_IncomerMarketingOrder,
TU.DDRFeederMarketingOrder AS TU_DDRFeederMarketingOrder,
TU.DDRIncomerMarketingOrder AS TU_DDRIncomerMarketingOrder,
TU.Group AS TU_Group,
	null AS RCD_RCDId,
	null AS RCD_Integration,
	CBOOL(false) AS WARNING_ON_NBPOLE,
	CBOOL(false) AS WARNING_ON_ICC,
	CBOOL(false) AS WARNING_ON_ONEPOLECAPACITY_IT_2P2D,
	CBOOL(false) AS WARNING_ON_FILIATION,
	CBOOL(false) AS WARNING_ON_CEP,
	CBOOL(false) AS WARNING_ON_SWITCHBOARD,
	CBOOL(false) AS WARNING_ON_FILIATION_LVLVTRANSFORMER,
	0 AS WARNING_COUNT,
	CDBL(0.0) AS TECH_CalculatedIr
FROM 
CBBreakerRange AS BREAKERRANGE
INNER JOIN ( CBBreaker AS BREAKER 
  INNER JOIN ( CircuitBreaker AS CIRCUITBREAKER 
    INNER JOIN ( CBTripUnit AS TU INNER JOIN CBTripUnitFamily AS TUFAMILY ON
        (
            TUFAMILY.CBTripUnitFamilyId = TU.CBTripUnitFamilyId AND
            TUFAMILY.Old = 0 AND
            (? OR TUFAMILY.SettingMin <= ?) AND
            TUFAMILY.RatingMax >= ? AND
            (( TUFAMILY.ApplicationFlags mod 2^?) - (TUFAMILY.applicationFlags mod 2^?))<> 0 
        )
    ) ON ( CIRCUITBREAKER.CBTripUnitId = TU.CBTripUnitId )
  ) ON ( BREAKER.CBBreakerId = CIRCUITBREAKER.CBBreakerId 
         AND BREAKER.CBBreakerRangeId = ?
         AND BREAKER.Rating >= ? )
) ON ( BREAKER.CBBreakerRangeId = BREAKERRANGE.CBBreakerRangeId )
";

          // The indexes are 0 range id, 1 iSizePhase, 2 margin, 3 exponent and 4 flag. The casts
          // need exactly boxed doubles at 1 and 2, an int at 3 and a bool at 4. The SettingMin
          // test is switched off when the flag is true or the exponent is 5.
          bool isHighVoltage = ((bool)whereQuery[4]) || Math.Pow(2, (int)whereQuery[3]) == 32;
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_DisableSETTINGMIN", isHighVoltage));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_SETTINGMIN", (double)whereQuery[1] + (double)whereQuery[2]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_RATING", (double)whereQuery[1]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_FLAG1", (int)whereQuery[3] + 1));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_FLAG2", whereQuery[3]));
          // The range id comes before the breaker's minimum rating, following the order of the
          // middle ON clause.
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_RANGEID", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_RANGERATING", whereQuery[1]));

          break;
        case RequestCodeName.GetBtsRangeBreaker:
          // Has no parameters and returns the whole table; IsBreakerAllowedWithBTS caches it and
          // filters it in memory.
          query = @"
SELECT 
BtsToCBBreakerRange.BtsRangeId, 
BtsToCBBreakerRange.CBBreakerRangeId, 
BtsToCBBreakerRange.CBCaseSize, 
BtsToCBBreakerRange.MaxCircuitBreaker
FROM BtsToCBBreakerRange";
          break;
        case RequestCodeName.GetFiliationByUpstreamCBAndVoltage:
          // The FranceNfc setting adds the CBwithRCD and IsHeader columns to the result. Both
          // variants take the same four parameters in the same order.
          if (ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc")
          {
            query = @"
SELECT
    UpCBBreaker as FILIATION_UpCBBreaker,
    UPCBTripUnitRatingMin as FILIATION_UPCBTripUnitRatingMin,
    UPCBTripUnitRatingMax as FILIATION_UPCBTripUnitRatingMax,
    DownCBBreaker as FILIATION_DownCBBreaker,
    DownCBTripUnitRatingMin as FILIATION_DownCBTripUnitRatingMin,
    DownCBTripUnitRatingMax as FILIATION_DownCBTripUnitRatingMax,
    VoltageMin as FILIATION_VoltageMin,
    VoltageMax as FILIATION_VoltageMax,
    EnhancedBrkCap as FILIATION_EnhancedBrkCap,
    CBwithRCD as FILIATION_CBWithRCD,
    IsHeader as FILIATION_IsHeader

FROM
    CascadingCBCB
WHERE

    VoltageMin <= ? AND
    VoltageMax >= ? AND
    UpCBBreaker = ? AND
    EnhancedBrkCap >= ?
";
          }
          else
          {
            query = @"
SELECT
    UpCBBreaker as FILIATION_UpCBBreaker,
    UPCBTripUnitRatingMin as FILIATION_UPCBTripUnitRatingMin,
    UPCBTripUnitRatingMax as FILIATION_UPCBTripUnitRatingMax,
    DownCBBreaker as FILIATION_DownCBBreaker,
    DownCBTripUnitRatingMin as FILIATION_DownCBTripUnitRatingMin,
    DownCBTripUnitRatingMax as FILIATION_DownCBTripUnitRatingMax,
    VoltageMin as FILIATION_VoltageMin,
    VoltageMax as FILIATION_VoltageMax,
    EnhancedBrkCap as FILIATION_EnhancedBrkCap

FROM
    CascadingCBCB
WHERE

    VoltageMin <= ? AND
    VoltageMax >= ? AND
    UpCBBreaker = ? AND
    EnhancedBrkCap >= ?
";
          }
          // The voltage is bound twice so that it lies within the band. The upstream breaker
          // follows, then ikmax, which EnhancedBrkCap must reach or exceed.
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSTREAMBREAKERID", whereQuery[1]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IKMAX", whereQuery[2]));

          break;
        case RequestCodeName.GetFiliationByTwoUpstreamCBAndVoltage:
          // Matches two upstream levels at once. The parameters run voltage, voltage, L2 breaker,
          // L1 breaker, ikmax.
          query = @"
SELECT
    UpCBBreakerL2 as FILIATION_UpCBBreakerL2,
    UPCBTripUnitRatingMinL2 as FILIATION_UPCBTripUnitRatingMin2,
    UPCBTripUnitRatingMaxL2 as FILIATION_UPCBTripUnitRatingMax2,
    UpCBBreakerL1 as FILIATION_UpCBBreakerL1,
    UPCBTripUnitRatingMinL1 as FILIATION_UPCBTripUnitRatingMin,
    UPCBTripUnitRatingMaxL1 as FILIATION_UPCBTripUnitRatingMax,
    DownCBBreaker as FILIATION_DownCBBreaker,
    DownCBTripUnitRatingMin as FILIATION_DownCBTripUnitRatingMin,
    DownCBTripUnitRatingMax as FILIATION_DownCBTripUnitRatingMax,
    VoltageMin as FILIATION_VoltageMin,
    VoltageMax as FILIATION_VoltageMax,
    EnhancedBrkCap as FILIATION_EnhancedBrkCap
FROM
    CascadingCBCB2levels
WHERE

    VoltageMin <= ? AND
    VoltageMax >= ? AND
    UpCBBreakerL2 = ? AND
    UpCBBreakerL1 = ? AND
    EnhancedBrkCap >= ?
";
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSTREAMBREAKERIDL2", whereQuery[1]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UPSTREAMBREAKERIDL1", whereQuery[2]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IKMAX", whereQuery[3]));

          break;
        case RequestCodeName.GetFiliationByUpstreamFuseAndVoltage:
          // Returns fuse cascading rows under the same FILIATION_ column names as breaker rows, so
          // callers can read both tables alike.
          query = @"
SELECT CascadingFuseCB.UpFuse AS FILIATION_UpCBBreaker, 
CascadingFuseCB.UPFuseRatingMin AS FILIATION_UPCBTripUnitRatingMin, 
CascadingFuseCB.UPFuseRatingMax AS FILIATION_UPCBTripUnitRatingMax, 
CascadingFuseCB.DownCBBreaker AS FILIATION_DownCBBreaker, 
CascadingFuseCB.DownCBTripUnitRatingMin AS FILIATION_DownCBTripUnitRatingMin, 
CascadingFuseCB.DownCBTripUnitRatingMax AS FILIATION_DownCBTripUnitRatingMax, 
CascadingFuseCB.VoltageMin AS FILIATION_VoltageMin, CascadingFuseCB.VoltageMax AS FILIATION_VoltageMax, 
CascadingFuseCB.EnhancedBrkCap AS FILIATION_EnhancedBrkCap
FROM CascadingFuseCB
WHERE (((CascadingFuseCB.UpFuse)=?) 
AND ((CascadingFuseCB.VoltageMin)<=?) 
AND ((CascadingFuseCB.VoltageMax)>=?) 
AND ((CascadingFuseCB.EnhancedBrkCap)>=?))
";

          // The fuse type is bound first because this WHERE clause tests UpFuse before the voltage
          // band.
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_UpstreamFuseType", whereQuery[1]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", whereQuery[0]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IKMAX", whereQuery[2]));
          break;
        case RequestCodeName.GetRcdToBreaker:
          // The first half lists RCDs integrated with a breaker/trip-unit pair, with
          // RCD_Integration true. The second half lists RCDs not integrated with any breaker, with
          // ids -1 and RCD_Integration false.
          query = @"
SELECT
  RCDTOBREAKER.RCDId as RCD_RCDId,
  RCDTOBREAKER.CBBreakerId as RCD_BreakerId,
  RCDTOBREAKER.CBTripUnitId as RCD_TripUnitId,
  cbool(true) as RCD_Integration
FROM RcdToBreaker AS RCDTOBREAKER
UNION ALL SELECT
  RCD.RCDId as RCD_RCDId,
  -1 as RCD_BreakerId,
  -1 as RCD_TripUnitId,
  cbool(false) as RCD_Integration
FROM Rcd 
where RCD.CircuitBreakerIntegrated = false";

          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("CBBreakerRangeId", whereQuery[0]));
          break;
        case RequestCodeName.GetCircuitBreakersBySPDToCBLink:


          // The "as" cast yields null for any other type, and the foreach then throws
          // NullReferenceException.
          List<AssociatedProtection> listCbLinkId = whereQuery[0] as List<AssociatedProtection>;

          StringBuilder cblinkIds = new StringBuilder();
          StringBuilder cbValues = new StringBuilder();
          foreach (AssociatedProtection ap in listCbLinkId)
          {
            cblinkIds.Append(ap.CBLinkId).Append(",");
            cbValues.Append(ap.Rating).Append(",");
          }

          // Strips the trailing comma from each list. An empty list would call Remove(-1, 1),
          // which throws ArgumentOutOfRangeException.
          cblinkIds.Remove(cblinkIds.Length - 1, 1);
          cbValues.Remove(cbValues.Length - 1, 1);

          // {0} and {2} both receive the ratings list, and {1} receives the link ids. For example,
          // links 12 and 15 with ratings 16 and 25 give "TU.Rating in (16,25)", "CBlinkId in
          // (12,15)" and "BREAKER.Rating in (16,25)".
          query = string.Format(CultureInfo.InvariantCulture, @"SELECT
BREAKERRANGE.Range AS BREAKERRANGE_Range,
BREAKERRANGE.MarketingOrder AS BREAKERRANGE_MarketingOrder,	
BREAKERRANGE.ApplicationFlags as BREAKERRANGE_ApplicationCapacity,
BREAKER.CBBreakerId AS BREAKER_BreakerId,
BREAKER.CBBreakerRangeId AS BREAKER_RangeId, 
	BREAKER.Industrial AS BREAKER_Industrial, 
	BREAKER.HouseHoldOrAnalog AS BREAKER_HouseHoldOrAnalog, 
	BREAKER.VoltageMin AS BREAKER_UMin, 
	BREAKER.VoltageMax AS BREAKER_UMax,
	BREAKER.SettingMin AS BREAKER_SettingMin,
	BREAKER.Rating AS BREAKER_Rating, 
	BREAKER.InterruptedPoles AS BREAKER_InterruptedPoles,
	BREAKER.WithDrawable as BREAKER_Withdrawable,
	BREAKER.Designation as BREAKER_Designation,
    BREAKER.CurveType as BREAKER_CurveType,
    BREAKER.MotorMechanism as BREAKER_MotorMechanism,
    BREAKER.BreakingCapacityOrder as BREAKER_BreakingCapacityOrder,
    BREAKER.NoVigiAllowed as BREAKER_NoVigiAllowed,
    BREAKER.CaseSize as CBCaseSize,
    -1.0 as BREAKER_Ics,
	-1.0 as BREAKER_Icc,
    -1.0 as BREAKER_EnhancedIcc,
    -1.0 as BREAKER_OnePoleIcc,
    TU.CBTripUnitId AS TU_TripUnitId,
	TU.Designation AS TU_Designation,
	TU.SettingMin AS TU_SettingMin,
	TU.Rating AS TU_Rating, 
	TU.DetectedPoles AS TU_DetectedPoles, 
	TU.ApplicationFlags AS TU_ApplicationFlags, 
	TU.MesureFlags AS TU_MesureFlags,
    TU.NeutralTypeFlags AS TU_NeutralTypeFlags,
    TU.CBTripUnitFamilyId AS TUFAMILY_FamilyId,
TU.GroundFault AS TU_GroundFault,
TU.NoThermalProtection AS TU_NoThermalProtection,
TU.Options AS TU_Options,
TU.OptionOrder AS TU_OptionOrder,
TU.FeederMarketingOrder AS TU_FeederMarketingOrder,
TU.IncomerMarketingOrder AS TU_IncomerMarketingOrder,
TU.DDRFeederMarketingOrder AS TU_DDRFeederMarketingOrder,
TU.DDRIncomerMarketingOrder AS TU_DDRIncomerMarketingOrder,
TU.Group AS TU_Group,
	null AS RCD_RCDId,
	null AS RCD_Integration,
	CBOOL(false) AS WARNING_ON_NBPOLE,
	CBOOL(false) AS WARNING_ON_ICC,
	CBOOL(false) AS WARNING_ON_ONEPOLECAPACITY_IT_2P2D,
	CBOOL(false) AS WARNING_ON_FILIATION,
	CBOOL(false) AS WARNING_ON_CEP,
	CBOOL(false) AS WARNING_ON_SWITCHBOARD,
	CBOOL(false) AS WARNING_ON_FILIATION_LVLVTRANSFORMER,
	0 AS WARNING_COUNT,
	CDBL(0.0) AS TECH_CalculatedIr 
FROM 
CBBreakerRange AS BREAKERRANGE
INNER JOIN ( CBBreaker AS BREAKER 
  INNER JOIN ( CircuitBreaker AS CIRCUITBREAKER 
    INNER JOIN ( CBTripUnit AS TU INNER JOIN CBTripUnitFamily AS TUFAMILY ON
        (
            TUFAMILY.CBTripUnitFamilyId = TU.CBTripUnitFamilyId AND
            TUFAMILY.Old = 0 AND
            TU.Rating in ({0}) AND
            (( TUFAMILY.ApplicationFlags mod 2^?) - (TUFAMILY.applicationFlags mod 2^?))<> 0 
        )
    ) ON 
	( 
		CIRCUITBREAKER.CBTripUnitId = TU.CBTripUnitId AND
		CIRCUITBREAKER.CBlinkId in ({1})
	)
  ) ON ( BREAKER.CBBreakerId = CIRCUITBREAKER.CBBreakerId          
         AND BREAKER.Rating in ({2}) )
) 
ON 
( 
	BREAKER.CBBreakerRangeId = BREAKERRANGE.CBBreakerRangeId AND 
	BREAKER.Industrial = ? AND 
    BREAKER.HouseHoldOrAnalog = ? AND 
    BREAKER.VoltageMax >= ? AND 
    BREAKER.VoltageMin <= ?
)
", cbValues.ToString(), cblinkIds.ToString(), cbValues.ToString());



          // The order follows the marks: the family's two bit-test exponents, then industrial,
          // household and the voltage twice in the outer ON clause.
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_FLAG1", (int)whereQuery[1] + 1));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_FLAG2", whereQuery[1]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ISINDUSTRIAL", (bool)whereQuery[2]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ISHOUSEHOLD", !(bool)whereQuery[2]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGE1", (double)whereQuery[3]));
          queryParam.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VOLTAGE2", (double)whereQuery[3]));

          break;
        default:
          // Any request code without a case here is rejected.
          throw new ArgumentOutOfRangeException("requestCodeName");
      }

      return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, queryParam);
    }

    /// <summary>
    /// Dividing by a power of two and testing for an odd quotient isolates that bit. For example,
    /// 13/4=3 gives true. A zero divisor throws DivideByZeroException. Convert.ToInt16 throws
    /// OverflowException when the quotient exceeds 32767, for example 70000/2.
    /// </summary>
    private static bool isFlagValueOK(int databaseflag, int applicationflag)
    {
      int calculed = Convert.ToInt16(databaseflag / applicationflag) % 2;
      return (calculed == 1);
    }

    /// <summary>
    /// Returns an exponent for use in 2^k tests. For example, 8 gives 3, 6 gives 3, 5 gives 2, 1
    /// gives 0 and 0 gives int.MinValue. Powers of two return their exact exponent; other values
    /// round up when the next lower bit is also set.
    /// </summary>
    private static int nearestpower2(int value)
    {
      if (value == 0)
      {
        return int.MinValue;
      }
      // Handled before the loop because a highest bit of 0 would make the later test shift by -1,
      // which C# masks to a shift of 31.
      if (value == 1)
      {
        return 0;
      }

      int n = 31;
      // Scans down from bit 31 to the highest set bit. The loop always stops because zero was
      // excluded above; negative values stop at 31.
      for (; ((1 << n) & value) == 0; --n) ;

      //result of previous loop is n such as (1<<n)&value !=0 

      if (((1 << (n - 1)) & value) == 0)
      {
        // The bit just below the highest one is clear, so the value is returned as that highest
        // bit's exponent. For example, 5 (101) gives 2.
        return n;
      }
      else
      {
        // The next lower bit is also set, so the result rounds up one power. For example, 6 (110)
        // gives 3.
        return (n + 1);
      }

    }

    /// <summary>
    /// Cached through GetData. This method is the recorded caller name, and the range id forms part
    /// of the key.
    /// </summary>
    private static DataTable GetRcdToBreakerTable(int cbRangeId)
    {
      return GetData(RequestCodeName.GetRcdToBreaker, true, cbRangeId);
    }
    #endregion
  }
}
