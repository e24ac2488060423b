namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules
{
	/// <summary>
	/// A module that the bootstrapper initializes at startup.
	/// </summary>
	public interface ISRPBaseModule
	{
		void InitializeModule();
	}
}
