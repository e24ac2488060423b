namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Raised when persistence information for a type is found during discovery.
	/// </summary>
	public delegate void PersistenceInfoFoundEventHandler(object sender, PersistenceInfoEventArgs e);
}
