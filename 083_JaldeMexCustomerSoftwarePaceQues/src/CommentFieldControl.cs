using System.Windows;
using System.Windows.Controls;
using NCoverExclusions;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	/// <summary>
	/// Custom wpf control allowing displaying comment question to the current user
	/// </summary>
	[CoverageExclude]
	public class CommentFieldControl : Control
	{
		/// <summary>
		/// Is required property
		/// </summary>
		public static readonly DependencyProperty IsRequiredProperty;

		/// <summary>
		/// Name property
		/// </summary>
		public static readonly DependencyProperty NameProperty;

		/// <summary>
		/// IsRestricted property
		/// </summary>
		public static readonly DependencyProperty IsRestrictedProperty;

		/// <summary>
		/// Initializes the <see cref="CommentFieldControl"/> class.
		/// </summary>
		static CommentFieldControl()
		{
			// retrieve the style in xaml and override default settings
			IsRequiredProperty = DependencyProperty.Register("IsRequired", typeof(bool), typeof(CommentFieldControl), new UIPropertyMetadata(false));
			// This "Name" is a new dependency property that hides FrameworkElement.Name,
			// defaulting to an empty string rather than null.
			NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(CommentFieldControl), new UIPropertyMetadata(string.Empty));
			IsRestrictedProperty = DependencyProperty.Register("IsRestricted", typeof(bool), typeof(CommentFieldControl), new UIPropertyMetadata(false));
			// Without a style keyed by CommentFieldControl in the theme resources, the control has
			// no template and shows nothing.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CommentFieldControl), new FrameworkPropertyMetadata(typeof(CommentFieldControl)));
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is required.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is required; otherwise, <c>false</c>.
		/// </value>
		public bool IsRequired
		{
			get { return (bool)GetValue(IsRequiredProperty); }
			set { SetValue(IsRequiredProperty, value); }
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return (string)GetValue(NameProperty); }
			set { SetValue(NameProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is restricted.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is restricted; otherwise, <c>false</c>.
		/// </value>
		public bool IsRestricted
		{
			get { return (bool)GetValue(IsRestrictedProperty); }
			set { SetValue(IsRestrictedProperty, value); }
		}
	}
}
