using WinDropPlus.Services;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools
{
	/// <summary>
	/// The application-wide services: the dialog controller that the application sets at start and
	/// the modules show their dialogs through.
	/// </summary>
	public sealed class ApplicationServices
	{
		private static readonly ApplicationServices instance = new ApplicationServices();

		public UIController controllerService;

		private ApplicationServices()
		{
		}

		public static ApplicationServices Getinstance()
		{
			return instance;
		}
	}
}
