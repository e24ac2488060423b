using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for InspectTaskProjectManager
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class ShortcutHelpCompletedEvent : CompositePresentationEvent<ShortcutHelpCompletedEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event ShortcutHelpCompletedEvent
	/// </summary>
	public class ShortcutHelpCompletedEventArgs
	{
		public string CurrentProjectPathName { get; set; }

		public bool IsCompletedSucceeded { get; set; }

		public ShortcutHelpCompletedEventArgs()
		{
		}
	}
}
