using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View.Controls
{
    /// <summary>
    /// Logique d'interaction pour LockableTextBoxPropertySelectorUserControl.xaml
    /// </summary>

    public partial class LockableTextBoxPropertySelectorUserControl : UserControl
    {
        ElectricalProperty dataContextProperty;
        public LockableTextBoxPropertySelectorUserControl()
        {
            InitializeComponent();
            this.Loaded += PropertySelectorUserControl_Loaded;            
            this.Unloaded += (s, args) => { if (dataContextProperty != null) dataContextProperty.IsApplicableChanged -= dataContextProperty_IsApplicableChanged; };
        }

        /// <summary>
        /// The DataContext must be an ElectricalProperty, or the cast throws. Height is 27 when the
        /// property applies and 0 when it does not, which collapses the row.
        /// </summary>
        void PropertySelectorUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (dataContextProperty != null) dataContextProperty.IsApplicableChanged -= dataContextProperty_IsApplicableChanged;
            dataContextProperty = (ElectricalProperty)this.DataContext;

            if (dataContextProperty.IsApplicable)
            {
                Height = 27;

            }
            else
            {
                Height = 0;
            }

            dataContextProperty.IsApplicableChanged += dataContextProperty_IsApplicableChanged;
        }

        /// <summary>
        /// Applies the same height rule as on Loaded whenever applicability changes later.
        /// </summary>
        void dataContextProperty_IsApplicableChanged(object sender, System.EventArgs e)
        {
            if (dataContextProperty.IsApplicable)
            {
                Height = 27;

            }
            else
            {
                Height = 0;
            }
        }
    }
}
