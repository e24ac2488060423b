namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.UserSettings
{
	/// <summary>
	/// Marks a settings object that UserSettingsResources stores in the user settings file.
	/// </summary>
	public interface IEcodialSettings
	{
	}
}
