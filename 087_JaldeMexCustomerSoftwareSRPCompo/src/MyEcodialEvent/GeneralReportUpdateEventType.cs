namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
	/// <summary>
	/// The step of a general report generation that a GeneralReportUpdateEvent tells of.
	/// </summary>
	public enum GeneralReportUpdateEventType
	{
		UNKNOWN,
		Start,
		End,
		Cancel
	}
}
