/*
 * User control whose only added state is a Components dependency property, holding a sequence of
 * Component objects for its XAML to bind to and display.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Interaction logic for TechnicalInformationControl.xaml
    /// </summary>
    [CoverageExclude]
    public sealed partial class TechnicalInformationControl : UserControl
    {
        public TechnicalInformationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CLR wrapper over the dependency property; WPF bindings call GetValue and SetValue
        /// directly, so logic added here would not run for bound values.
        /// </summary>
        public IEnumerable<Component> Components
        {
            get { return (IEnumerable<Component>)GetValue(ComponentsProperty); }
            set { SetValue(ComponentsProperty, value); }
        }

        /// <summary>
        /// Registered with a null default and no change callback, so nothing in code reacts when
        /// the value is replaced.
        /// </summary>
        public static readonly DependencyProperty ComponentsProperty =
            DependencyProperty.Register("Components",
                                        typeof(IEnumerable<Component>),
                                        typeof(TechnicalInformationControl),
                                        new FrameworkPropertyMetadata((PropertyChangedCallback)null));
    }
}
