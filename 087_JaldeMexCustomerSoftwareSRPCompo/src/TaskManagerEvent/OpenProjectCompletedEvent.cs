using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
	/// <summary>
	/// Occurs after open project.
	/// </summary>
	public class OpenProjectCompletedEvent : CompositePresentationEvent<OpenProjectCompletedEventArgs>
	{
	}

	/// <summary>
	/// contain the args for use in event OpenProjectCompletedEvent
	/// </summary>
	public class OpenProjectCompletedEventArgs
	{
		public string FullPath { get; set; }

		public OpenProjectCompletedEventArgs()
		{
		}

		public OpenProjectCompletedEventArgs( string fullPath )
		{
			FullPath = fullPath;
		}
	}
}
