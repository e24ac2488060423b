using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Result of a curve computation: settings shared by every fragment plus the list of individual
    /// fragments.
    /// </summary>
    [Serializable]
    public class CurveSolutionData
    {
        public CurveType CurveType { get; set; }

        public CurveStorage StorageType { get; set; }

        public CurveSetting SettingType { get; set; }

        public int Identifier { get; set; }
        public string TripClass { get; set; }

        /// <summary>
        /// Both lists are readonly and created in the constructor, so callers fill them in place
        /// and they are never null.
        /// </summary>
        private readonly List<CurveModuleData> commonDataForAllFragmentsItem;
        public List<CurveModuleData> CommonDataForAllFragments
        {
            get
            {
                return commonDataForAllFragmentsItem;
            }
        }

        private readonly List<CurveDataFragment> fragmentItem;
        public List<CurveDataFragment> Fragments
        {
            get
            {
                return fragmentItem;
            }
        }

        public CurveSolutionData()
        {
            commonDataForAllFragmentsItem = new List<CurveModuleData>();
            fragmentItem = new List<CurveDataFragment>();
        }

        /// <summary>
        /// ToString method to trace computed data
        /// </summary>
        /// <returns>
        /// a string representation of data
        /// </returns>
        public override string ToString()
        {
            // Builds a trace string by repeated concatenation; fine for tracing but grows
            // quadratically with many fragments.
            string dataToString = "";
            dataToString = dataToString + "Fragments : (" + Fragments.Count.ToString() + ") \r\n";
            dataToString = dataToString + "Common CurveModuleData  ( " + CommonDataForAllFragments.Count.ToString() + " ) : \r\n  ";
            foreach (CurveModuleData CurrentPoint in CommonDataForAllFragments)
            {
                dataToString = dataToString + CurrentPoint.ToString() + "\r\n";
            }
            foreach (CurveDataFragment CurrentFragment in Fragments)
            {
                dataToString += " ============== \r\n";
                dataToString += CurrentFragment.ToString();
            }
            return dataToString;
        }

        /// <summary>
        /// True only when at least one adjustable fragment is set by "Ir"; the comparison is
        /// case-sensitive and an empty fragment list gives false.
        /// </summary>
        public bool HasIrAdjustable()
        {
            foreach (CurveDataFragment currentCurve in Fragments)
            {
                if (currentCurve.IsAdjustable && currentCurve.SettingType.Setting == "Ir")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as HasIrAdjustable, but for fragments set by "Im".
        /// </summary>
        public bool HasImAdjustable()
        {
            foreach (CurveDataFragment currentCurve in Fragments)
            {
                if (currentCurve.IsAdjustable && currentCurve.SettingType.Setting == "Im")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
