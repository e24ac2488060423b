using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using IProtectionChoiceSettings = JaldeMex.SRP.Discrimination.IProtectionChoiceSettings;

namespace JaldeMex.SRP.Discrimination
{
    public partial class DiscriminationManagerEnhanced : DiscriminationManager
    {
        private bool _isSessionOpen;

        private string _dbPassword;
        private string _dbUsername;
        private string _dbPath;
        private string _regulationArea;
        private string _currentCulture;
        private SwitchgearManualChoiceController controller;
        private RcdManualChoiceController rcdControllerUp;
        private RcdManualChoiceController rcdControllerDown;
        private SwitchgearSolution upstreamDeviceSolution;
        private SwitchgearSolution downstreamDeviceSolution;
        private IProtectionChoiceSettings upstreamDevice;
        private IProtectionChoiceSettings downstreamDevice;

        public int Voltage
        {
            get { return voltage; }
            set { voltage = value; }
        }

        public bool Open(DiscriminationSessionInfo databaseInfo)
        {
            // A second Open on the same instance is refused without changing any setting, and
            // returns false.
            if (_isSessionOpen)
                return false;
            if (databaseInfo == null)
                throw new ArgumentNullException("databaseInfo", "databaseInfo can not be null");
            if (databaseInfo.Path == null)
                throw new ArgumentException("databaseInfo.Path can not be null");
            if (!File.Exists(databaseInfo.Path))
                throw new FileNotFoundException("Database not found");
            _dbPath = databaseInfo.Path;
            _dbUsername = databaseInfo.UserName;
            _dbPassword = databaseInfo.Password;
            _regulationArea = databaseInfo.RegulationArea;
            _currentCulture = databaseInfo.CultureInfoString;
            // The session culture is applied to both the formatting and UI culture of the calling
            // thread only; other threads keep their own culture.
            var originalCulture = new CultureInfo(databaseInfo.CultureInfoString);
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(_currentCulture); ;

            // Regulation area and database credentials go into a process-wide singleton, so they
            // affect every user of ElectricalResourcesResources, not just this manager.
            ElectricalResourcesResources.Instance.IsRegulationAreaSupported = true;
            ElectricalResourcesResources.Instance.RegulationAreaSetting = _regulationArea;

            // Setting the database connection
            ElectricalResourcesResources.Instance.DatabasePath = _dbPath;
            // Null credentials leave whatever user ID or password the singleton already holds.
            if (_dbUsername != null)
                ElectricalResourcesResources.Instance.DatabaseUserID = _dbUsername;
            if (_dbPassword != null)
                ElectricalResourcesResources.Instance.DatabasePassword = _dbPassword;
            // The flag is set before the controllers are built, so an exception from a controller
            // constructor still leaves the session marked open.
            _isSessionOpen = true;
            // Controllers capture Voltage at this moment; set Voltage before calling Open for it
            // to apply here.
            controller = new SwitchgearManualChoiceController(null, SwitchgearStandardTypeOf.Industrial, Voltage);
            rcdControllerUp = new RcdManualChoiceController(null, Voltage, RcdLocation.upstream, SwitchgearStandardTypeOf.Industrial);
            // Both RCD controllers are created with the upstream location.
            rcdControllerDown = new RcdManualChoiceController(null, Voltage, RcdLocation.upstream, SwitchgearStandardTypeOf.Industrial);
            return _isSessionOpen;
        }

        public Collection<String> GetRcdImplementation()
        {
            Collection<String> temp_coll = new Collection<string>();
            // Lists display values; callers pass these texts back, and the helper lookups map them
            // to keys.
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.Implementation).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }

        public Collection<String> GetRcdClass(String implementation)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.Class).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }

        /// <summary>
        /// Translates a display text back to its key; the last match wins, and an unknown text
        /// falls back to "Integrated".
        /// </summary>
        private string GetImplementationValue(String implementation)
        {
            var temp_implementation = "Integrated";
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.Implementation).ValueList)
            {

                if (item.Value == implementation)
                {
                    temp_implementation = item.Key;
                }


            }
            return temp_implementation;
        }

        /// <summary>
        /// Same reverse lookup for class, falling back to "A" when the text is not listed.
        /// </summary>
        private string GetClassValue(String rcdClass, RcdManualChoiceController rcdContoller)
        {
            var temp_class = "A";
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdContoller.Class).ValueList)
            {

                if (item.Value == rcdClass)
                {
                    temp_class = item.Key;
                }


            }
            return temp_class;
        }

        public Collection<String> GetRcdDesignation(String implementation, String rcdClass)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Class).Value = GetClassValue(rcdClass, rcdControllerUp);
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.Designation).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }

        public Collection<String> GetRcdRating(String implementation, String rcdClass, String designation)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Class).Value = GetClassValue(rcdClass, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Designation).Value = designation;

            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.Rating).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }

        public Collection<String> GetRcdPoles(String implementation, String rcdClass, String designation, String rating)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Class).Value = GetClassValue(rcdClass, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Designation).Value = designation;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Rating).Value = rating;

            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.PolesCount).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }

        public Collection<String> GetRcdSensitivityMode(String implementation, String rcdClass, String designation, String rating, string pole)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Class).Value = GetClassValue(rcdClass, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Designation).Value = designation;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Rating).Value = rating;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.PolesCount).Value = pole;

            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.SensivityMode).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }

        public Collection<String> GetRcdSensitivities(String implementation, String rcdClass, String designation, String rating, string pole, string sensitivityMode)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Class).Value = GetClassValue(rcdClass, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Designation).Value = designation;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Rating).Value = rating;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.PolesCount).Value = pole;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.SensivityMode).Value = GetSensitivityModeValue(sensitivityMode,rcdControllerUp);

            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.Sensivities).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }
        /// <summary>
        /// Reverse lookup for sensitivity mode; last match wins, unknown text gives "Fixed".
        /// </summary>
        private string GetSensitivityModeValue(String sensitivityMode,RcdManualChoiceController rcdController)
        {
            var temp_sensitivityMode = "Fixed";
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdController.SensivityMode).ValueList)
            {
                if (item.Value == sensitivityMode)
                {
                    temp_sensitivityMode = item.Key;
                }
            }
            return temp_sensitivityMode;
        }

        public Collection<String> GetRcdTempoMode(String implementation, String rcdClass, String designation, String rating, string pole, string sensitivityMode, string sensivities)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Class).Value = GetClassValue(rcdClass, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Designation).Value = designation;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Rating).Value = rating;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.PolesCount).Value = pole;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.SensivityMode).Value = GetSensitivityModeValue(sensitivityMode, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Sensivities).Value = sensivities;

            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.TempoMode).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }
        public Collection<String> GetRcdTempos(String implementation, String rcdClass, String designation, String rating, string pole, string sensitivityMode,string sensivities, string tempoMode)
        {
            Collection<String> temp_coll = new Collection<string>();
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Implementation).Value = GetImplementationValue(implementation);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Class).Value = GetClassValue(rcdClass, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Designation).Value = designation;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Rating).Value = rating;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.PolesCount).Value = pole;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.SensivityMode).Value = GetSensitivityModeValue(sensitivityMode, rcdControllerUp);
            ((ElectricalPropertyTyped<string>)rcdControllerUp.Sensivities).Value = sensivities;
            ((ElectricalPropertyTyped<string>)rcdControllerUp.TempoMode).Value = GetTempoModeValue(tempoMode, rcdControllerUp);

            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdControllerUp.Tempos).ValueList)
            {
                temp_coll.Add(item.Value);
            }
            return temp_coll;
        }
        /// <summary>
        /// Reverse lookup for tempo mode; last match wins, unknown text gives "Fixed".
        /// </summary>
        private string GetTempoModeValue(string tempoMode, RcdManualChoiceController rcdController)
        {
            var temp_tempoMode = "Fixed";
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)rcdController.TempoMode).ValueList)
            {
                if (item.Value == tempoMode)
                {
                    temp_tempoMode = item.Key;
                }
            }
            return temp_tempoMode;
        }
        public SwitchgearStandardTypeOf GetValueToStandardType(String standard)
        {
            var standardValue = SwitchgearStandardTypeOf.Unknown;
            // Rebuilds the shared switchgear controller with no preselected standard, so any later
            // caller of the controller field sees this state rather than the one created in Open.
            controller = new SwitchgearManualChoiceController(null, SwitchgearStandardTypeOf.Unknown, voltage);

            foreach (var item in ((StringCollectionElectricalProperty)controller.StandardTypeOf).ValueList)
            {
                if (item.Value == standard)
                {
                    // Any key other than "Industrial" maps to Household; an unmatched
                    // display text leaves Unknown, which makes both flag parameters in the
                    // range and breaker queries false.
                    if (item.Key == "Industrial")
                        standardValue = SwitchgearStandardTypeOf.Industrial;
                    else
                        standardValue = SwitchgearStandardTypeOf.Household;
                }
            }
            return standardValue;
        }

        public List<double> GetVoltage()
        {
            // Reads authorized transformer voltages using the arguments true and 50.
            return TransformerSearch.ReadListAuthorizedVrOfTransformer(true, 50);
        }

        public List<string> GetStrandardType(int voltage)
        {
            List<string> key_strandard_type = new List<string>();
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            // The four parameters are positional: the driver binds each "?" in order, so the
            // repeated PARAM_VOLTAGEMIN/PARAM_VOLTAGEMAX entries fill the Industrial half and then
            // the HouseHoldOrAnalog half of the union. Removing the duplicates or reordering them
            // leaves placeholders unbound.
            key_strandard_type = ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable("SELECT distinct '" + SwitchgearStandardTypeOf.Industrial + @"' as Standard from cbbreaker where Industrial = true  and VoltageMin <= ? 
                    and VoltageMax >= ?
				union
				select distinct '" + SwitchgearStandardTypeOf.Household + @"' as Standard from cbbreaker where HouseHoldOrAnalog = true and VoltageMin <= ? 
                    and VoltageMax >= ?", parameters), "Standard");
            var temp_strandard_type = new List<string>();
            controller = new SwitchgearManualChoiceController(null, SwitchgearStandardTypeOf.Unknown, voltage);

            // The query yields enum names as keys; only their localized display values present in
            // the controller list are returned, in the controller's order.
            foreach (KeyValuePair<string, string> item in ((StringCollectionElectricalProperty)controller.StandardTypeOf).ValueList)
            {
                // A standard returned by the query but absent from the controller's list is
                // dropped silently.
                if (key_strandard_type.Contains(item.Key))
                    temp_strandard_type.Add(item.Value);
            }
            return temp_strandard_type;
        }

        public List<string> GetRanges(string standard, bool isObsolete, int voltage)
        {
            var temp_ranges = new List<string>();
            // The standard parameter is the localized display text, turned into the enum through
            // the controller list.
            var standardValue = GetValueToStandardType(standard);
            List<string> ranges = new List<string>();

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Industrial", standardValue == SwitchgearStandardTypeOf.Industrial));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Household", standardValue == SwitchgearStandardTypeOf.Household));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            // Placeholders bind by position: Industrial flag, household flag, then voltage min and
            // max, matching the order the parameters were added. A voltage of 400 keeps breakers
            // whose VoltageMin <= 400 and VoltageMax >= 400.
            ranges = ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT CBBreakerRange.Range FROM CBBreaker INNER JOIN CBBreakerRange ON CBBreaker.CBBreakerRangeId = CBBreakerRange.CBBreakerRangeId
				WHERE CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=?
                    and CBBreaker.VoltageMin <= ? 
                    and CBBreaker.VoltageMax >= ?
				ORDER BY CBBreakerRange.Range", parameters), "Range");

            foreach (var item in ranges)
            {
                // When obsolete ranges are excluded, a range survives only if it appears in
                // BreakerRangeItems; a range listed there more than once is added once per
                // matching row, so duplicates are possible.
                if (!isObsolete)
                {
                    DataTable dt = CircuitBreakerSearch.BreakerRangeItems;
                    var rows = from r in dt.AsEnumerable() select r;
                    foreach (var row in rows)
                    {
                        if (item == row["BREAKERRANGE_Range"].ToString())
                        {
                            temp_ranges.Add(item);
                        }
                    }
                }
                else
                    temp_ranges.Add(item);
            }
            return temp_ranges;
        }

        public List<string> GetBreakers(string standard, string range, int voltage)
        {
            var BreakerIDs = new List<String>();
            // The range must match CBBreakerRange.Range exactly, for example a value returned by
            // GetRanges.
            var standardValue = GetValueToStandardType(standard);

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Industrial", standardValue == SwitchgearStandardTypeOf.Industrial));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Household", standardValue == SwitchgearStandardTypeOf.Household));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_Range", range));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMIN", voltage));
            parameters.Add(KernelManager.CreateDBDataParameter("PARAM_VOLTAGEMAX", voltage));
            // Five positional placeholders, bound in the order added: Industrial, household,
            // range, voltage min, voltage max.
            BreakerIDs = ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT DISTINCT CBBreaker.Designation FROM CBBreakerRange INNER JOIN CBBreaker ON CBBreakerRange.CBBreakerRangeId = CBBreaker.CBBreakerRangeId 
					where CBBreaker.Industrial=? and CBBReaker.HouseHoldOrAnalog=? and CBBreakerRange.Range=? and CBBreaker.VoltageMin <= ? and
                    CBBreaker.VoltageMax >= ? ORDER BY CBBreaker.Designation", parameters), "Designation");
            return BreakerIDs;
        }
    }
}
