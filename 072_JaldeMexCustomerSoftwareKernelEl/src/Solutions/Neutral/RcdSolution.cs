using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    [Serializable]
    public class RcdSolution : Solution, IHasRcdCurves
    {
        private readonly RcdDataSolution _dataSolution;
        //ces listes sont des sous ensemble des listes qui sont dans _dataSolution.
        //Ces sous ensembles sont les valeurs qui ne sont plus interdites.
        private List<double> _sensitivitiesInsideBound;
        private List<TempoSetting> _tempoSettingsInsideBounds;
        private List<double> _temposInsideBounds
        {
            get
            {
                List<double> temps = new List<double>();
                foreach (TempoSetting tempoSetting in _tempoSettingsInsideBounds)
                {
                    temps.Add(tempoSetting.TempoTime);
                }
                return temps;
            }
        }

        public RcdDataSolution DataSolution
        {
            get { return _dataSolution; }
        }

        private List<double> _breaktimesInsideBounds
        {
            get
            {
                List<double> breaktimes = new List<double>();
                foreach (TempoSetting tempoSetting in _tempoSettingsInsideBounds)
                {
                    breaktimes.Add(tempoSetting.BreakTime);
                }
                return breaktimes;
            }
        }

        public RcdSolution(RcdDataSolution dataSolution) : this()
        {
            _dataSolution = dataSolution;
            _sensitivitiesInsideBound = dataSolution.Sensitivities;
            Technology = dataSolution.Technology;
        }

        public RcdSolution()
        {
            _sensitivitiesInsideBound = new List<double>();
            _tempoSettingsInsideBounds = new List<TempoSetting>();
            rcdCurve = new RcdCurve(this);
        }

        public void CopyFrom(RcdSolution solutionToCopy)
        {
            BreakTime = solutionToCopy.BreakTime;
            BreakTimeBounds.Min = solutionToCopy.BreakTimeBounds.Min;
            BreakTimeBounds.Max = solutionToCopy.BreakTimeBounds.Max;
            CurrentTempoSetting = new TempoSetting();
            // This replaces the new instance created on the line above. Only BreakTime and Tempo
            // are kept, through the setter. BreakTime and BreakTimeBounds come from computed
            // properties over shared data.
            CurrentTempoSetting = solutionToCopy.CurrentTempoSetting;
            Frequency = solutionToCopy.Frequency;
            Implementation = solutionToCopy.Implementation;
            IsObsolete = solutionToCopy.IsObsolete;
            NormativeBreakTime = solutionToCopy.NormativeBreakTime;
            NormativeSensivity = solutionToCopy.NormativeSensivity;
            // A fresh curve is bound to this instance, and its values and lock state are copied
            // from the source.
            rcdCurve = new RcdCurve(this);
            rcdCurve.BreakTime = solutionToCopy.RcdCurve.BreakTime;
            rcdCurve.Sensitivity = solutionToCopy.RcdCurve.Sensitivity;
            rcdCurve.Tempo = solutionToCopy.RcdCurve.Tempo;
            rcdCurve.RcdFunctionSetting.CopyFrom(solutionToCopy.RcdCurve.RcdFunctionSetting);
            rcdCurve.RcdFunctionSetting.IsLocked.Value = solutionToCopy.RcdCurve.RcdFunctionSetting.IsLocked.Value;
            Selectivity = solutionToCopy.Selectivity;
            Sensivity = solutionToCopy.Sensivity;
            Tempo = solutionToCopy.Tempo;
            Technology = solutionToCopy.Technology;
        }

        public RcdImplementation Implementation { get; set; }

        public FixedOrAdjustableEnum SensitivityMode
        {
            get
            {
                // Exactly one value means fixed. Zero or several values count as adjustable.
                return (Sensitivities.Count != 1) ? FixedOrAdjustableEnum.Adjustable : FixedOrAdjustableEnum.Fixed;
            }
        }

        public FixedOrAdjustableEnum TempoMode
        {
            get
            {
                return (TempoSettings.Count != 1) ? FixedOrAdjustableEnum.Adjustable : FixedOrAdjustableEnum.Fixed;
            }
        }

        public String Tempos
        {
            get
            {
                if (TempoSettings.Count == 1) return TempoSettings[0].TempoTime.ToString(CultureInfo.CurrentUICulture);
                // With several settings, the range is shown as "min - max". Min and Max throw when
                // the list is empty.
                var tempoMax = TempoSettings.Max(t => t.TempoTime).ToString(CultureInfo.CurrentUICulture);
                var tempoMin = TempoSettings.Min(t => t.TempoTime).ToString(CultureInfo.CurrentUICulture);
                return tempoMin + " - " + tempoMax;
            }
        }

        public String SensitivitiesAsString
        {
            get
            {
                // Sensitivities are held in amperes and shown in milliamperes. Example: 0.03 is
                // shown as "30". Min and Max throw when the list is empty.
                if (Sensitivities.Count == 1) return (Sensitivities[0] * 1000).ToString(CultureInfo.CurrentUICulture);
                var sensiMin = (Sensitivities.Min() * 1000).ToString(CultureInfo.CurrentUICulture);
                var sensiMax = (Sensitivities.Max() * 1000).ToString(CultureInfo.CurrentUICulture);
                return sensiMin + " - " + sensiMax;
            }
        }

        /// <summary>
        /// Identifier (from BDD).
        /// </summary>
        public int BddId
        {
            get
            {
                return _dataSolution.BddId;
            }
        }

        /// <summary>
        /// Device designation (for GUI purpose).
        /// </summary>
        public String Designation
        {
            get
            {
                return _dataSolution.Designation;
            }
        }

        /// <summary>
        /// Is it a RCBO ? (linked with a circuit breaker)
        /// </summary>
        public bool IsRCBO
        {
            get { return _dataSolution.IsRCBO; }
        }

        public double Rating
        {
            get
            {
                return _dataSolution.ProtectionRating.Max;
            }
        }

        public int PolesCount { get { return _dataSolution.PolesCount; } }
        /// <summary>
        /// RCD class (may have no sense for Load Breaker).
        /// </summary>
        public RcdClass Class
        {
            get { return _dataSolution.Class; }
        }

        /// <summary>
        /// Rated sensibility (A).
        /// </summary>
        public double Sensivity { get; set; }
        /// <summary>
        /// Rated Break Time (s).
        /// </summary>
        public double BreakTime { get; set; }
        /// <summary>
        /// Rated Tempo (s)
        /// </summary>
        public double Tempo { get; private set; }
        /// <summary>
        /// Current (if circuit protection, rating depend of CB curent settings value, else min and max of RCD bounds)
        /// </summary>
        public DoubleBounds ProtectionRating
        {
            get { return _dataSolution.ProtectionRating; }
        }

        /// <summary>
        /// RCD Selectivity
        /// </summary>
        public RcdSelectivity Selectivity { get; set; }

        /// <summary>
        /// Available sensibility.
        /// </summary>
        public List<double> Sensitivities
        {
            get { return _dataSolution.Sensitivities; }
        }

        /// <summary>
        /// Available tempos.
        /// </summary>
        public List<TempoSetting> TempoSettings
        {
            get { return _dataSolution.TempoSettings; }
        }

        /// <summary>
        /// Extent of sensitivity available for the RCD.
        /// </summary>
        public DoubleBounds NormativeSensivity { get; private set; }

        /// <summary>
        /// Extent of break time available for the RCD.
        /// </summary>
        public DoubleBounds NormativeBreakTime { get; private set; }

        /// <summary>
        /// Minimal and maximal usable voltage of RCD.
        /// </summary>
        public IntBounds VoltageBounds
        {
            get { return _dataSolution.VoltageBounds; }
        }

        public bool Modular
        {
            get { return _dataSolution.Modular; }
        }

        public bool Monitoring
        {
            get { return _dataSolution.Monitoring; }
        }

        /// <summary>
        /// Peut-on intégrer le RCD dans une protection?
        /// </summary>
        public bool CanBeIntegratedOnSwitch
        {
            get { return _dataSolution.CanBeIntegratedOnSwitch; }
        }

        public bool CanBeIntegratedOnCB
        {
            get { return _dataSolution.CanBeIntegratedOnCB; }
        }

        /// <summary>
        /// Sensibilité en ampères à la fois dans NormativeSensivity et sélectionnable par la GUI.
        /// </summary>
        public IList<double> SensitivitiesInsideBound
        {
            get { return _sensitivitiesInsideBound; }
        }

        /// <summary>
        /// Tempos en secondes à la fois dans NormativeTempo et sélectionnables par la GUI.
        /// </summary>
        public IList<TempoSetting> TempoSettingsInsideBounds
        {
            get { return _tempoSettingsInsideBounds; }
        }

        public void UpdateTempoSetting(double tempo)
        {
            try
            {
                // Single throws when no setting, or more than one setting, has this exact tempo.
                // The comparison is exact on doubles. In those cases the first available setting
                // is used instead.
                TempoSetting tempoFound = (from t in TempoSettings where t.TempoTime == tempo select t).Single();
                CurrentTempoSetting = tempoFound;
            }
            catch (Exception)
            {
                // FirstOrDefault returns null when there are no tempo settings. The
                // CurrentTempoSetting setter then dereferences that null.
                CurrentTempoSetting = TempoSettings.FirstOrDefault();
            }
        }

        /// <summary>
        /// Tempo setting matching the current break time.
        /// </summary>
        public TempoSetting CurrentTempoSetting
        {
            get
            {
                // The match is found by break time, not by tempo, with exact double equality. It
                // returns null when the current BreakTime is not in the list.
                return TempoSettings.Find((t => t.BreakTime == BreakTime));
            }
            set
            {
                // Setting this updates BreakTime and Tempo together, so the getter finds the same
                // setting again.
                BreakTime = value.BreakTime;
                Tempo = value.TempoTime;
            }
        }

        public DoubleBounds SensivityBounds
        {
            get
            {
                return GetSensitivityBounds();
            }
        }

        public DoubleBounds BreakTimeBounds
        {
            get
            {
                return GetBreakTimeBounds();
            }
        }


        /// <summary>
        /// Retourne le nombre de sensibilités et breakTime à l'intérieur des NormativeTempo et NormativeSensivity
        /// </summary>
        public double NumberOfAvaibleSettings
        {
            // This counts both lists together. Example: 2 sensitivities and 3 tempo settings give
            // 5.
            get { return _tempoSettingsInsideBounds.Count + _sensitivitiesInsideBound.Count; }
        }

        /// <summary>
        /// Retourne le nombre total de sensibilités et breakTime
        /// </summary>
        public double NumberOfSettings
        {
            get
            {
                return Sensitivities.Count + TempoSettings.Count;
            }
        }

        /// <summary>
        /// Represent the protection curve which align RCD inverse time curve
        /// </summary>

        public RcdCurve RcdCurve
        {
            get
            {
                if (rcdCurve == null)
                    rcdCurve = new RcdCurve(this);
                return rcdCurve;
            }
        }

        public ContactorSolution DrivedContactorSolution
        {
            get { return _DrivedContactorSolution; }
            set { _DrivedContactorSolution = value; }
        }
        public string Technology
        {
            get;
            set;
        }

        #region curve

        private RcdCurve rcdCurve;

        #endregion

        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
            // The lock state is kept. When unlocked, the settings are reset to their initial
            // values after the curve is refreshed.
            updateRcdCurve(RcdCurve.RcdFunctionSetting.IsLocked.Value);
            if (!rcdCurve.RcdFunctionSetting.IsLocked.Value)
            {
                rcdCurve.RcdFunctionSetting.SetInitialSettingValues();
            }
        }

        private void updateRcdCurve(bool locking)
        {
            RcdCurve.BreakTime = BreakTime;
            RcdCurve.Sensitivity = Sensivity;
            // The curve is given only the values inside the bounds, so it offers only the
            // normative choices.
            RcdCurve.RcdFunctionSetting.UpdateSetting(Sensivity, _sensitivitiesInsideBound, Tempo, _temposInsideBounds,
                                                      BreakTime, _breaktimesInsideBounds);
            RcdCurve.RcdFunctionSetting.IsLocked.Value = locking;
        }

        private void UpdateBounds(RcdNormativeBounds bounds)
        {
            NormativeSensivity = bounds.Sensitivity;
            NormativeBreakTime = bounds.BreakTime;
            // Only tempo settings whose break time lies inside the normative bounds are kept. This
            // list feeds scoring, the min/max tempo choice and selectivity, so it must be rebuilt
            // whenever the bounds change.
            _tempoSettingsInsideBounds =
                (TempoSettings.Where(t => NormativeBreakTime.ValueIsInside(t.BreakTime))).ToList();
            _tempoSettingsInsideBounds.Sort();
            // Likewise only the sensitivities inside the normative bounds are kept, in a list of
            // its own, sorted in descending order, largest sensitivity first.
            _sensitivitiesInsideBound = Sensitivities.Where(s => NormativeSensivity.ValueIsInside(s)).ToList();
            _sensitivitiesInsideBound.Sort(IsSuperior); // Because it exists a sort on list, we make an usual method instead of lamdba
        }

        #region tostring

        public override String TitleDebugString()
        {
            string separator = "\t";
            var str = new StringBuilder();
            str.Append("Id");
            str.Append(separator + "Designation");
            str.Append(separator + "Class");
            str.Append(separator + "Implementation");
            str.Append(separator + "Monitoring");
            str.Append(separator + "Modular");
            str.Append(separator + "CanBeIntegratedOnCB");
            str.Append(separator + "CanBeIntegratedOnSwitch");
            str.Append(separator + "Selectivity");
            str.Append(separator + "Voltage");
            str.Append(separator + "BreakTime");
            str.Append(separator + "Sensitivity");
            return str.ToString();
        }

        public override String ToDebugString()
        {
            string separator = "\t";
            var str = new StringBuilder();
            str.Append(BddId);
            str.Append(separator);
            str.Append(Designation);
            str.Append(separator);
            str.Append(Class);
            str.Append(separator);
            str.Append(Implementation);
            str.Append(separator);
            str.Append(Monitoring);
            str.Append(separator);
            str.Append(Modular);
            str.Append(separator);
            str.Append(CanBeIntegratedOnCB);
            str.Append(separator);
            str.Append(CanBeIntegratedOnSwitch);
            str.Append(separator);
            str.Append(Selectivity);
            str.Append(separator);
            str.Append(VoltageBounds);
            str.Append(separator);
            str.Append(BreakTime);
            // The full list of break times is appended only for adjustable devices. The normative
            // bounds are always shown.
            if (TempoSettings.Count > 1)
            {
                str.Append(" [");
                foreach (var d in TempoSettings)
                {
                    str.Append(d.BreakTime);
                    str.Append(";");
                }
                str.Append("]");
            }
            str.Append(" [");
            str.Append(NormativeBreakTime);
            str.Append("] ");
            str.Append(separator);
            str.Append((Sensivity));
            if (Sensitivities.Count > 1)
            {
                str.Append(" [");
                foreach (var d in Sensitivities)
                {
                    str.Append(d);
                    str.Append(";");
                }
                str.Append("]");
            }
            str.Append(" [");
            str.Append(NormativeSensivity);
            str.Append("] ");
            return str.ToString();
        }

        public override String ToString()
        {
            return Designation;
        }
        #endregion

        public bool IsValidForBounds(RcdNormativeBounds bounds)
        {
            // The bounds are stored only when at least one sensitivity and at least one break time
            // fall inside them. A device that fails keeps its previous inside-bound lists.
            if (IsValidForBreakTime(bounds.BreakTime) && IsValidForSensivity(bounds.Sensitivity))
            {
                UpdateBounds(bounds);
                return true;
            }
            return false;
        }

        private bool IsValidForSensivity(DoubleBounds sensitivityBounds)
        {
            foreach (double sensivity in Sensitivities)
            {
                if (sensitivityBounds.ValueIsInside(sensivity)) return true;
            }
            return false;
        }

        private bool IsValidForBreakTime(DoubleBounds bounds)
        {
            foreach (TempoSetting tempo in TempoSettings)
            {
                if (bounds.ValueIsInside(tempo.BreakTime))
                    return true;
            }
            return false;
        }

        public short CaculateScore(RcdFunctionnalBlock fromFunctionnalBlock)
        {
            // Incomer and auxiliary blocks score higher with more usable tempo settings. Terminal
            // and undefined blocks score higher with fewer. Example: 3 settings gives 3 for an
            // incomer and 96 for a terminal. Any other block gives a single fixed setting the top
            // score of 99.
            if (fromFunctionnalBlock == RcdFunctionnalBlock.INCOMER || fromFunctionnalBlock == RcdFunctionnalBlock.AUX ||
                fromFunctionnalBlock == RcdFunctionnalBlock.AUX_AND_TERMINAL)
                return (short)_tempoSettingsInsideBounds.Count;
            else if (fromFunctionnalBlock == RcdFunctionnalBlock.TERMINAL ||
                     fromFunctionnalBlock == RcdFunctionnalBlock.UNDEFINED)
            {
                return (short)(99 - _tempoSettingsInsideBounds.Count);
            }
            else
            {
                if (_tempoSettingsInsideBounds.Count == 1)
                    return 99;
                else
                    return (short)(99 - _tempoSettingsInsideBounds.Count);
            }
        }

        private double GetBestAvaibleSensivity(double targetSentivity)
        {
            // The starting value is the largest usable sensitivity. It is replaced by a value at
            // or below the target. Among those values, the one closest to the target wins.
            // Example: with a target of 0.1 and candidates 0.03, 0.1 and 0.3, the result is 0.1.
            // If every candidate is above the target, the maximum is kept. If none is usable, the
            // result is -1.
            double bestSetting = GetMaxAvailableSensitivity();
            foreach (var sensivity in SensitivitiesInsideBound)
            {
                if (sensivity <= targetSentivity)
                {
                    if (bestSetting > targetSentivity || ((targetSentivity - sensivity) < (targetSentivity - bestSetting)))
                    {
                        bestSetting = sensivity;
                    }
                }
            }
            return bestSetting;
        }

        private TempoSetting GetMaxAvailableTempoSettings()
        {
            // The seed of -1 lets any real break time replace it. When no setting is inside the
            // bounds, this placeholder, with a break time of -1, is returned.
            var maxSetting = new TempoSetting { BreakTime = -1 };
            foreach (TempoSetting setting in TempoSettingsInsideBounds)
            {
                if (setting.BreakTime > maxSetting.BreakTime)
                {
                    maxSetting = setting;
                }
            }
            return maxSetting;
        }

        private TempoSetting GetMinAvailableTempoSettings()
        {
            // The seed of Double.MaxValue lets any real break time replace it. When no setting is
            // inside the bounds, the placeholder with that break time is returned.
            var minSetting = new TempoSetting { BreakTime = Double.MaxValue };
            foreach (TempoSetting setting in TempoSettingsInsideBounds)
            {
                if (setting.BreakTime < minSetting.BreakTime)
                {
                    minSetting = setting;
                }
            }
            return minSetting;
        }

        private double GetMaxAvailableSensitivity() // value in Ampère
        {
            // Returns -1 when no sensitivity lies inside both the list and NormativeSensivity.
            double maxSensivity = -1;
            foreach (var sensivity in SensitivitiesInsideBound)
            {
                if (sensivity > maxSensivity && NormativeSensivity.ValueIsInside(sensivity)) maxSensivity = sensivity;
            }
            return maxSensivity;
        }

        /// <summary>
        /// Comparer that orders values in descending order. It is public so that it can be passed
        /// to List.Sort as a method group.
        /// </summary>
        public int IsSuperior(double firstValue, double secondValue)
        {
            if (firstValue == secondValue) return 0;
            if (firstValue > secondValue) return -1;
            return 1;
        }

        public static int IsInferior(double firstValue, double secondValue)
        {
            if (firstValue == secondValue) return 0;
            if (firstValue < secondValue) return -1;
            return 1;
        }

        public SelectivityResult CreateBestSelectivityResult(double upStreamSensitivity, TempoSetting upstreamTempo, RcdSizingWishes wishes)
        {
            var result = new SelectivityResult();

            bool isBreakTimeSelective = false;
            // Terminal devices try the shortest break time first, other devices the longest. When
            // no setting is selective, result.TempoSetting keeps the last one tried. That is the
            // longest break time for a terminal device and the shortest otherwise. If the list is
            // empty, result.TempoSetting is left unset.
            List<TempoSetting> sortedTempoSettings = wishes.IsTerminal
                ? TempoSettingsInsideBounds.OrderBy(t => t.BreakTime).ToList()
                : TempoSettingsInsideBounds.OrderByDescending(t => t.BreakTime).ToList();
            foreach (var tempoSetting in sortedTempoSettings)
            {
                result.TempoSetting = tempoSetting;
                // Break-time selectivity needs the upstream break time to be at least 1.4 times
                // this break time, equal to that limit included. Example: a downstream break time
                // of 0.15 s needs an upstream one of 0.21 s or more. The loop stops on the first
                // setting that passes, so the sort order above decides which setting wins.
                if (upstreamTempo.BreakTime >=BREAK_TIME_SELECTIVITY_COEF*tempoSetting.BreakTime)
                {
                    isBreakTimeSelective = true;
                    break;
                }
            }

            bool isSensiSelective = false;

            // SensitivitiesInsideBound is sorted from largest to smallest by UpdateBounds. The
            // first selective value found is therefore the largest one, except for an unprotected
            // terminal block, where values are tried closest to the wished setting first.
            IList<double> sortedSensitivities = wishes.IsTerminalWithNoProtections
                ? GetSortedForUnprotectedTerminalBlock(wishes.BestSelectivitySettingForUnprotectedLoad)
                : SensitivitiesInsideBound;
            foreach (double sensi in sortedSensitivities)
            {
                result.Sensitivity = sensi;
                // Sensitivity selectivity is a strict test: the upstream sensitivity must be more
                // than twice this one. Example: 0.03 A downstream needs more than 0.06 A upstream,
                // so exactly 0.06 A fails. If none passes, result.Sensitivity keeps the last value
                // in the list.
                if (upStreamSensitivity > SENSITIVITY_SELECTIVITY_COEF *sensi)
                {
                    isSensiSelective = true;
                    break;
                }
            }
            // Break time takes priority. If break time is not selective, the result is
            // NOT_SELECTIV even when sensitivity is. If only break time is selective, the result
            // is PARTIAL_SELECTIVITY.
            if (!isBreakTimeSelective) result.Selectivity = RcdSelectivity.NOT_SELECTIV;
            else result.Selectivity = isSensiSelective ? RcdSelectivity.FULL_SELECTIVITY : RcdSelectivity.PARTIAL_SELECTIVITY;
            return result;
        }

        public SelectivityResult CheckSelectivity(double upStreamSensitivity, TempoSetting upstreamTempo)
        {
            var result = new SelectivityResult();

            bool isBreakTimeSelective = false;
            // A locked setting is only checked, never changed. The current BreakTime and Sensivity
            // are tested against the same coefficients that CreateBestSelectivityResult uses.
            if (upstreamTempo.BreakTime >= BREAK_TIME_SELECTIVITY_COEF * BreakTime) isBreakTimeSelective = true;

            bool isSensiSelective = false;
            if (upStreamSensitivity > SENSITIVITY_SELECTIVITY_COEF * Sensivity) isSensiSelective = true;
            
            if (!isBreakTimeSelective) result.Selectivity = RcdSelectivity.NOT_SELECTIV;
            else result.Selectivity = isSensiSelective ? RcdSelectivity.FULL_SELECTIVITY : RcdSelectivity.PARTIAL_SELECTIVITY;
            return result;
        }

        private IList<double> GetSortedForUnprotectedTerminalBlock(double bestSelectivitySettingForUnprotectedLoad)
        {
            if(SensitivitiesInsideBound.Count>1)
            {
                var temp=new List<double>(SensitivitiesInsideBound);
                temp.Sort(new CloserToBestSensivityComparer(bestSelectivitySettingForUnprotectedLoad));
                return temp;
            }
            return SensitivitiesInsideBound;
        }
      
        public void TryToFindSelectiveSetting(RcdSolution upstreamSolution, RcdSizingWishes wishes)
        {
            SelectivityResult result;
            // An unlocked curve lets a new setting be searched for. A locked curve keeps the
            // user's setting, and only its selectivity is recomputed.
            if (!rcdCurve.RcdFunctionSetting.IsLocked.Value)
            {
                result = CreateBestSelectivityResult(upstreamSolution.Sensivity, upstreamSolution.CurrentTempoSetting,
                                                     wishes);
            }
            else
            {
                result = CheckSelectivity(upstreamSolution.Sensivity, upstreamSolution.CurrentTempoSetting);
            }
            UpateSelectivityAndSettings(result);
        }

        public void UpateSelectivityAndSettings(SelectivityResult result)
        {
            Selectivity = result.Selectivity;
            // Selectivity is always updated. The settings are copied only while the curve is
            // unlocked, so values the user locked are never overwritten by the search.
            if (!rcdCurve.RcdFunctionSetting.IsLocked.Value)
            {
                CurrentTempoSetting = result.TempoSetting;
                Sensivity = result.Sensitivity;
            }
        }

        private DoubleBounds GetSensitivityBounds()
        {
            // An empty list gives (0, 0) rather than the inverted seed bounds.
            if (Sensitivities.Count == 0) return new DoubleBounds(0, 0);
            var bounds = new DoubleBounds(Double.MaxValue, Double.MinValue);
            foreach (double sensitivity in Sensitivities)
            {
                if (sensitivity > bounds.Max) bounds.Max = sensitivity;
                if (sensitivity < bounds.Min) bounds.Min = sensitivity;
            }
            return bounds;
        }

        private DoubleBounds GetBreakTimeBounds()
        {
            // An empty list gives (0, 0) rather than the inverted seed bounds.
            if (TempoSettings.Count == 0) return new DoubleBounds(0, 0);
            var bounds = new DoubleBounds(Double.MaxValue, Double.MinValue);
            foreach (var tempoSetting in TempoSettings)
            {
                if (tempoSetting.BreakTime > bounds.Max) bounds.Max = tempoSetting.BreakTime;
                if (tempoSetting.BreakTime < bounds.Min) bounds.Min = tempoSetting.BreakTime;
            }
            return bounds;
        }

        /// <summary>
        ///  Compare la plus grand sensibilité disponible entre les 2 rcds. en cas d'égalité compare leur Tempo.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool IsMoreSelective(RcdSolution other) 
        {
            // Max throws on an empty list. Both devices must have been validated against bounds
            // that leave at least one sensitivity and one tempo setting.
            double maxSensi = _sensitivitiesInsideBound.Max();
            double otherMaxSensi = other.SensitivitiesInsideBound.Max();
            if (maxSensi > otherMaxSensi) return true;
            else if (maxSensi == otherMaxSensi)
            {
                double maxBreakTime = _tempoSettingsInsideBounds.Max(t => t.BreakTime);
                double otherMaxBreakTime = other.TempoSettingsInsideBounds.Max(t => t.BreakTime);
                if (maxBreakTime > otherMaxBreakTime) return true;
            }
            return false;
        }

        /// <summary>
        /// Elle est considéré comme mieux pour une charge si elle a un tempo inférieur.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool IsBetterForLoad(RcdSolution other)
        {
            // A shorter minimum break time is better for a load. When the minimum break times are
            // equal, the larger minimum sensitivity wins. As above, Min throws on empty lists.
            double minBreakTime = _tempoSettingsInsideBounds.Min(t => t.BreakTime);
            double otherMinBreakTime = other.TempoSettingsInsideBounds.Min(t => t.BreakTime);
            if (minBreakTime < otherMinBreakTime) return true;
            else if (minBreakTime == otherMinBreakTime)
            {
                double minSensi = _sensitivitiesInsideBound.Min();
                double otherMinSensi = other.SensitivitiesInsideBound.Min();
                if (minSensi > otherMinSensi) return true;
            }

            return false;
        }

        public bool HasOnlySettingsAndItIsOverSensivity(double bestSelectivitySettingForUnprotectedLoad)
        {
            // This is true only for a fixed-sensitivity device whose single value is above the
            // wished setting for an unprotected load.
            if (Sensitivities.Count == 1 && Sensitivities[0] > bestSelectivitySettingForUnprotectedLoad) return true;
            else return false;
        }

        public void SelectSettingsForRcdWithNoParent(bool isTerminal, bool hasAdditionnalProtection,double bestSelectivitySettingForUnprotectedLoad)
        {
            //Sensi
            double sensi;
            // A terminal device without additional protection gets the sensitivity closest to the
            // wished setting, at or below it. Every other device gets the largest usable
            // sensitivity.
            if (isTerminal && !hasAdditionnalProtection)
            {
                sensi=GetBestAvaibleSensivity(bestSelectivitySettingForUnprotectedLoad);
            }
            else
            {
                sensi = GetMaxAvailableSensitivity();
            }
            Sensivity = sensi;

            //break Time
            TempoSetting tempo=isTerminal
                        ? GetMinAvailableTempoSettings()
                        : GetMaxAvailableTempoSettings();
            BreakTime = tempo.BreakTime;
            Tempo = tempo.TempoTime;
        }


        public bool CanSupportVoltage(double voltage)
        {
            // The voltage is rounded to an int, because the bounds are integer values.
            return VoltageBounds.ValueIsInside(Convert.ToInt32(voltage));
        }

        public bool CanSupportClass(RcdLocation location)
        {
            switch (location)
            {
                case RcdLocation.INCOMER:
                    // A class B device is refused only at the incomer. Other locations accept any
                    // class. An unknown location throws.
                    if (Class == RcdClass.B) return false;
                    return true;
                case RcdLocation.DOWNSTREAM_OR_EQUIVALENT_TO_TERMINAL:
                    return true;
                case RcdLocation.NO_DOWNSTREAM:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException("location");
            }
        }


        public bool UpdateParameter()
        {
            if (RcdCurve != null)
            {
                // The values are read back from the curve, and the curve is then locked so that
                // later selectivity searches keep them.
                Sensivity = RcdCurve.RcdFunctionSetting.SensitivitySettings.SensitivitySetting.Value;
                UpdateTempoSetting(RcdCurve.RcdFunctionSetting.TempoSettings.TempoSetting.Value);
                updateRcdCurve(true);
            }
            return true;
        }
        public bool ResetCurveParameter()
        {
            if (RcdCurve != null)
            {
                RcdCurve.RcdFunctionSetting.ResetValues();
                Sensivity = rcdCurve.RcdFunctionSetting.SensitivitySettings.SensitivitySetting.Value;
                Tempo = rcdCurve.RcdFunctionSetting.TempoSettings.TempoSetting.Value;
                BreakTime = rcdCurve.RcdFunctionSetting.TempoSettings.BreakTimeSetting.Value;
                // ResetValues runs first so that the properties copy the reset values before the
                // curve parameters are reset.
                rcdCurve.ResetParameters();
            }
            return true;

        }
        public RcdSelectivity GetSelectivityWithGivenUpstream(RcdSolution upStreamRcd)
        {
            // With no upstream device, selectivity cannot be judged, so NOT_INIT is returned.
            if (upStreamRcd == null) return RcdSelectivity.NOT_INIT;
            else if(BreakTime * BREAK_TIME_SELECTIVITY_COEF > upStreamRcd.BreakTime) return RcdSelectivity.NOT_SELECTIV;
            else if (Sensivity * SENSITIVITY_SELECTIVITY_COEF > upStreamRcd.Sensivity) return RcdSelectivity.PARTIAL_SELECTIVITY;
            return RcdSelectivity.FULL_SELECTIVITY;
            
        }
        private const double BREAK_TIME_SELECTIVITY_COEF = 1.4;
        private const double SENSITIVITY_SELECTIVITY_COEF = 2;

        private ContactorSolution _DrivedContactorSolution;
    }
}
