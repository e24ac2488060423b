namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui
{
	using System.Globalization;
	using System.Windows;
	using System.Windows.Controls;
	using JaldeMex.CustomerSoftware.Pace.QuestionForms.Validation;

	/// <summary>
	/// Completion Bar control
	/// </summary>
	public class CompletionBar : Control
	{
		/// <summary>
		/// The Validator Dependency Property backing 
		/// </summary>
		public static readonly DependencyProperty ValidatorProperty =
			DependencyProperty.Register("Validator", typeof(IQuestionFormValidator), typeof(CompletionBar), new UIPropertyMetadata(null));

		/// <summary>
		/// Gets or sets the Validator property
		/// </summary>
		public IQuestionFormValidator Validator
		{
			// Null by default. The bar has no validator until one is set or bound.
			get { return (IQuestionFormValidator)GetValue(ValidatorProperty); }
			set { SetValue(ValidatorProperty, value); }
		}

		/// <summary>
		/// The Region Dependency Property backing 
		/// </summary>
		public static readonly DependencyProperty RegionProperty =
			DependencyProperty.Register("Region", typeof(RegionInfo), typeof(CompletionBar), new UIPropertyMetadata(RegionInfo.CurrentRegion));

		/// <summary>
		/// Gets or sets the Region property
		/// </summary>
		public RegionInfo Region
		{
			get { return (RegionInfo)GetValue(RegionProperty); }
			set { SetValue(RegionProperty, value); }
		}
	}
}
