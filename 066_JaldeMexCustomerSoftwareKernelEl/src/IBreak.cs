namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using System.Collections.ObjectModel;

	/// <summary>
	/// A component that breaks a circuit.
	/// </summary>
	public interface IBreak
	{
		/// <summary>
		/// Gets the protecting components.
		/// </summary>
		ObservableCollection<IProtect> IProtectCollection { get; }
	}
}
