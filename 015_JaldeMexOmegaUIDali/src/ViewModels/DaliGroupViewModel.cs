using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Dali
{
	/// <summary>
	/// One DALI group and the devices dropped into it.
	/// </summary>
	public class DaliGroupViewModel : NotifyPropertyChangedBase
	{
		public DaliGroupViewModel(int id)
		{
			Id = id;
		}

		public int Id { get; }

		public ObservableCollection<DaliDeviceViewModel> DevicesConnected { get; } = new ObservableCollection<DaliDeviceViewModel>();
	}
}
