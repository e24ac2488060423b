namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	using System.Windows;
	using System.Windows.Controls;
	using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
	using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel;

	/// <summary>
	/// Interaction logic for ProgramControl.xaml
	/// </summary>
	public sealed partial class ProgramControl : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the ProgramControl class
		/// </summary>
		public ProgramControl()
		{
			InitializeComponent();
		}

		#region Dependency Properties

		/// <summary>
		/// Identifies the ProgramSubscription Dependency Property
		/// </summary>
		public static readonly DependencyProperty ProgramSubscriptionProperty =
			DependencyProperty.Register("ProgramSubscription", typeof(ProgramSubscription), typeof(ProgramControl), new UIPropertyMetadata(null, OnProgramSubscriptionPropertyChanged));

		/// <summary>
		/// Gets or sets the ProgramSubscription property
		/// </summary>
		public ProgramSubscription ProgramSubscription
		{
			get { return (ProgramSubscription)GetValue(ProgramSubscriptionProperty); }
			set { SetValue(ProgramSubscriptionProperty, value); }
		}

		/// <summary>
		/// Called when [program subscription change].
		/// </summary>
		/// <param name="d">The d.</param>
		/// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
		private static void OnProgramSubscriptionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Setting the subscription to null clears the inner control's DataContext.
			ProgramControl control = d as ProgramControl;
			ProgramSubscription newProgramSubscription = e.NewValue as ProgramSubscription;

			if (control != null)
			{
				// Each new subscription gets its own view model, set on the inner control rather
				// than on this control.
				control.programSubscriptionControl.DataContext = newProgramSubscription != null ? new ProgramSubscriptionViewModel(newProgramSubscription) : null;
			}
		}

		/// <summary>
		/// Identifies the IsRequired Dependency Property
		/// </summary>
		public static readonly DependencyProperty IsRequiredProperty =
			DependencyProperty.Register("IsRequired", typeof(bool), typeof(ProgramControl), new UIPropertyMetadata(false, OnIsRequiredPropertyChanged));

		/// <summary>
		/// Gets or sets the IsRequired property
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
			ProgramControl control = d as ProgramControl;
			// The inner control's IsRequired follows this property on each change. The default
			// false is never pushed, because WPF raises no change for the initial default value.
			bool newIsRequired = (bool)e.NewValue;
			control.programSubscriptionControl.IsRequired = newIsRequired;
		}

		/// <summary>
		/// Identifies the Name Dependency Property
		/// </summary>
		public static readonly DependencyProperty NameProperty =
			DependencyProperty.Register("Name", typeof(string), typeof(ProgramControl), new UIPropertyMetadata(string.Empty, OnNamePropertyChanged));

		/// <summary>
		/// Gets or sets the Name property
		/// </summary>
		public string Name
		{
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
			ProgramControl control = d as ProgramControl;
			// Calls ToString on the new value, so assigning null throws here.
			string newName = e.NewValue.ToString();
			control.programSubscriptionControl.Name = newName;
		}

		#endregion
	}
}
