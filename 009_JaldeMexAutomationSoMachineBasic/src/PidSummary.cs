using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{

    /// <summary>
    /// A lookless control. Its look comes from the default style keyed on this type, and each
    /// function button is found by its PART_ name in that template. A template that leaves out a
    /// part simply gets no event for that button. Clicks are re-raised as direct routed events on
    /// this control, so handlers must be attached to the PidSummary itself; they are not found by
    /// bubbling from a parent.
    /// </summary>
    public class PidSummary : Control, IDisposable
    {
        #region Template Widgets
        /// <summary>
        /// Measure button for the control
        /// </summary> 
        private Button _measureButton;

        /// <summary>
        /// Conversion button for the control
        /// </summary> 
        private Button _conversionButton;

        /// <summary>
        /// Filter button for the control
        /// </summary>
        private Button _filterButton;

        /// <summary>
        /// Alarms button for the control
        /// </summary>
        private Button _alarmsButton;

        /// <summary>
        /// SetPoint button for the control
        /// </summary>
        private Button _setPointButton;
        
        /// <summary>
        /// Pid Controller button for the control
        /// </summary>
        private Button _pidControllerButton;

        /// <summary>
        /// DI button for the control
        /// </summary>
        private Button _diButton;

        /// <summary>
        /// Limit button for the control
        /// </summary>
        private Button _limitButton;

        /// <summary>
        /// Manual Mode button for the control
        /// </summary>
        private Button _manualModeButton;

        /// <summary>
        /// OutputAnalog button for the control
        /// </summary>
        private Button _outputAnalogButton;

        /// <summary>
        /// PwmOutput button for the control
        /// </summary>
        private Button _pwmOutputButton;

        /// <summary>
        /// Measure Limit button for the control
        /// </summary>
        private Button _measureLimitButton;

        /// <summary>
        /// AutoTune button for the control
        /// </summary>
        private Button _autoTuneButton;

        #endregion

        #region Fields

        /// <summary>
        /// Flag to know whether the control is disposed.
        /// </summary>
        private bool _isDisposed;
        #endregion

        #region Properties

        /// <summary>
        /// Authorization to use the Conversion button
        /// </summary>
        public bool ConversionAuthorized
        {
            get { return (bool)GetValue(ConversionAuthorizedProperty); }
            set { SetValue(ConversionAuthorizedProperty, value); }
        }
        /// <summary>
        /// Authorization to use the Filter button
        /// </summary>
        public bool FilterAuthorized
        {
            get { return (bool)GetValue(FilterAuthorizedProperty); }
            set { SetValue(FilterAuthorizedProperty, value); }
        }

        /// <summary>
        /// Authorization to use the Alarms button
        /// </summary>
        public bool AlarmsAuthorized
        {
            get { return (bool)GetValue(AlarmsAuthorizedProperty); }
            set { SetValue(AlarmsAuthorizedProperty, value); }
        }

        /// <summary>
        /// Authorization to use Auto/Manual button
        /// </summary>
        public bool AtModeAuthorized
        {
            get { return (bool)GetValue(AtModeAuthorizedProperty); }
            set { SetValue(AtModeAuthorizedProperty, value); }
        }

        /// <summary>
        /// Limit enable property
        /// </summary>
        public bool IsLimitEnabled
        {
            get { return (bool)GetValue(IsLimitEnabledProperty); }
            set { SetValue(IsLimitEnabledProperty, value); }
        }

        /// <summary>
        /// ManualMode enable property
        /// </summary>
        public bool IsManualModeEnabled
        {
            get { return (bool)GetValue(IsManualModeEnabledProperty); }
            set { SetValue(IsManualModeEnabledProperty, value); }
        }

        /// <summary>
        /// Pwm Output enable property
        /// </summary>
        public bool PwmOutputEnabled
        {
            get { return (bool)GetValue(PwmOutputEnabledProperty); }
            set { SetValue(PwmOutputEnabledProperty, value); }
        }

        #endregion

        #region dependency properties

        /// <summary>
        /// Indicates whether the conversion button is authorized to be used.
        /// </summary> 
        public static readonly DependencyProperty ConversionAuthorizedProperty;

        /// <summary>
        /// Indicates whether the filter button is authorized to be used.
        /// </summary>
        public static readonly DependencyProperty FilterAuthorizedProperty;

        /// <summary>
        /// Indicates whether the alarms button is authorized to be used.
        /// </summary>
        public static readonly DependencyProperty AlarmsAuthorizedProperty;

        /// <summary>
        /// Indicates whether the auto/man button is authorized to be used.
        /// </summary>
        public static readonly DependencyProperty AtModeAuthorizedProperty;

        /// <summary>
        /// Indicates whether the limit button is enabled.
        /// </summary>
        public static readonly DependencyProperty IsLimitEnabledProperty;

        /// <summary>
        /// Indicates whether the manual mode button is enabled.
        /// </summary>
        public static readonly DependencyProperty IsManualModeEnabledProperty;

        /// <summary>
        /// Indicates whether the pwm output button is enabled.
        /// </summary>
        public static readonly DependencyProperty PwmOutputEnabledProperty;
        #endregion

        #region Routed Events

        /// <summary>
        /// Event raised when the Measure button is clicked
        /// </summary>
        public static readonly RoutedEvent OnMeasureButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnMeasureButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the conversion button is clicked
        /// </summary>
        public static readonly RoutedEvent OnConversionButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnConversionButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the filter button is clicked
        /// </summary>
        public static readonly RoutedEvent OnFilterButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnFilterButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the alarms button is clicked
        /// </summary>
        public static readonly RoutedEvent OnAlarmsButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnAlarmsButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the set point button is clicked
        /// </summary>
        public static readonly RoutedEvent OnSetPointButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnSetPointButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the pid controller button is clicked
        /// </summary>
        public static readonly RoutedEvent OnPidControllerButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnPidControllerButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the di button is clicked
        /// </summary>
        public static readonly RoutedEvent OnDiButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnDiButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the limit button is clicked
        /// </summary>
        public static readonly RoutedEvent OnLimitButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnLimitButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the manual mode button is clicked
        /// </summary>
        public static readonly RoutedEvent OnManualModeButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnManualModeButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the analog output button is clicked
        /// </summary>
        public static readonly RoutedEvent OnOutputAnalogButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnOutputAnalogButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the pwm output button is clicked
        /// </summary>
        public static readonly RoutedEvent OnPwmOutputButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnPwmOutputButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));

        /// <summary>
        /// Event raised when the measure limit button is clicked
        /// </summary>
        public static readonly RoutedEvent OnMeasureLimitButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnMeasureLimitButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));
        /// <summary>
        /// Event raised when the auto tune button is clicked
        /// </summary>
        public static readonly RoutedEvent OnAutoTuneButtonClickedEvent =
                            EventManager.RegisterRoutedEvent("OnAutoTuneButtonClicked",
                                                             RoutingStrategy.Direct,
                                                             typeof(RoutedEventHandler),
                                                             typeof(PidSummary));
        #endregion

        #region Constructors

        /// <summary>
        /// Registers the dependency properties and the default style of the PidSummary class
        /// </summary>
        static PidSummary()
        {
            // All flags default to false, so each button stays unauthorised or disabled until the
            // host sets or binds the matching property. These are plain UIPropertyMetadata with no
            // callbacks: the template must bind to them for them to have any effect.
            ConversionAuthorizedProperty = DependencyProperty.Register("ConversionAuthorized", typeof(bool), typeof(PidSummary), new UIPropertyMetadata(false));
            FilterAuthorizedProperty = DependencyProperty.Register("FilterAuthorized", typeof(bool), typeof(PidSummary), new UIPropertyMetadata(false));
            AlarmsAuthorizedProperty = DependencyProperty.Register("AlarmsAuthorized", typeof(bool), typeof(PidSummary), new UIPropertyMetadata(false));
            AtModeAuthorizedProperty = DependencyProperty.Register("AtModeAuthorized", typeof(bool), typeof(PidSummary), new UIPropertyMetadata(false));

            // The Is...Enabled and ...Enabled flags follow the same false default as the
            // authorisation flags above. Only the template decides which button each flag drives.
            IsLimitEnabledProperty = DependencyProperty.Register("IsLimitEnabled", typeof(bool), typeof(PidSummary), new UIPropertyMetadata(false));
            IsManualModeEnabledProperty = DependencyProperty.Register("IsManualModeEnabled", typeof(bool), typeof(PidSummary), new UIPropertyMetadata(false));
            PwmOutputEnabledProperty = DependencyProperty.Register("PwmOutputEnabled", typeof(bool), typeof(PidSummary), new UIPropertyMetadata(false));

            // Without this override the control would use the base Control style and show no
            // buttons. The key must match the TargetType of the style in the theme dictionary.
            DefaultStyleKeyProperty.OverrideMetadata((typeof(PidSummary)), new FrameworkPropertyMetadata(typeof(PidSummary)));
        }

        /// <summary>
        /// Gets the widgets from the control template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call comes first so the new template's visual tree exists before
            // GetTemplateChild looks up the parts.
            base.OnApplyTemplate();

            // GetTemplateChild returns null for a missing part, and the as cast also gives null
            // for a part of another type. That is why every subscription below is guarded.
            this._measureButton = GetTemplateChild("PART_MeasureButton") as Button;
            this._conversionButton = GetTemplateChild("PART_ConversionButton") as Button;
            this._filterButton = GetTemplateChild("PART_FilterButton") as Button;
            this._alarmsButton = GetTemplateChild("PART_AlarmsButton") as Button;
            this._setPointButton = GetTemplateChild("PART_SetPointButton") as Button;
            this._pidControllerButton = GetTemplateChild("PART_PidControllerButton") as Button;
            this._diButton = GetTemplateChild("PART_DIButton") as Button;
            this._limitButton = GetTemplateChild("PART_LimitButton") as Button;
            this._manualModeButton = GetTemplateChild("PART_ManualModeButton") as Button;
            this._outputAnalogButton = GetTemplateChild("PART_OutputAnalogButton") as Button;
            this._pwmOutputButton = GetTemplateChild("PART_PwmOutputButton") as Button;
            this._measureLimitButton = GetTemplateChild("PART_MeasureLimitButton") as Button;
            this._autoTuneButton = GetTemplateChild("PART_AutoTuneButton") as Button;

            // Each handler is attached only to a button that was found. This lets a template omit
            // any subset of the thirteen buttons without raising an exception.
            if (null != this._measureButton) { this._measureButton.Click += this.MeasureButtonClicked; }
            if (null != this._conversionButton) { this._conversionButton.Click += this.ConversionButtonClicked; }
            if (null != this._filterButton) { this._filterButton.Click += this.FilterButtonClicked; }
            if (null != this._alarmsButton) { this._alarmsButton.Click += this.AlarmsButtonClicked; }
            if (null != this._setPointButton) { this._setPointButton.Click += this.SetPointButtonClicked; }
            if (null != this._pidControllerButton) { this._pidControllerButton.Click += this.PidControllerButtonClicked; }
            if (null != this._diButton) { this._diButton.Click += this.DiButtonClicked; }
            if (null != this._limitButton) { this._limitButton.Click += this.LimitButtonClicked; }
            if (null != this._manualModeButton) { this._manualModeButton.Click += this.ManualModeButtonClicked; }
            if (null != this._outputAnalogButton) { this._outputAnalogButton.Click += this.OutputAnalogButtonClicked; }
            if (null != this._pwmOutputButton) { this._pwmOutputButton.Click += this.PwmOutputButtonClicked; }
            if (null != this._measureLimitButton) { this._measureLimitButton.Click += this.MeasureLimitButtonClicked; }
            if (null != this._autoTuneButton) { this._autoTuneButton.Click += this.AutoTuneButtonClicked; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Event fired by the measure button
        /// </summary>
        public event RoutedEventHandler OnMeasureButtonClicked
        {
            // The CLR event wraps the routed event, so handlers added in XAML and in code share
            // one handler store on this element.
            add { AddHandler(OnMeasureButtonClickedEvent, value); }
            remove { RemoveHandler(OnMeasureButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the measure button is clicked
        /// </summary>
        private void MeasureButtonClicked(object sender, RoutedEventArgs e)
        {
            // A fresh RoutedEventArgs with this control as source is raised, so listeners see the
            // PidSummary rather than the inner button. The original click args are not forwarded.
            this.RaiseEvent(new RoutedEventArgs(OnMeasureButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the conversion button
        /// </summary>
        public event RoutedEventHandler OnConversionButtonClicked
        {
            add { AddHandler(OnConversionButtonClickedEvent, value); }
            remove { RemoveHandler(OnConversionButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the conversion button is clicked
        /// </summary>
        private void ConversionButtonClicked(object sender, RoutedEventArgs e)
        {
            // The inner button is replaced as the source, just as for the measure button.
            this.RaiseEvent(new RoutedEventArgs(OnConversionButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the filter button
        /// </summary>
        public event RoutedEventHandler OnFilterButtonClicked
        {
            add { AddHandler(OnFilterButtonClickedEvent, value); }
            remove { RemoveHandler(OnFilterButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the filter button is clicked
        /// </summary>
        private void FilterButtonClicked(object sender, RoutedEventArgs e)
        {
            // The filter event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnFilterButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the alarms button
        /// </summary>
        public event RoutedEventHandler OnAlarmsButtonClicked
        {
            add { AddHandler(OnAlarmsButtonClickedEvent, value); }
            remove { RemoveHandler(OnAlarmsButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the alarms button is clicked
        /// </summary>
        private void AlarmsButtonClicked(object sender, RoutedEventArgs e)
        {
            // The alarms event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnAlarmsButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the set point button
        /// </summary>
        public event RoutedEventHandler OnSetPointButtonClicked
        {
            add { AddHandler(OnSetPointButtonClickedEvent, value); }
            remove { RemoveHandler(OnSetPointButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the set point button is clicked
        /// </summary>
        private void SetPointButtonClicked(object sender, RoutedEventArgs e)
        {
            // The setpoint event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnSetPointButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the pid controller button
        /// </summary>
        public event RoutedEventHandler OnPidControllerButtonClicked
        {
            add { AddHandler(OnPidControllerButtonClickedEvent, value); }
            remove { RemoveHandler(OnPidControllerButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the pid controller button is clicked
        /// </summary>
        private void PidControllerButtonClicked(object sender, RoutedEventArgs e)
        {
            // The controller event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnPidControllerButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the di button
        /// </summary>
        public event RoutedEventHandler OnDiButtonClicked
        {
            add { AddHandler(OnDiButtonClickedEvent, value); }
            remove { RemoveHandler(OnDiButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the di button is clicked
        /// </summary>
        private void DiButtonClicked(object sender, RoutedEventArgs e)
        {
            // The di event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnDiButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the limit button
        /// </summary>
        public event RoutedEventHandler OnLimitButtonClicked
        {
            add { AddHandler(OnLimitButtonClickedEvent, value); }
            remove { RemoveHandler(OnLimitButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the limit button is clicked
        /// </summary>
        private void LimitButtonClicked(object sender, RoutedEventArgs e)
        {
            // The limit event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnLimitButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the manual mode button
        /// </summary>
        public event RoutedEventHandler OnManualModeButtonClicked
        {
            add { AddHandler(OnManualModeButtonClickedEvent, value); }
            remove { RemoveHandler(OnManualModeButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the manual mode button is clicked
        /// </summary>
        private void ManualModeButtonClicked(object sender, RoutedEventArgs e)
        {
            // The manual mode event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnManualModeButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the analog output button
        /// </summary>
        public event RoutedEventHandler OnOutputAnalogButtonClicked
        {
            add { AddHandler(OnOutputAnalogButtonClickedEvent, value); }
            remove { RemoveHandler(OnOutputAnalogButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the analog output button is clicked
        /// </summary>
        private void OutputAnalogButtonClicked(object sender, RoutedEventArgs e)
        {
            // The analog output event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnOutputAnalogButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the pwm output button
        /// </summary>
        public event RoutedEventHandler OnPwmOutputButtonClicked
        {
            add { AddHandler(OnPwmOutputButtonClickedEvent, value); }
            remove { RemoveHandler(OnPwmOutputButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the pwm output button is clicked
        /// </summary>
        private void PwmOutputButtonClicked(object sender, RoutedEventArgs e)
        {
            // The PWM output event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnPwmOutputButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the measure limit button
        /// </summary>
        public event RoutedEventHandler OnMeasureLimitButtonClicked
        {
            add { AddHandler(OnMeasureLimitButtonClickedEvent, value); }
            remove { RemoveHandler(OnMeasureLimitButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the measure limit button is clicked
        /// </summary>
        private void MeasureLimitButtonClicked(object sender, RoutedEventArgs e)
        {
            // The measure limit event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnMeasureLimitButtonClickedEvent));
        }

        /// <summary>
        /// Event fired by the auto tune button
        /// </summary>
        public event RoutedEventHandler OnAutoTuneButtonClicked
        {
            add { AddHandler(OnAutoTuneButtonClickedEvent, value); }
            remove { RemoveHandler(OnAutoTuneButtonClickedEvent, value); }
        }

        /// <summary>
        /// Handler that invokes each time the auto tune button is clicked
        /// </summary>
        private void AutoTuneButtonClicked(object sender, RoutedEventArgs e)
        {
            // The auto-tune event is re-raised from this control with no payload.
            this.RaiseEvent(new RoutedEventArgs(OnAutoTuneButtonClickedEvent));
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Disposes of the PidSummary instance by releasing the resources it consumes
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The class declares no finalizer, so this only stops finalization of any derived type
            // that adds one.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the PidSummary resources 
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources
        /// </param>
        protected virtual void Dispose(bool disposing)
        { 
            // The guard makes repeated Dispose calls harmless. The handlers are removed at most
            // once.
            if (this._isDisposed == false)
            {
                // Buttons are managed objects, so they are only touched on the disposing path.
                // Handlers are removed from whichever buttons the last template supplied, and the
                // null checks cover parts that were missing.
                if (disposing)
                { 
                    if (null != this._measureButton) { this._measureButton.Click -= MeasureButtonClicked; }
                    if (null != this._conversionButton) { this._conversionButton.Click -= ConversionButtonClicked; }
                    if (null != this._filterButton) { this._filterButton.Click -= FilterButtonClicked; }
                    if (null != this._alarmsButton) { this._alarmsButton.Click -= AlarmsButtonClicked; }
                    if (null != this._setPointButton) { this._setPointButton.Click -= SetPointButtonClicked; }
                    if (null != this._pidControllerButton) { this._pidControllerButton.Click -= PidControllerButtonClicked; }
                    if (null != this._diButton) { this._diButton.Click -= DiButtonClicked; }
                    if (null != this._limitButton) { this._limitButton.Click -= LimitButtonClicked; }
                    if (null != this._manualModeButton) { this._manualModeButton.Click -= ManualModeButtonClicked; }
                    if (null != this._outputAnalogButton) { this._outputAnalogButton.Click -= OutputAnalogButtonClicked; }
                    if (null != this._pwmOutputButton) { this._pwmOutputButton.Click -= PwmOutputButtonClicked; }
                    if (null != this._measureLimitButton) { this._measureLimitButton.Click -= MeasureLimitButtonClicked; }
                    if (null != this._autoTuneButton) { this._autoTuneButton.Click -= AutoTuneButtonClicked; }
                }
            }
            // The flag is set on both paths, so a call with disposing false also blocks later
            // cleanup of the handlers.
            this._isDisposed = true;
        }
        #endregion
    }
}
