using System;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{

    /// <summary>
    /// A view model for <see cref="DatePicker"/>. This class is currently only
    /// managing the SelectedDate as it could be bound in one way.
    /// </summary>
    public class DateTimeViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeViewModel"/> class.
        /// </summary>
        /// <param name="datePicker">The date picker.</param>
        /// <exception cref="ArgumentNullException">If the DatePicker is null.</exception>
        public DateTimeViewModel(DatePicker datePicker)
        {
            if (datePicker == null)
                throw new ArgumentNullException("datePicker");

            this.datePicker = datePicker;
        }

        private DatePicker datePicker;
        /// <summary>
        /// The date lives only in the picker, and this class keeps no copy of it.
        /// </summary>
        public DateTime? SelectedDate
        {
            get
            {
                if (this.datePicker != null)
                    return this.datePicker.SelectedDate;

                return null;
            }
            set
            {
                // Writes through to the picker and always raises the change, even when the date is
                // the same.
                this.datePicker.SelectedDate = value;
                OnPropertyChanged("SelectedDate");
            }
        }
    }
}
