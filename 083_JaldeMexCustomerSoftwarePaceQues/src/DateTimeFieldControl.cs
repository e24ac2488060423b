using System.Windows;
using System.Windows.Controls;
using NCoverExclusions;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	/// <summary>
	/// Custom wpf control allowing displaying a date time dialog window.
	/// </summary>
	[CoverageExclude]
	public class DateTimeFieldControl : Control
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
		/// Initializes the <see cref="DateTimeFieldControl"/> class.
		/// </summary>
		static DateTimeFieldControl()
		{
			// retrieve the style in xaml and override default settings
			IsRequiredProperty = DependencyProperty.Register("IsRequired", typeof(bool), typeof(DateTimeFieldControl), new UIPropertyMetadata(false));
			// Registering "Name" hides FrameworkElement.Name with a separate dependency property;
			// bindings to Name on this type hit this one, not the element name.
			NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(DateTimeFieldControl), new UIPropertyMetadata(string.Empty));
			IsRestrictedProperty = DependencyProperty.Register("IsRestricted", typeof(bool), typeof(DateTimeFieldControl), new UIPropertyMetadata(false));
			// The visual comes only from a style keyed by DateTimeFieldControl; these properties
			// just feed that template.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(DateTimeFieldControl), new FrameworkPropertyMetadata(typeof(DateTimeFieldControl)));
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
