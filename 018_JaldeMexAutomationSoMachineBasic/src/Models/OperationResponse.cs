using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// Base type for every reply and notification; each subclass must be listed as a KnownType here
    /// or the serializer rejects it when sent as OperationResponse.
    /// </summary>
    [DataContract(Name = "OperationResponse", Namespace = "http://JaldeMex/SoMachineBasic/1.0")]
    [KnownType(typeof(ChangeDeviceTypeResult))]
    [KnownType(typeof(CloseProjectResult))]
    [KnownType(typeof(CloseProjectsResult))]
    [KnownType(typeof(CreateProjectResult))]
    [KnownType(typeof(GetDeviceTypeResult))]
    [KnownType(typeof(GetProjectStateResult))]
    [KnownType(typeof(OpenProjectResult))]
    [KnownType(typeof(ProjectClosedNotification))]
    [KnownType(typeof(ProjectDirtyNotification))]
    [KnownType(typeof(SaveProjectResult))]
    [KnownType(typeof(SaveProjectsResult))]
    [KnownType(typeof(ShowDeviceResult))]
    public class OperationResponse : IExtensibleDataObject
    {
        /// <summary>
        /// The operation type is fixed at construction so a subclass cannot report a different
        /// operation.
        /// </summary>
        public OperationResponse(Guid correlationId, OperationType operationType)
        {
            CorrelationId = correlationId;
            OperationType = operationType;
        }

        /// <summary>
        /// Order values fix the wire order; renumbering them changes the serialized layout other
        /// peers expect.
        /// </summary>
        [DataMember(Order = 1)]
        public Guid CorrelationId { get; private set; }

        [DataMember(Order = 2)]
        public ResponseCode ResponseCode { get; set; }

        [DataMember(Order = 3)]
        public OperationType OperationType { get; private set; }

        [DataMember(Order = 4)]
        public Guid SoMachineBasicGuid { get; set; }

        [DataMember(Order = 5)]
        public Guid SoMachineOneGuid { get; set; }

        /// <summary>
        /// Holds members from newer senders so they survive a round trip instead of being dropped.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
