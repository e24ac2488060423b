/*
 * Code-behind for a help view; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Dali.Help
{
	public partial class DaliHelp : UserControl
	{
		public DaliHelp()
		{
			InitializeComponent();
		}
	}
}
