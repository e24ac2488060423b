using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Control Question used in a xaml file to link the PersonControl with the Question.
    /// </summary>
    public sealed partial class PersonQuestionControl : UserControl
    {      
        #region Fields

        /// <summary>
        /// Defines the question shown by the control.
        /// </summary>
        public static readonly DependencyProperty QuestionProperty = DependencyProperty.Register("Question", typeof(Question<Person>), typeof(PersonQuestionControl), new UIPropertyMetadata(null, new PropertyChangedCallback(OnQuestionChanged)));

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonQuestionControl"/> class.
        /// </summary>
        public PersonQuestionControl()
        {
            InitializeComponent();           
        }

        #endregion

        #region Properties

        public Question<Person> Question
        {
            get { return (Question<Person>)GetValue(QuestionProperty); }
            set { SetValue(QuestionProperty, value); }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Called when [question changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnQuestionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PersonQuestionControl personQuestionControl = d as PersonQuestionControl;
            Question<Person> newQuestion = e.NewValue as Question<Person>;
            Question<Person> oldQuestion = e.OldValue as Question<Person>;

            // Ignores any other dependency object the callback could be raised for.
            if (personQuestionControl != null)
                personQuestionControl.Change(oldQuestion, newQuestion);
        }

        /// <summary>
        /// Change the values in the control when the control is resued.
        /// </summary>
        /// <param name="oldQuestion">The old question.</param>
        /// <param name="newQuestion">The new question.</param>
        private void Change(Question<Person> oldQuestion, Question<Person> newQuestion)
        {
            // Detaches from the previous question so a reused control no longer reacts to that
            // question's changes.
            if (personControl.Contact != null)
                personControl.Contact.PropertyChanged -= Contact_PropertyChanged;

            if(oldQuestion != null)
            {
                oldQuestion.SelectedValuesChanged -= newQuestion_SelectedValuesChanged;
            }

            if (newQuestion != null)
            {
                personControl.ShowRequiredFields = newQuestion.IsRequired;

                // The first selected value wins; when nothing is selected, the first default value
                // is used, and a blank Person otherwise.
                if (newQuestion.SelectedValues.Count > 0)
                {
                    personControl.Contact = newQuestion.SelectedValues[0].Value;
                }
                else
                {
                    if (newQuestion.DefaultValues.Count > 0)
                        personControl.Contact = newQuestion.DefaultValues[0].Value;
                    else
                        personControl.Contact = new Person();

                    // Listens for edits only when no value was selected yet, so the first edit
                    // turns the shown default or blank contact into the selected value.
                    personControl.Contact.PropertyChanged += Contact_PropertyChanged;      
                }

                newQuestion.SelectedValuesChanged += newQuestion_SelectedValuesChanged;
            }
            else
            {
                // With no question, the contact is cleared and no handler is attached.
                personControl.Contact = null;
            }
        }

        /// <summary>
        /// Handles the SelectedValuesChanged event of the newQuestion control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void newQuestion_SelectedValuesChanged(object sender, EventArgs e)
        {
            if (personControl.Contact != null)
                personControl.Contact.PropertyChanged -= Contact_PropertyChanged;

            // Mirrors the choice made in Change for the current question.
            if (Question.SelectedValues.Count > 0)
            {
                personControl.Contact = Question.SelectedValues[0].Value;
            }
            else
            {
                if (Question.DefaultValues.Count > 0)
                    personControl.Contact = Question.DefaultValues[0].Value;
                else
                    personControl.Contact = new Person();

                personControl.Contact.PropertyChanged += Contact_PropertyChanged;
            }
        }

        /// <summary>
        /// Sets the selected person value based on the data entered into the person data fields.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Contact_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Person person = sender as Person;
          
            //We need to unhook the selected values changed event because the person guid will stay the same, therefore not triggering a new event.
            Question.SelectedValuesChanged -= newQuestion_SelectedValuesChanged;
            // The Person's Id becomes the value key, so every edit of the same person yields the
            // same key.
            Question.SetAsActive(new List<QuestionValue>() { new QuestionValue<Person>(person.Id.ToString(), person) });
            Question.SelectedValuesChanged += newQuestion_SelectedValuesChanged;

            // Handles only the first edit; after it the handler is removed, because the person is
            // now the selected value.
            person.PropertyChanged -= Contact_PropertyChanged; 
        }

        #endregion
    }
}
