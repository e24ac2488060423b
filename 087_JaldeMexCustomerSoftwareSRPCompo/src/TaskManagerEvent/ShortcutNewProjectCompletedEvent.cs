using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for when complete all newproject funcions.
	/// CurrentProjectPathName and IsCompletedSucceeded are 2 output parameters.
	/// CurrentProjectPathName : path of current project project.
	/// IsCompletedSucceeded : Incase success => "true", else false.
	/// </summary>
	public class ShortcutNewProjectCompletedEvent : CompositePresentationEvent<ShortcutNewProjectCompletedEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event ShortcutNewProjectCompletedEvent
	/// </summary>
	public class ShortcutNewProjectCompletedEventArgs
	{
		/// <summary>
		/// The path of current project
		/// </summary>
		public string CurrentProjectPathName { get; set; }

		/// <summary>
		/// This value presents the status of saving progress. 
		/// If succeeded, this value will be true;else false.
		/// Default is false
		/// </summary>
		public bool IsCompletedSucceeded { get; set; }

		public ShortcutNewProjectCompletedEventArgs()
		{
		}
	}
}
