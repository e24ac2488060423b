using System;

using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    /// <summary>
    /// Publish/Subscribe event for General Report Update
    /// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent"; in require class -> create instance of the event below
    /// </summary>
    public class GeneralReportUpdateEvent : CompositePresentationEvent<GeneralReportUpdateEventArgs>
    { 

    }

    /// <summary>
    /// Contain the args for use in event GeneralReportUpdateEvent
    /// </summary>
    public class GeneralReportUpdateEventArgs
    {
        /// <summary>
        /// Id of the report selected
        /// </summary>
        public Guid ReportId { get; set; }

        /// <summary>
        /// The event type 
        /// </summary>
        public GeneralReportUpdateEventType Type { get; set; }

        /// <summary>
        /// Creates an instance of event argument
        /// </summary>
        public GeneralReportUpdateEventArgs()
        {
            Type = GeneralReportUpdateEventType.UNKNOWN;
        }
    }
}
