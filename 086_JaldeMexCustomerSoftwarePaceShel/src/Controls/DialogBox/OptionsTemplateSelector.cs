namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.ViewModel;

    /// <summary>
    /// Chooses the dialog option template by IsExclusive; the templates are looked up by key from
    /// the container's resources.
    /// </summary>
    public class OptionsTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            var option = item as DialogOptionViewModel;

            if (element != null && option != null)
            {
                if (option.IsExclusive)
                {
                    // FindResource throws if the key is missing, so both templates must be in
                    // scope of the container.
                    return element.FindResource("exclusiveOptionsTemplate") as DataTemplate;
                }

                return element.FindResource("nonExclusiveOptionsTemplate") as DataTemplate;
            }

            // Null for other items or containers makes WPF use its default template.
            return null;
        }
    }
}
