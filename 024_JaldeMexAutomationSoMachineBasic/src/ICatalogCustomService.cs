using System;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// Reads one device or one of its properties for a reference in a given catalog version.
    /// </summary>
    public interface ICatalogCustomService
    {
        /// <summary>
        /// Loads the custom device.
        /// </summary>
        /// <param name="catalogVersion">The catalog version.</param>
        /// <param name="referencePlc">The reference PLC.</param>
        /// <returns>Device Object</returns>
        Device LoadCustomDevice(Version catalogVersion, string referencePlc);

        /// <summary>
        /// Loads the value.
        /// </summary>
        /// <param name="catalogVersion">The catalog version.</param>
        /// <param name="referencePlc">The reference PLC.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>String value corresponding to the specified property of the specified device</returns>
        string LoadValue(Version catalogVersion, string referencePlc, DetailFields propertyName);
    }
}
