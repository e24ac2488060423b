namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules
{
	/// <summary>
	/// Marks the view of an SRP module.
	/// </summary>
	public interface ISRPBaseModuleView
	{
	}
}
