namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data
{
	/// <summary>
	/// Where the calculation of the electrical network stands, as the header and the tracking
	/// presenters show it.
	/// </summary>
	public enum CalculationState
	{
		CalculationNotDone,
		CalculationInProgress,
		CalculationPass,
		CalculationFail
	}
}
