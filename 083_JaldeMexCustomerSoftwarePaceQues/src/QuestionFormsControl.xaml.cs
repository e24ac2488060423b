namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	using System.Windows;
	using System.Windows.Controls;
	using JaldeMex.CustomerSoftware.Pace.QuestionForms;
	using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel;

	/// <summary>
	/// Control for displaying the questions
	/// </summary>
	[NCoverExclusions.CoverageExclude]
	public class QuestionFormsControl : Control
	{
		/// <summary>
		/// Gets or sets the template selector.
		/// </summary>
		/// <value>The template selector.</value>
		public System.Windows.Controls.DataTemplateSelector TemplateSelector
		{
			get { return (System.Windows.Controls.DataTemplateSelector)GetValue(TemplateSelectorProperty); }
			set { SetValue(TemplateSelectorProperty, value); }
		}

		/// <summary>
		/// Gets or sets the question form source.
		/// </summary>
		/// <value>The question form source.</value>
		public QuestionForm QuestionFormSource
		{
			get { return (QuestionForm)GetValue(ReportSourceProperty); }
			set { SetValue(ReportSourceProperty, value); }
		}

		/// <summary>
		/// The TemplateSelector property.
		/// </summary>
		public static readonly DependencyProperty TemplateSelectorProperty =
			DependencyProperty.Register("TemplateSelector", typeof(System.Windows.Controls.DataTemplateSelector), typeof(QuestionFormsControl), new UIPropertyMetadata(new DefaultQuestionTemplateSelector()));

		/// <summary>
		/// The QuestionFormSource property.
		/// </summary>
		public static readonly DependencyProperty ReportSourceProperty =
			DependencyProperty.Register("QuestionFormSource", typeof(QuestionForm), typeof(QuestionFormsControl), new UIPropertyMetadata(OnReportSourcePropertyChanged));

		/// <summary>
		/// Initializes static members of the QuestionFormsControl class
		/// </summary>
		static QuestionFormsControl()
		{
			// Override the metadata for System.Windows.FrameworkElement.DefaultStyleKeyProperty property. 
			// We do this because WPF requires a default style key to be explicitly set.
			// see: http://windowsclient.net/blogs/faces/archive/2007/06/11/wpf-resourcing-part-2-themed-default-resources.aspx
			DefaultStyleKeyProperty.OverrideMetadata(typeof(QuestionFormsControl), new FrameworkPropertyMetadata(typeof(QuestionFormsControl)));
		}

		/// <summary>
		/// Each new form source gets a fresh view model, which replaces the control's DataContext.
		/// </summary>
		private static void OnReportSourcePropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			QuestionFormsControl control = source as QuestionFormsControl;
			// The cast result is used without a null check, so this handler assumes it is only
			// raised on a QuestionFormsControl.
			QuestionFormsViewModel viewModel = new QuestionFormsViewModel(control.QuestionFormSource);
			control.DataContext = viewModel;
		}
	}
}
