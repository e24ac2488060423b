using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC
{
    /// <summary>
    /// Display Mode
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// Design
        /// </summary>
        Design,

        /// <summary>
        /// Solution
        /// </summary>
        ModeExp,

        /// <summary>
        /// Curve
        /// </summary>
        Curve
    }
}
