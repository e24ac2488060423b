using System.Collections.Generic;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Represents the cable method of installation interface.
    /// </summary>
    public interface IMethodOfInstallation
    {
        /// <summary>
        /// Gets the moi properties.
        /// </summary>
        Dictionary<string, IModuleElectricalProperty> MoiProperties { get; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the reference method.
        /// </summary>
        string ReferenceMethod { get; set; }

        /// <summary>
        /// Gets or sets the installation method number.
        /// </summary>
        string InstallationMethodNumber { get; set; }

        /// <summary>
        /// Gets or sets the picture key.
        /// </summary>
        string PictureKey { get; set; }

    }

}
