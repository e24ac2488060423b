using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Publish/Subscribe event for UserTaskManager
	/// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent; in require class -> create instance of the event below
	/// </summary>
	public class UserTaskManagerEvent : CompositePresentationEvent<UserTaskManagerEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event UserTaskManagerEvent
	/// </summary>
	public class UserTaskManagerEventArgs
	{
		/// <summary>
		/// The UserTaskManager in the project
		/// </summary>
		public object UserTaskManager{ get; set; }

		public object Param2{ get; set; }

		public UserTaskManagerEventArgs()
		{
		}

		public UserTaskManagerEventArgs( object userTaskManager, object param2 )
		{
			UserTaskManager = userTaskManager;
			Param2 = param2;
		}
	}
}
