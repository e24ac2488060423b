using System;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// One segment of a relay tripping curve; it wraps an optional equation and the settings that
    /// drive it, and reports infinities while no equation is set.
    /// </summary>
    public abstract class MVRelayCurveFragment
    {
        #region Fields

        private MVRelayFragmentEquation fragmentEquation;
        private readonly IMVRelayCurveSettings curveSettings;
        private readonly IHasCurves owner;
        #endregion Fields

        #region Constructors

        protected MVRelayCurveFragment(IHasCurves owner, IMVRelayCurveSettings mvRelayCurveFragmentSettings)
        {
            curveSettings = mvRelayCurveFragmentSettings;
            this.owner = owner;
        }

        #endregion Constructors

        #region Properties

        public double MinCurrent
        {
            get
            {
                if (fragmentEquation != null)
                {
                    return fragmentEquation.MinCurrent;
                }
                // With no equation the segment has no pickup, so an infinite minimum keeps it from
                // ever being the lowest threshold.
                return double.PositiveInfinity;
            }
        }

        public double MaxDelay
        {
            get
            {
                if (fragmentEquation != null)
                {
                    return fragmentEquation.MaxDelay;
                }
                return double.PositiveInfinity;
            }
        }

        public double MaxCurrent
        {
            get
            {
                if (fragmentEquation != null)
                {
                    return fragmentEquation.MaxCurrent;
                }
                // Negative infinity mirrors the minimum case, so an empty segment never wins a
                // maximum comparison.
                return double.NegativeInfinity;
            }
        }

        public bool IsActive
        {
            get
            {
                // Throws if IsInhibited has no value; the settings always build it before
                // fragments are read.
                return !curveSettings.IsInhibited.Value;
            }
        }

        public MVRelayFragmentEquation FragmentEquation
        {
            get
            {
                return fragmentEquation;
            }

            set
            {
                fragmentEquation = value;
            }
        }


        public IHasCurves Owner
        {
            get
            {
                return owner;
            }
        }

        #endregion Properties

        #region Methods

        public CurveSettings CurveSettings
        {
            get
            {
                // Yields null when the settings are not a CurveSettings, so callers below check
                // the concrete type first.
                return this.curveSettings as CurveSettings;
            }
        }

        /// <summary>
        /// Throws rather than returning a time when the segment has no equation, for example when
        /// it is inhibited.
        /// </summary>
        public double GetTimeFromCurrent(double current)
        {
            if (FragmentEquation == null)
            {
                throw new ArgumentException("The current is not ok", current.ToString(CultureInfo.CurrentUICulture));
            }
            return FragmentEquation.GetTimeFromCurrent(current);
        }

        /// <summary>
        /// Snapshot order matters: threshold and delay are captured before the rating, and
        /// RestoreInitialValues undoes them in reverse.
        /// </summary>
        public void InitializeInitialValues()
        {
            if (this.CurveSettings is MVRelayCurveFragmentSettings)
            {
                (this.CurveSettings as MVRelayCurveFragmentSettings).ILongThresholdInitialValue = (this.CurveSettings as MVRelayCurveFragmentSettings).ILongThreshold.Value;
                (this.CurveSettings as MVRelayCurveFragmentSettings).TLongDelayInitialValue = (this.CurveSettings as MVRelayCurveFragmentSettings).TLongDelay.Value;
                (this.CurveSettings as MVRelayCurveFragmentSettings).SetInitialRating();
            }
        }

        public void RestoreInitialValues()
        {
            if (this.CurveSettings is MVRelayCurveFragmentSettings)
            {
                (this.CurveSettings as MVRelayCurveFragmentSettings).RestoreInitialRating();
                (this.CurveSettings as MVRelayCurveFragmentSettings).ILongThreshold.Value = (this.CurveSettings as MVRelayCurveFragmentSettings).ILongThresholdInitialValue;
                (this.CurveSettings as MVRelayCurveFragmentSettings).TLongDelay.Value = (this.CurveSettings as MVRelayCurveFragmentSettings).TLongDelayInitialValue;
            }
        }
        #endregion Methods

        #region Abstract Methods
        /// <summary>
        /// Add the Ipick up to the list
        /// </summary>
        /// <param name="list"></param>
        public abstract void AddParticularPointToCurrentList(SortedList<double, double> list);

        #endregion Abstract Methods
    }

    [Serializable]
    public class MVRelayGenericCurve : MVRelayCurve
    {
        #region Constructors

        /// <summary>
        /// Private so every curve is built through CreateMVRelayGenericCurve with four fresh
        /// fragments sharing one owner.
        /// </summary>
        private MVRelayGenericCurve(MVRelayGenericCurveFragment firstFragment, MVRelayGenericCurveFragment secondFragment, MVRelayGenericCurveFragment thirdFragment, MVRelayGenericCurveFragment fourthFragment)
            : base(firstFragment, secondFragment, thirdFragment, fourthFragment)
        {
            // Each fragment gets its own label list; the order of labels must match the index
            // switch in SelectedModuleIndex_PropertyChanged.
            AddGenericModulNames(firstFragment.MVRelayCurveFragmentSettings.MVRelayFragmentModuleCollection);
            AddGenericModulNames(secondFragment.MVRelayCurveFragmentSettings.MVRelayFragmentModuleCollection);
            AddGenericModulNames(thirdFragment.MVRelayCurveFragmentSettings.MVRelayFragmentModuleCollection);
            AddGenericModulNames(fourthFragment.MVRelayCurveFragmentSettings.MVRelayFragmentModuleCollection);
            // Subscribe before setting authorized values so the first rating selection is already
            // propagated to the fragments.
            MVRelayProtectionFunctionSetting.RatingCurrentValue.ValueChanged += RatingCurrentValue_ValueChanged;
            // Throws if PossibleRatings is empty, since First() needs at least one rating.
            MVRelayProtectionFunctionSetting.RatingCurrentValue.UpdateAuthorizedValues(PossibleRatings, PossibleRatings.First());
        }

        #endregion Constructors

        #region EventHandler

        private void RatingCurrentValue_ValueChanged(object sender, EventArgs e)
        {
            var selectedRatingCurrentValue = sender as DoubleCollectionElectricalProperty;
            // The sender is assumed to be the rating property; a different sender would make this
            // cast null and fail.
            MVRelayProtectionFunctionSetting.UpdateRating(selectedRatingCurrentValue.Value);
        }

        #endregion EventHandler

        #region Methodes

        public static MVRelayGenericCurve CreateMVRelayGenericCurve(IHasCurves owner)
        {
            MVRelayGenericCurveFragment firstFragment = new MVRelayGenericCurveFragment(owner);
            MVRelayGenericCurveFragment secondFragment = new MVRelayGenericCurveFragment(owner);
            MVRelayGenericCurveFragment thirdFragment = new MVRelayGenericCurveFragment(owner);
            MVRelayGenericCurveFragment fourthFragment = new MVRelayGenericCurveFragment(owner);
            return new MVRelayGenericCurve(firstFragment, secondFragment, thirdFragment, fourthFragment);
        }

        /// <summary>
        /// Label position equals the module index: 0 Inhibited, 1 DT, 2 SIT, 3 VIT, 4 LTI, 5 EIT, 6
        /// UI.
        /// </summary>
        public static void AddGenericModulNames(ObservableCollection<IFragmentModuleLabel> fragmentModuleLabels)
        {
            fragmentModuleLabels.Add(new MVRelayCurveFragmentModuleLabel("Inhibited"));
            fragmentModuleLabels.Add(new MVRelayCurveFragmentModuleLabel("DT"));
            fragmentModuleLabels.Add(new MVRelayCurveFragmentModuleLabel("SIT"));
            fragmentModuleLabels.Add(new MVRelayCurveFragmentModuleLabel("VIT"));
            fragmentModuleLabels.Add(new MVRelayCurveFragmentModuleLabel("LTI"));
            fragmentModuleLabels.Add(new MVRelayCurveFragmentModuleLabel("EIT"));
            fragmentModuleLabels.Add(new MVRelayCurveFragmentModuleLabel("UI"));
        }

        /// <summary>
        /// Add the Ipick up to the list
        /// </summary>
        /// <param name="list"></param>
        protected override void AddParticularPointToCurrentList(SortedList<double, double> list)
        {
            // Inhibited fragments are skipped so their thresholds do not appear as curve points.
            foreach (MVRelayCurveFragment mvRelayCurveFragment in MVRelayCurveFragments)
            {
                if (mvRelayCurveFragment.IsActive)
                {
                    mvRelayCurveFragment.AddParticularPointToCurrentList(list);
                }
            }
        }

        #endregion Methodes
    }

    public class MVRelayGenericCurveFragment : MVRelayCurveFragment
    {

        #region Constructors

        public MVRelayGenericCurveFragment(IHasCurves owner)
            : base(owner, new MVRelayGenericCurveFragmentSettings(owner))
        {
            // The label list is created empty here and filled by the owning curve's constructor.
            MVRelayCurveFragmentSettings.MVRelayFragmentModuleCollection = new ObservableCollection<IFragmentModuleLabel>();
            // Only SelectedModuleIndex changes rebuild the equation; threshold and delay changes
            // just update the existing one.
            MVRelayCurveFragmentSettings.SelectedModuleIndex.PropertyChanged += SelectedModuleIndex_PropertyChanged;
            MVRelayCurveFragmentSettings.ILongThreshold.ValueChanged += ILongThreshold_ValueChanged;
            MVRelayCurveFragmentSettings.TLongDelay.ValueChanged += TLongDelay_ValueChanged;
        }
        #endregion Constructors

        #region Properties

        public MVRelayCurveFragmentSettings MVRelayCurveFragmentSettings
        {
            get
            {
                return this.CurveSettings as MVRelayCurveFragmentSettings;
            }
        }
        #endregion Properties

        #region EventHandler

        private void TLongDelay_ValueChanged(object sender, EventArgs e)
        {
            // Changes arriving while inhibited are not lost: a new equation reads the current
            // settings when a module is selected.
            if (FragmentEquation != null)
            {
                FragmentEquation.SetDelay(((DoubleCollectionElectricalProperty)sender).Value);
            }
        }

        private void ILongThreshold_ValueChanged(object sender, EventArgs e)
        {
            if (FragmentEquation != null)
            {
                FragmentEquation.SetThreshold(((DoubleCollectionElectricalProperty)sender).Value);
            }
        }

        private void SelectedModuleIndex_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // Cleared first so every non-zero index leaves the fragment active; only index 0
                // sets it back.
                MVRelayCurveFragmentSettings.IsInhibited.Value = false;
                switch (((IntegerElectricalProperty)sender).Value)
                {
                    case 0:
                        // Index 0 is "Inhibited": the equation is dropped, so Min/Max report
                        // infinities and time queries throw.
                        FragmentEquation = null;
                        MVRelayCurveFragmentSettings.IsInhibited.Value = true;
                        break;
                    case 1://DT
                        DTMVRelayFragmentEquation dtMVRelayFragmentEquation = new DTMVRelayFragmentEquation(MVRelayCurveFragmentSettings.ILongThreshold.Value, MVRelayCurveFragmentSettings.TLongDelay.Value);
                        FragmentEquation = dtMVRelayFragmentEquation;
                        break;
                    case 2://SIT
                        SITMVRelayFragmentEquation sitMVRelayFragmentEquation = new SITMVRelayFragmentEquation(MVRelayCurveFragmentSettings.ILongThreshold.Value, MVRelayCurveFragmentSettings.TLongDelay.Value);
                        FragmentEquation = sitMVRelayFragmentEquation;
                        break;
                    case 3://VIT
                        VITMVRelayFragmentEquation vitMVRelayFragmentEquation = new VITMVRelayFragmentEquation(MVRelayCurveFragmentSettings.ILongThreshold.Value, MVRelayCurveFragmentSettings.TLongDelay.Value);
                        FragmentEquation = vitMVRelayFragmentEquation;
                        break;
                    case 6://UI
                        UIMVRelayFragmentEquation uiMVRelayFragmentEquation = new UIMVRelayFragmentEquation(MVRelayCurveFragmentSettings.ILongThreshold.Value, MVRelayCurveFragmentSettings.TLongDelay.Value);
                        FragmentEquation = uiMVRelayFragmentEquation;
                        break;
                    case 5://EIT
                        EITMVRelayFragmentEquation eitMVRelayFragmentEquation = new EITMVRelayFragmentEquation(MVRelayCurveFragmentSettings.ILongThreshold.Value, MVRelayCurveFragmentSettings.TLongDelay.Value);
                        FragmentEquation = eitMVRelayFragmentEquation;
                        break;
                    case 4://LTI
                        LTIMVRelayFragmentEquation ltiMVRelayFragmentEquation = new LTIMVRelayFragmentEquation(MVRelayCurveFragmentSettings.ILongThreshold.Value, MVRelayCurveFragmentSettings.TLongDelay.Value);
                        FragmentEquation = ltiMVRelayFragmentEquation;
                        break;
                }
            }
        }

        private void TLongDelay_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (FragmentEquation != null && e.PropertyName == "Value")
            {
                FragmentEquation.SetDelay(((DoubleCollectionElectricalProperty)sender).Value);
            }
        }

        private void ILongThreshold_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (FragmentEquation != null && e.PropertyName == "Value")
            {
                FragmentEquation.SetThreshold(((DoubleCollectionElectricalProperty)sender).Value);
            }
        }

        #endregion EventHandler

        #region Methodes

        /// <summary>
        /// Add the Ipick up to the list
        /// </summary>
        /// <param name="list"></param>
        public override void AddParticularPointToCurrentList(SortedList<double, double> list)
        {
            // Infinity is excluded so an empty fragment adds nothing, and duplicate keys are
            // skipped because SortedList.Add throws on them.
            if (!list.ContainsKey(MinCurrent) && !double.IsInfinity(MinCurrent))
            {
                list.Add(MinCurrent, MinCurrent);
            }
        }

        #endregion Methodes

    }

    /// <summary>
    /// Definite-time law: a constant delay for any current at or above the threshold.
    /// </summary>
    public class DTMVRelayFragmentEquation : MVRelayFragmentEquation
    {
        #region Constructors

        public DTMVRelayFragmentEquation(double currentValue, double timeDelay)
        {
            this.currentValue = currentValue;
            this.timeDelay = timeDelay;
            this.Equation = new MVRelayEquationDelegate(DelayFromCurrent);
        }

        #endregion Constructors

        #region Properties

        public override double MinCurrent
        {
            get { return CurrentValue; }
        }

        public override double MaxDelay
        {
            // Used as an upper bound for plotting; for example a 0.5 s delay gives 50 s.
            get { return TimeDelay * 100; }
        }

        public override double MaxCurrent
        {
            get { return double.PositiveInfinity; }
        }

        private double currentValue;
        public double CurrentValue
        {
            get { return currentValue; }
        }

        private double timeDelay;
        public double TimeDelay
        {
            get { return timeDelay; }
        }
        /// <summary>
        /// Calculate delay from current
        /// </summary>
        /// <returns><c>double</c></returns>
        public double DelayFromCurrent(double current)
        {
            // Below pickup the relay never trips, shown as an infinite time.
            if (current < MinCurrent)
            {
                return double.PositiveInfinity;
            }
            return TimeDelay;
        }

        public override void SetDelay(double delay)
        {
            timeDelay = delay;
        }

        public override void SetThreshold(double threshold)
        {
            currentValue = threshold;
        }

        #endregion Properties
    }

    /// <summary>
    /// Inverse-time law t = k / ((I/Is)^alpha - 1) * (T / beta), where Is is the threshold and T
    /// the delay setting.
    /// </summary>
    public abstract class VariableMVRelayFragmentEquation : MVRelayFragmentEquation
    {
        #region Constructors

        protected VariableMVRelayFragmentEquation(double k, double alpha, double beta, double currentValue, double timeDelay)
        {
            this.k = k;
            this.alpha = alpha;
            this.beta = beta;
            this.currentValue = currentValue;
            this.timeDelay = timeDelay;
            this.Equation = new MVRelayEquationDelegate(DelayFromCurrent);
        }

        #endregion Constructors

        #region Properties

        public override double MinCurrent
        {
            // Pickup is 1.2 times the threshold, which also keeps (I/Is)^alpha - 1 away from zero;
            // for example Is = 100 gives 120.
            get { return CurrentValue * 1.2; }
        }

        public override double MaxDelay
        {
            get { return TimeDelay * 100; }
        }

        public override double MaxCurrent
        {
            get { return double.PositiveInfinity; }
        }

        private double currentValue;
        public double CurrentValue
        {
            get { return currentValue; }
        }

        private double timeDelay;
        public double TimeDelay
        {
            get { return timeDelay; }
        }

        private double k;
        private double alpha;
        private double beta;
        /// <summary>
        /// Calculate delay from current
        /// </summary>
        /// <returns><c>double</c></returns>
        public double DelayFromCurrent(double current)
        {
            if (current < MinCurrent)
            {
                return double.PositiveInfinity;
            }
            // Example for VIT (k 13.5, alpha 1, beta 1.5) at I = 2 Is and T = 1.5: 13.5 / (2 - 1)
            // * 1 = 13.5 s.
            return ((k / (Math.Pow((current / CurrentValue), alpha) - 1)) * (TimeDelay / beta));
        }
        public override void SetDelay(double delay)
        {
            timeDelay = delay;
        }

        public override void SetThreshold(double threshold)
        {
            currentValue = threshold;
        }

        #endregion Properties
    }

    public class SITMVRelayFragmentEquation : VariableMVRelayFragmentEquation
    {
        public SITMVRelayFragmentEquation(double currentValue, double timeDelay)
            : base(0.14, 0.02, 2.97, currentValue, timeDelay)
        {
        }
    }

    public class VITMVRelayFragmentEquation : VariableMVRelayFragmentEquation
    {
        public VITMVRelayFragmentEquation(double currentValue, double timeDelay)
            : base(13.5, 1, 1.5, currentValue, timeDelay)
        {
        }
    }

    public class LTIMVRelayFragmentEquation : VariableMVRelayFragmentEquation
    {
        public LTIMVRelayFragmentEquation(double currentValue, double timeDelay)
              : base(120, 1, 13.33, currentValue, timeDelay)
        {
        }
    }

    public class EITMVRelayFragmentEquation : VariableMVRelayFragmentEquation
    {
        public EITMVRelayFragmentEquation(double currentValue, double timeDelay)
            : base(80, 2, 0.808, currentValue, timeDelay)
        {
        }
    }

    public class UIMVRelayFragmentEquation : VariableMVRelayFragmentEquation
    {
        public UIMVRelayFragmentEquation(double currentValue, double timeDelay)
            : base(315.2, 2.5, 1, currentValue, timeDelay)
        {
        }
    }

    /// <summary>
    /// Base for all segment laws; subclasses must assign Equation in their constructor or
    /// GetTimeFromCurrent throws.
    /// </summary>
    public abstract class MVRelayFragmentEquation
    {
        #region Properties

        public abstract double MinCurrent { get;}

        public abstract double MaxCurrent { get;}

        private MVRelayEquationDelegate equation;
        public MVRelayEquationDelegate Equation
        {
            get
            {
                return equation;
            }
            protected set
            {
                equation = value;
            }
        }

        public abstract double MaxDelay { get;}

        #endregion Properties

        #region Methodes

        public double GetTimeFromCurrent(double current)
        {
            if (equation == null)
            {
                throw new ArgumentException("The current is not ok", current.ToString(CultureInfo.CurrentUICulture));
            }
            return equation(current);
        }

        public abstract void SetDelay(double delay);

        public abstract void SetThreshold(double threshold);

        #endregion Methodes
    }
}
