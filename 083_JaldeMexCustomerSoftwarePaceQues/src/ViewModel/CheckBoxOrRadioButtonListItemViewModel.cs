using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
    /// <summary>
    /// One entry in a check-box or radio-button list; when IsOther is true, OtherValue carries the
    /// free text the user typed for the "other" answer.
    /// </summary>
    public class CheckBoxOrRadioButtonListItemViewModel : ViewModelBase
    {
        #region Fields

        private string code;
        private string label;
        private bool isChecked;
        private bool isOther;
        private string otherValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets the fields directly, so no change notification is raised for the initial values.
        /// </summary>
        public CheckBoxOrRadioButtonListItemViewModel(string code, string label, bool isChecked, bool isOther, string otherValue)
        {
            this.code = code;
            this.label = label;
            this.isChecked = isChecked;
            this.isOther = isOther;
            this.otherValue = otherValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code
        {
            // Code raises no change notification, so bindings do not see a later change of the
            // code.
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return label; }
            set
            {
                // Notifies only on a real change, so writing back the same value from a binding
                // does not cause a loop.
                if (label != value)
                {
                    label = value;
                    OnPropertyChanged("Label");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is checked.
        /// </summary>
        /// <value><c>true</c> if this instance is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // Notifies only when the checked state actually flips, so re-assigning the same
                // state raises nothing.
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is other.
        /// </summary>
        public bool IsOther
        {
            get { return isOther; }
            set
            {
                if (isOther != value)
                {
                    isOther = value;
                    OnPropertyChanged("IsOther");
                }
            }
        }

        /// <summary>
        /// Gets or sets the other value.
        /// </summary>
        public string OtherValue
        {
            get { return otherValue; }
            set
            {
                if (otherValue != value)
                {
                    otherValue = value;
                    OnPropertyChanged("OtherValue");
                }
            }
        }

        #endregion
    }
}
