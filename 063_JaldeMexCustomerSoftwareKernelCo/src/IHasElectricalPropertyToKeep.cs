using System;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Defines an asset exposing the electrical properties whose values are kept.
    /// </summary>
    internal interface IHasElectricalPropertyToKeep
    {
        /// <summary>
        /// Gets the set of electrical properties to keep values.
        /// </summary>
        /// <value>The kept electrical properties.</value>
        System.Collections.Generic.Dictionary<string, ElectricalPropertyCopy> ElectricalPropertyToKeep { get; }

        /// <summary>
        /// Gets the type of the .net.
        /// </summary>
        /// <value>The type of the .net.</value>
        Type DotNetType { get; }
    }
}
