/*
 * Shows a single-valued Question<ProgramSubscription> in an inner program control and keeps the
 * two in step. Whenever Question is replaced, Change detaches from the old question, copies
 * IsRequired and the localized name across, and feeds the control the first selected value, else
 * the first default value, else a fresh ProgramSubscription. When no value was selected, the
 * control listens for the first property change on the shown subscription and then stores it in
 * the question as its selected value. The question's SelectedValuesChanged event flows the other
 * way, refreshing the control when its selection changes.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;

using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// Interaction logic for ProgramSubscriptionQuestionControl.xaml
    /// </summary>
    public sealed partial class ProgramSubscriptionQuestionControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramSubscriptionQuestionControl"/> class.
        /// </summary>
        public ProgramSubscriptionQuestionControl()
        {
            // InitializeComponent must run before any Question is set because Change writes to
            // programControl, which it creates.
            this.InitializeComponent();
        }
        #region Dependency properties

        /// <summary>
        /// Identifies the <see cref="Question"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty QuestionProperty =
            DependencyProperty.Register(
                "Question",
                typeof(Question<ProgramSubscription>),
                typeof(ProgramSubscriptionQuestionControl),
                new UIPropertyMetadata(null, new PropertyChangedCallback(OnQuestionChanged)));

        /// <summary>
        /// Gets or sets the Question.
        /// </summary>
        /// <value>The Question.</value>
        public Question<ProgramSubscription> Question
        {
            get
            {
                return (Question<ProgramSubscription>)GetValue(QuestionProperty);
            }
            set
            {
                SetValue(QuestionProperty, value);
            }
        }

        /// <summary>
        /// Passes both old and new values so Change can unhook from the question being replaced;
        /// either may be null.
        /// </summary>
        private static void OnQuestionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProgramSubscriptionQuestionControl control = d as ProgramSubscriptionQuestionControl;
            Question <ProgramSubscription> newQuestion = e.NewValue as Question<ProgramSubscription>;
            Question <ProgramSubscription> oldQuestion = e.OldValue as Question<ProgramSubscription>;
            if (control != null)
            {
                control.Change(oldQuestion, newQuestion);
            }
        }

        private void Change(Question<ProgramSubscription> oldQuestion, Question<ProgramSubscription> newQuestion)
        {
            if (oldQuestion != null)
            {
                // Removing through a new delegate works because delegates with the same target and
                // method compare equal.
                oldQuestion.SelectedValuesChanged -= new EventHandler(this.newQuestion_SelectedValuesChanged);
            }

            // Detach from the subscription the control currently shows before replacing it, so
            // edits to an object no longer displayed are not written into a question.
            if (this.programControl.ProgramSubscription != null)
            {
                this.programControl.ProgramSubscription.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.ProgramSubscription_PropertyChanged);
            }
            
            if (newQuestion != null)
            {
                this.programControl.IsRequired = newQuestion.IsRequired;
                this.programControl.Name = newQuestion.Name[CultureInfo.CurrentUICulture];

                // An already selected subscription is shown without a PropertyChanged hook; only a
                // default or new one is hooked, so its first edit makes it the selection. For
                // example, with no selected values and one default D, D is shown and hooked, and
                // editing D makes D the selected value.
                if (newQuestion.SelectedValues.Count > 0)
                {
                    this.programControl.ProgramSubscription = newQuestion.SelectedValues[0].Value;
                }
                else
                {
                    if (newQuestion.DefaultValues.Count > 0)
                    {
                        this.programControl.ProgramSubscription = newQuestion.DefaultValues[0].Value;
                    }
                    else
                    {
                        this.programControl.ProgramSubscription = new ProgramSubscription();
                    }
            
                    this.programControl.ProgramSubscription.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ProgramSubscription_PropertyChanged);
                }

                newQuestion.SelectedValuesChanged += new EventHandler(this.newQuestion_SelectedValuesChanged);
            }
            else
            {
                // With no question the control is emptied, but its IsRequired and Name keep their
                // previous values.
                this.programControl.ProgramSubscription = null;
            }
            
        }

        /// <summary>
        /// Runs for selection changes made elsewhere; it reads the current Question and repeats the
        /// first-selected, first-default, new-instance choice made in Change.
        /// </summary>
        private void newQuestion_SelectedValuesChanged(object sender, EventArgs e)
        {
            if (this.Question.SelectedValues.Count > 0)
            {
                this.programControl.ProgramSubscription = this.Question.SelectedValues[0].Value;
            }
            else
            {
                if (this.Question.DefaultValues.Count > 0)
                {
                    this.programControl.ProgramSubscription = this.Question.DefaultValues[0].Value;
                }
                else
                {
                    this.programControl.ProgramSubscription = new ProgramSubscription();
                }
                
                this.programControl.ProgramSubscription.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ProgramSubscription_PropertyChanged);
            }
        }

        /// <summary>
        /// One-shot handler: the first property change of a default or new subscription writes it
        /// into the question as its only active value, keyed by its hash code as an
        /// invariant-culture string, then unhooks itself so later edits to the same object do not
        /// call SetAsActive again.
        /// </summary>
        private void ProgramSubscription_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ProgramSubscription programSubscriptionTmp = sender as ProgramSubscription;

            // Temporary unregister so that setting the value does not trigger SelectedValuesChanged
            this.Question.SelectedValuesChanged -= new EventHandler(this.newQuestion_SelectedValuesChanged);

            this.Question.SetAsActive(new System.Collections.Generic.List<QuestionValue> { new QuestionValue<ProgramSubscription>(programSubscriptionTmp.GetHashCode().ToString(CultureInfo.InvariantCulture), programSubscriptionTmp) });

            // Re-attached after SetAsActive so that selection changes made elsewhere still refresh
            // the control.
            this.Question.SelectedValuesChanged += new EventHandler(this.newQuestion_SelectedValuesChanged);
            programSubscriptionTmp.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.ProgramSubscription_PropertyChanged);
         }
        #endregion
    }
}
