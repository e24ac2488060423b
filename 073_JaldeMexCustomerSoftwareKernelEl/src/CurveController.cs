using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// The kernel's shared curve engine for solutions chosen outside a sizing: builds the tripping
    /// curves of a switchgear or MV protection solution and applies user curve settings to them.
    /// The curves themselves come from TrippingCurveRuntimeDatabase and the MV relay curve classes.
    /// </summary>
    public static class CurveController
    {
        /// <summary>
        /// Adds the ANSI 50/51 curves of a circuit breaker or fuse combination unit solution.
        /// </summary>
        public static void UpdateSolutionCurve(SwitchgearSolution solution, bool isMagneticThresholdOverThermal,
            ThermalRelaySolution thermalRelaySolution = null, ThermalRelayStartClass startClass = ThermalRelayStartClass.None)
        {
            TrippingCurveRuntimeDatabase.AddANSI5051LVProtectionFunctions(solution, isMagneticThresholdOverThermal, thermalRelaySolution, startClass);
        }

        /// <summary>
        /// Adds the curve of an MV protection: the catalogue curve of a fuse, or the VIP or generic
        /// relay curve. No protection type adds nothing.
        /// </summary>
        public static void UpdateSolutionCurve(MVProtectionSolution solution, WishesMVProtectionType protectionType, WishesMVProtectionRelayType relayType)
        {
            if (protectionType == WishesMVProtectionType.Fuse)
            {
                TrippingCurveRuntimeDatabase.AddANSI5051LVProtectionFunctions(solution);
            }
            else if (protectionType == WishesMVProtectionType.Relay)
            {
                if (relayType == WishesMVProtectionRelayType.Generic)
                {
                    addGenericRelayCurveToSolution(solution);
                }
                else if (relayType == WishesMVProtectionRelayType.VIP || relayType == WishesMVProtectionRelayType.Vip)
                {
                    addVIPRelayCurveToSolution(solution);
                }
            }
        }

        /// <summary>
        /// Gives the solution a VIP relay curve offering the solution's VIP ratings.
        /// </summary>
        public static void addVIPRelayCurveToSolution(MVProtectionSolution solution)
        {
            solution.RelayCurve = MVRelayVIPCurve.CreateMVRelayVIPCurve(solution, solution.VIPRelayRatings);
            solution.RelayCurve.Generate();
        }

        /// <summary>
        /// Gives the solution a generic (digital) relay curve.
        /// </summary>
        public static void addGenericRelayCurveToSolution(MVProtectionSolution solution)
        {
            solution.RelayCurve = MVRelayGenericCurve.CreateMVRelayGenericCurve(solution);
            solution.RelayCurve.Generate();
        }

        /// <summary>
        /// Writes the user settings into the first ANSI 50/51 curve of the solution, the reverse
        /// of reading them: IsEnabled holds the IsInhibited flag, the module is chosen by its
        /// label, and each value must be one the curve offers.
        /// </summary>
        public static void ApplyCurveSettings(SwitchgearSolution solution, ICircuitBreakerSettings settings)
        {
            ProtectionFunctionSetting curveSettings = solution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting;

            curveSettings.ThermalSettings.IsInhibited.Value = settings.ThermalSettings.IsEnabled;
            SelectModule(curveSettings.ThermalSettings, settings.ThermalSettings.CurveModule);
            solution.UpdateParameter();
            curveSettings.ThermalSettings.ILongThreshold.Value = settings.ThermalSettings.ILongDelay;
            curveSettings.ThermalSettings.TLongDelay.Value = settings.ThermalSettings.TLongDelay;
            solution.UpdateParameter();

            curveSettings.MagneticSettings.IsInhibited.Value = settings.MagneticSettings.IsEnabled;
            curveSettings.MagneticSettings.I2T.Value = settings.MagneticSettings.IsI2T;
            solution.UpdateParameter();
            curveSettings.MagneticSettings.IShortThreshold.Value = settings.MagneticSettings.IShortDelay;
            curveSettings.MagneticSettings.TShortDelay.Value = settings.MagneticSettings.TShortDelay;
            solution.UpdateParameter();

            curveSettings.InstantaneousSettings.IsInhibited.Value = settings.InstantaneousSettings.IsEnabled;
            solution.UpdateParameter();
            curveSettings.InstantaneousSettings.IInstantaneousThreshold.Value = settings.InstantaneousSettings.IInstantaneous;
            curveSettings.InstantaneousSettings.TInstantaneousDelay.Value = settings.InstantaneousSettings.TInstantaneous;
            solution.UpdateParameter();
        }

        /// <summary>
        /// Selects the fragment module with this label; an unknown or empty label keeps the current one.
        /// </summary>
        private static void SelectModule(CurveSettings curveSettings, string label)
        {
            if (curveSettings.FragmentModuleCollection == null)
            {
                return;
            }
            FragmentModule module = curveSettings.FragmentModuleCollection.FirstOrDefault(m => m.Label == label);
            if (module != null)
            {
                curveSettings.SelectedModuleIndex.Value = curveSettings.FragmentModuleCollection.IndexOf(module);
            }
        }
    }
}
