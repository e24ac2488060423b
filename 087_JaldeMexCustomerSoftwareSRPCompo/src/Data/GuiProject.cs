using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Project;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data
{
	/// <summary>
	/// Saved with binary serialization; the report form is never stored and must be rebuilt after
	/// loading.
	/// </summary>
	[Serializable]
	public class GuiProject : IPersitenceProject
	{
		/// <summary>
		/// OptionalField lets older files without settings data still load, leaving this field
		/// null.
		/// </summary>
		[OptionalField]
		private ProjectSettingsData projectSettingsData;

		[NonSerialized]
		private ReportForm settings;

		private string projectFullPath;

		private string projectCountry;

		private Guid projectReferenceGuid;

		[NonSerialized]
		private const double GuiProjectDevVersion0x1 = 1.0;

		public ProjectSettingsData ProjectSettingsData
		{
			get
			{
				return projectSettingsData;
			}
			set
			{
				projectSettingsData = value;
			}
		}

		public ReportForm Settings
		{
			get
			{
				return settings;
			}
			set
			{
				settings = value;
			}
		}

		public string ProjectFullPath
		{
			get
			{
				return projectFullPath;
			}
			set
			{
				projectFullPath = value;
			}
		}

		public string ProjectCountry
		{
			get
			{
				return projectCountry;
			}
			set
			{
				projectCountry = value;
			}
		}

		public Guid ProjectReferenceGuid
		{
			get
			{
				return projectReferenceGuid;
			}
			set
			{
				projectReferenceGuid = value;
			}
		}

		public GuiProject()
		{
			LoadedVersion = 1.0;
			InitProjectSettings();
		}

		public void InitProjectSettings()
		{
			if (projectSettingsData == null)
			{
				projectSettingsData = new ProjectSettingsData();
			}
			// The report form covers only the current machine's region.
			List<RegionInfo> projectCultures = new List<RegionInfo> { RegionInfo.CurrentRegion };
			Settings = new ReportForm(Guid.NewGuid(), new Version(1, 0, 0, 0), projectCultures);
			// Shared user data may be null; then the form keeps only the project questions.
			UserData sharedData = UserData.GetSharedData(true, false);
			((QuestionForm)Settings).Chapters[0].Sections[1].IsVisible = false;
			((QuestionForm)Settings).Remove(((QuestionForm)Settings).Chapters[3]);
			QuestionFormHelper.AddProjectQuestions(Settings);
			if (sharedData != null)
			{
				QuestionFormHelper.LoadPersonFromUserData(sharedData, Settings);
				QuestionFormHelper.LoadLogoFromUserData(sharedData, Settings);
				QuestionFormHelper.LoadCompanyFromUserData(sharedData, Settings);
				// Always true here, since the field was filled above.
				if (ProjectSettingsData != null)
				{
					QuestionFormHelper.LoadProjectFromProjectData(this, Settings);
				}
			}
		}

		/// <summary>
		/// Deserialization skips the constructor, so the settings data can still be null at this
		/// point.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext streamingContext)
		{
			if (projectSettingsData == null)
			{
				Log4NetLogger.Info(GetType(), "projectSettingsData == null");
			}
		}

		/// <summary>
		/// Runs before fields are filled, so the field is always null here and this always logs.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext streamingContext)
		{
			if (projectSettingsData == null)
			{
				Log4NetLogger.Info(GetType(), "projectSettingsData == null");
			}
		}

		public double DevVersion
		{
			get
			{
				return 1.0;
			}
		}

		public double LoadedVersion
		{
			get;
			private set;
		}

		/// <summary>
		/// Accepts any loaded project and resets the loaded version to 1.0.
		/// </summary>
		public void CheckVersionCompatibility()
		{
			LoadedVersion = 1.0;
		}
	}
}
