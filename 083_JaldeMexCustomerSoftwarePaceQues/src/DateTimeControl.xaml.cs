using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
    /// <summary>
    /// A date time field control class to expose the DateTimeField element to a control.
    /// </summary>
    public sealed partial class DateTimeControl : UserControl
    {
        /// <summary>
        /// Defines the date picker of the control.
        /// </summary>
        public static readonly DependencyProperty DatePickerProperty = DependencyProperty.Register("DatePicker", typeof(DatePicker), typeof(DateTimeControl), new UIPropertyMetadata(null, new PropertyChangedCallback(OnDateTimePropertyChanged)));

        /// <summary>
        /// Defines whether the control is required or not.
        /// </summary>
        public static readonly DependencyProperty IsRequiredProperty = DependencyProperty.Register("IsRequired", typeof(bool), typeof(DateTimeControl), new UIPropertyMetadata(false, new PropertyChangedCallback(OnIsRequiredPropertyChanged)));

        /// <summary>
        /// Defines the name passed to the date time field.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(DateTimeControl), new UIPropertyMetadata(string.Empty, new PropertyChangedCallback(OnNamePropertyChanged)));

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeControl"/> class.
        /// </summary>
        public DateTimeControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the date picker.
        /// </summary>
        /// <value>The date picker.</value>
        public DatePicker DatePicker
        {
            get { return (DatePicker)GetValue(DatePickerProperty); }
            set { SetValue(DatePickerProperty, value); }
        }

        /// <summary>
        /// Called when [date time property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnDateTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimeControl me = d as DateTimeControl;
            DatePicker datePicker = null;

            datePicker = e.NewValue as DatePicker;

            // A null or non-DatePicker value leaves the field's existing data context in place.
            if(me != null && datePicker != null)
                me.dateTimeFieldControl.DataContext = new DateTimeViewModel(datePicker);
        }

        /// <summary>
        /// Forwarded to the inner date field by OnIsRequiredPropertyChanged.
        /// </summary>
        public bool IsRequired
        {
            get { return (bool)GetValue(IsRequiredProperty); }
            set { SetValue(IsRequiredProperty, value); }
        }

        /// <summary>
        /// Called when [is required property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsRequiredPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimeControl me = d as DateTimeControl;
            bool required = (bool)e.NewValue;

            // Assumes the callback is only raised on a DateTimeControl, since the property is
            // registered on that type.
            me.dateTimeFieldControl.IsRequired = required;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // This Name hides FrameworkElement.Name; its value is passed on to the inner date
            // field control.
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Called when [name property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnNamePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimeControl me = d as DateTimeControl;
            // The default value is an empty string, so NewValue is not null unless null is set
            // explicitly.
            string name = e.NewValue.ToString();

            // Sets the inner field's Name, which is its element name, to the given text.
            me.dateTimeFieldControl.Name = name;
        }

        #endregion
    }
}
