using System.Windows;
using System.Windows.Controls;
using NCoverExclusions;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	/// <summary>
	/// Custom wpf control allowing displaying a logo field.
	/// </summary>
	[CoverageExclude]
	public class LogoFieldControl : Control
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
		/// CanUseZallanexTrademark property
		/// </summary>
		public static readonly DependencyProperty CanUseZallanexTrademarkProperty;

		/// <summary>
		/// IsReadonly property
		/// </summary>
		public static readonly DependencyProperty IsReadonlyProperty;

		/// <summary>
		/// Initializes the <see cref="LogoFieldControl"/> class.
		/// </summary>
		static LogoFieldControl()
		{
			// retrieve the style in xaml and override default settings
			IsRequiredProperty = DependencyProperty.Register("IsRequired", typeof(bool), typeof(LogoFieldControl), new UIPropertyMetadata(false));
			NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(LogoFieldControl), new UIPropertyMetadata(string.Empty));
			IsRestrictedProperty = DependencyProperty.Register("IsRestricted", typeof(bool), typeof(LogoFieldControl), new UIPropertyMetadata(false));
			// The five properties default to false or an empty string until the style or a binding
			// sets them.
			CanUseZallanexTrademarkProperty = DependencyProperty.Register("CanUseZallanexTrademark", typeof(bool), typeof(LogoFieldControl), new UIPropertyMetadata(false));
			// IsReadonly is separate from the IsRestricted property above; the template decides
			// how each is used.
			IsReadonlyProperty = DependencyProperty.Register("IsReadonly", typeof(bool), typeof(LogoFieldControl), new UIPropertyMetadata(false));
			// The control has no visual code of its own; its look comes from the style keyed by
			// LogoFieldControl.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(LogoFieldControl), new FrameworkPropertyMetadata(typeof(LogoFieldControl)));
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

		/// <summary>
		/// Gets or sets a value indicating whether this instance can use the trademark.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance can use the trademark; otherwise, <c>false</c>.
		/// </value>
		public bool CanUseZallanexTrademark
		{
			get { return (bool)GetValue(CanUseZallanexTrademarkProperty); }
			set { SetValue(CanUseZallanexTrademarkProperty, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is readonly.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is readonly; otherwise, <c>false</c>.
		/// </value>
		public bool IsReadonly
		{
			get { return (bool)GetValue(IsReadonlyProperty); }
			set { SetValue(IsReadonlyProperty, value); }
		}
	}
}
