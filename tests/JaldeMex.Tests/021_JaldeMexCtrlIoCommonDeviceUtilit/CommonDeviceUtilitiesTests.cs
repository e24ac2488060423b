namespace JaldeMex.Tests.CommonDeviceUtilities
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using JaldeMex.CtrlIo.CommonDeviceUtilities;
    using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
    using Xunit;

    public class CommonDeviceUtilitiesDescriptorTests
    {
        internal static string WriteDescriptor(string type = "4096", string nameReference = "local:Name1")
        {
            string directory = Path.Combine(Path.GetTempPath(), "cdu_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, "device.devdesc.xml");
            File.WriteAllText(path,
@"<?xml version=""1.0"" encoding=""utf-8""?>
<DeviceDescription xmlns=""http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd"">
  <Strings namespace=""local"">
    <Language lang=""en-EN""><String identifier=""Other"">Unused</String></Language>
  </Strings>
  <Strings namespace=""local"">
    <Language lang=""en-EN""><String identifier=""Name1"">Bus coupler</String></Language>
    <Language lang=""fr-FR""><String identifier=""Name1"">Coupleur de bus</String></Language>
  </Strings>
  <Device>
    <DeviceIdentification><Type>" + type + @"</Type><Id>1003 0001</Id><Version>1.2.0.0</Version></DeviceIdentification>
    <DeviceInfo>
      <Name name=""" + nameReference + @""">Coupler</Name>
      <Vendor>JaldeMex</Vendor>
      <Image name=""local:dummy"" />
    </DeviceInfo>
  </Device>
</DeviceDescription>");
            return path;
        }

        [Fact]
        public void DeviceDescriptionIsParsedIntoTheDeviceReference()
        {
            var device = new CommonDevice(WriteDescriptor());

            IDeviceReference reference = device.Reference;
            Assert.Equal(4096, reference.Type);
            Assert.Equal("1003 0001", reference.Id);
            Assert.Equal("1.2.0.0", reference.Version);
            Assert.Equal("Coupler", reference.Name);
            Assert.Equal("JaldeMex", reference.Vendor);
            Assert.Equal(String.Empty, reference.Description);
            // The first section of the namespace has no such identifier: the second one is read, and
            // "en-EN" is read as en-US.
            Assert.Equal("Bus coupler", reference.Strings.GetString(CultureInfo.GetCultureInfo("en-US"), DeviceReference.DeviceNameStringKey));
            Assert.Equal("Coupleur de bus", reference.Strings.GetString(CultureInfo.GetCultureInfo("fr-FR"), DeviceReference.DeviceNameStringKey));
            // No picture file named: the fallback pictures, which this class can load without GDI+.
            Assert.False(reference.Strings.ContainsKey(DeviceReference.DeviceImageFilePathStringKey));
            Assert.Same(DeviceReference.FallbackImage, reference.Image);
            Assert.Same(DeviceReference.FallbackIcon, reference.Icon);
            Assert.Throws<InvalidOperationException>(() => reference.Strings.AddOrReplace("x", "y"));
        }

        [Fact]
        public void FaultyDescriptionsAreRejectedNamingTheFile()
        {
            string badType = WriteDescriptor(type: "0x10");
            var ex = Assert.Throws<InvalidOperationException>(() => DeviceReferenceProvider.Instance.Create(badType));
            Assert.Contains(badType, ex.Message);
            Assert.Throws<InvalidOperationException>(() => DeviceReferenceProvider.Instance.Create(WriteDescriptor(nameReference: "a:b:c")));
            Assert.Throws<InvalidOperationException>(() => new CommonDevice(Path.Combine(Path.GetTempPath(), "none", "missing.xml")));
        }

        [Fact]
        public void UsedReferencesOfADeviceTreeCountEqualDescriptorsOnce()
        {
            string path = WriteDescriptor();
            var root = new CommonDevice(path);
            var bus = new CommonInterface();
            bus.AddDevice(new CommonDevice(path));
            bus.AddDevice(new CommonDevice(WriteDescriptor()));
            root.AddInterface(bus);

            Assert.Single(CommonDeviceHelper.GetUsedDeviceReferences(root));
        }

        [Fact]
        public void StringsAreLookedUpForTheExactCultureOnly()
        {
            var strings = new LocalizedStringCollection();
            strings.AddOrReplace(CultureInfo.GetCultureInfo("fr-FR"), "k", "v");
            strings.AddOrReplace("k", "invariant");

            Dictionary<string, string> found;
            Assert.False(strings.TryGetStrings(CultureInfo.GetCultureInfo("fr"), out found));
            Assert.Empty(found);
            Assert.Equal("invariant", strings.GetString(null, "k"));
            Assert.Equal(2, strings.AvailableCultures.Count());
        }
    }

    public class CommonDeviceUtilitiesBuilderTests
    {
        /// <summary>Blocks are [device count] payload [0xEE]; at most 6 bytes, so 4 of payload.</summary>
        private class MarkerBuilder : DeviceConfigurationBuilder
        {
            public int PayloadCalls;

            public MarkerBuilder(bool allowSplitting = false, bool allowEmptyPayload = false)
                : base(6, 1, 1, allowSplitting, allowEmptyPayload)
            {
            }

            protected override byte[] WrapBlockPayload(byte[] payloadBytes, uint currentDeviceCount)
            {
                return new[] { (byte)currentDeviceCount }.Concat(payloadBytes).Concat(new byte[] { 0xEE }).ToArray();
            }

            protected override byte[] GetDevicePayload(ICommonDevice device)
            {
                PayloadCalls++;
                return base.GetDevicePayload(device);
            }
        }

        private class PayloadDevice : CommonDevice
        {
            private readonly byte[] _payload;

            public PayloadDevice(string path, params byte[] payload) : base(path)
            {
                _payload = payload;
            }

            public override byte[] GetConfigurationBuffer()
            {
                return _payload;
            }
        }

        private static CommonInterface Bus(params byte[][] payloads)
        {
            string path = CommonDeviceUtilitiesDescriptorTests.WriteDescriptor();
            var bus = new CommonInterface();
            foreach (byte[] payload in payloads)
            {
                bus.AddDevice(new PayloadDevice(path, payload));
            }
            return bus;
        }

        [Fact]
        public void DevicesArePackedUntilTheNextOneWouldOverflowTheBlock()
        {
            var builder = new MarkerBuilder();
            var blocks = builder.GenerateConfigurationBlocks(Bus(new byte[] { 1, 2 }, new byte[] { 3, 4 }, new byte[] { 5, 6, 7 })).ToList();

            Assert.Equal(new byte[] { 2, 1, 2, 3, 4, 0xEE }, blocks[0]);
            Assert.Equal(new byte[] { 1, 5, 6, 7, 0xEE }, blocks[1]);
            Assert.Equal(2, blocks.Count);
            Assert.Equal(3, builder.PayloadCalls);
        }

        [Fact]
        public void OversizedDeviceIsSplitOnlyWhenAllowed()
        {
            CommonInterface bus = Bus(new byte[] { 1, 2, 3, 4, 5 });
            Assert.Throws<InvalidOperationException>(() => new MarkerBuilder().GenerateConfigurationBlocks(bus));

            var payloads = new MarkerBuilder(allowSplitting: true).GenerateConfigurationBlocks(bus).Select(block => block.Skip(1).ToArray()).ToList();
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0xEE }, payloads[0]);
            Assert.Equal(new byte[] { 5, 0xEE }, payloads[1]);
            Assert.Equal(2, payloads.Count);
        }

        [Fact]
        public void BlocksSplitAfterAClosedBlockCountTheDeviceTheyCarry()
        {
            var blocks = new MarkerBuilder(allowSplitting: true).GenerateConfigurationBlocks(Bus(new byte[] { 1 }, new byte[] { 2, 3, 4, 5, 6 }));

            Assert.Equal(new[] { new byte[] { 1, 1, 0xEE }, new byte[] { 1, 2, 3, 4, 5, 0xEE }, new byte[] { 1, 6, 0xEE } }, blocks);
        }

        [Fact]
        public void EmptyInterfaceGivesOneEmptyBlockOnlyWhenAllowed()
        {
            Assert.Empty(new MarkerBuilder().GenerateConfigurationBlocks(Bus()));
            Assert.Equal(new byte[] { 0, 0xEE }, new MarkerBuilder(allowEmptyPayload: true).GenerateConfigurationBlocks(Bus()).Single());
        }
    }
}
