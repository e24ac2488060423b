using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Carries the dragged container and the target container of a drop between docking elements.
    /// </summary>
    public class DropParamElement
    {
        public ContainerElementViewControl ContainerElementDragged { get; set; }
        public ContainerElementViewControl ContainerElementDropTo { get; set; }
    }
}
