namespace JaldeMex.SRP.Discrimination
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;

    public partial class DiscriminationManagerEnhanced : DiscriminationManager
    {
        /// <summary>
        /// Copies the trip settings of the first ANSI 50/51 curve of the solution into the device.
        /// The solution must have at least one such curve, and the device sections must be the
        /// concrete ThermalSettings, MagneticSettings and InstantaneousSettings types, since every
        /// cast result is dereferenced without a check.
        /// </summary>
        public void ApplySettings(IProtectionChoiceSettings device, SwitchgearSolution solution)
        {
            (device.ThermalSettings as ThermalSettings).ILongDelayValues = new System.Collections.ObjectModel.Collection<double>();
            // The allowed value lists are rebuilt from the keys of the parameter tables, so they
            // come out in the order the source dictionaries enumerate them.
            foreach (KeyValuePair<double, ParameterValueEntry> single in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThresholdPropertyParameterValues)
            {
                (device.ThermalSettings as ThermalSettings).ILongDelayValues.Add(single.Key);
            }
            (device.ThermalSettings as ThermalSettings).TLongDelayValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (KeyValuePair<double, ParameterValueEntry> keyValuePair in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues)
            {
                (device.ThermalSettings as ThermalSettings).TLongDelayValues.Add(keyValuePair.Key);
            }
            // Module labels are only copied when the curve has fragment modules. In that case
            // SelectedModule must be set, or reading its label fails.
            if ((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings).FragmentModuleCollection != null && (solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings).FragmentModuleCollection.Count > 0)
            {
                // CurveModuleCollection is appended to, not recreated, so calling this again on
                // the same device repeats the labels.
                foreach (FragmentModule label in (solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings).FragmentModuleCollection)
                {
                    (device.ThermalSettings as ThermalSettings).CurveModuleCollection.Add(label.Label);
                }
                (device.ThermalSettings as ThermalSettings).CurveModule = (solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings).SelectedModule.Label;
            }
            device.ThermalSettings.ILongDelay = Convert.ToDouble((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold as ElectricalProperty).DisplayedValue);
            device.ThermalSettings.TLongDelay = Convert.ToDouble((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay as ElectricalProperty).DisplayedValue);
            // IsEnabled receives the value of the IsInhibited property exactly as it is, without
            // negation. The same holds for the magnetic and instantaneous sections below.
            device.ThermalSettings.IsEnabled = ((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings).IsInhibited as ElectricalPropertyTyped<bool>).Value;
            (device.MagneticSettings as MagneticSettings).IsI2T = (solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2T as ElectricalPropertyTyped<bool>).Value;
            (device.MagneticSettings as MagneticSettings).IShortDelayValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (KeyValuePair<double, ParameterValueEntry> single1 in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThresholdPropertyParameterValues)
            {
                (device.MagneticSettings as MagneticSettings).IShortDelayValues.Add(single1.Key);
            }
            (device.MagneticSettings as MagneticSettings).TShortDelayValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (KeyValuePair<double, ParameterValueEntry> keyValuePair1 in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues)
            {
                (device.MagneticSettings as MagneticSettings).TShortDelayValues.Add(keyValuePair1.Key);
            }
            device.MagneticSettings.IShortDelay = Convert.ToDouble((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold as ElectricalProperty).DisplayedValue);
            device.MagneticSettings.TShortDelay = Convert.ToDouble((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay as ElectricalProperty).DisplayedValue);
            device.MagneticSettings.IsEnabled = ((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings).IsInhibited as ElectricalPropertyTyped<bool>).Value;
            (device.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (KeyValuePair<double, ParameterValueEntry> single2 in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues)
            {
                (device.InstantaneousSettings as InstantaneousSettings).IInstantaneousValues.Add(single2.Key);
            }
            (device.InstantaneousSettings as InstantaneousSettings).TInstantaneousValues = new System.Collections.ObjectModel.Collection<double>();
            foreach (KeyValuePair<double, ParameterValueEntry> keyValuePair2 in solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayPropertyParameterValues)
            {
                (device.InstantaneousSettings as InstantaneousSettings).TInstantaneousValues.Add(keyValuePair2.Key);
            }
            device.InstantaneousSettings.IInstantaneous = Convert.ToDouble((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold as ElectricalProperty).DisplayedValue);
            device.InstantaneousSettings.TInstantaneous = Convert.ToDouble((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay as ElectricalProperty).DisplayedValue);
            device.InstantaneousSettings.IsEnabled = Convert.ToBoolean(((solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves.CurveSettings).IsInhibited as ElectricalPropertyTyped<bool>).Value);
        }

        public void UpdateParameters()
        {
            // The curve controller runs first and ApplySettings runs after it. Where the two write
            // the same fields, the values copied from the solution are the ones that remain.
            CurveController.ApplyCurveSettings(this.upstreamDeviceSolution, this.upstreamDevice);
            CurveController.ApplyCurveSettings(this.downstreamDeviceSolution, this.downstreamDevice);
            this.ApplySettings(this.upstreamDevice, this.upstreamDeviceSolution);
            this.ApplySettings(this.downstreamDevice, this.downstreamDeviceSolution);
        }

        /// <summary>
        /// Returns the displayed medium-voltage labels in the order the value list enumerates them.
        /// GetMVVoltageValue matches against these same labels.
        /// </summary>
        public List<string> GetMVVoltageList()
        {
            List<string> strs = new List<string>();
            foreach (string item in (new VoltageElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Vr", typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.HVNetworkFeeder), null, "Vr") as DoubleCollectionElectricalProperty).ValueList.Values)
            {
                strs.Add(item);
            }
            return strs;
        }

        /// <summary>
        /// Maps a displayed voltage label back to its numeric key by exact string comparison. The
        /// first match wins. If nothing matches, including a null label, the result is 0 rather
        /// than an exception.
        /// </summary>
        private double GetMVVoltageValue(string MVVoltageValue)
        {
            double key = 0;
            foreach (KeyValuePair<double, string> voltageEntry in (new VoltageElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Vr", typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.HVNetworkFeeder), null, "Vr") as DoubleCollectionElectricalProperty).ValueList)
            {
                if (voltageEntry.Value != MVVoltageValue)
                {
                    continue;
                }
                key = voltageEntry.Key;
                break;
            }
            return key;
        }

        public List<double> GetPowerTransfo(string mvVoltage, int voltage, int? frequency, string insulation, string losses)
        {
            // A null frequency is allowed and means 50 Hz further down. Only a supplied value of
            // zero or less is rejected.
            if ((!frequency.HasValue ? false : frequency.GetValueOrDefault() <= 0))
            {
                throw new ArgumentException("frequency cannot be less than or equal to 0, provide a proper value in Hz. If you are not sure pass a null instead");
            }
            // An unmatched label makes GetMVVoltageValue return 0, so the transformer search then
            // runs with a rated voltage of 0 rather than failing here. The voltage key is
            // truncated to an int, so a fractional key such as 5.5 is passed as 5.
            int vrInput = Convert.ToInt32(this.GetMVVoltageValue(mvVoltage));

            // The search is asked at 50 Hz when no frequency is given, so callers wanting 60 Hz
            // must pass it explicitly.
            return TransformerSearch.ReadListAuthorizedRatingOfTransformerMethod1(frequency.HasValue ? frequency.Value : 50, insulation, vrInput, voltage, losses, null, null, true);
        }

        /// <summary>
        /// The MVFuse table stores transformer power in VA while callers pass kVA. For example, 630
        /// kVA becomes 630000.
        /// </summary>
        private double GetPowerValue(double powerKVA)
        {
            return (powerKVA * 1000);
        }

        /// <summary>
        /// Both filters must match exactly. The voltage label goes through GetMVVoltageValue and
        /// the power goes through GetPowerValue, so an unknown label searches for a voltage of 0
        /// and returns no rows.
        /// </summary>
        public List<string> GetMVFuseTechnology(string MVVoltage, double powerTransfo)
        {
            new List<string>();
            List<IDbDataParameter> dbDataParameters = new List<IDbDataParameter>()
			{
				KernelManager.CreateDBDataParameter("PARAM_RatedVoltage", GetMVVoltageValue(MVVoltage)),
				KernelManager.CreateDBDataParameter("PARAM_PowerTransfo", GetPowerValue(powerTransfo))
			};
            return ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT FuseType
                FROM MVFuse
                WHERE RatedVoltage = ?
                AND TransformerPower = ?", dbDataParameters), "FuseType");
        }

        public List<string> GetMVFuseRange(string MVVoltage, double powerTransfo, string fuseTechno)
        {
            new List<string>();
            List<IDbDataParameter> dbDataParameters = new List<IDbDataParameter>()
			{
				KernelManager.CreateDBDataParameter("PARAM_RatedVoltage", GetMVVoltageValue(MVVoltage)),
				KernelManager.CreateDBDataParameter("PARAM_PowerTransfo", GetPowerValue(powerTransfo)),
				KernelManager.CreateDBDataParameter("PARAM_FuseTechno", fuseTechno)
			};
            return ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT Range
                FROM MVFuse
                WHERE RatedVoltage = ?
                AND TransformerPower = ?
                AND FuseType = ?", dbDataParameters), "Range");
        }

        /// <summary>
        /// Every filter chosen in the earlier steps must be passed again. The parameters are
        /// positional, so their order in the list must follow the order of the question marks in
        /// the query.
        /// </summary>
        public List<double> GetMVFuseRating(string MVVoltage, double powerTransfo, string fuseTechno, string fuseRange, double assignVoltage)
        {
            new List<string>();
            List<double> nums = new List<double>();
            List<IDbDataParameter> dbDataParameters = new List<IDbDataParameter>()
			{
				KernelManager.CreateDBDataParameter("PARAM_RatedVoltage", GetMVVoltageValue(MVVoltage)),
				KernelManager.CreateDBDataParameter("PARAM_PowerTransfo", GetPowerValue(powerTransfo)),
				KernelManager.CreateDBDataParameter("PARAM_FuseTechno", fuseTechno),
				KernelManager.CreateDBDataParameter("PARAM_FuseRange", fuseRange),
				KernelManager.CreateDBDataParameter("PARAM_AssignedVoltage", assignVoltage)
			};
            foreach (string stringList in ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT Rating
                FROM MVFuse
                WHERE RatedVoltage = ?
                AND TransformerPower = ?
                AND FuseType = ?
                AND Range = ?
                AND AssignedVoltage = ?", dbDataParameters), "Rating"))
            {
                 // Ratings are parsed with the current culture. A stored value whose decimal
                 // separator differs from that culture makes double.Parse throw.
                 nums.Add(double.Parse(stringList, CultureInfo.CurrentCulture));
            }
            return nums;
        }

        public List<double> GetMVFuseAssignedVoltage(string MVVoltage, double powerTransfo, string fuseTechno, string fuseRange)
        {
            List<double> nums = new List<double>();
            new List<string>();
            List<IDbDataParameter> dbDataParameters = new List<IDbDataParameter>()
			{
				KernelManager.CreateDBDataParameter("PARAM_RatedVoltage", GetMVVoltageValue(MVVoltage)),
				KernelManager.CreateDBDataParameter("PARAM_PowerTransfo", GetPowerValue(powerTransfo)),
				KernelManager.CreateDBDataParameter("PARAM_FuseTechno", fuseTechno),
				KernelManager.CreateDBDataParameter("PARAM_FuseRange", fuseRange)
			};
            // Rows are not deduplicated here, so a voltage stored on several rows is returned once
            // for each of those rows.
            foreach (string stringList in ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT AssignedVoltage
                FROM MVFuse
                WHERE RatedVoltage = ?
                AND TransformerPower = ?
                AND FuseType = ?
                AND Range = ?", dbDataParameters), "AssignedVoltage"))
            {
                nums.Add(double.Parse(stringList, CultureInfo.CurrentCulture));
            }
            return nums;
        }


        /// <summary>
        /// Offers every whole rating from 1 to 6250 inclusive, which gives 6250 entries, instead of
        /// reading them from the database.
        /// </summary>
        public List<double> GetDigitalRelayRating()
        {
            List<double> nums = new List<double>();
            for (int i = 1; i <= 6250; i++)
            {
                nums.Add(i);
            }

            return nums;
        }

        /// <summary>
        /// Reads all relay designations without any filter. The parameter list is empty because the
        /// query has no placeholders.
        /// </summary>
        public List<string> GetMVRelayVIPDesignation()
        {
            new List<string>();
            List<IDbDataParameter> dbDataParameters = new List<IDbDataParameter>();
                   
            return ComponentRuntimeDatabase.ConvertDatableToStringList(KernelManager.ExecuteQueryToDataTable(@"SELECT RelayDesignation
                FROM VIPMVRelay", dbDataParameters), "RelayDesignation");
        }
    }
}
