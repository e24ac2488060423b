/*
 * Loads motor-starter catalog data from the kernel runtime database and converts the rows into
 * offer, link, motor-power and variable-speed-drive application objects used for motor sizing.
 * Every query goes through RuntimeDatabaseManager.KernelManager with positional "?" placeholders,
 * so each parameter list must be built in the same order as its placeholders. The offer and link
 * reads are cached in one static cache manager under the class and method names, while the motor
 * power, application type and filtered reads query the database on every call.
 * ReadMotorStarterFullDataFiltered assembles its SELECT, FROM and WHERE text from a sizing wish,
 * runs it once, and maps each row into a MotorStarterData whose filled fields depend on the wished
 * protection and start-up type. Small string-to-enumeration converters shared by these readers
 * either throw or fall back to a neutral value on unknown codes, depending on the converter.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Reflection;
    using System.Text;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using ElectricalDataApi;
    using ElectricalDataApi.Curve;
    using ElectricalSolution.SizingComponentWishes;
    using ElectricalSolution.Solutions;
    using ElectricalEquipment.ElectricalProperties;
    using ElectricalResources.Neutral;

    /// <summary>
    /// Holds only static members and a private constructor, so it is used through its static read
    /// methods and is never instantiated.
    /// </summary>
    public sealed class MotorStarterRuntimeDatabase : BaseRuntimeDatabase
    {
        /// <summary>
        /// object cach manager for current class
        /// </summary>
        static readonly ObjectCachManager MotorStarterObjectCatchManagerProperty = new ObjectCachManager("Cache motorStarter", 10, 10, false);

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorStarterRuntimeDatabase"/> class.
        /// </summary>
        private MotorStarterRuntimeDatabase()
        {
            // constructor not accessible
        }

        #region Read information

        /// <summary>
        /// Returns every MotorStarter row with no filter and an empty parameter list;
        /// ReadMotorStarterOffer is its caller and caches the converted result.
        /// </summary>
        private static DataTable ReadMotorStarterOfferDataTable()
        {
            List<IDbDataParameter> parameterList = new List<IDbDataParameter>();
            string selectString = "SELECT * FROM MotorStarter ";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(selectString, parameterList);
        }

        /// <summary>
        /// The UNION returns each link once with its VsdAppType, plus a second row carrying
        /// AltVsdAppType in the last column when that column is not null. The result column takes
        /// the first SELECT's name, VsdAppType, which is what the row converter reads, so both
        /// column lists must stay the same length and order. UNION also drops rows that are
        /// identical in every selected column.
        /// </summary>
        private static DataTable ReadMotorStarterLinksDataTable()
        {
            List<IDbDataParameter> parameterList = new List<IDbDataParameter>();
            string selectString = @"SELECT MotorStarterId,VariableSpeedDriveId,PermissibleTransientOvertorque,IP,CsaMaxDown,Loses,ThrelId,CurrentTransfo,SoftStarterId,
                            SoftStarterFuse,ContactorId,ContactorQty,CBLinkId,FuseType,ProtectionRating,VsdAppType FROM MotorStarterLinks UNION 
                            SELECT MotorStarterId,VariableSpeedDriveId,PermissibleTransientOvertorque,IP,CsaMaxDown,Loses,ThrelId,CurrentTransfo,
                            SoftStarterId,SoftStarterFuse,ContactorId,ContactorQty,CBLinkId,FuseType,ProtectionRating,AltVsdAppType
                            FROM MotorStarterLinks
                            WHERE AltVsdAppType IS NOT NULL";
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(selectString, parameterList);
        }

        /// <summary>
        /// Binds the power value to the single "?" placeholder, so the query returns only
        /// MotorPower rows whose MotorPower equals it exactly; a value absent from the table gives
        /// an empty table.
        /// </summary>
        private static DataTable ReadMotorPowerDataTable(double power)
        {
            List<IDbDataParameter> parameterList = new List<IDbDataParameter>();
            string selectString = "SELECT * FROM MotorPower where MotorPower.MotorPower = ?";
            parameterList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Pmr", power));
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(selectString, parameterList);
        }

        /// <summary>
        /// Read Motor Starter
        /// </summary>
        /// <returns>List MotorStarterData object </returns>
        public static List<MotorStarterOfferMainData> ReadMotorStarterOffer()
        {
            // The key is built from this method's parameter list, which is empty, so every call
            // produces the same identifier and shares one cache entry.
            string identifier = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters());

            // A null from the cache is treated as a miss; the cast assumes the cached object under
            // this class and method name is a List of MotorStarterOfferMainData, as stored below.
            List<MotorStarterOfferMainData> result = (List<MotorStarterOfferMainData>) MotorStarterObjectCatchManagerProperty.RetrieveCachedObject("MotorStarterRuntimeDatabase", "ReadMotorStarterOffer", true, identifier);

            // On a miss the whole MotorStarter table is read and converted row by row; a row with
            // an unknown ApplicationType or ProtectionType code makes the converter throw, so
            // nothing is cached for that call.
            if (result == null)
            {
                DataTable offerDataTable = ReadMotorStarterOfferDataTable();
                result = new List<MotorStarterOfferMainData>();
                foreach (DataRow row in offerDataTable.Rows)
                {
                    MotorStarterOfferMainData motorStarterOfferData = ConvertMotorStarterRowOfferToMotorStarterOfferData(row);
                    result.Add(motorStarterOfferData);
                }

                // Stored only after every row converted, so the cache never holds a partial list;
                // later calls return the cached list without touching the database.
                MotorStarterObjectCatchManagerProperty.AddCachedObject("MotorStarterRuntimeDatabase", "ReadMotorStarterOffer", result, identifier);
            }

            return result;
        }

        /// <summary>
        /// Reads the motor starter links.
        /// </summary>
        public static MotorStarterDataList ReadMotorStarterLinks()
        {
            // Same key scheme as ReadMotorStarterOffer: no parameters, so one shared identifier,
            // separated from the offer entry by the method name passed below.
            string identifier = BaseCacheManager.BuildParameterKey(MethodBase.GetCurrentMethod().GetParameters());

            MotorStarterDataList result = (MotorStarterDataList) MotorStarterObjectCatchManagerProperty.RetrieveCachedObject("MotorStarterRuntimeDatabase", "ReadMotorStarterLinks", true, identifier);

            if (result == null)
            {
                // Each link that also has an AltVsdAppType yields two rows here, so the list can
                // hold two entries with the same MotorStarterId that differ only in VSDAppType.
                DataTable offerDataTable = ReadMotorStarterLinksDataTable();
                result = new MotorStarterDataList();
                foreach (DataRow row in offerDataTable.Rows)
                {
                    MotorStarterData motorStarterOfferData = ConvertMotorStarterLinksRowToMotorStarterData(row);
                    result.Add(motorStarterOfferData);
                }
              
                MotorStarterObjectCatchManagerProperty.AddCachedObject("MotorStarterRuntimeDatabase", "ReadMotorStarterLinks", result, identifier);
            }

            return result;
        }

        /// <summary>
        /// Not cached: each call queries MotorPower for the exact power value and returns an empty
        /// list when no row matches.
        /// </summary>
        public static List<MotorPower> ReadMotorPower(double power)
        {
            DataTable motorPowerDataTable = ReadMotorPowerDataTable(power);
            List<MotorPower> result = new List<MotorPower>();
            foreach (DataRow row in motorPowerDataTable.Rows)
            {
                MotorPower motorPower = ConvertMotorPowerRowToMotorPowerData(row);
                result.Add(motorPower);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Maps one MotorStarter row into an offer object. Convert.ToString turns a database null
        /// into an empty string, whereas the numeric and boolean conversions throw on one, so those
        /// columns must be filled. The ApplicationType and ProtectionType codes go through
        /// converters that throw on unknown values.
        /// </summary>
        private static MotorStarterOfferMainData ConvertMotorStarterRowOfferToMotorStarterOfferData(DataRow theRow)
        {
            return new MotorStarterOfferMainData
            {
                MotorStarterId = Convert.ToInt32(theRow["MotorStarterId"], CultureInfo.InvariantCulture),
                Pmr = Convert.ToInt32(theRow["MotorPower"], CultureInfo.InvariantCulture),
                StartUpTypeOf = ConvertApplicationTypeToStartUpTypeOf(Convert.ToString(theRow["ApplicationType"], CultureInfo.InvariantCulture)),
                UpstreamProtectionImplementation = ConvertUpstreamProtectionType(Convert.ToString(theRow["IntegratedOverloadProtection"], CultureInfo.InvariantCulture)),
                VoltageMin = Convert.ToDouble(theRow["VoltageMin"], CultureInfo.InvariantCulture),
                VoltageMax = Convert.ToDouble(theRow["VoltageMax"], CultureInfo.InvariantCulture),
                HasUpstreamProtection = Convert.ToBoolean(theRow["HasUpOverloadProtection"], CultureInfo.InvariantCulture),
                HasContactor = Convert.ToBoolean(theRow["HasCommandContactor"], CultureInfo.InvariantCulture),
                ContactorIntegrated = Convert.ToBoolean(theRow["IntegratedContactorPossible"], CultureInfo.InvariantCulture),
                ContactorSeparated = Convert.ToBoolean(theRow["SeparatedContactorPossible"], CultureInfo.InvariantCulture),
                CoordinationType = Convert.ToString(theRow["CoordinationType"], CultureInfo.InvariantCulture),
                IsReversing = Convert.ToBoolean(theRow["IsReversing"], CultureInfo.InvariantCulture),
                StartingClass = Convert.ToString(theRow["StartingClass"], CultureInfo.InvariantCulture),
                ProtectionType = ConvertProtectionType(Convert.ToString(theRow["ProtectionType"], CultureInfo.InvariantCulture)),
                VariableSpeedDrivePoles = ConvertPolesCountToPolarityEnumeration(Convert.ToInt16(theRow["NbPoles"], CultureInfo.InvariantCulture))
            };
        }

        /// <summary>
        /// Fills only the identifier, IP, overtorque and application type of a MotorStarterData;
        /// other link columns read by the query are not mapped here. An empty or null overtorque
        /// text becomes None, while an unknown text throws.
        /// </summary>
        private static MotorStarterData ConvertMotorStarterLinksRowToMotorStarterData(DataRow theRow)
        {
            return new MotorStarterData
            {
                MotorStarterId = Convert.ToInt32(theRow["MotorStarterId"], CultureInfo.InvariantCulture),
                IP = Convert.ToString(theRow["IP"], CultureInfo.InvariantCulture),
                PermissibleTransientOvertorque = ConvertPermissibleTransient0vertorque(Convert.ToString(theRow["PermissibleTransientOvertorque"], CultureInfo.InvariantCulture)),
                VSDAppType = Convert.ToString(theRow["VsdAppType"], CultureInfo.InvariantCulture)
        };
        }

        /// <summary>
        /// Reads the Efficency column under that exact spelling; the three ILRByIr ratios come from
        /// the DirectOnLine, StarDeltaAuto and SoftStarter columns of the same MotorPower row.
        /// </summary>
        private static MotorPower ConvertMotorPowerRowToMotorPowerData(DataRow theRow)
        {
            return new MotorPower()
            {
                MotorLoadPower = Convert.ToDouble(theRow["MotorPower"], CultureInfo.InvariantCulture),
                CosPhi = Convert.ToDouble(theRow["CosPhi"], CultureInfo.InvariantCulture),
                Efficiency = Convert.ToDouble(theRow["Efficency"], CultureInfo.InvariantCulture),
                ILRByIrDol = Convert.ToDouble(theRow["ILRByIrDol"], CultureInfo.InvariantCulture),
                ILRByIrSda = Convert.ToDouble(theRow["ILRByIrSda"], CultureInfo.InvariantCulture),
                ILRByIrSoft = Convert.ToDouble(theRow["ILRByIrSoft"], CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// Decodes the stored ApplicationType code; any code other than the four handled, including
        /// the empty string a null column gives, throws AmbiguousMatchException.
        /// </summary>
        private static MotorBlockStartUpTypeOf ConvertApplicationTypeToStartUpTypeOf(string applicationType)
        {
            switch (applicationType)
            {
                case "Var": return MotorBlockStartUpTypeOf.VariableSpeedDrive;
                case "Sda": return MotorBlockStartUpTypeOf.StarDeltaAuto;
                case "Dol": return MotorBlockStartUpTypeOf.DirectOnLine;
                case "Soft": return MotorBlockStartUpTypeOf.SoftStarter;
                default: break;
            }

            throw new AmbiguousMatchException();
        }

        /// <summary>
        /// Inverse of ConvertApplicationTypeToStartUpTypeOf, used to bind the ApplicationType
        /// filter. Any enumeration value outside the four handled yields an empty string, which
        /// then becomes the value compared against MotorStarter.ApplicationType.
        /// </summary>
        private static string ConvertBackStartUp(MotorBlockStartUpTypeOf startUpTypeOfEnum)
        {            
            switch (startUpTypeOfEnum)
            {
                case MotorBlockStartUpTypeOf.DirectOnLine: return "Dol";
                case MotorBlockStartUpTypeOf.VariableSpeedDrive: return "Var";
                case MotorBlockStartUpTypeOf.StarDeltaAuto: return "Sda";
                case MotorBlockStartUpTypeOf.SoftStarter: return "Soft";
                default: break;
            }
            return "";
        }

        /// <summary>
        /// Receives a boolean column already turned into text, so Convert.ToString gives "True" or
        /// "False". True means integrated protection and False means external; any other text, such
        /// as the empty string from a null column, maps to NoProtection.
        /// </summary>
        private static MotorBlockProtection ConvertUpstreamProtectionType(string protectionType)
        {
            switch (protectionType)
            {
                case "False": return MotorBlockProtection.External;
                case "True": return MotorBlockProtection.Integrated;
                default: break;
            }

            return MotorBlockProtection.NoProtection;
        }

        /// <summary>
        /// Only the codes Lvcb and Lvfu are recognised; anything else throws NotSupportedException,
        /// which aborts the whole offer read.
        /// </summary>
        private static SwitchgearChoice ConvertProtectionType(string protectionType)
        {
            switch (protectionType)
            {
                case "Lvcb": return SwitchgearChoice.Cb;
                case "Lvfu": return SwitchgearChoice.Fuse;
                default: break;
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the motor starter full data filtered.
        /// </summary>
        /// <param name="motorWishes">The motor wishes.</param>
        public static MotorStarterDataList ReadMotorStarterFullDataFiltered(MotorStarterSizingWishes motorWishes)
        {
            // Every branch below reads motorWishes, so a null wish is rejected before any SQL is
            // built.
            if (motorWishes == null)
            {
                throw new ArgumentNullException("motorWishes");
            }
 
            // The column list ends with a comma and a space so the protection-specific columns
            // appended next complete it; the joined FROM text comes after them.
            StringBuilder selectStringBuilder = new StringBuilder
                (@" 
            SELECT 
            MotorPower.MotorPower, MotorPower.CosPhi, MotorPower.Efficency, 
            MotorPower.ILRByIrDol,MotorPower.ILRByIrSda,MotorPower.ILRByIrSoft,
            MotorStarter.MotorStarterId, 
            MotorStarter.ApplicationType, MotorStarter.ProtectionType, MotorStarter.NbPoles, 
            MotorStarter.VoltageMin, MotorStarter.VoltageMax,  
            MotorStarter.HasUpOverloadProtection, MotorStarter.IntegratedOverloadProtection, 
            MotorStarter.StartingClass, MotorStarter.HasCommandContactor, MotorStarter.IntegratedContactorPossible, 
            MotorStarter.SeparatedContactorPossible, MotorStarter.CoordinationType, MotorStarter.IsReversing,
            MotorStarter.IrMin, MotorStarter.IrMax, MotorStarterLinks.VariableSpeedDriveId, 
            MotorStarterLinks.PermissibleTransientOvertorque, MotorStarterLinks.IP, 
            MotorStarterLinks.CsaMaxDown, MotorStarterLinks.Loses, MotorStarterLinks.ThrelId, 
            MotorStarterLinks.CurrentTransfo, MotorStarterLinks.SoftStarterId, MotorStarterLinks.SoftStarterFuse, 
            MotorStarterLinks.ContactorId, MotorStarterLinks.ContactorQty, 
            MotorStarterLinks.FuseType, MotorStarterLinks.ProtectionRating, ");

            // The wished protection type decides both the extra columns and, below, the join, so
            // the row reader must check the same ProtectionType to know which columns exist.
            if (motorWishes.ProtectionType == SwitchgearChoice.Cb)
            {
                selectStringBuilder.Append("CircuitBreaker.CBBreakerId, CircuitBreaker.CBTripUnitId, CBBreaker.CBBreakerRangeId ");
            }
            else
            {
                selectStringBuilder.Append("Fuse.FuseId ");
            }

            // Four FROM variants cover the combinations of VSD or not and circuit breaker or fuse.
            // The non-VSD ones start directly with FROM; the VSD ones start with a comma because
            // they first add aliased drive columns. All four end in "WHERE ", so the first
            // condition appended later needs no leading AND.
            if (motorWishes.StartupTypeOf != MotorBlockStartUpTypeOf.VariableSpeedDrive)
            {
                if (motorWishes.ProtectionType == SwitchgearChoice.Cb)
                {
                    // Circuit breaker path: links join CircuitBreaker on CBLinkId and then
                    // CBBreaker to obtain the breaker range id; the nested parentheses group the
                    // INNER JOINs so each ON clause applies to the tables joined before it.
                    selectStringBuilder.Append(@"FROM ((MotorPower INNER JOIN (MotorStarter 
                                                   INNER JOIN MotorStarterLinks ON MotorStarter.MotorStarterId = MotorStarterLinks.MotorStarterId) ON MotorPower.MotorPower = MotorStarter.MotorPower) 
                                                     INNER JOIN CircuitBreaker ON MotorStarterLinks.CBLinkId = CircuitBreaker.CBLinkId) 
                                                        INNER JOIN CBBreaker ON CircuitBreaker.CBBreakerId = CBBreaker.CBBreakerId
                    WHERE ");
                                                     
                }
                else
                {
                    // Fuse path: links join Fuse on FuseType, so a starter whose FuseType has no
                    // Fuse row is not returned.
                    selectStringBuilder.Append(@"FROM (MotorPower INNER JOIN (MotorStarter 
                                                   INNER JOIN MotorStarterLinks ON MotorStarter.MotorStarterId = MotorStarterLinks.MotorStarterId) ON MotorPower.MotorPower = MotorStarter.MotorPower) 
                                                     INNER JOIN Fuse ON MotorStarterLinks.FuseType = Fuse.FuseType
                    WHERE ");
                }
            }
            else if (motorWishes.ProtectionType == SwitchgearChoice.Cb)
            {
                // VSD with circuit breaker: the drive columns are aliased with a VSD prefix, which
                // the row reader uses. The overtorque table is joined on overtorque class, motor
                // power and drive id together, so a drive returns a row only when an overtorque
                // entry exists for that exact power.
                selectStringBuilder.Append(@" , 
                        VariableSpeedDrive.VariableSpeedDriveId as VSDVariableSpeedDriveId, 
                        VariableSpeedDrive.Designation as VSDDesignation, 
                        VariableSpeedDrive.Poles as VSDPoles, 
                        VariableSpeedDrive.IscMax as VSDIscMax , 
                        VariableSpeedDrive.IscMax_WithInductor as VSDIscMaxwithInductor , 
                        VariableSpeedDrivePermissibleOvertorque.TransientOvertorque as VSDTransientOvertorque,
                        VariableSpeedDrivePermissibleOvertorque.InMax as VSDInMax,
                        VariableSpeedDrivePermissibleOvertorque.ITransientMax as VSDITransientMax
                                FROM ((((MotorPower INNER JOIN (MotorStarter 
                                                        INNER JOIN MotorStarterLinks ON MotorStarter.MotorStarterId = MotorStarterLinks.MotorStarterId) ON MotorPower.MotorPower = MotorStarter.MotorPower) 
                                                            INNER JOIN CircuitBreaker ON MotorStarterLinks.CBLinkId = CircuitBreaker.CBLinkId) 
                                                                INNER JOIN CBBreaker ON CircuitBreaker.CBBreakerId = CBBreaker.CBBreakerId) 
                                                                    INNER JOIN VariableSpeedDrive ON MotorStarterLinks.VariableSpeedDriveId = VariableSpeedDrive.VariableSpeedDriveId) 
                                                                            INNER JOIN VariableSpeedDrivePermissibleOvertorque ON (MotorStarterLinks.PermissibleTransientOvertorque = VariableSpeedDrivePermissibleOvertorque.PermissibleTransientOvertorque) AND (MotorPower.MotorPower = VariableSpeedDrivePermissibleOvertorque.MotorPower) AND (VariableSpeedDrive.VariableSpeedDriveId = VariableSpeedDrivePermissibleOvertorque.VariableSpeedDriveId)
                    WHERE ");                                                                                             
            }
            else
            {
                // VSD with fuse: same aliased drive columns and three-key overtorque join as the
                // circuit breaker variant, with the Fuse join in place of the breaker joins.
                selectStringBuilder.Append(@" , 
                        VariableSpeedDrive.VariableSpeedDriveId as VSDVariableSpeedDriveId, 
                        VariableSpeedDrive.Designation as VSDDesignation, 
                        VariableSpeedDrive.Poles as VSDPoles, 
                        VariableSpeedDrive.IscMax as VSDIscMax , 
                        VariableSpeedDrive.IscMax_WithInductor as VSDIscMaxwithInductor , 
                        VariableSpeedDrivePermissibleOvertorque.TransientOvertorque as VSDTransientOvertorque,
                        VariableSpeedDrivePermissibleOvertorque.InMax as VSDInMax,
                        VariableSpeedDrivePermissibleOvertorque.ITransientMax as VSDITransientMax
                                FROM (((MotorPower INNER JOIN (MotorStarter 
                                                        INNER JOIN MotorStarterLinks ON MotorStarter.MotorStarterId = MotorStarterLinks.MotorStarterId) ON MotorPower.MotorPower = MotorStarter.MotorPower) 
                                                            INNER JOIN Fuse ON MotorStarterLinks.FuseType = Fuse.FuseType) 
                                                                    INNER JOIN VariableSpeedDrive ON MotorStarterLinks.VariableSpeedDriveId = VariableSpeedDrive.VariableSpeedDriveId) 
                                                                            INNER JOIN VariableSpeedDrivePermissibleOvertorque ON (MotorStarterLinks.PermissibleTransientOvertorque = VariableSpeedDrivePermissibleOvertorque.PermissibleTransientOvertorque) AND (MotorPower.MotorPower = VariableSpeedDrivePermissibleOvertorque.MotorPower) AND (VariableSpeedDrive.VariableSpeedDriveId = VariableSpeedDrivePermissibleOvertorque.VariableSpeedDriveId)
                    WHERE "); 
            }
            
            // Conditions and parameters are built side by side: each Add is followed by the Append
            // holding its "?", keeping the positional binding order in step with the text.
            StringBuilder whereClauseBuilder = new StringBuilder();

            List<IDbDataParameter> whereParametersList = new List<IDbDataParameter>();

            // This first condition has no AND because the FROM text ends with WHERE; it must stay
            // first and always present. The wished sizing power must equal a MotorPower row
            // exactly.
            whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorPower", motorWishes.PmrForMotorSizing));
            whereClauseBuilder.Append(@" MotorPower.MotorPower=?");

            // Vr is bound twice so the starter's voltage range brackets it inclusively; for
            // example Vr 400 matches a row with VoltageMin 380 and VoltageMax 415, but not one
            // whose maximum is 380.
            whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VoltageMin", motorWishes.Vr));
            whereClauseBuilder.Append(@" AND MotorStarter.VoltageMin<=?");

            whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VoltageMax", motorWishes.Vr));
            whereClauseBuilder.Append(@" AND MotorStarter.VoltageMax>=?");

            // The start-up type is turned back into the stored ApplicationType code so only
            // starters of the wished type match.
            whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_ApplicationType", ConvertBackStartUp(motorWishes.StartupTypeOf)));
            whereClauseBuilder.Append(@" AND MotorStarter.ApplicationType=?");
            // HasCommandContactor is always filtered, so a wish without a contactor returns only
            // starters flagged without one.
            whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_HasCommandContactor", motorWishes.HasContactor));
            whereClauseBuilder.Append(@" AND MotorStarter.HasCommandContactor=?");
            // Coordination and contactor placement are filtered only when a contactor is wished.
            // The coordination enumeration name is compared as text with CoordinationType.
            // Integrated or External adds a flag condition; any other implementation value leaves
            // placement unfiltered.
            if (motorWishes.HasContactor)
            {
                whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_CoordinationTypeOf", motorWishes.CoordinationTypeOf.ToString()));
                whereClauseBuilder.Append(@" AND MotorStarter.CoordinationType=?");

                if (motorWishes.ContactorImplementation == ContactorImplementation.Integrated)
                {
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IntegratedContactorPossible", true));
                    whereClauseBuilder.Append(@" AND MotorStarter.IntegratedContactorPossible=?");
                }
                if (motorWishes.ContactorImplementation == ContactorImplementation.External)
                {
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_SeparatedContactorPossible", true));
                    whereClauseBuilder.Append(@" AND MotorStarter.SeparatedContactorPossible=?");
                }
            }
            //--- Protection
            whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_HasUpOverloadProtection", motorWishes.HasUpstreamProtection));
            // HasUpOverloadProtection is always filtered; the trip class and placement conditions
            // below apply only when protection is wished.
            whereClauseBuilder.Append(@" AND MotorStarter.HasUpOverloadProtection=?");
            if (motorWishes.HasUpstreamProtection)
            {
                // The trip class is skipped when it is None or when the start-up type is a
                // variable-speed drive, so in those cases starters of any StartingClass match.
                if (motorWishes.TripClass != ThermalRelayStartClass.None && motorWishes.StartupTypeOf != MotorBlockStartUpTypeOf.VariableSpeedDrive) 
                {
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_StartingClass", motorWishes.TripClass.ToString()));
                    whereClauseBuilder.Append(@" AND MotorStarter.StartingClass=?");
                }
                
                // Integrated placement requires IntegratedOverloadProtection true and External
                // requires it false; any other value leaves the column unfiltered.
                if (motorWishes.UpstreamProtectionImplementation == UpstreamProtectionImplementationEnumeration.Integrated)
                {
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IntegratedOverloadProtection", true));
                    whereClauseBuilder.Append(@" AND MotorStarter.IntegratedOverloadProtection=?");
                }
                else if (motorWishes.UpstreamProtectionImplementation == UpstreamProtectionImplementationEnumeration.External)
                {
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IntegratedOverloadProtection", false));
                    whereClauseBuilder.Append(@" AND MotorStarter.IntegratedOverloadProtection=?");
                }
            }
            //--- Starter 
            if (motorWishes.StartupTypeOf == MotorBlockStartUpTypeOf.DirectOnLine)
            {
                whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_IsReversing", motorWishes.IsReversing));
                whereClauseBuilder.Append(@" AND MotorStarter.IsReversing=?");
            }

            // The VSD filters reference VariableSpeedDrive and its overtorque table, which only
            // the VSD FROM variants join, so they must stay inside this check.
            if (motorWishes.StartupTypeOf == MotorBlockStartUpTypeOf.VariableSpeedDrive)
            {
                // With an explicit application type the poles, overtorque class, IP and
                // application type are all filtered. The application type is bound twice under the
                // same parameter name; binding is positional, so one value fills both the
                // VsdAppType and AltVsdAppType placeholders of the OR group.
                if (motorWishes.VSDApplicationType != null)
                {
                    // GetPhaseCount turns the wished polarity into the count stored in
                    // VariableSpeedDrive.Poles, the same count
                    // ConvertPolesCountToPolarityEnumeration decodes when reading rows.
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VariableSpeedDrive.Poles", PolarityNormativeElement.GetPhaseCount(motorWishes.VSDPolarity)));
                    whereClauseBuilder.Append(@" AND VariableSpeedDrive.Poles=?");

                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_VariableSpeedDrivePermissibleOvertorque.PermissibleTransientOvertorque", motorWishes.PermissibleTransient0vertorque.ToString()));
                    whereClauseBuilder.Append(@" AND VariableSpeedDrivePermissibleOvertorque.PermissibleTransientOvertorque=?");

                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.IP", motorWishes.IP));
                    whereClauseBuilder.Append(@" AND MotorStarterLinks.IP=?");

                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType", (motorWishes.VSDApplicationType).Value.ToString()));
                    whereClauseBuilder.Append(@" AND ( MotorStarterLinks.VsdAppType=?");

                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType", (motorWishes.VSDApplicationType).Value.ToString()));
                    whereClauseBuilder.Append(@" OR MotorStarterLinks.AltVsdAppType=? )");                    
                }
                else
                {
                    // Without an application type, poles, overtorque and IP are left unfiltered,
                    // and a link matches when either VsdAppType or AltVsdAppType is one of Normal,
                    // Handling, Quadratic or Constant. The eight appends open and close
                    // parentheses across lines to form AND (( four ORs ) OR ( four ORs )), so
                    // their order must be kept together.
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType", VSDApplicationTypeOf.Normal.ToString()));
                    whereClauseBuilder.Append(@" AND (( MotorStarterLinks.VsdAppType =?");
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType1", VSDApplicationTypeOf.Handling.ToString()));
                    whereClauseBuilder.Append(@" OR MotorStarterLinks.VsdAppType = ?");
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType2", VSDApplicationTypeOf.Quadratic.ToString()));
                    whereClauseBuilder.Append(@" OR MotorStarterLinks.VsdAppType = ?");
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType3", VSDApplicationTypeOf.Constant.ToString()));
                    whereClauseBuilder.Append(@" OR MotorStarterLinks.VsdAppType =? )");

                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType4", VSDApplicationTypeOf.Normal.ToString()));
                    whereClauseBuilder.Append(@" OR ( MotorStarterLinks.AltVsdAppType =?");
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType5", VSDApplicationTypeOf.Handling.ToString()));
                    whereClauseBuilder.Append(@" OR MotorStarterLinks.AltVsdAppType = ?");
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType6", VSDApplicationTypeOf.Quadratic.ToString()));
                    whereClauseBuilder.Append(@" OR MotorStarterLinks.AltVsdAppType = ?");
                    whereParametersList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_MotorStarterLinks.VsdAppType7", VSDApplicationTypeOf.Constant.ToString()));
                    whereClauseBuilder.Append(@" OR MotorStarterLinks.AltVsdAppType =? ))");
                }
            }

            // The WHERE text is appended last so it follows the "WHERE " that ends every FROM
            // variant.
            selectStringBuilder.Append(whereClauseBuilder);

            DataTable motorStarterDataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(selectStringBuilder.ToString(), whereParametersList);
            MotorStarterDataList motorStarterDataList = new MotorStarterDataList();
            // Each row becomes a new MotorStarterData. The fallback values passed to the base
            // helpers are -1 for numbers and null or an empty string for text, which later checks
            // such as the thermal relay id test rely on.
            foreach (DataRow theRow in motorStarterDataTable.Rows)
            {
                MotorStarterData motorStarterData = new MotorStarterData();
                motorStarterDataList.Add(motorStarterData);

                // Uses the wish's protection type, not the row, to choose which columns to read,
                // because only those columns were selected; reading the other set would ask for a
                // missing column.
                if (motorWishes.ProtectionType == SwitchgearChoice.Cb)
                {
                    motorStarterData.CBreakerRangeId = ToInt32(theRow["CBBreakerRangeId"], -1);
                    motorStarterData.CBreakerId = ToInt32(theRow["CBBreakerId"], -1);
                    motorStarterData.CbTripUnitId = ToInt32(theRow["CBTripUnitId"], -1);
                }
                else
                {
                    motorStarterData.FuseId = ToInt32(theRow["FuseId"], -1);
                }
                motorStarterData.MotorPower = ToDouble(theRow["MotorPower"], -1);
                motorStarterData.IP = ToString(theRow["IP"], null);
                motorStarterData.MotorStarterId = ToInt32(theRow["MotorStarterId"], -1);

                // Contactor and thermal relay ids are read only when the row's own flags say the
                // starter has them; otherwise these fields keep their defaults from the
                // MotorStarterData constructor.
                if (ToBoolean(theRow["HasCommandContactor"], false))
                {
                    motorStarterData.ContactorId = ToInt32(theRow["ContactorId"], -1);
                }

                if (ToBoolean(theRow["HasUpOverloadProtection"], false))
                {
                    motorStarterData.ThermalRelayId = ToInt32(theRow["ThrelId"], -1);

                    // The start class is resolved only for a non-negative relay id, so the -1
                    // fallback skips it.
                    if (motorStarterData.ThermalRelayId >= 0)
                    {
                        // An empty StartingClass leaves the enumeration's default value. A
                        // non-empty one must match a ThermalRelayStartClass name exactly, or
                        // Enum.Parse throws; the result is converted to a trip unit class by
                        // TrippingCurveRuntimeDatabase.
                        ThermalRelayStartClass motorStarterThermalRelayStartClass = default(ThermalRelayStartClass);

                        string startClassString = ToString(theRow["StartingClass"], "");
                        if (!String.IsNullOrEmpty(startClassString))
                        {
                            motorStarterThermalRelayStartClass = (ThermalRelayStartClass) Enum.Parse(typeof(ThermalRelayStartClass), startClassString);
                        }

                        motorStarterData.MotorSarterThermalRelayStartClass = TrippingCurveRuntimeDatabase.ConvertThermalRelayStartClassToTripUnitThermalOverloadClass(motorStarterThermalRelayStartClass);
                    }
                }

                // The VSD-prefixed aliases exist only in the VSD query variants, so these reads
                // stay under the same start-up type check that chose the FROM text.
                // VSDIscMaxWithInductor differs from the alias only in case, which DataTable
                // column lookup resolves case-insensitively.
                if (motorWishes.StartupTypeOf == MotorBlockStartUpTypeOf.VariableSpeedDrive)
                {
                    motorStarterData.VariableSpeedDriveId = ToInt32(theRow["VSDVariableSpeedDriveId"], -1);
                    motorStarterData.VariableSpeedDriveDesignation = ToString(theRow["VSDDesignation"], "");
                    // A missing poles value falls back to -1, which the converter maps to
                    // Undefined.
                    motorStarterData.VariableSpeedDrivePoles = ConvertPolesCountToPolarityEnumeration(ToInt32(theRow["VSDPoles"], -1));
                    motorStarterData.VariableSpeedDriveIscMax = ToDouble(theRow["VSDIscMax"], -1);
                    motorStarterData.VariableSpeedDriveIscMaxWithInductor = ToDouble(theRow["VSDIscMaxWithInductor"], -1);
                    motorStarterData.VariableSpeedDriveTransientOvertorque = ToDouble(theRow["VSDTransientOvertorque"], -1);
                    motorStarterData.VariableSpeedDriveInMax = ToDouble(theRow["VSDInMax"], -1);
                    motorStarterData.VariableSpeedDriveITransientMax = ToDouble(theRow["VSDITransientMax"], -1);
                    motorStarterData.VariableSpeedDriveLoses = ToDouble(theRow["Loses"], -1);
                    motorStarterData.VariableSpeedDriveCsaMaxDownstream = ToString(theRow["CsaMaxDown"], "");
                    motorStarterData.PermissibleTransientOvertorque = ConvertPermissibleTransient0vertorque(ToString(theRow["PermissibleTransientOvertorque"], null));
                }

                // Soft starter ids are read only for the SoftStarter start-up type; for other
                // types SoftStarterId keeps its default.
                if (motorWishes.StartupTypeOf == MotorBlockStartUpTypeOf.SoftStarter)
                {
                    motorStarterData.SoftStarterId = ToInt32(theRow["SoftStarterId"], -1);
                }
            }

            return motorStarterDataList;
        }

        /// <summary>
        /// Decodes the stored pole count: 3 is three-wire, 2 two-wire with earth, 1 two-wire with
        /// neutral; any other count, including the -1 fallback, is Undefined.
        /// </summary>
        private static PolarityEnumeration ConvertPolesCountToPolarityEnumeration(int polesCount)
        {
            if (polesCount == 3) return PolarityEnumeration.Threewire;
            if (polesCount == 2) return PolarityEnumeration.TwowireEarth;
            if (polesCount == 1) return PolarityEnumeration.TwowireNeutral;
            return PolarityEnumeration.Undefined;
        }

        /// <summary>
        /// Null or empty text means no overtorque requirement and returns None. The combined text
        /// "Standard;Strong" must match exactly, with no spaces, and any unlisted text throws
        /// AmbiguousMatchException.
        /// </summary>
        private static VariableSpeedDrivePermissibleTransient0vertorque ConvertPermissibleTransient0vertorque(string pto)
        {
            if (String.IsNullOrEmpty(pto)) return VariableSpeedDrivePermissibleTransient0vertorque.None;

            switch (pto)
            {
                case "Strong": return VariableSpeedDrivePermissibleTransient0vertorque.Strong;
                case "Standard": return VariableSpeedDrivePermissibleTransient0vertorque.Standard;
                case "Standard;Strong": return VariableSpeedDrivePermissibleTransient0vertorque.StandardStrong;
                default: break;
            }

            throw new AmbiguousMatchException();
        }

        /// <summary>
        /// Converts the row VSD application type to VSD application type data.
        /// </summary>
        /// <param name="theRow">The row.</param>
        private static VSDApplicationType ConvertRowVSDAppTypeToVSDApplicationTypeData(DataRow theRow)
        {
            return new VSDApplicationType
            {
                AppType = Convert.ToString(theRow["AppType"], CultureInfo.InvariantCulture),
                VoltageMin = Convert.ToDouble(theRow["VoltageMin"], CultureInfo.InvariantCulture),
                VoltageMax = Convert.ToDouble(theRow["VoltageMax"], CultureInfo.InvariantCulture),
                MotorPowerMin = Convert.ToDouble(theRow["MotorPowerMin"], CultureInfo.InvariantCulture),
                MotorPowerMax = Convert.ToDouble(theRow["MotorPowerMax"], CultureInfo.InvariantCulture),
                ProposedIPs = Convert.ToString(theRow["IP"], CultureInfo.InvariantCulture),
                PermissibleTransient0vertorque = Convert.ToString(theRow["PermissibleTransientOvertorque"], CultureInfo.InvariantCulture),
                AlternateVSD = Convert.ToString(theRow["AlternateVSD"], CultureInfo.InvariantCulture),
                ProposedVSD = Convert.ToString(theRow["ProposedVSD"], CultureInfo.InvariantCulture)
            };
        }

        /// <summary>
        /// Not cached: every call reads the whole application type table. DISTINCT removes rows
        /// that are identical in all nine selected columns.
        /// </summary>
        public static List<VSDApplicationType> ReadVSDAppType()
        {
            List<IDbDataParameter> parameterList = new List<IDbDataParameter>();

            List<VSDApplicationType> vsdAppTypeData = new List<VSDApplicationType>();
            string selectString = "SELECT DISTINCT VSDAppType.AppType, VSDAppType.VoltageMin, VSDAppType.VoltageMax, VSDAppType.MotorPowerMin, VSDAppType.MotorPowerMax, VSDAppType.ProposedVSD, VSDAppType.AlternateVSD, VSDAppType.DutyCycle AS PermissibleTransientOvertorque, VSDAppType.ProposedIP AS IP  FROM VariableSpeedDriveAppType VSDAppType";

            // The parameter list is empty because the query has no placeholders.
            DataTable vsdAppTypeDataTable = RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(selectString, parameterList);

            foreach (DataRow row in vsdAppTypeDataTable.Rows)
            {
                VSDApplicationType vsdApplicationTypeData = ConvertRowVSDAppTypeToVSDApplicationTypeData(row);
                vsdAppTypeData.Add(vsdApplicationTypeData);
            }

            return vsdAppTypeData;
        }
    }
}
