namespace JaldeMex.Tests.SoMachineWcfContracts
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel.Description;
    using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts;
    using JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models;
    using Xunit;

    public class SoMachineWcfContractsTests
    {
        private static OperationResponse RoundTrip(OperationResponse response)
        {
            var serializer = new DataContractSerializer(typeof(OperationResponse));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, response);
                stream.Position = 0;
                return (OperationResponse)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ContractsDescribeTheirOperationsAndCallbacks()
        {
            ContractDescription smb = ContractDescription.GetContract(typeof(ISmbServiceDuplex));
            Assert.Equal(typeof(ISmbServiceDuplexCallback), smb.CallbackContractType);
            Assert.Equal(11, ContractDescription.GetContract(typeof(ILauncherService)).Operations.Count);
            Assert.Contains("GetClientAccessPolicy", ContractDescription.GetContract(typeof(IClientAccessPolicy)).Operations.Select(o => o.Name));
        }

        [Fact]
        public void ResultSentAsOperationResponseKeepsItsTypeAndData()
        {
            Guid correlationId = Guid.NewGuid();
            var sent = new SaveProjectAsResult(correlationId) { ResponseCode = ResponseCode.ProjectFileReadonly, ProjectFileFullPath = "/p/a.smbp", SmbSavingStatus = SavingStatus.CannotSave };

            var received = Assert.IsType<SaveProjectAsResult>(RoundTrip(sent));

            Assert.Equal(correlationId, received.CorrelationId);
            Assert.Equal(OperationType.SaveProjectAs, received.OperationType);
            Assert.Equal(ResponseCode.ProjectFileReadonly, received.ResponseCode);
            Assert.Equal("/p/a.smbp", received.ProjectFileFullPath);
            Assert.Equal(SavingStatus.CannotSave, received.SmbSavingStatus);
        }

        [Fact]
        public void ClosingIsExecutedForAllOnceEachInstanceIsClosedOrCannotClose()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            var result = new CloseProjectsResult(Guid.NewGuid())
            {
                SmbClosingStatus = new Dictionary<Guid, ClosingStatus> { { first, ClosingStatus.NotClosed }, { second, ClosingStatus.Closed } }
            };
            Assert.False(result.CloseExecutedForAll());

            result.UpdateClosingStatus(first, ClosingStatus.CannotClose);
            result.UpdateClosingStatus(Guid.NewGuid(), ClosingStatus.NotClosed);

            Assert.True(result.CloseExecutedForAll());
            Assert.False(result.AreAllClosed());
            Assert.Equal(2, result.SmbClosingStatus.Count);
        }
    }
}
