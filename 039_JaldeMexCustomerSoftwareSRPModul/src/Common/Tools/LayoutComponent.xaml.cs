using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Tools
{
	/// <summary>
	/// Selects which layer of the schematic layout a component belongs to.
	/// </summary>
	public enum LayoutComponent
	{
		Foreground, Background
	}
}
