using System.Windows;


namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Controls the diagram's pan, default and zoom tools.
    /// </summary>
    public interface ISchematicToolOwner
    {
        void SelectPanTool();

        bool IsPanToolActivated { get; }

        void SelectDefaultTool();

        bool IsDefaultToolActivated { get; }

        /// <summary>
        /// Scales the diagram view by the given factor.
        /// </summary>
        void Zoom(float factor);

        bool IsZoomActivated { get; }

        void RestoreDefaultZoomFactor();
    }
}
