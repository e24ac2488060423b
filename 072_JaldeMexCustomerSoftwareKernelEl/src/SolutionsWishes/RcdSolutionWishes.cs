/*
 * Holds a chosen Rcd configuration as serializable data. Nearly every value is a string, including
 * rating, pole count, and the Sensivity and Tempo settings. A curve lock flag and an
 * RcdFunctionSetting from the curves namespace sit alongside them. Each property simply reads and
 * writes its backing field.
 */
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Represents a RcdSolutionWishes.
    /// </summary>
    [Serializable]
    public class RcdSolutionWishes : SolutionWishes
    {
        private string _implementation;
        /// <summary>
        /// The leading underscore keeps the field name clear of the lowercase C# keyword class. The
        /// property can still be named Class, because keywords are case-sensitive.
        /// </summary>
        private string _class;

        private string _designation;
        private string _rating;
        private string _polesCount;
        private string _sensivityMode;
        /// <summary>
        /// Sensivities and Tempos are single strings, not collections. Any list of values must
        /// travel inside one string, and this class does no splitting or parsing.
        /// </summary>
        private string _sensivities;
        private string _tempoMode;
        private string _tempos;

        private bool _curveLocked;
        /// <summary>
        /// Because this type is marked serializable, RcdFunctionSetting must also support runtime
        /// serialization for this object to serialize.
        /// </summary>
        private RcdFunctionSetting _rcdFunctionSetting;

        // Identification
        public string Implementation
        {
            get { return _implementation; }
            set { _implementation = value; }
        }

        public string Class
        {
            get { return _class; }
            set { _class = value; }
        }

        public string Designation
        {
            get { return _designation; }
            // The setter stores the value unchanged, with no trimming or validation.
            set
            {
                _designation = value;
            }
        }

        // Electrical specifications.
        public string Rating
        {
            get { return _rating; }
            set { _rating = value; }
        }

        public string PolesCount
        {
            get { return _polesCount; }
            set { _polesCount = value; }
        }

        public string SensivityMode
        {
            get { return _sensivityMode; }
            set { _sensivityMode = value; }
        }

        public string Sensivities
        {
            get { return _sensivities; }
            set { _sensivities = value; }
        }

        public string TempoMode
        {
            get { return _tempoMode; }
            set { _tempoMode = value; }
        }

        public string Tempos
        {
            get { return _tempos; }
            set { _tempos = value; }
        }

        // Curve Locked
        public bool CurveLocked
        {
            get { return _curveLocked; }
            set { _curveLocked = value; }
        }

        // RcdFunctionSetting
        public RcdFunctionSetting RcdFunctionSetting
        {
            get { return _rcdFunctionSetting; }
            set { _rcdFunctionSetting = value; }
        }
    }
}
