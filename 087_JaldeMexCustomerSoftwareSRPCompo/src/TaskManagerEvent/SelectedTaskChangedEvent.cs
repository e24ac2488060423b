using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for when current task change to update toolbar.
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class SelectedTaskChangedEvent : CompositePresentationEvent<SelectedTaskChangedEventArgs>
	{
	}

	/// <summary>
	/// Publish/Subscribe event for when current task change to update toolbar.
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class SelectedTaskChangedEvent2 : CompositePresentationEvent<SelectedTaskChangedEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event SelectedTaskChangedEvent
	/// </summary>
	public class SelectedTaskChangedEventArgs
	{
		/// <summary>
		/// The current task who was active
		/// </summary>
		public object UserTask{ get; set; }

		public SelectedTaskChangedEventArgs()
		{
		}

		public SelectedTaskChangedEventArgs( object userTask )
		{
			UserTask = userTask;
		}
	}
}
