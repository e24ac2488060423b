using System.Collections.Generic;
using System.Threading.Tasks;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using Welsaria.Omega.Core.Configuration.Ets;
using Welsaria.Omega.Core.Design;
using Xunit;

namespace JaldeMex.Tests.ServicesStandalone
{
    public class KnxHelperTests
    {
        // A fixture network holding one device's programming-mode memory byte and property.
        private class FixtureNetwork : IEtsRuntimeNetwork
        {
            public byte Memory60 = 0x80;
            public byte Property36 = 0x00;
            public readonly List<string> Requests = new List<string>();

            public Task<bool> PingAsync(int ia) => Task.FromResult(true);
            public Task<ushort> ReadMaskVersionAsync(int ia) => Task.FromResult((ushort)0x0701);
            public Task<byte[]> ReadMemoryAsync(int ia, int address, int length) { Requests.Add($"rm {ia:X4} {address:X2}"); return Task.FromResult(new[] { Memory60 }); }
            public Task WriteMemoryAsync(int ia, int address, byte[] data) { Memory60 = data[0]; return Task.CompletedTask; }
            public Task<int> ReadObjectIndex(int ia, int objectType, int instance) => Task.FromResult(0);
            public Task<byte[]> ReadPropertyAsync(int ia, int objectIndex, int propertyId, PropertyType type, int startIndex, int count) => Task.FromResult(new[] { Property36 });
            public Task WritePropertyAsync(int ia, int objectIndex, int propertyId, PropertyType type, int startIndex, int count, byte[] data) { Property36 = data[0]; return Task.CompletedTask; }
        }

        // The interface dialog's bindings follow an interface's settings by their property names.
        [Fact]
        public void InterfaceSettingsNotifyUnderTheirNames()
        {
            var connection = new DisplayConnectionInterface(null);
            var changed = new List<string>();
            connection.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            connection.UseNat = true;
            connection.Server = "knx-gateway";
            Assert.Equal(new[] { nameof(connection.UseNat), nameof(connection.Server) }, changed);
        }

        [Fact]
        public void IndividualAddressIsValidated()
        {
            var helper = new KnxHelper();
            Assert.True(helper.IsValidIndividualAddress("15.15.255"));
            Assert.False(helper.IsValidIndividualAddress("16.1.1"));
            Assert.False(helper.IsValidIndividualAddress("1.1"));
            Assert.False(helper.IsValidIndividualAddress("1.1.256"));
            Assert.True(helper.IsValidLineAddress("15.15"));
            Assert.False(helper.IsValidLineAddress("1.1.1"));
        }

        [Fact]
        public async Task ProgrammingModeIsSwitchedInMemoryOrProperty()
        {
            var helper = new KnxHelper();
            var network = new FixtureNetwork();

            Assert.Equal(0x0701, await helper.PingAndGetMaskAsync("1.1.5", network));
            Assert.Equal(ProgrammingMode.Off, await helper.GetProgrammingMode("1.1.5", 0, network));
            Assert.Equal(0x81, await helper.SetProgrammingMode("1.1.5", ProgrammingMode.On, 0x0701, network));
            Assert.Equal(0x81, network.Memory60);
            Assert.Equal("rm 1105 60", network.Requests[0]);
            Assert.Equal(ProgrammingMode.On, await helper.GetProgrammingMode("1.1.5", 0x0701, network));

            Assert.Equal(0x01, await helper.SetProgrammingMode("1.1.5", ProgrammingMode.On, 0x07B0, network));
            Assert.Equal(0x01, network.Property36);
            Assert.Equal(ProgrammingMode.On, await helper.GetProgrammingMode("1.1.5", 0x07B0, network));
        }
    }
}
