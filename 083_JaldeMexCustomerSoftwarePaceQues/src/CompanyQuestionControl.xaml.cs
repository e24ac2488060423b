using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Interaction logic for CompanyQuestionControl.xaml
    /// </summary>
    public sealed partial class CompanyQuestionControl
    {
        /// <summary>
        /// Question dependency property.
        /// </summary>
        public static readonly DependencyProperty QuestionProperty = DependencyProperty.Register(
            "Question",
			typeof(Question<Company>), 
			typeof(CompanyQuestionControl), 
			new UIPropertyMetadata(null, OnQuestionChanged));

        /// <summary>
        /// Constructor of <see cref="CompanyQuestionControl"/>.
        /// </summary>
        public CompanyQuestionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the question that this control will display.
        /// </summary>
        public Question<Company> Question
        {
            get
            {
			    return (Question<Company>)GetValue(QuestionProperty);
            }

            set
            {
                SetValue(QuestionProperty, value);
            }
        }

        /// <summary>
        /// Called when the question dependency property changes.
        /// </summary>
        /// <param name="d">The element whose property has changed.</param>
        /// <param name="e">Property change arguments</param>
        private static void OnQuestionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast yields null for any other sender type, and the null check below turns that
            // case into a no-op.
            var control = d as CompanyQuestionControl;
            var newQuestion = e.NewValue as Question<Company>;
            var oldQuestion = e.OldValue as Question<Company>;

            if (control != null)
            {
                control.Change(oldQuestion, newQuestion);
            }
        }

        /// <summary>
        /// Change the display depending on the value of the question
        /// </summary>
        /// <param name="oldQuestion">Old question</param>
        /// <param name="newQuestion">New question</param>
        private void Change(Question<Company> oldQuestion, Question<Company> newQuestion)
        {
            if (oldQuestion != null)
            {
                // Unhooks the previous question so its changes stop overwriting the contact shown
                // here after the control is rebound.
                oldQuestion.SelectedValuesChanged -= new System.EventHandler(this.newQuestion_SelectedValuesChanged);
            }

            if (newQuestion != null)
            {
                companyControl.ShowRequiredFields = newQuestion.IsRequired;
                // The shown contact comes from the first selected value if there is one, else the
                // first default value, else a fresh empty Company.
                if (newQuestion.SelectedValues.Count > 0)
                {
                    companyControl.Contact = (Contact)newQuestion.SelectedValues[0].Value;
                }
                else
                {
                    if (newQuestion.DefaultValues.Count > 0)
                    {
                        companyControl.Contact = (Contact)newQuestion.DefaultValues[0].Value;
                    }
                    else
                    {
                        companyControl.Contact = new Company();
                    }

                    // Only a default or newly created contact is watched for edits; an already
                    // selected contact is shown without a PropertyChanged handler.
                    companyControl.Contact.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.Contact_PropertyChanged);
                }

                newQuestion.SelectedValuesChanged += new System.EventHandler(this.newQuestion_SelectedValuesChanged);
            }
            else
            {
                // With no question bound, the contact control is cleared so it shows nothing
                // stale.
                companyControl.Contact = null;
            }
        }

        /// <summary>
        /// Raised when the selected values collection of a question changes.
        /// </summary>
        /// <param name="sender">The element raising the event.</param>
        /// <param name="e">The event arguments.</param>
        private void newQuestion_SelectedValuesChanged(object sender, System.EventArgs e)
        {
            // Mirrors the selection logic in Change; both places must be kept in step.
            if (this.Question.SelectedValues.Count > 0)
            {
                companyControl.Contact = (Contact)this.Question.SelectedValues[0].Value;
            }
            else
            {
                if (this.Question.DefaultValues.Count > 0)
                {
                    companyControl.Contact = (Contact)this.Question.DefaultValues[0].Value;
                }
                else
                {
                    companyControl.Contact = new Company();
                }

                companyControl.Contact.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.Contact_PropertyChanged);
            }
        }

        /// <summary>
        /// Displays contact information fields populated with the information of the selected contact.
        /// </summary>
        /// <param name="sender">The element raising the event.</param>
        /// <param name="e">The event arguments.</param>
        private void Contact_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var contact = sender as Company;

            // Unsubscribes while writing the answer so SetAsActive does not re-enter
            // newQuestion_SelectedValuesChanged and swap the contact being edited.
            this.Question.SelectedValuesChanged -= this.newQuestion_SelectedValuesChanged;

            // Use this instead of contact question selectedValues.Add(new QuestionValue)
            // because we want to preserve the unique Id of the contact.
            this.Question.SetAsActive(new System.Collections.Generic.List<QuestionValue>
            {
                new QuestionValue<Company>(contact.Id.ToString(), contact)
            });

            // The handler is restored right away so later outside changes to the answer still
            // refresh the control.
            this.Question.SelectedValuesChanged += this.newQuestion_SelectedValuesChanged;

            // Unhook the event so we don't leak memory
            contact.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.Contact_PropertyChanged);
        }
    }
}
