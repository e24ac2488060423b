using System;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Data;
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View
{
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
  using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
  using System.Windows;

  /// <summary>
  /// Defines HMI settings related to a rcd curve.
  /// </summary>
    public class HMIRcdCurveSettings : DependencyObject, INotifyPropertyChanged
    {
    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises the PropertyChanged event for the specified property.
    /// </summary>
    /// <param name="propertyName">The name of the property that has changed.</param>
    protected void OnPropertyChanged(String propertyName)
    {
      // With no subscribers the event field is null, and invoking it would throw a
      // NullReferenceException.
      if (null != PropertyChanged)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Value indicating if sensitivity is locked.
    /// </summary>
    public BooleanElectricalProperty IsLocked { get; set; }

    /// <summary>
    /// CurveSetting for sensitivity.
    /// </summary>
    public CurveSetting SensitivitySetting
    {
      get
      {
        // Reads as null until a value is set. The constructor always sets one, so this is only
        // null if a caller later assigns null.
        return (CurveSetting)GetValue(SensitivitySettingProperty);
      }
      set
      {
        // SetValue enforces WPF thread affinity, so this must run on the thread that created the
        // instance.
        SetValue(SensitivitySettingProperty, value);
      }
    }

    /// <summary>
    /// CurveSetting for Tempo.
    /// </summary>
    public CurveSetting TempoSetting
    {
      get
      {
        return (CurveSetting)GetValue(TempoSettingProperty);
      }
      set
      {
        SetValue(TempoSettingProperty, value);
      }
    }

    /// <summary>
    /// Identifies the SensitivitySetting dependency property.
    /// </summary>
    public static readonly DependencyProperty SensitivitySettingProperty = DependencyProperty.Register("SensitivitySetting", typeof(CurveSetting), typeof(HMIRcdCurveSettings), new FrameworkPropertyMetadata(null));

    /// <summary>
    /// Identifies the TempoSetting dependency property.
    /// </summary>
    public static readonly DependencyProperty TempoSettingProperty = DependencyProperty.Register("TempoSetting", typeof(CurveSetting), typeof(HMIRcdCurveSettings), new FrameworkPropertyMetadata(null));


    /// <summary>
    /// Initializes a new instance of the HMIRcdCurveSettings class.
    /// </summary>
    /// <param name="rcdFunctionSetting">Underlying data representing settings.</param>
    public HMIRcdCurveSettings(RcdFunctionSetting rcdFunctionSetting)
    {
      // The argument and its SensitivitySettings and TempoSettings must be non-null, or
      // construction throws a NullReferenceException.
      IsLocked = rcdFunctionSetting.IsLocked;
      // Each setting is wrapped in a CurveSetting built here before being stored in the dependency
      // property.
      SensitivitySetting = new CurveSetting(rcdFunctionSetting.SensitivitySettings.SensitivitySetting);
      TempoSetting = new CurveSetting(rcdFunctionSetting.TempoSettings.TempoSetting);
    }
  }
}
