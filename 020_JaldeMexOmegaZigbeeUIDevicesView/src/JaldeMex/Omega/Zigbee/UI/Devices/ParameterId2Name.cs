/*
 * Turns internal identifiers into display labels taken from resource strings.
 * ConvertParameterLabel maps device parameter names such as IndicatorLevel one to one. Convert
 * first strips a trailing underscore-and-number suffix, so numbered input and output property
 * names share one label. The two methods share no state and can be called in any order. Each
 * lookup is a case-sensitive string switch, so an identifier that differs only in letter case
 * falls through to the default branch. The defaults differ: an unknown parameter label gets a
 * marker string built around the id, whereas Convert returns the trimmed id itself.
 */
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;
using System;
using System.Text.RegularExpressions;

namespace JaldeMex.Omega.Zigbee.UI.Devices
{
    /// <summary>
    /// Holds no fields or other state, so each call depends only on its argument and the resource
    /// strings it reads.
    /// </summary>
    public static class ParameterId2Name
    {
        /// <summary>
        /// Returns the resource label for one parameter name, matched exactly and whole. A numbered
        /// name like KeyConfig3 therefore needs its own case rather than being trimmed as Convert
        /// does.
        /// </summary>
        public static string ConvertParameterLabel(string id)
        {
            string ret;

            // Each case assigns ret and breaks, so exactly one value leaves through the single
            // return at the end.
            switch (id)
            {
                case "IndicatorLevel":
                    ret = Resources_Hybrid.txtParameterInticatorLevel;
                    break;
                case "IndicatorColor":
                    ret = Resources_Hybrid.txtParameterIndicatorColor;
                    break;
                // KeyConfig and KeyScene each come in four numbered variants with one case per
                // number; a fifth, such as KeyConfig5, would reach the default branch.
                case "KeyConfig1":
                    ret = Resources_Hybrid.txtParameterKeyConfig1;
                    break;
                case "KeyConfig2":
                    ret = Resources_Hybrid.txtParameterKeyConfig2;
                    break;
                case "KeyConfig3":
                    ret = Resources_Hybrid.txtParameterKeyConfig3;
                    break;
                case "KeyConfig4":
                    ret = Resources_Hybrid.txtParameterKeyConfig4;
                    break;
                case "KeyScene1":
                    ret = Resources_Hybrid.txtParameterKeyScene1;
                    break;
                case "KeyScene2":
                    ret = Resources_Hybrid.txtParameterKeyScene2;
                    break;
                case "KeyScene3":
                    ret = Resources_Hybrid.txtParameterKeyScene3;
                    break;
                case "KeyScene4":
                    ret = Resources_Hybrid.txtParameterKeyScene4;
                    break;

                case "SwitchIndication":
                    ret = Resources_Hybrid.txtParameterSwitchIndication;
                    break;
                case "MinLevel":
                    ret = Resources_Hybrid.txtParameterMinLevel;
                    break;
                case "MaxLevel":
                    ret = Resources_Hybrid.txtParameterMaxLevel;
                    break;
                case "ControlMode":
                    ret = Resources_Hybrid.txtParameterControlMode;
                    break;
                case "OnOffTransitionTime":
                    ret = Resources_Hybrid.txtParameterOnOffTransitionTime;
                    break;

                // Channel-numbered names go only up to channel 2 here, so MotorTypeChannel3 or
                // CurtainStatusChannel3 would get the default marker string.
                case "MotorTypeChannel1":
                    ret = Resources_Hybrid.txtParameterMotorTypeChannel1;
                    break;
                case "MotorTypeChannel2":
                    ret = Resources_Hybrid.txtParameterMotorTypeChannel2;
                    break;
                case "CurtainStatusChannel1":
                    ret = Resources_Hybrid.txtParameterCurtainStatusChannel1;
                    break;
                case "CurtainStatusChannel2":
                    ret = Resources_Hybrid.txtParameterCurtainStatusChannel2;
                    break;

                case "SwitchAction":
                    ret = Resources_Hybrid.txtParameterSwitchAction;
                    break;
                case "SwitchMode":
                    ret = Resources_Hybrid.txtParameterSwitchMode;
                    break;
                case "UpScene":
                    ret = Resources_Hybrid.txtParameterUpScene;
                    break;
                case "DownScene":
                    ret = Resources_Hybrid.txtParameterDownScene;
                    break;
                case "OnLevel":
                    ret = Resources_Hybrid.txtParameterOnLevel;
                    break;
                case "StartUpCurrentLevel":
                    ret = Resources_Hybrid.txtParameterStartUpCurrentLevel;
                    break;
                case "LiftDriveUpTime":
                    ret = Resources_Hybrid.txtParameterLiftDriveUpTime;
                    break;
                case "LiftDriveDownTime":
                    ret = Resources_Hybrid.txtParameterLiftDriveDownTime;
                    break;

                case "TiltOpenCloseAndStepTime":
                    ret = Resources_Hybrid.txtParameterTiltOpenCloseAndStepTime;
                    break;
                case "OccupancyDfltOperationMode":
                    ret = Resources_Hybrid.txtParameterOccupancyDfltOperationMode;
                    break;
                case "PirOToUDelay":
                    ret = Resources_Hybrid.txtParameterPirOToUDelay;
                    break;
                case "AmbienceLightThreshold":
                    ret = Resources_Hybrid.txtParameterAmbienceLightThreshold;
                    break;

                case "OccupancyAction":
                    ret = Resources_Hybrid.txtParameterOccupancyAction;
                    break;
                // Minimum and maximum heat setpoint limits are separate names with separate
                // labels, not one range entry.
                case "MinHeatSetpointLimit":
                    ret = Resources_Hybrid.txtParameterMinHeatSetpointLimit;
                    break;
                case "MaxHeatSetpointLimit":
                    ret = Resources_Hybrid.txtParameterMaxHeatSetpointLimit;
                    break;
                case "ZoneSensitivityLevel":
                    ret = Resources_Hybrid.txtParameterZoneSensitivityLevel;
                    break;
                case "DetectionTimeout":
                    ret = Resources_Hybrid.txtParameterDetectionTimeout;
                    break;

                default:
                    ret = "TODO -> " + id + " !!!";
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Returns the resource label for a configuration property name after trimming one trailing
        /// numeric suffix. Unknown names come back in their trimmed form, and null comes back as an
        /// empty string.
        /// </summary>
        public static string Convert(string id)
        {
            // Local helper used only by Convert. It passes null straight through, because
            // Regex.Replace throws on a null input; the switch below then maps null to an empty
            // string.
            string RemoveTrailingNumber(string input)
            {
                if (input == null)
                {
                    return null;
                }

                // Matches an underscore followed by one or more digits, but only at the end. So
                // "in_onoff_addr_12" becomes "in_onoff_addr", and "a_1_2" loses only "_2". Names
                // such as "out_levelctrl_step_size" or "KeyConfig1", with no underscore directly
                // before trailing digits, stay unchanged.
                string pattern = @"_(\d+)$";
                string replacement = "";

                return Regex.Replace(input, pattern, replacement);
            }

            // Reduce property names that are numbered, like 'attr_windowcoverlift_addr_1' to base name 'attr_windowcoverlift_addr'
            id = RemoveTrailingNumber(id);

            // Case-sensitive exact match on the trimmed id. The cases are grouped into inputs,
            // outputs and ones used in either direction, but the grouping has no effect on
            // matching.
            switch (id)
            {
                // Inputs
                case "attr_detection_addr": return Resources_Hybrid.txtConfigAttrDetection;
                case "attr_detection_invert": return Resources_Hybrid.txtConfigAttrDetectionInvert;
                case "attr_illuminance_addr": return Resources_Hybrid.txtConfigAttrIlluminace;
                case "attr_temperature_addr": return Resources_Hybrid.txtConfigAttrTemperature;
                case "attr_humidity_addr": return Resources_Hybrid.txtConfigAttrHumidity;
                case "attr_onoff_addr": return Resources_Hybrid.txtConfigAttrOnOff;
                case "attr_level_addr": return Resources_Hybrid.txtConfigAttrLevel;
                case "attr_windowcoverlift_addr": return Resources_Hybrid.txtConfigAttrWindowCoverLift;
                case "attr_windowcovertilt_addr": return Resources_Hybrid.txtConfigAttrWindowCoverTilt;
                case "attr_localtemperature_addr": return Resources_Hybrid.txtConfigAttrLocalTemperature;
                case "attr_occupiedheatingsetpoint_addr": return Resources_Hybrid.txtConfigAttrOccupiedHeatingSetpoint;
                case "attr_piheatingdemand_addr": return Resources_Hybrid.txtConfigAttrPiHeatingDemand;
                case "attr_heatingstatus_addr": return Resources_Hybrid.txtConfigAttrHeatingStatus;
                case "attr_heat_addr": return Resources_Hybrid.txtConfigAttrHeatAlarm;
                case "attr_supervisionnotify_addr": return Resources_Hybrid.txtConfigAttrSupervisionNotify;
                case "attr_acmains_addr": return Resources_Hybrid.txtConfigAttrAcMains;
                case "attr_testmodelocal_addr": return Resources_Hybrid.txtConfigAttrTestModelLocal;
                case "attr_restorenotify_addr": return Resources_Hybrid.txtConfigAttrRestoreNotify;
                case "attr_faultwarning_addr": return Resources_Hybrid.txtConfigAttrFaultWarning;
                case "attr_remotealarm_addr": return Resources_Hybrid.txtConfigAttrRemoteAlarm;
                case "attr_hushmode_addr": return Resources_Hybrid.txtConfigAttrHushModel;
                case "attr_batterydefect_addr": return Resources_Hybrid.txtConfigAttrBatteryDefect;
                case "attr_batterylow_addr": return Resources_Hybrid.txtConfigAttrBatteryLow;
                case "attr_batterylevel_addr": return Resources_Hybrid.txtConfigAttrBatteryLevel;
                case "attr_haactivepower_addr": return Resources_Hybrid.txtConfigAttrHaActivePower;
                case "attr_currentsummdelivered_addr": return Resources_Hybrid.txtConfigAttrCurrentSummDelivered;
                case "attr_seactivepower_addr": return Resources_Hybrid.txtConfigAttrSeActivePower;
                case "attr_rmsvoltage_addr": return Resources_Hybrid.txtConfigAttrRsmVoltage;
                case "attr_rmscurrent_addr": return Resources_Hybrid.txtConfigAttrRsmCurrent;
                case "attr_occupancy_addr": return Resources_Hybrid.txtConfigAttrOccupancy;
                // The two inversion flags, attr_detection_invert and attr_occupancy_invert, map to
                // different resource strings even though both end in _invert.
                case "attr_occupancy_invert": return Resources_Hybrid.txtConfigAttrInvert;

                // Outputs
                case "out_onoff_addr": return Resources_Hybrid.txtConfigOutOnOff;
                case "out_levelctrl_move_addr": return Resources_Hybrid.txtConfigOutLevelControlMove;
                case "out_levelctrl_level_addr": return Resources_Hybrid.txtConfigOutLevelControlLevel;
                // Not every key ends in _addr. Step size, move rate and level transition names end
                // otherwise, yet they too are matched only after a numeric suffix is trimmed, so
                // "out_levelctrl_step_size_2" still finds this label.
                case "out_levelctrl_step_size": return Resources_Hybrid.txtConfigOutLevelControlStepSize;
                case "out_scene_addr": return Resources_Hybrid.txtConfigOutScene;
                case "out_windowcovering_updown_addr": return Resources_Hybrid.txtConfigOutWindowCoveringUpDown;
                // Window covering has two up/down outputs, a plain one and a boolean one, plus a
                // separate boolean stop output; each needs its exact name to match.
                case "out_windowcovering_bool_updown_addr": return Resources_Hybrid.txtConfigOutWindowCoveringBoolUpDown;
                case "out_windowcovering_bool_stop_addr": return Resources_Hybrid.txtConfigOutBoolStop;
                case "out_setpoint_addr": return Resources_Hybrid.txtConfigOutSetpoint;

                // Either
                case "in_onoff_addr": return Resources_Hybrid.txtConfigInOnOff;
                case "in_levelctrl_move_addr": return Resources_Hybrid.txtConfigInLevelControlMove;
                case "in_levelctrl_move_rate": return Resources_Hybrid.txtConfigInLevelControlMoveRate;
                case "in_levelctrl_moveup_addr": return Resources_Hybrid.txtConfigInLevelControlMoveUp;
                case "in_levelctrl_movedown_addr": return Resources_Hybrid.txtConfigLevelControlMoveDown;
                case "in_levelctrl_level_addr": return Resources_Hybrid.txtConfigInLevelControlLevel;
                case "in_levelctrl_level_trans": return Resources_Hybrid.txtConfigInLevelControlLevelTrans;
                case "in_windowcoverlift_addr": return Resources_Hybrid.txtConfigInWindowCoverLift;
                case "in_windowcovertilt_addr": return Resources_Hybrid.txtConfigInWindowCoverTilt;
                case "in_windowcoverup_addr": return Resources_Hybrid.txtConfigInWindowCoverUp;
                case "in_windowcoverdown_addr": return Resources_Hybrid.txtConfigInWindowCoverDown;
                case "in_windowcoverupdownstop_addr": return Resources_Hybrid.txtConfigInWindowCoverUpDownStop;
                // in_occupiedheatingsetpoint_addr and attr_occupiedheatingsetpoint_addr are
                // distinct keys with separate labels, so the prefix matters as much as the rest of
                // the name.
                case "in_occupiedheatingsetpoint_addr": return Resources_Hybrid.txtConfigInOccupiedHeatingSetpoint;
                case "in_heatingcontrol_addr": return Resources_Hybrid.txtConfigInHeatingControl;
                case "in_remotetemperature_addr": return Resources_Hybrid.txtConfigInRemoteTemperature;
                // An unmatched id returns its trimmed form, so "custom_value_7" yields
                // "custom_value". A null input, kept as null by the helper, becomes an empty
                // string here.
                default: return id ?? "";
            }
        }
    }
}
