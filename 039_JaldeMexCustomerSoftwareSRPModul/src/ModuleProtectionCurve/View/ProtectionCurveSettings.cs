using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Data;
using System.ComponentModel;
using System.Windows;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View
{
    /// <summary>
    /// Holds the values one protection curve view binds to, built either from a standard protection
    /// function setting or from an MV relay setting. Curve thresholds are dependency properties;
    /// the inhibit flags, lock flag and fragment switchers are plain properties that raise no
    /// change notification, so they are meant to be set once by the constructor.
    /// </summary>
    public class ProtectionCurveSettings : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Visible. It starts at the default Visibility value, Visible, so a new
        /// instance reports itself visible until told otherwise.
        /// </summary>
        private  Visibility visible;

        /// <summary>
        /// The four mode flags below are set only by the constructor. When both constructor
        /// arguments are null they all stay false and every curve setting stays null.
        /// </summary>
        public bool IsMVRelaySetting { get; set; }
        /// <summary>
        /// True only for an MV relay whose first fragment is a generic fragment; in that case the
        /// four fragment switchers and their current and delay curves are filled.
        /// </summary>
        public bool IsMVRelayGenericSetting { get; set; }
        /// <summary>
        /// True for an MV relay whose first fragment is not generic; only IsCBInhibited may be
        /// filled in that case, and the fragment curves stay null.
        /// </summary>
        public bool IsMVRelayVipSetting { get; set; }
        public bool IsStandardSetting { get; set; }

        /// <summary>
        /// Dependency property for Ir threshold curve.
        /// </summary>
        public static readonly DependencyProperty IrCurveSettingProperty =
            DependencyProperty.Register("IrCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the Ir threshold curve.
        /// </summary>
        /// <value>The Ir threshold curve.</value>
        public CurveSetting IrCurveSetting
        {
            // The cast returns null until a value is set, because the property is registered with
            // a null default.
            get { return (CurveSetting)GetValue(IrCurveSettingProperty); }
            set { SetValue(IrCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for Tr delay curve.
        /// </summary>
        public static readonly DependencyProperty TrCurveSettingProperty =
            DependencyProperty.Register("TrCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the Tr delay curve.
        /// </summary>
        /// <value>The Tr delay curve.</value>
        public CurveSetting TrCurveSetting
        {
            get { return (CurveSetting)GetValue(TrCurveSettingProperty); }
            set { SetValue(TrCurveSettingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the I2T setting of the short delay curve.
        /// </summary>
        /// <value>The I2T setting.</value>
        public BooleanElectricalProperty I2TSetting { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the thermal curve is inhibited.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if thermal is inhibited; otherwise, <c>false</c>.
        /// </value>
        public BooleanElectricalProperty IsThermalInhibited { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the thermal setting is locked.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if thermal setting is locked; otherwise, <c>false</c>.
        /// </value>
        public BooleanElectricalProperty IsLocked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the magnetic curve is inhibited.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if magnetic curve is inhibited; otherwise, <c>false</c>.
        /// </value>
        public BooleanElectricalProperty IsMagneticInhibited { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the instaneous curve is inhibited.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if Instanteous curve is inhibited; otherwise, <c>false</c>.
        /// </value>
        public BooleanElectricalProperty IsInstantaneousInhibited { get; set; }

        /// <summary>
        /// Gets or sets LD fragment switcher.
        /// </summary>
        /// <value>The currently slected LD fragment.</value>
        public FragmentSwitcher LdFragmentSwitcher { get; set; }


        /// <summary>
        /// Gets or sets SD fragment switcher.
        /// </summary>
        /// <value>The currently slected SD fragment.</value>
        public FragmentSwitcher SdFragmentSwitcher { get; set; }

        /// <summary>
        /// Gets or sets INST fragment switcher.
        /// </summary>
        /// <value>The currently slected INST fragment.</value>
        public FragmentSwitcher InstFragmentSwitcher { get; set; }

        /// <summary>
        /// Gets or sets Isd threshold curve.
        /// </summary>
        /// <value>Isd current threshold curve.</value>
        public CurveSetting IsdCurveSetting
        {
            // Declared before its dependency property field. This works because the getter and
            // setter only reach the field when they run, long after the static fields are set up.
            get { return (CurveSetting)GetValue(IsdCurveSettingProperty); }
            set { SetValue(IsdCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for Isd threshold curve.
        /// </summary>
        public static readonly DependencyProperty IsdCurveSettingProperty =
            DependencyProperty.Register("IsdCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets Tsd threshold curve.
        /// </summary>
        /// <value>Tsd  time threshold curve.</value>
        public CurveSetting TsdCurveSetting
        {
            get { return (CurveSetting)GetValue(TsdCurveSettingProperty); }
            set { SetValue(TsdCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for Tsd threshold curve.
        /// </summary>
        public static readonly DependencyProperty TsdCurveSettingProperty =
            DependencyProperty.Register("TsdCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets or sets Iinst threshold curve.
        /// </summary>
        /// <value>Iinst current threshold curve.</value>
        public CurveSetting IinstCurveSetting
        {
            get { return (CurveSetting)GetValue(IinstCurveSettingProperty); }
            set { SetValue(IinstCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for Iinst threshold curve.
        /// </summary>
        public static readonly DependencyProperty IinstCurveSettingProperty =
            DependencyProperty.Register("IinstCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets Tinst threshold curve.
        /// </summary>
        /// <value>Tinst  time threshold curve.</value>
        public CurveSetting TinstCurveSetting
        {
            get { return (CurveSetting)GetValue(TinstCurveSettingProperty); }
            set { SetValue(TinstCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for Tinst threshold curve.
        /// </summary>
        public static readonly DependencyProperty TinstCurveSettingProperty =
            DependencyProperty.Register("TinstCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        #region MV Relay
        /// <summary>
        /// Dependency property for MV Relay threshold curve.
        /// </summary>
        public static readonly DependencyProperty MVRelayCurrentRatingCurveSettingProperty =
            DependencyProperty.Register("MVRelayCurrentRatingCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets or sets MV Relay shot circuit threshold curve.
        /// </summary>
        /// <value>MV Relay shot circuit threshold curve.</value>
        public CurveSetting MVRelayCurrentRatingCurveSetting
        {
            get { return (CurveSetting)GetValue(MVRelayCurrentRatingCurveSettingProperty); }
            set { SetValue(MVRelayCurrentRatingCurveSettingProperty, value); }
        }

        #region First Fragment

        /// <summary>
        /// Gets or sets First fragment switcher.
        /// </summary>
        /// <value>The currently slected First fragment.</value>
        public FragmentSwitcher FirstFragmentSwitcher { get; set; }

        /// <summary>
        /// Dependency property for MV Relay first fragment current threshold curve.
        /// </summary>
        public static readonly DependencyProperty FirstFragmentCurrentCurveSettingProperty =
            DependencyProperty.Register("FirstFragmentCurrentCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets First fragment threshold current curve.
        /// </summary>
        /// <value>First fragment threshold current curve.</value>
        public CurveSetting FirstFragmentCurrentCurveSetting
        {
            get { return (CurveSetting)GetValue(FirstFragmentCurrentCurveSettingProperty); }
            set { SetValue(FirstFragmentCurrentCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for MV Relay first fragment delay threshold curve.
        /// </summary>
        public static readonly DependencyProperty FirstFragmentDelayCurveSettingProperty =
            DependencyProperty.Register("FirstFragmentDelayCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets MV Relay FirstFragment delay threshold curve.
        /// </summary>
        /// <value>MV Relay FirstFragment delay threshold curve.</value>
        public CurveSetting FirstFragmentDelayCurveSetting
        {
            get { return (CurveSetting)GetValue(FirstFragmentDelayCurveSettingProperty); }
            set { SetValue(FirstFragmentDelayCurveSettingProperty, value); }
        }

        #endregion

        #region Second Fragment

        /// <summary>
        /// Gets or sets Second fragment switcher.
        /// </summary>
        /// <value>The currently slected Second fragment.</value>
        public FragmentSwitcher SecondFragmentSwitcher { get; set; }

        /// <summary>
        /// Dependency property for MV Relay second fragment current threshold curve.
        /// </summary>
        public static readonly DependencyProperty SecondFragmentCurrentCurveSettingProperty =
            DependencyProperty.Register("SecondFragmentCurrentCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets Second fragment threshold current curve.
        /// </summary>
        /// <value>Second fragment threshold current curve.</value>
        public CurveSetting SecondFragmentCurrentCurveSetting
        {
            get { return (CurveSetting)GetValue(SecondFragmentCurrentCurveSettingProperty); }
            set { SetValue(SecondFragmentCurrentCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for MV Relay second fragment delay threshold curve.
        /// </summary>
        public static readonly DependencyProperty SecondFragmentDelayCurveSettingProperty =
            DependencyProperty.Register("SecondFragmentDelayCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets MV Relay second fragment delay threshold curve.
        /// </summary>
        /// <value>MV Relay second fragment delay threshold curve.</value>
        public CurveSetting SecondFragmentDelayCurveSetting
        {
            get { return (CurveSetting)GetValue(SecondFragmentDelayCurveSettingProperty); }
            set { SetValue(SecondFragmentDelayCurveSettingProperty, value); }
        }

        #endregion

        #region Third Fragment

        /// <summary>
        /// Gets or sets Third fragment switcher.
        /// </summary>
        /// <value>The currently slected Third fragment.</value>
        public FragmentSwitcher ThirdFragmentSwitcher { get; set; }

        /// <summary>
        /// Dependency property for MV Relay Third fragment delay threshold curve.
        /// </summary>
        public static readonly DependencyProperty ThirdFragmentDelayCurveSettingProperty =
            DependencyProperty.Register("ThirdFragmentDelayCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets MV Relay Third fragment delay threshold curve.
        /// </summary>
        /// <value>MV Relay Third fragment delay threshold curve.</value>
        public CurveSetting ThirdFragmentDelayCurveSetting
        {
            get { return (CurveSetting)GetValue(ThirdFragmentDelayCurveSettingProperty); }
            set { SetValue(ThirdFragmentDelayCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for MV Relay Third fragment current threshold curve.
        /// </summary>
        public static readonly DependencyProperty ThirdFragmentCurrentCurveSettingProperty =
            DependencyProperty.Register("ThirdFragmentCurrentCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets Third fragment threshold current curve.
        /// </summary>
        /// <value>Third fragment threshold current curve.</value>
        public CurveSetting ThirdFragmentCurrentCurveSetting
        {
            get { return (CurveSetting)GetValue(ThirdFragmentCurrentCurveSettingProperty); }
            set { SetValue(ThirdFragmentCurrentCurveSettingProperty, value); }
        }

        #endregion

        #region Fourth Fragment

        /// <summary>
        /// Gets or sets Fourth fragment switcher.
        /// </summary>
        /// <value>The currently slected Fourth fragment.</value>
        public FragmentSwitcher FourthFragmentSwitcher { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the CB trip is inhibited.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if CBTrip is inhibited; otherwise, <c>false</c>.
        /// </value>
        public BooleanElectricalProperty IsCBInhibited { get; set; }

        /// <summary>
        /// Dependency property for MV Relay fourth fragment current threshold curve.
        /// </summary>
        public static readonly DependencyProperty FourthFragmentCurrentCurveSettingProperty =
            DependencyProperty.Register("FourthFragmentCurrentCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets Fourth fragment threshold current curve.
        /// </summary>
        /// <value>Fourth fragment threshold current curve.</value>
        public CurveSetting FourthFragmentCurrentCurveSetting
        {
            get { return (CurveSetting)GetValue(FourthFragmentCurrentCurveSettingProperty); }
            set { SetValue(FourthFragmentCurrentCurveSettingProperty, value); }
        }

        /// <summary>
        /// Dependency property for MV Relay fourth fragment delay threshold curve.
        /// </summary>
        public static readonly DependencyProperty FourthFragmentDelayCurveSettingProperty =
            DependencyProperty.Register("FourthFragmentDelayCurveSetting", typeof(CurveSetting), typeof(ProtectionCurveSettings),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets or sets MV Relay fourth fragment delay threshold curve.
        /// </summary>
        /// <value>MV Relay fourth fragment delay threshold curve.</value>
        public CurveSetting FourthFragmentDelayCurveSetting
        {
            get { return (CurveSetting)GetValue(FourthFragmentDelayCurveSettingProperty); }
            set { SetValue(FourthFragmentDelayCurveSettingProperty, value); }
        }

        #endregion
        #endregion

        /// <summary>
        /// Plain CLR property with change notification, unlike the curve settings, which notify
        /// through the dependency property system.
        /// </summary>
        public Visibility Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // Raises PropertyChanged only on a real change, so setting the same value twice
                // does not make bindings refresh.
                if (visible != value)
                {
                    visible = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("Visible"));
                }
            }
        }        

        /// <summary>
        /// The standard setting takes priority: if protectionFunctionSetting is not null the MV
        /// relay argument is ignored. Only one of the two branches ever runs.
        /// </summary>
        public ProtectionCurveSettings(ProtectionFunctionSetting protectionFunctionSetting, MVRelayProtectionFunctionSetting mvRelaycurveSettingsProperty)
        {
            if (protectionFunctionSetting != null)
            {
                // Both flags are written even though false is already the default, so the two
                // modes read as mutually exclusive here.
                IsMVRelaySetting = false;
                IsStandardSetting = true;
                IsLocked = protectionFunctionSetting.IsLocked;

                // Thermal.
                IsThermalInhibited = protectionFunctionSetting.ThermalSettings.IsInhibited;
                // Each threshold and delay is wrapped in a new CurveSetting. The view therefore
                // binds to the wrapper, not to the electrical property itself.
                IrCurveSetting = new CurveSetting(protectionFunctionSetting.ThermalSettings.ILongThreshold);
                TrCurveSetting = new CurveSetting(protectionFunctionSetting.ThermalSettings.TLongDelay);

                // The thermal choice list is copied into the switcher and kept in step with the
                // source collection through its CollectionChanged event.
                LdFragmentSwitcher = new FragmentSwitcher(protectionFunctionSetting.ThermalSettings.FragmentModuleCollection
                    , protectionFunctionSetting.ThermalSettings.SelectedModuleIndex);

                // Magnetic.
                IsMagneticInhibited = protectionFunctionSetting.MagneticSettings.IsInhibited;
                IsdCurveSetting = new CurveSetting(protectionFunctionSetting.MagneticSettings.IShortThreshold);
                I2TSetting = protectionFunctionSetting.MagneticSettings.I2T;
                TsdCurveSetting = new CurveSetting(protectionFunctionSetting.MagneticSettings.TShortDelay);

                // When the I2T setting applies, the short delay switcher is built without a choice
                // list, so its ModuleCollection stays null and only the selected index is kept.
                // Otherwise it gets the magnetic choice list. I2TSetting must not be null here or
                // this line throws.
                if (I2TSetting.IsApplicable)
                    SdFragmentSwitcher = new FragmentSwitcher(protectionFunctionSetting.MagneticSettings.SelectedModuleIndex);
                else
                    SdFragmentSwitcher = new FragmentSwitcher(protectionFunctionSetting.MagneticSettings.FragmentModuleCollection
                    , protectionFunctionSetting.MagneticSettings.SelectedModuleIndex);

                // Instaneous.
                IsInstantaneousInhibited = protectionFunctionSetting.InstantaneousSettings.IsInhibited;
                IinstCurveSetting = new CurveSetting(protectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold);
                TinstCurveSetting = new CurveSetting(protectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay);

                InstFragmentSwitcher = new FragmentSwitcher(protectionFunctionSetting.InstantaneousSettings.FragmentModuleCollection
                    , protectionFunctionSetting.InstantaneousSettings.SelectedModuleIndex);
            }
            else if (mvRelaycurveSettingsProperty != null)
            {
                // The MV relay branch sets only the current rating curve up front; the fragment
                // curves depend on which kind of first fragment the relay has.
                IsStandardSetting = false;
                IsMVRelaySetting = true;
                IsLocked = mvRelaycurveSettingsProperty.IsLocked;
                MVRelayCurrentRatingCurveSetting = new CurveSetting(mvRelaycurveSettingsProperty.RatingCurrentValue);
                //General
                if (mvRelaycurveSettingsProperty.FirstFragmentSettings is MVRelayGenericCurveFragmentSettings)
                {
                    // The type of the first fragment alone decides whether the relay is treated as
                    // generic. The second, third and fourth fragments are then cast to
                    // MVRelayCurveFragmentSettings without a check, so a fragment of another type
                    // throws InvalidCastException.
                    IsMVRelayGenericSetting = true;
                    IsMVRelayVipSetting = false;
                    //first
                    FirstFragmentSwitcher = new FragmentSwitcher(
                            ((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.FirstFragmentSettings).MVRelayFragmentModuleCollection
                            , mvRelaycurveSettingsProperty.FirstFragmentSettings.SelectedModuleIndex);

                    // Each fragment's current curve comes from its long threshold and its delay
                    // curve from its long delay, matching the layout of the thermal section above.
                    FirstFragmentCurrentCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.FirstFragmentSettings).ILongThreshold);
                    FirstFragmentDelayCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.FirstFragmentSettings).TLongDelay);
                    // second
                    SecondFragmentSwitcher = new FragmentSwitcher(
                            ((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.SecondFragmentSettings).MVRelayFragmentModuleCollection
                            , mvRelaycurveSettingsProperty.SecondFragmentSettings.SelectedModuleIndex);

                    SecondFragmentCurrentCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.SecondFragmentSettings).ILongThreshold);
                    SecondFragmentDelayCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.SecondFragmentSettings).TLongDelay);
                    // third
                    ThirdFragmentSwitcher = new FragmentSwitcher(
                            ((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.ThirdFragmentSettings).MVRelayFragmentModuleCollection
                            , mvRelaycurveSettingsProperty.ThirdFragmentSettings.SelectedModuleIndex);

                    ThirdFragmentCurrentCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.ThirdFragmentSettings).ILongThreshold);
                    ThirdFragmentDelayCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.ThirdFragmentSettings).TLongDelay);
                    // fourth

                    FourthFragmentSwitcher = new FragmentSwitcher(
                            ((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.FourthFragmentSettings).MVRelayFragmentModuleCollection
                            , mvRelaycurveSettingsProperty.FourthFragmentSettings.SelectedModuleIndex);

                    FourthFragmentCurrentCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.FourthFragmentSettings).ILongThreshold);
                    FourthFragmentDelayCurveSetting = new CurveSetting(((MVRelayCurveFragmentSettings)mvRelaycurveSettingsProperty.FourthFragmentSettings).TLongDelay);

                }
                else
                {
                    // Any first fragment that is not generic puts the relay in the VIP layout,
                    // even if it is null.
                    IsMVRelayGenericSetting = false;
                    IsMVRelayVipSetting = true;
                    // Only the third fragment carries the CB inhibit flag. If it is not VIP
                    // fragment settings, IsCBInhibited stays null.
                    var settings = mvRelaycurveSettingsProperty.ThirdFragmentSettings as MVRelayVIPCurveFragmentSettings;
                    if (settings != null)
                        IsCBInhibited = settings.IsInhibited;
                }
            }
            
        }

        // Create the OnPropertyChanged method to raise the event
        protected void OnPropertyChanged(string propertyName)
        {
            // Same null check as in Visible, so raising the event with no subscribers does
            // nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
