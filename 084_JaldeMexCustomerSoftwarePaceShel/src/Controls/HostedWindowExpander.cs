using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// The expander that holds the view list of the view selector.
    /// </summary>
    public class HostedWindowExpander : Expander
    {
    }
}
