namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Raised when a provider of matching fields is found during format discovery.
	/// </summary>
	public delegate void MatchingFieldsProviderFoundEventHandler(object sender, MatchingFieldsProviderEventArgs e);
}
