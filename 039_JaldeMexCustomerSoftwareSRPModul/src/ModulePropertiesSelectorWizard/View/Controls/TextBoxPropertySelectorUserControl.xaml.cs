namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View.Controls
{
    public partial class TextBoxPropertySelectorUserControl
    {
        /// <summary>
        /// This control has no properties of its own. Its XAML only merges the shared style
        /// dictionaries.
        /// </summary>
        public TextBoxPropertySelectorUserControl()
        {
            InitializeComponent();
        }
    }
}
