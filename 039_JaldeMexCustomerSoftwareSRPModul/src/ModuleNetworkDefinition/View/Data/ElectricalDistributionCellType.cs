using Unity;
using System.Windows.Controls;
namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data
{
	/// <summary>
	/// Specify the type of the cell
	/// </summary>
	public enum ElectricalDistributionCellType
	{
		/// <summary>
		/// A simple dropdown with the references for PRS
		/// </summary>
		ComboBox,
		/// <summary>
		/// Text
		/// </summary>
		TextBox,
		/// <summary>
		/// Empty cell
		/// </summary>
		Empty
	}
}
