namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Collections.Specialized;

    using JaldeMex.CustomerSoftware.Pace.QuestionForms;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    /// View Model around a question dynamic information
    /// </summary>
	public class QuestionViewModel : ViewModelBase
    {
		/// Current question
	    private Question question;
        private CheckBoxOrRadioButtonListViewModel multiListValuesViewModel;
        private string currentValue;

        /// <summary>
        /// Gets the question identifier.
        /// </summary>
        public string Id
        {
			get { return this.question.Id; }
		}

        /// <summary>
        /// Gets the localize question name.
        /// </summary>
        public string Name
        {
            get
            {
                if (this.question.Name != null)
                {
                    return this.question.Name[CultureInfo.CurrentUICulture];
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the localize question description.
        /// </summary>
        public string Description
        {
            get
            {
                if (this.question.Description != null)
                {
                    return this.question.Description[CultureInfo.CurrentUICulture];
                }

                return string.Empty;
            }
		}

        /// <summary>
        /// Gets a value indicating whether the question is visible.
        /// </summary>
        public bool IsVisible
        {
            get { return this.question.IsVisible; }
		}

        /// <summary>
        /// Gets a value indicating whether the question is read-only.
        /// </summary>
        public bool IsReadOnly
        {
			get { return this.question.IsReadOnly; }
		}

        /// <summary>
        /// Gets a value indicating whether the question is required.
        /// </summary>
        public bool IsRequired
        {
			get { return this.question.IsRequired; }
        }

        /// <summary>
        /// Gets a value indicating whether the question is multi-valued.
        /// </summary>
        public bool IsMultiValued
        {
			get { return this.question.IsMultiValued; }
		}

        /// <summary>
        /// Gets a value indicating whether that the values available are restricted.
        /// </summary>
        public bool IsRestricted
        {
			get { return this.question.IsRestricted; }
        }

        /// <summary>
        /// Gets the default selected values of the question.
        /// </summary>
        public ObservableCollection<QuestionValue> DefaultValues
        {
            get
            {
                // Each read returns a new copy, so items added to it never reach the question.
                return new ObservableCollection<QuestionValue>(this.question.DefaultValues);
            }
        }

        /// <summary>
        /// Gets the value that the question can contain.
        /// </summary>
        public ObservableCollection<QuestionValue> AvailableValues
        {
            get
            {
                return new ObservableCollection<QuestionValue>(this.question.AvailableValues);
            }
        }

        /// <summary>
        /// Gets the selected values of the question.
        /// </summary>
        public ObservableCollection<QuestionValue> SelectedValues
        {
            get
            {
                return new ObservableCollection<QuestionValue>(this.question.SelectedValues);
            }
        }

        /// <summary>
        /// Gets the type of the value in the question.
        /// </summary>
        public Type ValueType
        {
            get
            {
                return this.question.ValueType;
            }
        }

        /// <summary>
        /// Gets mono valued combo box text value
        /// </summary>
        public string MonoValue
        {
            get
            {
                // Shows the first selected value, else the first default value, else null; a value
                // that is not a string also gives null.
                if (this.question.SelectedValues.Count > 0)
                {
                    currentValue = this.question.SelectedValues[0].Value as string;
                }
                else if (this.question.DefaultValues.Count > 0)
                {
                    currentValue = this.question.DefaultValues[0].Value as string;
                }
                else
                {
                    currentValue = null;
                }

                return currentValue;
            }

            set
            {
                var newValue = value;
                // Writes only when the text differs from the last read or written value, so a
                // binding that echoes the same text back does not rewrite the answer.
                if (currentValue == null || (currentValue != null && (!this.currentValue.Equals(value))))
                {
                    if (this.question.SelectedValues.Count > 0)
                    {
                        // When a selection already exists, null is ignored, and text that is blank
                        // after trimming clears the answer.
                        if (null != newValue)
                        {
                            newValue = newValue.Trim();
                            if (string.IsNullOrEmpty(newValue))
                            {
                                this.question.SetAsActive(new List<QuestionValue>());
                            }
                            else
                            {
                                // The answer's id is the question id, so editing keeps one stable
                                // value and does not add more.
                                this.question.SetAsActive(new List<QuestionValue>()
                                {                                    
                                    new QuestionValue<string>(this.question.Id, newValue)
                                });
                            }
                        }
                    }
                    else
                    {
                        // For a first answer the value gets a new random id; the text is not
                        // trimmed here, and null gives an empty answer.
                        IList<QuestionValue> updatedQuestionValue = new List<QuestionValue>();
                        if (null != newValue)
                        {
                            updatedQuestionValue.Add(new QuestionValue<string>(Guid.NewGuid().ToString(),
                                                                               newValue));
                        }

                        this.question.SetAsActive(updatedQuestionValue);
                    }

                    // Stores the value as given, untrimmed, so the next comparison is against the
                    // raw input.
                    currentValue = value;
                }
            }
        }

        /// <summary>
        /// Gets multi-valued list item
        /// </summary>
        [NCoverExclusions.CoverageExclude]
        public CheckBoxOrRadioButtonListViewModel MultiListValuesViewModel
        {
            get
            {
                return multiListValuesViewModel;
            }
        }
		/// <summary>
		/// Gets the associated question
		/// </summary>
		public Question Question
		{
			get
			{
				return question;
			}
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionViewModel"/> class.
        /// </summary>
        /// <param name="question">The question represented by this instance.</param>
        public QuestionViewModel(Question question)
        {
            if (question == null)
            {
                throw new ArgumentNullException("question");
            }

            this.question = question;

            // Questions with no available values get an empty list view model and are never bound
            // to OnMultiListViewModelPropertyChanged here.
            if (this.question.AvailableValues.Count > 0)
            {
                InitMultiValuedListViewModel();
            }
            else
            {
                this.multiListValuesViewModel = new CheckBoxOrRadioButtonListViewModel();
            }

            this.question.PropertyChanged += this.QuestionViewModel_PropertyChanged;
            this.question.SelectedValuesCollectionChanged += new NotifyCollectionChangedEventHandler(question_SelectedValuesCollectionChanged);
        }

        /// <summary>
        /// Triggered the QuestionViewModel property changed when SelectedValues change 
        /// </summary>
        /// <param name="sender">the collection object</param>
        /// <param name="e">the collection events args</param>
        private void question_SelectedValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("SelectedValues");
        }

        /// <summary>
        /// Initializes the multi valued list view model.
        /// </summary>
        private void InitMultiValuedListViewModel()
        {
            // The "Other" entry id and label come from this resource, so the lookup compares ids
            // against its "OtherId" string.
            ResourceManager qfResourceManager = new ResourceManager("JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Resources.QuestionFormsResource", Assembly.GetExecutingAssembly());

            // Replaces the list outright, so handlers bound to the old instance stay on that
            // instance.
            this.multiListValuesViewModel = new CheckBoxOrRadioButtonListViewModel();

            if (this.question != null)
            {
                if (this.question.AvailableValues != null)
                {
                    foreach (QuestionValue val in this.question.AvailableValues)
                    {
                        // "Other" value will be added after this loop
                        if (!val.Id.Equals(qfResourceManager.GetString("OtherId"), StringComparison.OrdinalIgnoreCase))
                        {
                            // An entry is checked when a selected value has the same id; it falls
                            // back to the id when there is no localized name.
                            multiListValuesViewModel.Add(
                                val.Id,
                                val.Name != null ? val.Name[CultureInfo.CurrentUICulture] : val.Id,
                                this.question.SelectedValues.Select(newVal => newVal.Id).Contains(val.Id),
                                false,
                                string.Empty);
                        }
                    }
                }

                // "Other" is a special case
                if (!this.question.IsRestricted && this.question.SelectedValues != null)
                {
                    var otherText = string.Empty;

                    foreach ( var val in this.question.SelectedValues )
                    {
                        if(val.Id.Equals(qfResourceManager.GetString("OtherId"), StringComparison.OrdinalIgnoreCase))
                        {
                            // The saved free text is taken from the first selected value whose id
                            // matches "OtherId".
                            otherText = val.Value.ToString();
                            break;
                        }
                    }

                    multiListValuesViewModel.Add(
                        qfResourceManager.GetString("OtherId"),
                        qfResourceManager.GetString("lblOther"),
                        this.question.SelectedValues.Select(val => val.Id).Contains(qfResourceManager.GetString("OtherId")),
                        true,
                        otherText);
                }

                this.multiListValuesViewModel.PropertyChanged += this.OnMultiListViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Called when a property of the multi list view model changes.
        /// </summary>
        /// <param name="sender">The element raising the event.</param>
        /// <param name="e">The event arguments.</param>
        [NCoverExclusions.CoverageExclude]
        private void OnMultiListViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rebuilds the whole answer from the checked items on every change, so the result
            // always matches the list.
            List<QuestionValue> updatedQuestionValues = new List<QuestionValue>();

            if (null != this.multiListValuesViewModel && null != this.multiListValuesViewModel.ListItems)
            {
                foreach (var item in this.multiListValuesViewModel.ListItems)
                {
                    // If value is checked capture the value.
                    if (item.IsChecked)
                    {
                        if (item.IsOther)
                        {
                            // An "Other" item saves the typed text as its value, and any other
                            // item saves its label.
                            updatedQuestionValues.Add(new QuestionValue<string>(
                                item.Code,
                                item.OtherValue));
                        }
                        else
                        {
                            updatedQuestionValues.Add(new QuestionValue<string>(
                                item.Code,
                                item.Label));
                        }
                    }
                }
            }

            // Because the control uses checkboxes/radiobuttons and can contain multiple selections set the
            // status to active so that it is considered an answered question.
            if (this.question.IsMultiValued || (!this.question.IsMultiValued && updatedQuestionValues.Count <= 1))
            {
                // Unsubscribes while writing so SetAsActive does not make
                // QuestionViewModel_PropertyChanged rebuild the list mid-edit.
                this.question.PropertyChanged -= this.QuestionViewModel_PropertyChanged;

                this.question.SetAsActive(updatedQuestionValues);

                this.question.PropertyChanged += this.QuestionViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Called when a property of the question changes.
        /// </summary>
        /// <param name="sender">The element raising the event.</param>
        /// <param name="e">The event arguments.</param>
        [NCoverExclusions.CoverageExclude]
        private void QuestionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If available values are updated initialize multi-select control again
            if (this.question.AvailableValues.Count > 0)
            {
                // The handler is moved from the old list because InitMultiValuedListViewModel
                // creates a new list instance.
                this.multiListValuesViewModel.PropertyChanged  -= this.OnMultiListViewModelPropertyChanged;

                this.InitMultiValuedListViewModel();

                this.multiListValuesViewModel.PropertyChanged -= this.OnMultiListViewModelPropertyChanged;
                this.multiListValuesViewModel.PropertyChanged += this.OnMultiListViewModelPropertyChanged ;
            }

            // An empty property name tells binding clients that every property may have changed.
            OnPropertyChanged(string.Empty);
        }
    }
}
