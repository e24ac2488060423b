using System;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data
{
	/// <summary>
	/// The project's own answers in the report form, saved with the GuiProject.
	/// </summary>
	[Serializable]
	public class ProjectSettingsData
	{
		public string ProjectName { get; set; }

		public string ProjectPlace { get; set; }

		public string ProjectCustomerName { get; set; }

		public string ProjectRevision { get; set; }
	}
}
