using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Data
{
    /// <summary>
    /// Binds one device setting to a slider over the indexes of its allowed displayed values, with
    /// a text box for the value itself, and writes choices back to the property.
    /// </summary>
    public class CurveSetting : DependencyObject, INotifyPropertyChanged
    {
        private readonly DoubleElectricalProperty settingElectricalProperty;
        private bool initialized;
        /// <summary>
        /// Set while the slider drives CurrentValue, so the setter skips snapping and write-back
        /// that the slider path already covers.
        /// </summary>
        private bool changeFromSlider;

        public CurveSetting(DoubleElectricalProperty settingElectricalProperty)
        {
            this.settingElectricalProperty = settingElectricalProperty;
            // With a null property nothing is initialised, PossibleValues stays null, and
            // IsApplicable would throw.
            if (settingElectricalProperty != null)
            {
                this.settingElectricalProperty.PropertyChanged += settingElectricalProperty_PropertyChanged;
                initValues();
            }
        }

        #region properties

        private ObservableCollection<string> possibleValues;
        public ObservableCollection<string> PossibleValues
        {
            get { return possibleValues; }
            set
            {
                if (possibleValues != value)
                {
                    possibleValues = value;
                    OnPropertyChanged("PossibleValues");
                }
            }
        }


        private double currentValue;
        public string CurrentValue
        {
            get { return currentValue.ToString(CultureInfo.CurrentCulture); }
            set
            {
                // Unparsable text throws a FormatException here, before any state changes.
                if (currentValue != Convert.ToDouble(value, CultureInfo.CurrentCulture))
                {
                    currentValue = Convert.ToDouble(value, CultureInfo.CurrentCulture);

                    // check if the currentValue is in the possibleValues, if not choose the nearest value
                    if (!changeFromSlider)
                    {
                        // Snaps a typed value to the nearest allowed one; with allowed 10, 16, 25,
                        // typing 19 gives distances 9, 3, 6 and snaps to 16. Entries that fail to
                        // parse are skipped.
                        var cV = currentValue;
                        var index = -1;
                        var dist = double.MaxValue;
                        for (int i = 0; i < PossibleValues.Count; i++)
                        {
                            var possV = -1.0;
                            if (double.TryParse(PossibleValues[i], out possV))
                            {
                                if (Math.Abs(possV - cV) < dist)
                                {
                                    dist = Math.Abs(possV - cV);
                                    index = i;
                                }
                            }
                        }
                        if (index != -1 && (double.Parse(PossibleValues[index], CultureInfo.CurrentCulture) != currentValue))
                        {
                            currentValue = double.Parse(PossibleValues[index], CultureInfo.CurrentCulture);
                            // The second notification is queued at DataBind priority so the text
                            // box, still pushing the typed text, picks up the snapped value
                            // afterwards.
                            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind,
                                new Action(() => { OnPropertyChanged("CurrentValue"); }));
                        }

                        UpdateElectricalProperty(currentValue);
                    }

                    OnPropertyChanged("CurrentValue");
                }
            }
        }

        private double lastSliderIndexValue;
        public double LastSliderIndexValue
        {
            get 
            {
                // With zero or one allowed value the slider shows a fixed range of 0 to 1 at
                // position 0.
                if (IsAdjustable)
                {
                    return lastSliderIndexValue;
                }
                return 1;
            
            }
            set 
            {
                lastSliderIndexValue = value;
                OnPropertyChanged("LastSliderIndexValue");
            }
        }

        private double currentSliderIndexValue;
        public double CurrentSliderIndexValue
        {
            get 
            {
                if (IsAdjustable)
                {
                    return currentSliderIndexValue;
                }
                return 0.0;
            }
            set 
            {
                if (currentSliderIndexValue != value)
                {
                    currentSliderIndexValue = value;
                    changeFromSlider = true;

                    var index = -1;
                    // Only whole slider positions select a value; a fractional position such as
                    // 2.5 fails to parse as int and leaves CurrentValue unchanged.
                    if (int.TryParse(currentSliderIndexValue.ToString(CultureInfo.CurrentCulture), out index))
                    {
                        if (PossibleValues != null && 0 <= index && index < PossibleValues.Count)
                        {
                            CurrentValue = double.Parse(PossibleValues[index], CultureInfo.CurrentCulture).ToString(CultureInfo.CurrentCulture);
                        }
                    }

                    changeFromSlider = false;

                    OnPropertyChanged("CurrentSliderIndexValue");
                }
            }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public bool IsAdjustable
        {
            // Needs at least two allowed values to offer a choice.
            get { return PossibleValues != null && PossibleValues.Count > 1; }
        }

        public bool IsApplicable
        {
            get { return settingElectricalProperty.IsApplicable; }
        }

        #endregion properties

        #region functionalities

        /// <summary>
        /// Order matters: PossibleValues must be set before the slider maximum and index are
        /// computed from it.
        /// </summary>
        private void initValues()
        {
            Name = settingElectricalProperty.ShortLabel;
            PossibleValues = settingElectricalProperty.AllowedDisplayedValues;
            // Assigned to the field directly so initialisation does not trigger snapping or a
            // write-back.
            currentValue = double.Parse(settingElectricalProperty.DisplayedValue, CultureInfo.CurrentCulture);

            LastSliderIndexValue = (PossibleValues.Count - 1);
            CurrentSliderIndexValue = indexFromValue(currentValue);
            initialized = true;
        }

        void settingElectricalProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                // An outside change to the value moves the slider, which in turn updates
                // CurrentValue.
                CurrentSliderIndexValue = indexFromValue(settingElectricalProperty.Value);
            }
            else if (e.PropertyName == "AllowedDisplayedValues")
            {
                // A new set of allowed values rebuilds the range and position.
                initValues();
            }
        }

        /// <summary>
        /// Detaches from the property and resets the bound state; calls after Clear find
        /// PossibleValues null.
        /// </summary>
        public void Clear()
        {
            if (settingElectricalProperty != null)
            {
                initialized = false;
                settingElectricalProperty.PropertyChanged -= settingElectricalProperty_PropertyChanged;

                Name = null;
                PossibleValues = null;
                currentValue = 0.0;
                LastSliderIndexValue = 0.0;
                CurrentSliderIndexValue = 0.0;
            }
        }

        /// <summary>
        /// Matches within 1e-6 to absorb round-trip formatting error; a value not in the list maps
        /// to the last index.
        /// </summary>
        private double indexFromValue(double value)
        {
            for (int i = 0; i < PossibleValues.Count; i++)
            {
                if (Math.Abs(double.Parse(PossibleValues[i], CultureInfo.CurrentCulture) - value) < 1e-6)
                {
                    return i;
                }
            }
            return PossibleValues.Count - 1;
        }

        /// <summary>
        /// Only collection-valued properties accept the write; other DoubleElectricalProperty types
        /// are left untouched.
        /// </summary>
        public void UpdateElectricalProperty( double newValue )
        {
            DoubleCollectionElectricalProperty updatedSetting = settingElectricalProperty as DoubleCollectionElectricalProperty;

            if( updatedSetting != null )
            {
                string formerDisplayedValue = settingElectricalProperty.DisplayedValue;
                updatedSetting.DisplayedValue = newValue.ToString( CultureInfo.CurrentCulture );

                // if no PropertyChange event has been raises 
                if( settingElectricalProperty.DisplayedValue == formerDisplayedValue && initialized )
                {
                    CurrentSliderIndexValue = indexFromValue( double.Parse( settingElectricalProperty.DisplayedValue, CultureInfo.CurrentCulture ) );
                }
            }
        }

        #endregion functionalities

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compiled only in DEBUG builds; looks up the name without acting on the result.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.Conditional( "DEBUG" )]
        public void VerifyPropertyName( string propertyName )
        {
            var myPropertyDescriptor = TypeDescriptor.GetProperties( this )[propertyName];
        }

        protected void OnPropertyChanged( string propertyName )
        {
            var handler = PropertyChanged;
            if( handler != null )
            {
                handler( this, new PropertyChangedEventArgs( propertyName ) );
            }
        }
        #endregion INotifyPropertyChanged
    }
}
