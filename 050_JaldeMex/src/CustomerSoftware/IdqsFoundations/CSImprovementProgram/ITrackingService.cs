using System.Collections.Generic;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// The tracking service whose records are stored in files.
    /// </summary>
    public interface ITrackingService : ITrackingService<ICollection<FileInfo>>
    {
    }
}
