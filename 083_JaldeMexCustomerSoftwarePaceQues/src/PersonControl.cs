/*
 * Declares a lookless control whose appearance comes entirely from a theme style and whose only
 * own state is a ShowRequiredFields flag, defaulting to false, for the template to read.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    [NCoverExclusions.CoverageExclude]
    internal class PersonControl : Control
    {
        public static readonly DependencyProperty ShowRequiredFieldsProperty =
            DependencyProperty.Register("ShowRequiredFields",
            typeof(bool),
            typeof(PersonControl),
            new UIPropertyMetadata(false));

        /// <summary>
        /// Points the default style key at this type so WPF looks up the style keyed by
        /// PersonControl in the theme resources instead of using the Control style.
        /// </summary>
        static PersonControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PersonControl), new FrameworkPropertyMetadata(typeof(PersonControl)));
        }

        public bool ShowRequiredFields
        {
            get
            {
                return (bool)GetValue(ShowRequiredFieldsProperty);
            }
            set
            {
                SetValue(ShowRequiredFieldsProperty, value);
            }
        }
    }
}
