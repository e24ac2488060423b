namespace JaldeMex.Tests.ModularDeviceUtilities
{
    using System;
    using System.IO;
    using System.Linq;
    using JaldeMex.CtrlIo.ModularDeviceUtilities;
    using Xunit;

    public class ModularDeviceUtilitiesTests
    {
        internal static string WriteDescriptor()
        {
            string directory = Path.Combine(Path.GetTempPath(), "mdu_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, "module.devdesc.xml");
            File.WriteAllText(path,
@"<DeviceDescription xmlns=""http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd"">
  <Device>
    <DeviceIdentification><Type>4097</Type><Id>2001</Id><Version>1.0</Version></DeviceIdentification>
    <DeviceInfo><Name>Module</Name></DeviceInfo>
  </Device>
</DeviceDescription>");
            return path;
        }

        [Fact]
        public void ModuleChannelsAreSortedByKindAndCarryTheirFallback()
        {
            var module = new ModuleDevice(WriteDescriptor());
            var input = new ModuleChannel(1, ChannelKind.Input, SignalType.Logic, "I0", 1);
            var output = new ModuleChannel(2, ChannelKind.Output, SignalType.Logic, "Q0", 1, 1);
            var specific = new ModuleChannel(3, ChannelKind.Specific, SignalType.Unknown, "S", 2, 2);
            module.AddChannel(input);
            module.AddChannel(output);
            module.AddChannel(specific);
            output.AddConfiguration(new ModuleOutputFallbackConfiguration(true, new byte[] { 0x05 }));

            Assert.Equal(new[] { input }, module.InputChannels);
            Assert.Equal(new[] { output }, module.OutputChannels);
            Assert.Empty(module.StatusChannels);
            Assert.Equal(3, module.Channels.Count());
            Assert.Equal(new byte[] { 0x05 }, output.Configurations.OfType<ModuleOutputFallbackConfiguration>().Single().FixedValueBytes);
            Assert.True(module.RemoveChannel(specific));
            Assert.False(module.RemoveChannel(specific));
        }

        [Fact]
        public void FallbackAndChannelRulesHold()
        {
            // A fallback that is not fixed holds one zero byte, whatever is given; a fixed one needs bytes.
            Assert.Equal(new byte[] { 0x00 }, new ModuleOutputFallbackConfiguration(false, new byte[] { 9, 9 }).FixedValueBytes);
            Assert.Throws<ArgumentNullException>(() => new ModuleOutputFallbackConfiguration(true, new byte[0]));
            Assert.Throws<ArgumentOutOfRangeException>(() => new ModuleChannel(1, ChannelKind.Input, SignalType.Analog, "I0", 0));
            Assert.Throws<ArgumentException>(() => new ModuleChannel(1, ChannelKind.Input, SignalType.Analog, " ", 1));
        }
    }
}
