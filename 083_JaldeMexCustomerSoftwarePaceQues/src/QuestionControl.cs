using System.Windows;
using System.Windows.Controls;
using NCoverExclusions;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	/// <summary>
	/// Custom wpf control allowing displaying of question form elements to the current user
	/// </summary>
	[CoverageExclude]
	public class QuestionControl : Control
	{
		/// <summary>
		/// Question template selector dependency property
		/// </summary>
		public static readonly DependencyProperty QuestionTemplateSelectorProperty;

		/// <summary>
		/// Gets or sets the question template selector.
		/// </summary>
		public DataTemplateSelector QuestionTemplateSelector
		{
			// Lets the control's template pick a DataTemplate for each question, such as
			// DefaultQuestionTemplateSelector.
			get { return (DataTemplateSelector)GetValue(QuestionTemplateSelectorProperty); }
			set { SetValue(QuestionTemplateSelectorProperty, value); }
		}

		/// <summary>
		/// Initializes the <see cref="QuestionControl"/> class.
		/// </summary>
		static QuestionControl()
		{
			// retrieve the style in xaml and override default settings
			QuestionTemplateSelectorProperty = DependencyProperty.Register("QuestionTemplateSelector", typeof(DataTemplateSelector), typeof(QuestionControl), new UIPropertyMetadata());
			// Makes WPF look up the control's style keyed by its own type, so a matching style
			// must be in the theme resources or the control renders nothing.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(QuestionControl), new FrameworkPropertyMetadata(typeof(QuestionControl)));
		}
	}
}
