using System.Collections.Generic;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Deployment
{
    /// <summary>
    /// Describes an installed software package and its features; the application hands it in
    /// through its execution context.
    /// </summary>
    public interface IPackageDescriptor
    {
        /// <summary>The features (options) of the package.</summary>
        IEnumerable<IFeatureDescriptor> Features { get; }
    }

    /// <summary>
    /// Describes one feature (option) of a package.
    /// </summary>
    public interface IFeatureDescriptor
    {
        /// <summary>The name of the feature in each culture.</summary>
        IGlobalObject<string> Name { get; }

        /// <summary>Whether the feature is installed.</summary>
        bool Installed { get; }
    }
}
