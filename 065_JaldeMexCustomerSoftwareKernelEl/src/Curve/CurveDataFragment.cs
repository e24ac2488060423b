using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    [Serializable]
    public class CurveDataFragment
    {
        /// <summary>
        /// Created by every constructor and exposed without a setter, so Module is never null.
        /// PointsMin and PointsMax start as null.
        /// </summary>
        private List<CurveFragmentModule> moduleItem;

        public CurveFragment Type { get; set; }

        public CurveFragmentCode Code { get; set; }

        public List<CurveFragmentModule> Module
        {
            get
            {
                return this.moduleItem;
            }
        }

        public List<CurvePoint> PointsMin { get; set; }

        public List<CurvePoint> PointsMax { get; set; }

        public bool CanDisableFragment { get; set; }

        public CurveSetting SettingType { get; set; }

        public bool IsCurvePointAbsolute { get; set; }

        public bool IsAdjustable { get; set; }

        public bool IsSettingsAbsolute { get; set; }

        /// <summary>
        /// The default fragment type is Short.
        /// </summary>
        public CurveDataFragment()
        {
            this.Type = CurveFragment.Short;
            this.moduleItem = new List<CurveFragmentModule>();
        }

        public CurveDataFragment(CurveFragment settingType)
        {
            this.Type = settingType;
            this.moduleItem = new List<CurveFragmentModule>();
        }

        public CurveDataFragment(CurveFragment settingType, bool isCurvePointAbsolute, bool isAdjustable, bool isSettingsAbsolute)
        {
            this.Type = settingType;
            this.moduleItem = new List<CurveFragmentModule>();

            this.IsCurvePointAbsolute = isCurvePointAbsolute;
            this.IsAdjustable = isAdjustable;
            this.IsSettingsAbsolute = isSettingsAbsolute;
        }

        public override string ToString()
        {
            string text = "CurveFragment : " + this.Type.ToString() + "\r\n"
                          + "Fragments Code :  " + this.Code + "\r\n"
                          + "Can be disabled ? : " + this.CanDisableFragment + "\r\n"

                          // Module
                          + "Fragments Module ( " + this.Module.Count + " ) : \r\n";

            // PointsMin or PointsMax that is still null is listed as empty.
            foreach (CurveFragmentModule module in this.Module)
            {
                text += module.ToString() + "\r\n";
            }

            text += "Points min : \r\n";
            foreach (CurvePoint point in this.PointsMin ?? new List<CurvePoint>())
            {
                text += point.ToString() + "\r\n";
            }

            text += "Points max : \r\n";
            foreach (CurvePoint point in this.PointsMax ?? new List<CurvePoint>())
            {
                text += point.ToString() + "\r\n";
            }

            return text;
        }

        /// <summary>
        /// Tell if it is the correct fragment (check all properties)
        /// </summary>
        /// <param name="settingType">Setting Type</param>
        /// <param name="isCurvePointAbsolute">Curve Point is absolute or not</param>
        /// <param name="isAdjustable">Fragment is adjustable or not</param>
        /// <param name="isSettingsAbsolute">Settings is absolute or not</param>
        /// <returns></returns>
        public bool IsCorrect(string settingType, bool isCurvePointAbsolute, bool isAdjustable, bool isSettingsAbsolute)
        {
            // IsSettingsAbsolute is only compared when this fragment is adjustable. Throws if
            // SettingType is null.
            if ((this.IsAdjustable && this.IsSettingsAbsolute != isSettingsAbsolute)
                || this.SettingType.Setting != settingType || this.IsCurvePointAbsolute != isCurvePointAbsolute || this.IsAdjustable != isAdjustable)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Tell if it is the correct fragment (don't check IsSettingsAbsolute property)
        /// </summary>
        /// <param name="settingType">Setting Type</param>
        /// <param name="isCurvePointAbsolute">Curve Point is absolute or not</param>
        /// <param name="isAdjustable">Fragment is adjustable or not</param>
        /// <returns></returns>
        public bool IsCorrect(string settingType, bool isCurvePointAbsolute, bool isAdjustable)
        {
            // Same comparison as the overload above but without IsSettingsAbsolute. Throws if
            // SettingType is null.
            return this.SettingType.Setting == settingType && this.IsCurvePointAbsolute == isCurvePointAbsolute && this.IsAdjustable == isAdjustable;
        }
    }
}
