using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Company control class used to create a custom control for Company data.
    /// </summary>
    [NCoverExclusions.CoverageExclude]
    internal class CompanyControl : System.Windows.Controls.Control
    {
        /// <summary>
        /// Defines whether or not we should show the required fields.
        /// </summary>
        public static readonly DependencyProperty ShowRequiredFieldsProperty = DependencyProperty.Register("ShowRequiredFields", typeof(bool), typeof(CompanyControl), new UIPropertyMetadata(false));


        /// <summary>
        /// Makes WPF look up the default style keyed by this type, so the control's look must come
        /// from a theme style for CompanyControl.
        /// </summary>
        static CompanyControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CompanyControl), new FrameworkPropertyMetadata(typeof(CompanyControl)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show required fields].
        /// </summary>
        /// <value><c>true</c> if [show required fields]; otherwise, <c>false</c>.</value>
        public bool ShowRequiredFields
        {
            // Defaults to false, so required-field markers are hidden until a consumer sets this.
            get { return (bool)GetValue(ShowRequiredFieldsProperty); }
            set { SetValue(ShowRequiredFieldsProperty, value); }
        }       
    }
}
