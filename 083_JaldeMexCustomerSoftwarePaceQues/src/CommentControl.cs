using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Text box in which the user writes the answer of a comment question.
    /// </summary>
    public class CommentControl : TextBox
    {
        /// <summary>
        /// Is required property
        /// </summary>
        public static readonly DependencyProperty IsRequiredProperty = DependencyProperty.Register("IsRequired", typeof(bool), typeof(CommentControl), new UIPropertyMetadata(false));

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentControl"/> class.
        /// </summary>
        public CommentControl()
        {
            AcceptsReturn = true;
            TextWrapping = TextWrapping.Wrap;
        }

        /// <summary>
        /// Gets or sets a value indicating whether an answer is required.
        /// </summary>
        public bool IsRequired
        {
            get { return (bool)GetValue(IsRequiredProperty); }
            set { SetValue(IsRequiredProperty, value); }
        }
    }
}
