namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Windows;
	using System.Windows.Controls;
	using JaldeMex.CustomerSoftware.Pace.QuestionForms;

	/// <summary>
	/// Interaction logic for DateTimeQuestionControl.xaml
	/// </summary>
	public sealed partial class DateTimeQuestionControl : UserControl
	{
		#region Dependency Property definitions

		/// <summary>
		/// Identifies the Question dependency property.
		/// </summary>
		public static readonly DependencyProperty QuestionProperty =
			DependencyProperty.Register("Question", typeof(Question<DateTime>), typeof(DateTimeQuestionControl), new UIPropertyMetadata(null, OnQuestionChanged));

		/// <summary>
		/// Initializes a new instance of the DateTimeQuestionControl class.
		/// </summary>
		public DateTimeQuestionControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the Question.
		/// </summary>
		/// <value>The Question.</value>
		public Question<DateTime> Question
		{
			get { return (Question<DateTime>)this.GetValue(QuestionProperty); }
			set { this.SetValue(QuestionProperty, value); }
		}

		/// <summary>
		/// Handles the Question property-changed.
		/// </summary>
		/// <param name="d">The dependency object.</param>
		/// <param name="e">The event data.</param>
		private static void OnQuestionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DateTimeQuestionControl control = d as DateTimeQuestionControl;
			Question<DateTime> newQuestion = e.NewValue as Question<DateTime>;
			Question<DateTime> oldQuestion = e.OldValue as Question<DateTime>;
			if (control != null)
			{
				control.Change(oldQuestion, newQuestion);
			}
		}

		#endregion Dependency Property definitions
		/// <summary>
		/// Change the DateTime control configuration
		/// </summary>
		/// <param name="oldQuestion">Old Question</param>
		/// <param name="newQuestion">New Question</param>
		private void Change(Question<DateTime> oldQuestion, Question<DateTime> newQuestion)
		{
			// Detaching from the previous question stops its value changes from reaching this
			// control after a swap.
			if (oldQuestion != null)
			{
				oldQuestion.SelectedValuesChanged -= this.newQuestion_SelectedValuesChanged;
			}

			if (dateTimeControl.DatePicker == null)
			{
				dateTimeControl.DatePicker = new DatePicker();
			}

			// A new picker is built for every question instead of reusing the current one.
			DatePicker picker = new DatePicker();
			if (newQuestion != null)
			{
				dateTimeControl.IsRequired = newQuestion.IsRequired;
				dateTimeControl.Name = newQuestion.Name[CultureInfo.CurrentUICulture];
				// A selected value takes precedence over a default one. Only the first value of
				// either list is shown.
				if (newQuestion.SelectedValues.Count > 0)
				{
					picker.SelectedDate = newQuestion.SelectedValues[0].Value;
				}
				else if (newQuestion.DefaultValues.Count > 0)
				{
					picker.SelectedDate = newQuestion.DefaultValues[0].Value;
				}
				else
				{
					picker.SelectedDate = null;
				}

				dateTimeControl.DatePicker = picker;

				// Keeps the picker in step when the question's selected values change elsewhere.
				newQuestion.SelectedValuesChanged += this.newQuestion_SelectedValuesChanged;
			}	
			else
			{
				dateTimeControl.DatePicker.SelectedDateChanged -= new EventHandler<SelectionChangedEventArgs>(this.DatePicker_SelectedDateChanged);
				dateTimeControl.DatePicker.SelectedDate = null;
			}		
			
			// The handler is attached to whichever picker is current, including the placeholder
			// created above when there is no question.
			dateTimeControl.DatePicker.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(this.DatePicker_SelectedDateChanged);
		}

		/// <summary>
		/// Selected Date changed
		/// </summary>
		/// <param name="sender">DateTimePicker control</param>
		/// <param name="e">event args</param>
		private void DatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e) 
		{
			DatePicker picker = sender as DatePicker;

			// Detached while writing back so that the change raised by SetAsActive does not
			// rebuild the picker in the middle of its own event.
			Question.SelectedValuesChanged -= this.newQuestion_SelectedValuesChanged;

			if (picker.SelectedDate != null)
			{
				// The value key comes from the picker's hash code, formatted with the invariant
				// culture so it does not depend on the user's locale.
				Question.SetAsActive(new List<QuestionValue>()
				{
					new QuestionValue<DateTime>(picker.GetHashCode().ToString(CultureInfo.InvariantCulture), picker.SelectedDate.Value)
				});
			}
			else
			{
				// Clearing the date stores an empty active answer rather than a default.
				Question.SetAsActive(new List<QuestionValue>());
			}

			Question.SelectedValuesChanged += this.newQuestion_SelectedValuesChanged;
		}

		/// <summary>
		/// Updates when the selectedValues are changed 
		/// </summary>
		/// <param name="sender">DateTimePicker control</param>
		/// <param name="e">EventArgs</param>
		private void newQuestion_SelectedValuesChanged(object sender, EventArgs e)
		{
			// The picker is rebuilt from the question's current values and replaces the displayed
			// one at the end.
			DatePicker picker = new DatePicker();

			if (Question.SelectedValues.Count > 0)
			{
				picker.SelectedDate = Question.SelectedValues[0].Value;
			}
			else
			{
				if (Question.DefaultValues.Count > 0)
				{
					picker.SelectedDate = Question.DefaultValues[0].Value;
				}
				else
				{
					picker.SelectedDate = null;
				}
			}
			picker.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(this.DatePicker_SelectedDateChanged);
			dateTimeControl.DatePicker = picker;
		}
	}
}
