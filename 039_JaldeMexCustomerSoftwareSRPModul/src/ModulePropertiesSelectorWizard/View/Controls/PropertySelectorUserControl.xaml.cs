using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View.Controls
{
    /// <summary>
    /// Logique d'interaction pour PropertySelectorUserControl.xaml
    /// </summary>

    public partial class PropertySelectorUserControl : UserControl
    {
        ElectricalProperty dataContextProperty;
        public PropertySelectorUserControl()
        {
            InitializeComponent();
            this.Unloaded += PropertySelectorUserControl_Unloaded;
            this.Loaded += PropertySelectorUserControl_Loaded;            
        }

        /// <summary>
        /// The DataContext must be an ElectricalProperty, or the cast throws. Only the inner
        /// control is sized (27 when applicable, 0 when not), not the user control itself.
        /// </summary>
        void PropertySelectorUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (dataContextProperty != null)
                dataContextProperty.IsApplicableChanged -= dataContextProperty_IsApplicableChanged;
            dataContextProperty = (ElectricalProperty)this.DataContext;

            if (dataContextProperty.IsApplicable)
            {
                control.Height = 27;

            }
            else
            {
                control.Height = 0;
            }

            dataContextProperty.IsApplicableChanged += dataContextProperty_IsApplicableChanged;
        }

        void PropertySelectorUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (dataContextProperty != null)
                dataContextProperty.IsApplicableChanged -= dataContextProperty_IsApplicableChanged;
        }

        /// <summary>
        /// Applies the same inner-control height rule as on Loaded whenever applicability changes
        /// later.
        /// </summary>
        void dataContextProperty_IsApplicableChanged(object sender, System.EventArgs e)
        {
             if (dataContextProperty.IsApplicable)
            {
                control.Height = 27;

            }
            else
            {
                control.Height = 0;
            }
        }
    }
}
