using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using System.Windows.Markup;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Program Subscription control class used to create a custom control for Program data.
    /// </summary>
    [NCoverExclusions.CoverageExclude]
    public class ProgramSubscriptionControl : Control
    {
        /// <summary>
        /// Defines whether the control is required or not.
        /// </summary>
        public static readonly DependencyProperty IsRequiredProperty = DependencyProperty.Register("IsRequired", typeof(bool), typeof(ProgramSubscriptionControl), new UIPropertyMetadata(false));

        /// <summary>
        /// Defines the name shown by the control.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(ProgramSubscriptionControl), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Makes WPF look up the default style keyed by this type, so the control's template must
        /// come from a theme style.
        /// </summary>
        static ProgramSubscriptionControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgramSubscriptionControl), new FrameworkPropertyMetadata(typeof(ProgramSubscriptionControl)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is required.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is required; otherwise, <c>false</c>.
        /// </value>
        public bool IsRequired
        {
            get { return (bool)GetValue(IsRequiredProperty); }
            set { SetValue(IsRequiredProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // This Name hides FrameworkElement.Name and is a separate dependency property, so it
            // does not set the element name used by x:Name lookups.
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }       
    }
}
