namespace JaldeMex.Tests.CommonTM3BCUtilities
{
    using System;
    using System.IO;
    using System.Linq;
    using JaldeMex.CtrlIo.CommonTM3BCUtilities;
    using JaldeMex.CtrlIo.ModularDeviceUtilities;
    using Xunit;

    public class CommonTM3BCUtilitiesTests
    {
        private static string WriteDescriptor()
        {
            string directory = Path.Combine(Path.GetTempPath(), "tm3_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, "tm3.devdesc.xml");
            File.WriteAllText(path,
@"<DeviceDescription xmlns=""http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd"">
  <Device>
    <DeviceIdentification><Type>4098</Type><Id>3001</Id><Version>1.0</Version></DeviceIdentification>
    <DeviceInfo><Name>TM3</Name></DeviceInfo>
  </Device>
</DeviceDescription>");
            return path;
        }

        /// <summary>CRC-16/Modbus, low byte first: the checksum the caller hands to the builder.</summary>
        private static byte[] Crc16(byte[] bytes)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
                }
            }
            return new[] { (byte)crc, (byte)(crc >> 8) };
        }

        /// <summary>A 21-byte definition with the given identification code; the rest is zero.</summary>
        private static byte[] Definition(byte identificationCode, byte specialConfigurationSize = 0)
        {
            byte[] definition = new byte[Constant.KampaiDefinitionSize];
            definition[Constant.KampaiIdentificationCodeByteOffset] = identificationCode;
            definition[Constant.KampaiSpecialModuleConfigurationSizeByteOffset] = specialConfigurationSize;
            return definition;
        }

        private static TM23ModuleDevice OutputModule(string path, byte identificationCode, params ModuleOutputFallbackConfiguration[] fallbacks)
        {
            var module = new TM23ModuleDevice(path) { SlotIndex = 1, KPIDefinitionBytes = Definition(identificationCode), FirmwareMinimalVersion = 2 };
            for (int i = 0; i < fallbacks.Length; i++)
            {
                var channel = new ModuleChannel(i, ChannelKind.Output, module.SignalType, "Q" + i, 1, (uint)i);
                channel.AddConfiguration(fallbacks[i]);
                module.AddChannel(channel);
            }
            return module;
        }

        [Fact]
        public void BusCouplerBlockHasHeaderModulesAndChecksum()
        {
            string path = WriteDescriptor();
            var coupler = new TM3BCMBDTCPDevice(path);
            TM23ModuleDevice module = OutputModule(path, 0xC0, new ModuleOutputFallbackConfiguration(true, new byte[] { 0x05 }));
            module.IsOptional = true;
            coupler.ExpansionBus.AddDevice(module);
            byte[] checksummed = null;
            var builder = new TM3BCConfigurationBuilder(1000, 256, bytes => { checksummed = bytes; return Crc16(bytes); }, Constant.TM3BCMDBTCP.RegisterSize);

            byte[] block = builder.GenerateConfigurationBlocks(coupler).Single();

            byte[] expected = new byte[] { 0x01, 0x00, 0xE8, 0x03, 0x00, 0x00, 0x01, 0x00 } // format, timeout, device count
                .Concat(new byte[] { 0x01, 0x00 }).Concat(Definition(0xC0)).Concat(new byte[] { 0x00 }) // slot, definition
                .Concat(new byte[] { 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }) // output size, input size, status size, special length
                .Concat(new byte[] { 0x04, 0x00, 0xFF, 0x00, 0x05, 0x00 }) // enable and fallback bytes
                .Concat(new byte[] { 0x02, 0x00, 0x01, 0x00 }) // firmware, optional
                .ToArray();
            Assert.Equal(expected, checksummed);
            Assert.Equal(expected.Concat(Crc16(expected)), block);
        }

        [Fact]
        public void OddPayloadIsPaddedAndChecksumMustBeTwoBytes()
        {
            string path = WriteDescriptor();
            var coupler = new TM3BCMDBSLDevice(path);
            var module = new TM23ModuleDevice(path) { KPIDefinitionBytes = Definition(0x80, 1), KPIConfigurationBytes = new byte[] { 0xAA } };
            coupler.ExpansionBus.AddDevice(module);
            Assert.Equal(31, module.GetConfigurationBuffer().Length);

            byte[] block = new TM3BCConfigurationBuilder(0, 256, Crc16).GenerateConfigurationBlocks(coupler).Single();
            Assert.Equal(6 + 32 + 2, block.Length);
            Assert.Equal(0xFF, block[6 + 31]);

            Assert.Throws<InvalidOperationException>(() => new TM3BCConfigurationBuilder(0, 256, bytes => new byte[3]).GenerateConfigurationBlocks(coupler).ToList());
        }

        [Fact]
        public void ModuleFallbackBytesFollowVersionAndSignalType()
        {
            string path = WriteDescriptor();
            // Analog TM3: one enable and one fallback bit per output, filled from the last byte and reversed.
            TM23ModuleDevice analog = OutputModule(path, 0x80,
                new ModuleOutputFallbackConfiguration(true, new byte[] { 1 }), new ModuleOutputFallbackConfiguration(false, null));
            Assert.Equal(TM23ModuleVersion.TM3, analog.Version);
            Assert.Equal(SignalType.Analog, analog.SignalType);
            Assert.Equal(new byte[] { 4, 0xFD, 0xFF, 0x01, 0x00 }, analog.GetConfigurationBuffer().Skip(27).Take(5));

            // Logic TM2: a one-byte fixed value is followed by a zero byte.
            TM23ModuleDevice tm2 = OutputModule(path, 0x40, new ModuleOutputFallbackConfiguration(true, new byte[] { 7 }));
            Assert.Equal(new byte[] { 3, 0xFF, 7, 0x00 }, tm2.GetConfigurationBuffer().Skip(27).Take(4));

            // TM2 output module without fallback configuration cannot be configured.
            var bare = new TM23ModuleDevice(path) { KPIDefinitionBytes = Definition(0x40) };
            bare.AddChannel(new ModuleChannel(0, ChannelKind.Output, SignalType.Logic, "Q0", 1));
            Assert.Throws<InvalidOperationException>(() => bare.GetConfigurationBuffer());

            bare.KPIDefinitionBytes = new byte[20];
            Assert.Throws<InvalidOperationException>(() => bare.ImplicitReadSize);
        }

        [Fact]
        public void BitsAreNumberedFromOppositeEndsAndAlignmentPadsWithZeros()
        {
            byte[] bytes = new byte[2].SetBit(9, true);
            Assert.Equal(new byte[] { 0x02, 0x00 }, bytes);
            Assert.True(bytes.GetBit(1));
            Assert.False(bytes.GetBit(9));
            Assert.Throws<ArgumentOutOfRangeException>(() => new byte[2].SetBit(16, true));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 0, 0, 0 }, new byte[] { 1, 2, 3, 4, 5 }.Align(4));
        }
    }
}
