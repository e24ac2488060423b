using System.Collections.ObjectModel;
using System.Threading.Tasks;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Dali
{
	/// <summary>
	/// A DALI device that can be dragged between the list it sits in (Container) and a group.
	/// </summary>
	public class DaliDeviceViewModel : NotifyPropertyChangedBase
	{
		private int groupId = -1;

		/// <summary>
		/// The list that currently holds this device.
		/// </summary>
		public ObservableCollection<DaliDeviceViewModel> Container { get; set; }

		/// <summary>
		/// True while a drop of this device is being saved.
		/// </summary>
		public bool IsDropping { get; set; }

		/// <summary>
		/// The group this device belongs to; -1 when it is in none.
		/// </summary>
		public int GroupId
		{
			get { return groupId; }
			private set { groupId = value; OnPropertyChanged(); }
		}

		/// <summary>
		/// Records the device as a member of the group.
		/// </summary>
		public Task Save(int groupId)
		{
			GroupId = groupId;
			return Task.CompletedTask;
		}
	}
}
