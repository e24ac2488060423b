using System;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// What the update server tells about one update.
    /// </summary>
    public interface IRenravelNotification
    {
        string Id { get; }

        string Title { get; }

        string Description { get; }

        string ProductCode { get; }

        string ProductName { get; }

        string ProductDisplayName { get; }

        string ProductVersion { get; }

        DateTime AvailabilityDate { get; }

        Uri AdditionalInfoUri { get; }

        SeverityType Severity { get; }
    }
}
