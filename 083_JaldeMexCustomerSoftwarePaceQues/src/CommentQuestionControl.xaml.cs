using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Callback class used to create the Comment Question Control
    /// </summary>
    public sealed partial class CommentQuestionControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Defines the question shown by the control.
        /// </summary>
        public static readonly DependencyProperty QuestionProperty = DependencyProperty.Register("Question", typeof(Question<string>), typeof(CommentQuestionControl), new UIPropertyMetadata(null, new PropertyChangedCallback(OnQuestionChanged)));

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentQuestionControl"/> class.
        /// </summary>
        public CommentQuestionControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the question.
        /// </summary>
        /// <value>The question.</value>
        public Question<string> Question
        {
            get { return (Question<string>)GetValue(QuestionProperty); }
            set { SetValue(QuestionProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when [question property changes].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnQuestionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Ignores any other dependency object the callback could be raised for.
            CommentQuestionControl control = d as CommentQuestionControl;
            Question<string> newQuestion = e.NewValue as Question<string>;
            Question<string> oldQuestion = e.OldValue as Question<string>;

            if (control != null)
                control.Change(oldQuestion, newQuestion);
        }

        /// <summary>
        /// Change the values in the control when the control is resued.
        /// </summary>
        /// <param name="oldQuestion">The old question.</param>
        /// <param name="newQuestion">The new question.</param>
        private void Change(Question<string> oldQuestion, Question<string> newQuestion)
        {
            // Detaches from the previous question so a reused control no longer reacts to that
            // question's changes.
            commentControl.TextChanged -= Comment_TextChanged;
            if (oldQuestion != null)
            {
                oldQuestion.SelectedValuesChanged -= newQuestion_SelectedValuesChanged;
            }

            if (newQuestion != null)
            {
                commentControl.IsRequired = newQuestion.IsRequired;
                // The first selected value wins; when nothing is selected, the first default value
                // is used, and an empty string otherwise.
                if (newQuestion.SelectedValues.Count > 0)
                {
                    commentControl.Text = newQuestion.SelectedValues[0].Value;
                }
                else
                {
                    if (newQuestion.DefaultValues.Count > 0)
                        commentControl.Text = newQuestion.DefaultValues[0].Value;
                    else
                        commentControl.Text = string.Empty;

                    // Listens for typing only when no value was selected yet, so each edit
                    // makes the shown text the selected value.
                    commentControl.TextChanged += Comment_TextChanged;
                }

                newQuestion.SelectedValuesChanged += newQuestion_SelectedValuesChanged;
            }
            else
            {
                // With no question, the text is cleared and no handler is attached.
                commentControl.Text = null;
            }
        }

        /// <summary>
        /// On selected values changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void newQuestion_SelectedValuesChanged(object sender, EventArgs e)
        {
            // Mirrors the choice made in Change for the current question.
            commentControl.TextChanged -= Comment_TextChanged;
            if (Question.SelectedValues.Count > 0)
            {
                commentControl.Text = Question.SelectedValues[0].Value;
            }
            else
            {
                if (Question.DefaultValues.Count > 0)
                    commentControl.Text = Question.DefaultValues[0].Value;
                else
                    commentControl.Text = string.Empty;

                commentControl.TextChanged += Comment_TextChanged;
            }
        }

        /// <summary>
        /// Handles when values are entered into the comment control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Comment_TextChanged(object sender, EventArgs e)
        {
            CommentControl me = sender as CommentControl;

            //Unhook the selected values changed event while the entered text is set as the selected value.
            Question.SelectedValuesChanged -= newQuestion_SelectedValuesChanged;
            // The text itself serves both as the value key and as the value.
            Question.SetAsActive(new System.Collections.Generic.List<QuestionValue>() { new QuestionValue<string>(me.Text.ToString(), me.Text) });
            Question.SelectedValuesChanged += newQuestion_SelectedValuesChanged;
        }

        #endregion
    }
}
