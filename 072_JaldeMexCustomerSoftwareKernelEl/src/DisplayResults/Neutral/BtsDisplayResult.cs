#region

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    /// <summary>
    /// Display-side result for a busbar trunking run: each value is an electrical property bound to
    /// a resource key and to the public property of the same name, so the user interface can label
    /// it and toggle its applicability.
    /// </summary>
    public class BtsDisplayResult : DistributedConstantDisplayResult
    {
        #region Instance Fields

        private DoubleElectricalProperty maximumLengthTNSorTNC;
        private StringElectricalProperty ikValue;
        private StringElectricalProperty ipValue;
        private DoubleElectricalProperty maxPeakCurrent;
        private DoubleElectricalProperty intrinsicMaxPeakCurrent;
        private StringElectricalProperty peType;
        private DoubleElectricalProperty rating;
        private StringElectricalProperty supportedApplication;
        private StringElectricalProperty designation;
        private StringElectricalProperty conductorCore;
        private DoubleElectricalProperty k1;

        private StringElectricalProperty sizingInformation;
        private DoubleElectricalProperty ifCurrent;
        private DoubleElectricalProperty if2MinCurrent;
        private DoubleElectricalProperty ik1Min;
        private DoubleElectricalProperty ik3Max;
        private DoubleElectricalProperty _k2;
        private DoubleElectricalProperty _k3;

        #endregion

        #region Constructors and Destructors

        public BtsDisplayResult()
        {
            // Properties must exist before InitInputMode runs and before either choice flag is
            // set, because later steps can reach them through the public accessors and would
            // otherwise find null.
            BuildProperties();
            IsManualChoiceEnabled = true;
            IsAlternateChoiceEnabled = true;
            // Called last so the input mode starts from the fully built properties with manual and
            // alternate choice already enabled.
            InitInputMode();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Settable, unlike Designation, ConductorCore, MaximumLengthTNSorTNC and
        /// SizingInformation, which keep the instances built in the constructor for the object's
        /// lifetime.
        /// </summary>
        public DoubleElectricalProperty K1
        {
            get
            {
                return k1;
            }
            set
            {
                k1 = value;
            }
        }

        /// <summary>
        /// Read-only: callers change the property's contents, not the instance.
        /// </summary>
        public StringElectricalProperty Designation
        {
            get
            {
                return designation;
            }
        }

        public StringElectricalProperty ConductorCore
        {
            get
            {
                return conductorCore;
            }
        }

        public DoubleElectricalProperty Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        public StringElectricalProperty SupportedApplication
        {
            get
            {
                return supportedApplication;
            }
            set
            {
                supportedApplication = value;
            }
        }

        public StringElectricalProperty PeType
        {
            get
            {
                return peType;
            }
            set
            {
                peType = value;
            }
        }

        public StringElectricalProperty IpValue
        {
            get
            {
                return ipValue;
            }
            set
            {
                ipValue = value;
            }
        }

        public StringElectricalProperty IkValue
        {
            get
            {
                return ikValue;
            }
            set
            {
                ikValue = value;
            }
        }

        public DoubleElectricalProperty MaxPeakCurrent
        {
            get
            {
                return maxPeakCurrent;
            }
            set
            {
                maxPeakCurrent = value;
            }
        }

        public DoubleElectricalProperty IntrinsicMaxPeakCurrent
        {
            get
            {
                return intrinsicMaxPeakCurrent;
            }
            set
            {
                intrinsicMaxPeakCurrent = value;
            }
        }

        public DoubleElectricalProperty Ik1min
        {
            get
            {
                return ik1Min;
            }
            set
            {
                ik1Min = value;
            }
        }

        public DoubleElectricalProperty Ik3max
        {
            get
            {
                return ik3Max;
            }
            set
            {
                ik3Max = value;
            }
        }

        public DoubleElectricalProperty IfCurrent
        {
            get
            {
                return ifCurrent;
            }
            set
            {
                ifCurrent = value;
            }
        }

        public DoubleElectricalProperty If2MinCurrent
        {
            get
            {
                return if2MinCurrent;
            }
            set
            {
                if2MinCurrent = value;
            }
        }

        public DoubleElectricalProperty K2
        {
            get
            {
                return _k2;
            }
            set
            {
                _k2 = value;
            }
        }

        public DoubleElectricalProperty K3
        {
            get
            {
                return _k3;
            }
            set
            {
                _k3 = value;
            }
        }

        /// <summary>
        /// Read-only maximum run length for TN-S or TN-C earthing arrangements.
        /// </summary>
        public DoubleElectricalProperty MaximumLengthTNSorTNC
        {
            get
            {
                return maximumLengthTNSorTNC;
            }
        }

        /// <summary>
        /// Read-only text property holding sizing notes for the run.
        /// </summary>
        public StringElectricalProperty SizingInformation
        {
            get
            {
                return sizingInformation;
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Creates all eighteen values once; the constructor is the only caller shown, so each
        /// instance owns a fresh set.
        /// </summary>
        private void BuildProperties()
        {
            // One shared resource manager supplies the label text for every key below; each key
            // follows the "ES.DPS.BTS." prefix plus the value name.
            var resourceManager = DisplayResultResources.Instance;

            // The last argument names the public property this value is exposed through and must
            // match it exactly, including case; the short-circuit ones are spelled Ik1min and
            // Ik3max.
            rating = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.Rating", GetType(), this, "Rating");
            supportedApplication = new StringElectricalProperty(resourceManager, "ES.DPS.BTS.SupportedApplication", GetType(), this, "SupportedApplication");
            peType = new StringElectricalProperty(resourceManager, "ES.DPS.BTS.PeType", GetType(), this, "PeType");
            ipValue = new StringElectricalProperty(resourceManager, "ES.DPS.BTS.IpValue", GetType(), this, "IpValue");
            ikValue = new StringElectricalProperty(resourceManager, "ES.DPS.BTS.IkValue", GetType(), this, "IkValue");
            maxPeakCurrent = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.MaxPeakCurrent", GetType(), this, "MaxPeakCurrent");
            intrinsicMaxPeakCurrent = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.IntrinsicMaxPeakCurrent", GetType(), this, "IntrinsicMaxPeakCurrent");
            designation = new StringElectricalProperty(resourceManager, "ES.DPS.BTS.Designation", GetType(), this, "Designation");
            conductorCore = new StringElectricalProperty(resourceManager, "ES.DPS.BTS.ConductorCore", GetType(), this, "ConductorCore");
            ik1Min = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.Ik1Min", GetType(), this, "Ik1min");
            ik3Max = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.Ik3Max", GetType(), this, "Ik3max");
            ifCurrent = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.IfCurrent", GetType(), this, "IfCurrent");
            if2MinCurrent = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.If2MinCurrent", GetType(), this, "If2MinCurrent");
            k1 = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.K1", GetType(), this, "K1");
            _k2 = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.K2", GetType(), this, "K2");
            _k3 = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.K3", GetType(), this, "K3");
            maximumLengthTNSorTNC = new DoubleElectricalProperty(resourceManager, "ES.DPS.BTS.MaximumLengthTNSorTNC", GetType(), this, "MaximumLengthTNSorTNC");
            sizingInformation = new StringElectricalProperty(resourceManager, "ES.DPS.BTS.SizingInformation", GetType(), this, "SizingInformation");
        }

        /// <summary>
        /// Hides the inherited base method rather than overriding it, so callers holding a
        /// base-typed reference run only the base version and the busbar values keep their current
        /// applicability.
        /// </summary>
        public void ShowDisplayedResultPropertyForDirectLink(bool show)
        {
            // The base call must run first so the inherited distributed-constant values follow the
            // same show/hide state as the busbar values below; dropping it would leave those
            // values visible on a direct link.
            base.ShowDisplayedResultPropertyForDirectLink(show);
            // Every property created in BuildProperties is toggled here; a property added there
            // but not listed here stays applicable even when the rest are hidden.
            Rating.IsApplicable = show;
            SupportedApplication.IsApplicable = show;
            PeType.IsApplicable = show;
            IpValue.IsApplicable = show;
            IkValue.IsApplicable = show;
            MaxPeakCurrent.IsApplicable = show;
            IntrinsicMaxPeakCurrent.IsApplicable = show;
            Designation.IsApplicable = show;
            ConductorCore.IsApplicable = show;
            // Goes through the public accessors, so a property replaced through a setter is the
            // one toggled, not the instance built in the constructor.
            Ik1min.IsApplicable = show;
            Ik3max.IsApplicable = show;
            IfCurrent.IsApplicable = show;
            If2MinCurrent.IsApplicable = show;
            K1.IsApplicable = show;
            K2.IsApplicable = show;
            K3.IsApplicable = show;
            MaximumLengthTNSorTNC.IsApplicable = show;
            SizingInformation.IsApplicable = show;
        }

        #endregion
    }
}
