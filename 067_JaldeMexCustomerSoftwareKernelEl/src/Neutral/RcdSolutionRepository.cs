/*
 * Loads the RCD catalogue, its break-time and sensitivity settings and the technology preferences
 * from RCDDatabase once, when the single shared instance is first built, and then answers queries
 * by filtering that in-memory catalogue. Each query picks catalogue entries for an implementation
 * kind and a location (downstream of a circuit breaker or of a switch), wraps every match in a new
 * RcdSolution tagged with an implementation, and returns a fresh list. The first
 * GetAllRCDWihtImplementation overload also narrows by device ids, rating and poles, applies the
 * per-device preferences that callers place in CurrentRcdPreferenceList, and sorts by maximum
 * protection rating. The static Filter methods then narrow such lists further by voltage, class,
 * normative bounds and sensitivity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    /// <summary>
    /// Reached only through Instance, so every caller shares one catalogue and one
    /// CurrentRcdPreferenceList.
    /// </summary>
    public class RcdSolutionRepository
    {
        private static RcdSolutionRepository instance;

        /// <summary>
        /// Catalogue entries with their tempo settings and sensitivities already attached; every
        /// query reads this list and none changes it after construction.
        /// </summary>
        private readonly List<RcdDataSolution> allRcds;
        /// <summary>
        /// Preferences read from the database, one per row, with each technology name parsed into
        /// RcdImplementation.
        /// </summary>
        public List<RcdSolutionPreference> RcdPreferenceList { get; private set; }

        /// <summary>
        /// Per-device preferences keyed by the circuit breaker id or switch id that the queries
        /// receive. Callers fill it; it starts empty. A null value under a key makes the first
        /// GetAllRCDWihtImplementation overload return nothing for that device.
        /// </summary>
        public Dictionary<int, RcdSolutionPreference> CurrentRcdPreferenceList { get; set; }

        private RcdSolutionRepository()
        {
            // The catalogue is read before anything else because every query method filters
            // allRcds.
            allRcds = ReadAllRcdSolution();
            RcdPreferenceList = ReadAllRcdSolutionPreference();
            CurrentRcdPreferenceList =  new Dictionary<int, RcdSolutionPreference>();
        }

        private List<RcdSolutionPreference> ReadAllRcdSolutionPreference()
        {
            var preferences = new List<RcdSolutionPreference>();
            var rcdSolutionPreferences = RCDDatabase.ReadAllRcdSolutionPreferences();
            foreach (var rcdSolutionPreference in rcdSolutionPreferences)
            {
                var rcd = new RcdSolutionPreference();
                rcd.DeviceName = (string)rcdSolutionPreference["DeviceName"];
                rcd.DeviceRange = (string)rcdSolutionPreference["DeviceRange"];
                // Enum.Parse throws for a name that is not a DeviceType member, so one bad row
                // stops the whole load. DeviceName, DeviceRange and DeviceType must not be DBNull,
                // because the string casts would throw.
                rcd.DeviceType = (DeviceType)Enum.Parse(typeof(DeviceType), (string)rcdSolutionPreference["DeviceType"]);
                // A DBNull DefaultTechnology becomes an empty string. Empty or whitespace-only
                // values leave PreferedTechnology at its default.
                var defaultTechnology = rcdSolutionPreference["DefaultTechnology"] != DBNull.Value ? (string)rcdSolutionPreference["DefaultTechnology"] : string.Empty;
                if (!string.IsNullOrEmpty(defaultTechnology) && defaultTechnology.Trim().Length > 0)
                {
                    rcd.PreferedTechnology = (RcdImplementation) Enum.Parse(typeof (RcdImplementation), defaultTechnology);
                }
                // OtherTechnologies is a '|'-separated list of RcdImplementation names. For
                // example, "Integrated|StandAlone|NA" yields Integrated and StandAlone.
                var otherTechonology = rcdSolutionPreference["OtherTechnologies"] != DBNull.Value ? (string)rcdSolutionPreference["OtherTechnologies"] : string.Empty;
                if (!string.IsNullOrEmpty(otherTechonology))
                {
                    var technologies = otherTechonology.Split('|');
                    foreach (string technology in technologies)
                    {
                        // Empty tokens come from doubled or trailing separators and are skipped.
                        if (!string.IsNullOrEmpty(technology))
                        {
                            // Any token that contains "NA" anywhere is dropped rather than parsed.
                            // Every other token is trimmed and must name an RcdImplementation
                            // member.
                            if (!technology.Contains("NA"))
                            {
                                var tech = (RcdImplementation) Enum.Parse(typeof (RcdImplementation), technology.Trim());
                                rcd.PermissibleTechnologyList.Add(tech);
                            }
                        }
                    }
                }
                preferences.Add(rcd);
            }
            return preferences;
        }

        public static RcdSolutionRepository Instance
        {
            // The first access builds the instance and reads every table. Later accesses return
            // the same object.
            get { return instance ?? (instance = new RcdSolutionRepository()); }
        }

        /// <summary>
        /// The break-time and sensitivity tables are read once, then scanned in full for each
        /// catalogue row and matched on RCDId equal to the row's BddId.
        /// </summary>
        private static List<RcdDataSolution> ReadAllRcdSolution()
        {
            var rcds = new List<RcdDataSolution>();
            var rcdrows = RCDDatabase.ReadAllRcds();
            var breakSettings = RCDDatabase.ReadBreakTimeSettings();
            var sensitivitiesSettings = RCDDatabase.ReadSensitivitySettings();
                foreach (var row in rcdrows)
                {
                    var rcd = new RcdDataSolution(row);
                    AddBreakTimeSetting(rcd, breakSettings);
                    AddSensivitySettings(row, rcd, sensitivitiesSettings);
                    rcds.Add(rcd);
                }
            return rcds;
        }

        /// <summary>
        /// When SensitivityMin equals SensitivityMax, that single value is the only sensitivity and
        /// the settings table is ignored. For example, min 0.03 and max 0.03 give [0.03]. Otherwise
        /// every settings row for this device adds one value, and the list stays empty if none
        /// match.
        /// </summary>
        private static void AddSensivitySettings(DataRow row, RcdDataSolution solution, IEnumerable<DataRow> settings)
        {
            var min = (double)row["SensitivityMin"];
            var max = (double)row["SensitivityMax"];
            if (min == max)
            {
                solution.Sensitivities.Add(min);
            }
            else
            {
                foreach (var setting in settings)
                {
                    var rcdIdsensitivity = (int)setting["RCDId"];
                    if (rcdIdsensitivity == solution.BddId)
                    {
                        solution.Sensitivities.Add((double)setting["Sensitivity"]);
                    } 
                }
            }
        }
        /// <summary>
        /// Every break-time row for this device adds one TempoSetting, kept in table order. A
        /// device with no rows keeps an empty list.
        /// </summary>
        private static void AddBreakTimeSetting(RcdDataSolution solution, IEnumerable<DataRow> breakTimeSettings)
        {
            foreach (var setting in breakTimeSettings)
            {
                var rcdBreakTime = (int)setting["RCDId"];
                if (rcdBreakTime == solution.BddId)
                {
                    solution.TempoSettings.Add(new TempoSetting
                    {
                        BreakTime = (double)setting["BreakTime"],
                        TempoLabel = (string)setting["TempoLabel"],
                        TempoTime = (double)setting["TempoTime"]
                    });
                }
            }
        }

        /// <summary>
        /// Builds candidates for one implementation kind at one location, limited to the given
        /// breaker, trip unit or switch and protection rating. It then filters by poles, applies
        /// any preference stored for the device, and orders the result by ProtectionRating.Max.
        /// </summary>
        public List<RcdSolution> GetAllRCDWihtImplementation(RcdImplementation implementation, RcdLocation location, int circuitBreakerId, int tripUnitId, int switchId, double protectionRating, int poles)
        {
            List<RcdSolution> rowsFiltered;
            switch (implementation)
            {
                case RcdImplementation.Separated:
                    rowsFiltered = GetAllSeparatedRows(location, circuitBreakerId, tripUnitId, switchId);
                    break;
                case RcdImplementation.Integrated:
                    rowsFiltered = GetIntegratedRows(location, circuitBreakerId, tripUnitId, switchId, protectionRating);
                    break;
                // Mixed concatenates all four builders. Duplicates are not merged, and the
                // Separated part is pole-filtered here too, because the pole step skips only the
                // Separated case.
                case RcdImplementation.Mixed:
                    rowsFiltered = GetAllSeparatedRows(location, circuitBreakerId, tripUnitId, switchId);
                    rowsFiltered.AddRange(GetIntegratedRows(location, circuitBreakerId, tripUnitId, switchId, protectionRating));
                    rowsFiltered.AddRange(GetRCDAddOnRows( location, circuitBreakerId,  tripUnitId,  switchId, RcdImplementation.AddOnToCircuitBreaker, protectionRating));
                    rowsFiltered.AddRange(GetRCDStandAloneRows(location, circuitBreakerId, tripUnitId, switchId, RcdImplementation.StandAlone, protectionRating));
                    break;
                case RcdImplementation.AddOnToCircuitBreaker:
                    rowsFiltered = GetRCDAddOnRows(location, circuitBreakerId, tripUnitId, switchId, implementation,
                                                   protectionRating);
                    break;
                case RcdImplementation.StandAlone:
                    rowsFiltered = GetRCDStandAloneRows( location, circuitBreakerId,tripUnitId, switchId, implementation, protectionRating);
                    break;
                default:
                    // Reached only for enum values that have no case above.
                    throw new ArgumentOutOfRangeException("implementation" + implementation.ToString());
            }
            // Only the pure Separated request keeps rows of any pole count. Every other kind keeps
            // rows whose PolesCount equals poles exactly.
            if (implementation != RcdImplementation.Separated)
            {
                rowsFiltered = GetRcdFilteredBasedOnPoles(rowsFiltered, poles);
            }
            if (location == RcdLocation.DownStreamCircuitBreaker ||location==RcdLocation.DownStreamSwitch )
            {
                var is0BjectFound = false;
                // Preferences are looked up by circuitBreakerId downstream of a breaker and by
                // switchId downstream of a switch.
                var id = location == RcdLocation.DownStreamCircuitBreaker
                    ? circuitBreakerId
                    : switchId;
                // Groups by implementation, sorts each group by ascending Max, then puts groups
                // with a larger smallest Max first. Example: Integrated maxes 40 and 63 with
                // StandAlone maxes 25 and 100 give 40, 63, 25, 100.
                rowsFiltered = rowsFiltered.GroupBy(d => d.Implementation)
                    .Select(g => g.OrderBy(d => d.ProtectionRating.Max)).OrderByDescending(e => e.First().ProtectionRating.Max)
                    .SelectMany(e => e).ToList();
                // Only a preference stored under this id changes the grouped order. With no entry,
                // the list is re-sorted below.
                if (CurrentRcdPreferenceList.Count > 0 && CurrentRcdPreferenceList.ContainsKey(id))
                {
                    
                    var pref = CurrentRcdPreferenceList[id];
                    if (pref != null)
                    {
                        // A preference with an empty permissible list removes nothing and leaves
                        // is0BjectFound false, so the plain ascending sort below still runs.
                        if (pref.PermissibleTechnologyList.Count > 0)
                        {
                            // Keeps rows whose implementation is the preferred one or in the
                            // permissible list, and leaves their grouped order in place.
                            rowsFiltered.RemoveAll(row => row.Implementation != pref.PreferedTechnology && !pref.PermissibleTechnologyList.Contains(row.Implementation));
                            is0BjectFound = true;
                        }
                    }
                    else
                    {
                        // A null preference for the device means no RCD of any kind is offered
                        // there.
                        rowsFiltered.Clear();
                        is0BjectFound = true;
                    }
                    
                }
                if (!is0BjectFound)
                {
                    // Without an applied preference, the grouping is replaced by one ascending
                    // sort. Continuing the example, the order becomes 25, 40, 63, 100. OrderBy is
                    // stable, so equal maxima keep their grouped order.
                    rowsFiltered =
                        rowsFiltered.OrderBy(x => x.ProtectionRating.Max)
                        .ToList();
                }
                
            }
            else
            {
                // An Undefined location gets the same single ascending sort, with no preference
                // lookup.
                rowsFiltered = rowsFiltered.OrderBy(x => x.ProtectionRating.Max).ToList();
            }
            
            return rowsFiltered;
        }

        /// <summary>
        /// Matches the requested pole count exactly; no range is allowed.
        /// </summary>
        private List<RcdSolution> GetRcdFilteredBasedOnPoles(List<RcdSolution> rowsFiltered, int poles)
        {
            return rowsFiltered.Where(row => row.PolesCount == poles).ToList();
        }


        /// <summary>
        /// Returns stand-alone catalogue entries that fit the rating and whose Technology equals
        /// the requested implementation's name. Undefined and any other location give an empty
        /// list.
        /// </summary>
        private List<RcdSolution> GetRCDStandAloneRows(RcdLocation rcdlocation, int circuitBreakerId, int tripUnitId, int switchId,  RcdImplementation implementation, double protectionRating)
        {
            List<RcdSolution> rowsFiltered = new List<RcdSolution>();
            switch (rcdlocation)
            {
                case RcdLocation.DownStreamCircuitBreaker:
                    // Runs only when both ids are positive and the breaker with this trip unit is
                    // not an integrated RCD breaker. The candidates are then all catalogue entries
                    // that match rating and technology.
                    if (circuitBreakerId > 0 && tripUnitId > 0 && !RCDDatabase.IsRcdCBIntegrated(circuitBreakerId, tripUnitId))
                    {
                        RCDDatabase.FindAllRcdIdFromBreaker(circuitBreakerId, tripUnitId);
                        rowsFiltered.AddRange(allRcds.Where(rcdDataSolution => rcdDataSolution.ProtectionRating.ValueIsInside(protectionRating) && rcdDataSolution.Technology == implementation.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution){Implementation = RcdImplementation.StandAlone}));
                    }
                    break;
                case RcdLocation.DownStreamSwitch:
                    // Downstream of a switch, only entries whose BddId is linked to that switch in
                    // the database qualify. No integration flag is checked.
                    var switchids = RCDDatabase.FindAllRcdIdFromSwitch(switchId);
                    rowsFiltered.AddRange(allRcds.Where(rcdDataSolution => switchids.Contains(rcdDataSolution.BddId) && rcdDataSolution.ProtectionRating.ValueIsInside(protectionRating) && rcdDataSolution.Technology == implementation.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution){Implementation = RcdImplementation.StandAlone}));
                    break;
                case RcdLocation.Undefined:
                    break;
            }

            return rowsFiltered.ToList();
        }

        /// <summary>
        /// Returns add-on catalogue entries linked to the given breaker or switch that fit the
        /// rating. Each one is tagged AddOnToCircuitBreaker, even at a switch.
        /// </summary>
        private List<RcdSolution> GetRCDAddOnRows(RcdLocation rcdlocation, int circuitBreakerId, int tripUnitId, int switchId, RcdImplementation implementation, double rating)
        {

            List<int> switchids;
            var rowsFiltered = new List<RcdSolution>();
            switch (rcdlocation)
            {
                case RcdLocation.DownStreamCircuitBreaker:
                    // The breaker case runs only when neither id is -1 and the breaker with this
                    // trip unit is not an integrated RCD breaker. Zero ids pass this test.
                    if (circuitBreakerId != -1 && tripUnitId != -1 && !RCDDatabase.IsRcdCBIntegrated(circuitBreakerId, tripUnitId))
                    {
                        var ids = RCDDatabase.FindAllRcdIdFromBreaker(circuitBreakerId, tripUnitId);
                        rowsFiltered.AddRange(
                            allRcds.Where(
                                rcdDataSolution =>
                                rcdDataSolution.CanBeIntegratedOnCB && ids.Contains(rcdDataSolution.BddId) && rcdDataSolution.ProtectionRating.ValueIsInside(rating) && rcdDataSolution.Technology == implementation.ToString())
                                .Select(rcdDataSolution => new RcdSolution(rcdDataSolution) { Implementation = RcdImplementation.AddOnToCircuitBreaker }));

                    }
                    break;
                case RcdLocation.DownStreamSwitch:
                    switchids = RCDDatabase.FindAllRcdIdFromSwitch(switchId);
                    rowsFiltered.AddRange(
                             allRcds.Where(
                                 rcdDataSolution =>
                                 rcdDataSolution.CanBeIntegratedOnSwitch && switchids.Contains(rcdDataSolution.BddId) && rcdDataSolution.ProtectionRating.ValueIsInside(rating) && rcdDataSolution.Technology == implementation.ToString())
                                 .Select(rcdDataSolution => new RcdSolution(rcdDataSolution) { Implementation = RcdImplementation.AddOnToCircuitBreaker }));
                    break;
                case RcdLocation.Undefined:
                    break;
            }
            return rowsFiltered.ToList();
        }


        /// <summary>
        /// Catalogue-wide variant with no id, rating or pole filter, no preference handling and no
        /// sorting. Results stay in catalogue order within each builder.
        /// </summary>
        public List<RcdSolution> GetAllRCDWihtImplementation(RcdImplementation implementation, RcdLocation location, SwitchgearStandardTypeOf standardTypeOf)
        {
            List<RcdSolution> rows;
            switch (implementation)
            {
                case RcdImplementation.Separated:
                    rows = GetAllSeparatedRows();
                    break;
                case RcdImplementation.Integrated:
                    rows = GetIntegratedRows(location);
                    break;
                case RcdImplementation.Mixed:
                    rows = GetIntegratedRows(location);
                    rows.AddRange(GetRowsAddOnCircuitBreaker(location));
                    rows.AddRange(GetRowsStandAloneCircuitBreaker(location));
                    // Separated entries join a Mixed list only for a prefabricated assembly at a
                    // known location. They come from GetAllSeparatedRows with its defaults, so the
                    // preference and database checks use breaker id 0 and trip unit 0.
                    if (standardTypeOf == SwitchgearStandardTypeOf.PrefabricatedAssembly &&
                        location != RcdLocation.Undefined)
                    {
                        rows.AddRange(GetAllSeparatedRows());
                    }

                    break;
                case RcdImplementation.AddOnToCircuitBreaker:
                    rows = GetRowsAddOnCircuitBreaker(location);
                    break;
                case RcdImplementation.StandAlone:
                    rows = GetRowsStandAloneCircuitBreaker(location);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("implementation" + implementation.ToString());
            }
            return rows;
        }

        /// <summary>
        /// Appends into a new list through the void helpers. Undefined yields an empty list, and
        /// any location with no case throws NotSupportedException.
        /// </summary>
        private List<RcdSolution> GetIntegratedRows(RcdLocation location, int circuitBreakerId, int tripUnitId, int switchId, double rating)
        {
            List<RcdSolution> rowsFiltered = new List<RcdSolution>();
            switch (location)
            {
                case RcdLocation.DownStreamCircuitBreaker:
                    GetRowsIntegratedOnCircuitBreaker(circuitBreakerId, tripUnitId, rowsFiltered, rating);
                   
                    break;
                case RcdLocation.DownStreamSwitch:

                    GetRowIntegratedOnSwitch(switchId, rowsFiltered, rating);

                    break;
                case RcdLocation.Undefined:
                    break;
                default:
                    throw new NotSupportedException();
            }
            return rowsFiltered;
        }

        /// <summary>
        /// Same location dispatch as the overload above, without ids or rating. Undefined returns
        /// an empty list.
        /// </summary>
        private List<RcdSolution> GetIntegratedRows(RcdLocation location)
        {
            List<RcdSolution> rows;
            switch (location)
            {
                case RcdLocation.DownStreamCircuitBreaker:
                    rows = GetRowsIntegratedOnCircuitBreaker();
                    break;
                case RcdLocation.DownStreamSwitch:
                    rows = GetRowIntegratedOnSwitch();
                    break;
                case RcdLocation.Undefined:
                    rows = new List<RcdSolution>();
                    break;
                default:
                    throw new NotSupportedException();
            }
            return rows;
        }

		
        /// <summary>
        /// Adds, to the caller's list, entries that support switch mounting, are linked to
        /// switchId, fit the rating and have Integrated as Technology.
        /// </summary>
        private void GetRowIntegratedOnSwitch(int switchId, List<RcdSolution> rowsFiltered, double rating)
        {
            var ids = RCDDatabase.FindAllRcdIdFromSwitch(switchId);
                rowsFiltered.AddRange(
                        allRcds.Where(
                            rcdDataSolution =>
                            rcdDataSolution.CanBeIntegratedOnSwitch && ids.Contains(rcdDataSolution.BddId) && rcdDataSolution.ProtectionRating.ValueIsInside(rating) && rcdDataSolution.Technology == RcdImplementation.Integrated.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution) { Implementation = RcdImplementation.Integrated }));
        }
        /// <summary>
        /// Breaker counterpart of the method above. The entries must support breaker mounting and
        /// be linked to this breaker and trip unit pair.
        /// </summary>
        private void  GetRowsIntegratedOnCircuitBreaker(int circuitBreakerId, int tripUnitId, List<RcdSolution> rowsFiltered, double rating)
        {
            var ids = RCDDatabase.FindAllRcdIdFromBreaker(circuitBreakerId, tripUnitId);
                rowsFiltered.AddRange(
                        allRcds.Where(
                            rcdDataSolution =>
                            rcdDataSolution.CanBeIntegratedOnCB && ids.Contains(rcdDataSolution.BddId ) && rcdDataSolution.ProtectionRating.ValueIsInside(rating) && rcdDataSolution.Technology == RcdImplementation.Integrated.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution) { Implementation = RcdImplementation.Integrated }));
        }

        /// <summary>
        /// Every switch-mountable Integrated entry in the catalogue, with no id or rating check.
        /// </summary>
        private List<RcdSolution> GetRowIntegratedOnSwitch()
        {
            return allRcds.Where(rcdDataSolution => rcdDataSolution.CanBeIntegratedOnSwitch && rcdDataSolution.Technology == RcdImplementation.Integrated.ToString()).Select(rcdDataSolution => new RcdSolution(rcdDataSolution) { Implementation = RcdImplementation.Integrated }).ToList();
        }

        /// <summary>
        /// Every breaker-mountable Integrated entry in the catalogue, with no id or rating check.
        /// </summary>
        private List<RcdSolution> GetRowsIntegratedOnCircuitBreaker()
        {
            return
                allRcds.Where(
                    rcdDataSolution =>
                    rcdDataSolution.CanBeIntegratedOnCB && rcdDataSolution.Technology == RcdImplementation.Integrated.ToString())
                    .Select(rcdDataSolution => new RcdSolution(rcdDataSolution){Implementation = RcdImplementation.Integrated}).ToList();
        }

        private List<RcdSolution> GetRowsAddOnCircuitBreaker(RcdLocation rcdLocation)
        {
            // Starts as an empty list, so Undefined and any location with no case return no rows.
            IEnumerable < RcdSolution > solutions = new List<RcdSolution>();
            switch (rcdLocation)
            {
                case RcdLocation.DownStreamCircuitBreaker:

                    solutions =
                        allRcds.Where(
                            rcdDataSolution =>
                            rcdDataSolution.CanBeIntegratedOnCB && rcdDataSolution.Technology == RcdImplementation.AddOnToCircuitBreaker.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution){Implementation = RcdImplementation.AddOnToCircuitBreaker});
                    break;
                case RcdLocation.DownStreamSwitch:
                    solutions =
                        allRcds.Where(
                            rcdDataSolution =>
                            rcdDataSolution.CanBeIntegratedOnSwitch && rcdDataSolution.Technology == RcdImplementation.AddOnToCircuitBreaker.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution){Implementation = RcdImplementation.AddOnToCircuitBreaker});
                    break;
                case RcdLocation.Undefined:
                    break;
            }
            return solutions.ToList();
        }

        private List<RcdSolution> GetRowsStandAloneCircuitBreaker(RcdLocation location)
        {
            // Undefined shares the breaker case, which takes every StandAlone entry without
            // checking any mounting flag. The switch case also requires CanBeIntegratedOnSwitch.
            IEnumerable<RcdSolution> solutions = new List<RcdSolution>();
            switch (location)
            {
                case RcdLocation.DownStreamCircuitBreaker:
                case RcdLocation.Undefined:
                    solutions =
                        allRcds.Where(
                            rcdDataSolution =>
                            rcdDataSolution.Technology == RcdImplementation.StandAlone.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution){Implementation = RcdImplementation.StandAlone});
                    break;
                case RcdLocation.DownStreamSwitch:
                    solutions =
                        allRcds.Where(
                            rcdDataSolution =>
                            rcdDataSolution.CanBeIntegratedOnSwitch && rcdDataSolution.Technology == RcdImplementation.StandAlone.ToString())
                            .Select(rcdDataSolution => new RcdSolution(rcdDataSolution){Implementation = RcdImplementation.StandAlone});
                    break;

            }
            return solutions.ToList();
        }

        /// <summary>
        /// return all rows except circuitBreaker.Always add Separated at bld for switchBoard
        /// </summary>
        private List<RcdSolution> GetAllSeparatedRows(RcdLocation location = RcdLocation.DownStreamCircuitBreaker, int circuitBreakerId = 0, int tripUnitId = 0, int switchId = 0, double protectionRating = 0d)
        {
            // Stays empty unless both database checks below allow separated devices.
            List<RcdSolution> allsolutions = new List<RcdSolution>();
            bool addPlugImplementaionIntoList = true;
            bool cbCanSupportStandAloneImpl=false;
            // Only a breaker location consults preferences. For a switch, circuitBreakerId is
            // still passed to the database checks below.
            if (location == RcdLocation.DownStreamCircuitBreaker)
            {
                if (CurrentRcdPreferenceList.ContainsKey(circuitBreakerId))
                {
                    var pref = CurrentRcdPreferenceList[circuitBreakerId];
                    if (pref != null)
                    {
                        // With a stored preference, stand-alone support counts only if StandAlone
                        // is preferred or permissible. With no entry or a null entry,
                        // addPlugImplementaionIntoList stays true.
                        addPlugImplementaionIntoList = (pref.PreferedTechnology == RcdImplementation.StandAlone ||
                                                        pref.PermissibleTechnologyList.Contains(
                                                            RcdImplementation.StandAlone));
                    }
                }
            }
            cbCanSupportStandAloneImpl = addPlugImplementaionIntoList && RCDDatabase.IsRcdCBForStandAlone(circuitBreakerId);

            // Separated devices are offered only when the breaker with this trip unit is not an
            // integrated RCD breaker and cannot take a stand-alone RCD that the preference allows.
            if (!RCDDatabase.IsRcdCBIntegrated(circuitBreakerId, tripUnitId)&& !cbCanSupportStandAloneImpl )
            {
                // Picks entries with neither mounting flag whose Technology is exactly Separated.
                // Unlike the other builders, it does not set Implementation on the new
                // RcdSolution.
                allsolutions =
                    allRcds.Where(
                        row =>
                        row.CanBeIntegratedOnCB == false && row.CanBeIntegratedOnSwitch == false &&
                        (row.Technology == RcdImplementation.Separated.ToString() &&
                         row.Technology != RcdImplementation.Integrated.ToString() &&
                         row.Technology != RcdImplementation.StandAlone.ToString() &&
                         row.Technology != RcdImplementation.AddOnToCircuitBreaker.ToString()))
                        .Select(rcdDataSolution => new RcdSolution(rcdDataSolution)).ToList();
            }
            return allsolutions;
        }

        /// <summary>
        /// Keeps each solution whose own CanSupportVoltage accepts the voltage, and returns a new
        /// list.
        /// </summary>
        public static List<RcdSolution> FilterOnVoltage(IEnumerable<RcdSolution> solutions, double voltage)
        {
            return solutions.Where(sol => sol.CanSupportVoltage(voltage)).ToList();
        }

        public static List<RcdSolution> FilterOnClass(List<RcdSolution> solutions, RcdClass rcdClass)
        {
            // A2 disables class filtering and returns the same list instance, not a copy. Every
            // other class keeps only exact matches.
            if (rcdClass == RcdClass.A2)
            {
                return solutions;
            }
            return solutions.Where(sol => sol.Class == rcdClass).ToList();
        }

        public static List<RcdSolution> FilterOnNormativeBounds(IEnumerable<RcdSolution> solutions, RcdNormativeBounds bounds)
        {
            // The bounds test is left entirely to each solution's IsValidForBounds.
            return solutions.Where(sol => sol.IsValidForBounds(bounds)).ToList();
        }
        public static List<RcdSolution> FilterRcdSensitivitySmallerThan(IEnumerable<RcdSolution> solutions, double minSensitivity)
        {
            // Keeps a solution when its largest sensitivity inside bounds is strictly greater than
            // minSensitivity. For example, with minSensitivity 0.03, [0.01, 0.3] is kept and
            // [0.01, 0.03] is dropped. Enumerable.Max throws on an empty sequence, so each
            // solution needs at least one in-bound sensitivity.
            return solutions.Where(sol => sol.SensitivitiesInsideBound.Max()>minSensitivity).ToList();
        }
    }
}
