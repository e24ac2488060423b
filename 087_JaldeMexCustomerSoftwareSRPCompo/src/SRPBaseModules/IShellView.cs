namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
	/// <summary>
	/// The application's main window, as the bootstrapper's shell presenter holds it.
	/// </summary>
	public interface IShellView
	{
		void ShowView();
	}
}
