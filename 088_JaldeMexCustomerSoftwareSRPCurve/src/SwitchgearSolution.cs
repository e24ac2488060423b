#region Usings

using System;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;


#endregion

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
    /// <summary>
    /// Caller-side copy of a kernel switchgear solution: keeps its Id, curve points and protection
    /// settings.
    /// </summary>
    [DataContract]
    public class SwitchgearSolution
    {

        #region Constructor

        public SwitchgearSolution(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution srpSwitchgearSolution)
        {
            UpdateDatasFromSrpSolution(srpSwitchgearSolution);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Replaces the curve with a fresh object every time, so references to the old
        /// ProtectionCurve no longer follow the solution.
        /// </summary>
        public void UpdateDatasFromSrpSolution(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution srpSwitchgearSolution)
        {
            id = srpSwitchgearSolution.Id;
            protectionCurve = new ProtectionCurve();
            // Any exception, including a missing first tripping curve, is passed on to the caller
            // with the Id already set.
            try
            {
                CurveController.UpdateSolutionCurve(srpSwitchgearSolution, false);
                // Only the first tripping curve is read; others are ignored.
                var curve = srpSwitchgearSolution.ANSI5051TrippingCurves[0];
                if (curve != null)
                {
                    foreach (Point highPoint in curve.HighPointCollection)
                    {
                        protectionCurve.HighPoints.Add(new ProtectionCurvePoint(highPoint.X, highPoint.Y));
                    }

                    foreach (Point lowPoint in curve.LowPointCollection)
                    {
                        protectionCurve.LowPoints.Add(new ProtectionCurvePoint(lowPoint.X, lowPoint.Y));
                    }
                    //test si LongDelaySetting est présent
                    protectionCurve.Settings.ThermalSettings.IsILongDelayApplicable = false;
                    // Each Is...Applicable flag is reset to false first, so a setting that stopped
                    // applying does not keep its old flag.
                    if (curve.ProtectionFunctionSetting.ThermalSettings.ILongThreshold.IsApplicable)
                    {
                        protectionCurve.Settings.ThermalSettings.IsILongDelayApplicable = true;
                        protectionCurve.Settings.ThermalSettings.ILongThreshold = curve.ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value;
                        // Dictionary keys are the allowed values; values from an earlier fill are
                        // not stacked because the curve is new.
                        foreach (var value in curve.ProtectionFunctionSetting.ThermalSettings.ILongThresholdPropertyParameterValues)
                            protectionCurve.Settings.ThermalSettings.ILongDelayValues.Add(value.Key);
                    }
                    protectionCurve.Settings.ThermalSettings.IsTLongDelayApplicable = false;
                    if (curve.ProtectionFunctionSetting.ThermalSettings.TLongDelay.IsApplicable)
                    {
                        protectionCurve.Settings.ThermalSettings.IsTLongDelayApplicable = true;
                        protectionCurve.Settings.ThermalSettings.TLongDelay = curve.ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value;
                        foreach (var value in curve.ProtectionFunctionSetting.ThermalSettings.TLongDelayPropertyParameterValues)
                            protectionCurve.Settings.ThermalSettings.TLongDelayValues.Add(value.Key);
                    }
                    //test si la présence de ShortDelaySetting
                    protectionCurve.Settings.MagneticSettings.IsIShortDelayApplicable = false;
                    if (curve.ProtectionFunctionSetting.MagneticSettings.IShortThreshold.IsApplicable)
                    {
                        protectionCurve.Settings.MagneticSettings.IsIShortDelayApplicable = true;
                        protectionCurve.Settings.MagneticSettings.IShortThreshold = curve.ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value;
                        foreach (var value in curve.ProtectionFunctionSetting.MagneticSettings.IShortThresholdPropertyParameterValues)
                            protectionCurve.Settings.MagneticSettings.IShortDelayValues.Add(value.Key);
                    }
                    protectionCurve.Settings.MagneticSettings.IsI2TApplicable = false;
                    if (curve.ProtectionFunctionSetting.MagneticSettings.I2T.IsApplicable)
                    {
                        protectionCurve.Settings.MagneticSettings.IsI2TApplicable = true;
                        // I2T is copied as one value, not a list of choices.
                        protectionCurve.Settings.MagneticSettings.I2T = curve.ProtectionFunctionSetting.MagneticSettings.I2T.Value;
                    }
                    protectionCurve.Settings.MagneticSettings.IsTShortDelayApplicable = false;
                    if (curve.ProtectionFunctionSetting.MagneticSettings.TShortDelay.IsApplicable)
                    {
                        protectionCurve.Settings.MagneticSettings.IsTShortDelayApplicable = true;
                        protectionCurve.Settings.MagneticSettings.TShortDelay = curve.ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value;
                        foreach (var value in curve.ProtectionFunctionSetting.MagneticSettings.TShortDelayPropertyParameterValues)
                            protectionCurve.Settings.MagneticSettings.TShortDelayValues.Add(value.Key);
                    }
                    //test si la présence de IInstantaneousSetting
                    protectionCurve.Settings.InstantaneousSettings.IsIInstantaneousApplicable = false;
                    if (curve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.IsApplicable)
                    {
                        protectionCurve.Settings.InstantaneousSettings.IsIInstantaneousApplicable = true;
                        protectionCurve.Settings.InstantaneousSettings.IInstantaneousThreshold = curve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value;
                        foreach (var value in curve.ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues)
                            protectionCurve.Settings.InstantaneousSettings.IInstantaneousValues.Add(value.Key);
                    }
                    protectionCurve.Settings.InstantaneousSettings.IsTInstantaneousApplicable = false;
                    if (curve.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.IsApplicable)
                    {
                        protectionCurve.Settings.InstantaneousSettings.IsTInstantaneousApplicable = true;
                        protectionCurve.Settings.InstantaneousSettings.TInstantaneousDelay = curve.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.Value;
                        foreach (var value in curve.ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayPropertyParameterValues)
                            protectionCurve.Settings.InstantaneousSettings.TInstantaneousValues.Add(value.Key);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes back only the settings flagged applicable; the rest of the kernel curve is left
        /// as it is.
        /// </summary>
        public void UpdateSolutionParameter(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SwitchgearSolution srpSwitchgearSolution)
        {
            if (protectionCurve.Settings.ThermalSettings.IsILongDelayApplicable)
            {
                // Assumes the kernel solution has at least one tripping curve; otherwise indexing
                // throws.
                srpSwitchgearSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value = protectionCurve.Settings.ThermalSettings.ILongThreshold;
            }
            if (protectionCurve.Settings.ThermalSettings.IsTLongDelayApplicable)
            {
                srpSwitchgearSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value = protectionCurve.Settings.ThermalSettings.TLongDelay;
            }
            if (protectionCurve.Settings.MagneticSettings.IsIShortDelayApplicable)
            {
                srpSwitchgearSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value = protectionCurve.Settings.MagneticSettings.IShortThreshold;
            }
            if (protectionCurve.Settings.MagneticSettings.IsI2TApplicable)
            {
                srpSwitchgearSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2T.Value = protectionCurve.Settings.MagneticSettings.I2T;
            }
            if (protectionCurve.Settings.MagneticSettings.IsTShortDelayApplicable)
            {
                srpSwitchgearSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value = protectionCurve.Settings.MagneticSettings.TShortDelay;
            }
            if (protectionCurve.Settings.InstantaneousSettings.IsIInstantaneousApplicable)
            {
                srpSwitchgearSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value = protectionCurve.Settings.InstantaneousSettings.IInstantaneousThreshold;
            }
            if (protectionCurve.Settings.InstantaneousSettings.IsTInstantaneousApplicable)
            {
                srpSwitchgearSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.Value = protectionCurve.Settings.InstantaneousSettings.TInstantaneousDelay;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Key into the CurveManager's session dictionary; it is set from the kernel solution and
        /// has no setter.
        /// </summary>
        public Guid Id
        {
            get
            {
                return id;
            }
        }
        /// <summary>
        /// Returns the live object, so callers edit settings on it before calling
        /// UpdateSolutionCurve.
        /// </summary>
        public ProtectionCurve ProtectionCurve
        {
            get
            {
                return protectionCurve;
            }
        }

        #endregion

        #region Fields

        Guid id;
        ProtectionCurve protectionCurve;
        #endregion
    }
}
