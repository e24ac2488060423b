namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Behaviors
{
    using System.Windows;
    using System.Windows.Input;

    using NCoverExclusions;

    /// <summary>
    /// Sends the new value of a numeric change event to Command, for use with both decimal and int
    /// value controls.
    /// </summary>
    [CoverageExclude]
    public class OnValueChangedTriggerAction : System.Windows.Interactivity.TriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(OnValueChangedTriggerAction), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            if (this.Command != null)
            {
                // Decimal is tried first; int is tried only when the argument is not decimal or
                // the command refuses the value. Any other argument type is ignored.
                var e = parameter as RoutedPropertyChangedEventArgs<decimal>;
                if (e != null && this.Command.CanExecute(e.NewValue))
                {
                    this.Command.Execute(e.NewValue);
                }
                else
                {
                    var ex = parameter as RoutedPropertyChangedEventArgs<int>;
                    if (ex != null && this.Command.CanExecute(ex.NewValue))
                    {
                        this.Command.Execute(ex.NewValue);
                    }
                }
            }
        }
    }
}
