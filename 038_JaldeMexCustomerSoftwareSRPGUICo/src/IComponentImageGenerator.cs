using System.Drawing;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// This interface is used when you need an image form a component, the image could be s specific ori generic image.
    /// </summary>
    public interface IComponentImageGenerator
    {
        /// <summary>
        /// Export a component image
        /// </summary>
		Image ExportComponentImage(ComponentType componentType);
    }
}
