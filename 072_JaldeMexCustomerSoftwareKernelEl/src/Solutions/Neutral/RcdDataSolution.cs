using System;
using System.Collections.Generic;
using System.Data;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    [Serializable]
    public class RcdDataSolution
    {
        private readonly int _bddId;
        private readonly bool _canBeIntegratedOnCb;
        private readonly bool _canBeIntegratedOnSwitch;
        private readonly RcdClass _class;
        private readonly string _designation;
        private readonly int _polesCount;
        private readonly bool _modular;
        private readonly bool _monitoring;
        private readonly DoubleBounds _protectionRating;
        private readonly List<double> _sensitivities;
        private readonly List<TempoSetting> _tempoSettings;
        private readonly IntBounds _voltageBounds;
        private readonly string _technology;
        private readonly bool _IsRCBO;

        /// <summary>
        /// Chains to this() so the lists and bounds exist before they are filled. Every cast throws
        /// if its column is DBNull. Sensitivities and tempo settings start empty and are not read
        /// from the row.
        /// </summary>
        public RcdDataSolution(DataRow row) : this()
        {
            _bddId = (int)row["RCDId"];
            _designation = (string)row["Designation"];
            _polesCount = (int)row["Poles"];
            _class = ExtractClass(row);
            _canBeIntegratedOnCb = (bool)row["CircuitBreakerIntegrated"];
            _canBeIntegratedOnSwitch = (bool)row["SwitchIntegrated"];
            _voltageBounds.Min = (int)row["VoltageMin"];
            _voltageBounds.Max = (int)row["VoltageMax"];
            _modular = (bool)row["Modular"];
            _monitoring = (bool)row["Monitoring"];
            _protectionRating.Min = (double)row["ProtectionRatingMin"];
            _protectionRating.Max = (double)row["ProtectionRatingMax"];
            _technology = (string)row["Technology"];
            _IsRCBO = (bool)row["IsRCBO"];
        }

        public RcdDataSolution()
        {
            _sensitivities = new List<double>();
            _tempoSettings = new List<TempoSetting>();
            _protectionRating = new DoubleBounds();
            _voltageBounds = new IntBounds();
        }

        public int BddId
        {
            get { return _bddId;}
        }

        public string Designation
        {
            get { return _designation;}
        }
        
        public bool IsRCBO
        {
            get { return _IsRCBO; }
        }

        public int PolesCount
        {
            get { return _polesCount; }
        }

        public RcdClass Class
        {
            get { return _class; }
        }

        public DoubleBounds ProtectionRating
        {
            get { return _protectionRating; }
        }

        /// <summary>
        /// Returns the live list, so changes made by callers change this object.
        /// </summary>
        public List<double> Sensitivities
        {
            get { return _sensitivities; }
        }

        public List<TempoSetting> TempoSettings
        {
            get { return _tempoSettings; }
        }

        public IntBounds VoltageBounds
        {
            get { return _voltageBounds; }
        }

        public bool Modular
        {
            get { return _modular; }
        }

        public bool Monitoring
        {
            get { return _monitoring; }
        }

        public bool CanBeIntegratedOnSwitch
        {
            get { return _canBeIntegratedOnSwitch; }
        }

        public bool CanBeIntegratedOnCB
        {
            get { return _canBeIntegratedOnCb; }
        }

        public string Technology
        {
            get { return _technology; }
        }

        /// <summary>
        /// The enum name is Class, or Class + "_" + SubClass when SubClass is present. For example,
        /// a Class of "X" with a SubClass of "Y" parses as X_Y.
        /// </summary>
        public static RcdClass ExtractClass(DataRow row)
        {
            // A DBNull or empty SubClass leaves the name as Class alone.
            string subClass = row["SubClass"] is DBNull ? null : (string)row["SubClass"];
            string rcdClass = (string)row["Class"];
            if (!String.IsNullOrEmpty(subClass))
            {
                rcdClass = rcdClass + "_" + subClass;
            }
            // Enum.Parse is case-sensitive and throws ArgumentException when the name is not an
            // RcdClass member.
            return (RcdClass)Enum.Parse(typeof(RcdClass), rcdClass);
        }

        /// <summary>
        /// Changes the given list in place and returns that same list. A candidate is dropped when
        /// another candidate with the same sensitivity and break-time bounds has a lower maximum
        /// rating, so within each such group only the lowest maximum rating survives.
        /// </summary>
        public static List<RcdSolution> FilterSameRcdDifferenctRating(List<RcdSolution> solutions)
        {
            var solutionsToRemove = new List<RcdSolution>();
            foreach (RcdSolution rcdSolution in solutions)
            {
                if (ThereIsSameRcdWithBetterRating(rcdSolution, solutions))
                {
                    solutionsToRemove.Add(rcdSolution);
                }
            }
            // Removal waits for a second pass because removing from a List while a foreach walks
            // it throws InvalidOperationException.
            foreach (RcdSolution rcdSolution in solutionsToRemove)
            {
                solutions.Remove(rcdSolution);
            }
            return solutions;
        }

        private static bool ThereIsSameRcdWithBetterRating(RcdSolution rcdSolution, List<RcdSolution> solutions)
        {
            foreach (RcdSolution comparer in solutions)
            {
                // The comparison is strict, so candidates with equal maximum ratings are all kept.
                // The BddId check stops a candidate from matching itself, and also stops two
                // entries of the same device from removing each other.
                if (comparer.SensivityBounds == rcdSolution.SensivityBounds
                    && comparer.BreakTimeBounds == rcdSolution.BreakTimeBounds
                    && comparer.BddId != rcdSolution.BddId
                    && comparer.ProtectionRating.Max < rcdSolution.ProtectionRating.Max)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
