using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for InspectTaskProjectManager
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class ShortcutSaveProjectCompletedEvent : CompositePresentationEvent<ShortcutSaveProjectCompletedEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event ShortcutSaveProjectCompletedEvent
	/// </summary>
	public class ShortcutSaveProjectCompletedEventArgs
	{
		public string CurrentProjectPathName { get; set; }

		public bool IsCompletedSucceeded { get; set; }

		public ShortcutSaveProjectCompletedEventArgs()
		{
		}
	}
}
