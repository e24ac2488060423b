namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
	/// <summary>
	/// Standard page without jQuery.
	/// </summary>
	public abstract class StandardPage : JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools.StandardPageBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StandardPage"/> class.
		/// </summary>
		protected StandardPage()
			: base()
		{ }
	}
}
