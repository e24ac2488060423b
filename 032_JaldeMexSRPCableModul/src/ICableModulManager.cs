using System;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// This interface represents the methods that can be called inside SRP.
    /// </summary>
    public interface ICableModulManager
    {
        /// <summary>
        /// Create a new instance of the cable.
        /// </summary>
        /// <param name="databaseInfo">The database information</param>
        /// <returns>A unique guid representing the cable instance created.</returns>
        Guid Open(ISessionInfo databaseInfo);

        /// <summary>
        /// Closes an existing instance of the cable.
        /// </summary>
        /// <param name="cableGuid">the cable guid</param>
        /// <returns>True if the guid existed before and were closed</returns>
        bool Close(Guid cableGuid);

        /// <summary>
        /// Updates the method of installation with a property.
        /// </summary>
        /// <param name="sessionInfo">The session info.</param>
        /// <param name="cableGuid">The cable unique key.</param>
        /// <param name="key">The moi key.</param>
        /// <param name="newDisplayedProperty">The property displayed value.</param>
        /// <returns>the new method of installation after hook.</returns>
        IMethodOfInstallation UpdateMethodOfInstallationWithProperty(ISessionInfo sessionInfo, Guid cableGuid, string key, string newDisplayedProperty);

        /// <summary>
        /// Gets the cable method of installation.
        /// </summary>
        /// <param name="sessionInfo">The session info.</param>
        /// <param name="cableGuid">The cable unique key.</param>
        /// <returns>the method of installation.</returns>
        IMethodOfInstallation GetMethodOfInstallation(ISessionInfo sessionInfo, Guid cableGuid);

    }
}
