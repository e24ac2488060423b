using System.ComponentModel;
using System.Windows;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Data
{
    /// <summary>
    /// Groups a thermal curve's K and S settings under one name with a visibility flag.
    /// </summary>
    public class ThermalCurveSetting : INotifyPropertyChanged
    {
        private readonly DoubleElectricalProperty kSettingElectricalProperty;
        private readonly DoubleElectricalProperty sSettingElectricalProperty;

        public ThermalCurveSetting(string name, DoubleElectricalProperty kSettingElectricalProperty,
                                   DoubleElectricalProperty sSettingElectricalProperty)
        {
            this.kSettingElectricalProperty = kSettingElectricalProperty;
            this.sSettingElectricalProperty = sSettingElectricalProperty;
            Name = name;
        }

        /// <summary>
        /// Name raises no change notification; only Visible does.
        /// </summary>
        public string Name { get; set; }

        public DoubleElectricalProperty KSetting
        {
            get { return kSettingElectricalProperty; }
        }

        public DoubleElectricalProperty SSetting
        {
            get { return sSettingElectricalProperty; }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private Visibility visible;

        public Visibility Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Visible"));
                    }
                }
            }
        }

        #endregion INotifyPropertyChanged
    }
}
