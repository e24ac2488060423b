using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Project.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.Project
{
    public interface IPersitenceProject
    {
        /// <summary>
        /// Get the reference version of the software
        /// </summary>
        double DevVersion { get; }

        /// <summary>
        /// Get the version loaded from document
        /// </summary>
        double LoadedVersion { get; }
        
        /// <summary>
        /// Check the version of file is compatible with the current version of software
        /// </summary>
        void CheckVersionCompatibility();
    }
}
