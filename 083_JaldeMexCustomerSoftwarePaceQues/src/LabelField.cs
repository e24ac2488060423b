using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// <see cref="LabelField"/> extension of <see cref="TextBox"/> carrying a label
    /// and a required flag.
    /// </summary>
    [NCoverExclusions.CoverageExclude]
    public class LabelField : TextBox
    {
        #region Dependency properties

        /// <summary>
        /// Identifies the <see cref="Label"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label",
                                        typeof(string),
                                        typeof(LabelField),
                                        new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the label attachted to this control.
        /// </summary>
        /// <value>The Label associated to this control.</value>
        public string Label
        {
            // Neither Label nor IsRequired has a change handler; they only hold values for the
            // template or bindings to show. Label starts empty and IsRequired starts false, while
            // the entered text stays in the TextBox Text property.
            get
            {
                return (string)this.GetValue(LabelProperty);
            }
            set
            {
                this.SetValue(LabelProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="IsRequired"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsRequiredProperty =
            DependencyProperty.Register("IsRequired",
                                        typeof(bool),
                                        typeof(LabelField),
                                        new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="LabelField"/> is required.
        /// </summary>
        /// <value><c>true</c> if this instance is required; otherwise, <c>false</c>.</value>
        public bool IsRequired
        {
            get
            {
                return (bool)this.GetValue(IsRequiredProperty);
            }
            set
            {
                this.SetValue(IsRequiredProperty, value);
            }
        }
        #endregion
    }
}
