using System.Windows;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View.Controls
{
    /// <summary>
    /// Interaction logic for TextBlockPropertySelectorUserControl.xaml
    /// </summary>
    public partial class TextBlockPropertySelectorUserControl
    {

        public TextBlockPropertySelectorUserControl()
        {
            InitializeComponent();
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// Registered with an empty-string default, so an unset label shows as blank text rather
        /// than null. The control's XAML binds its first TextBlock to this property by element
        /// name.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(TextBlockPropertySelectorUserControl), new PropertyMetadata(string.Empty));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Also defaults to an empty string. It is shown in the second TextBlock, next to the
        /// label.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(TextBlockPropertySelectorUserControl), new PropertyMetadata(string.Empty));
    }
}
