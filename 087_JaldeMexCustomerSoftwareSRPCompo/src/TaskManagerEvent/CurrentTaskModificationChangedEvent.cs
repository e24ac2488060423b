using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for when current task active to update icon and window title.
	/// Using:add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class CurrentTaskModificationChangedEvent : CompositePresentationEvent<CurrentTaskModificationChangedEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event CurrentTaskModificationChangedEvent
	/// </summary>
	public class CurrentTaskModificationChangedEventArgs
	{
		/// <summary>
		/// the current task that was active
		/// </summary>
		public object UserTask{ get; set; }

		public CurrentTaskModificationChangedEventArgs()
		{
		}

		public CurrentTaskModificationChangedEventArgs( object userTask )
		{
			UserTask = userTask;
		}
	}
}
