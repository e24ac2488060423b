// Stand-in for the KNX Falcon SDK's common types (not served): the members that callers use.
using System;
using System.Linq;

namespace Knx.Bus.Common
{
    /// <summary>
    /// KNX individual address "area.line.device" (4, 4 and 8 bits).
    /// </summary>
    public struct IndividualAddress : IEquatable<IndividualAddress>
    {
        private readonly ushort value;

        public IndividualAddress(string address)
        {
            var parts = address.Split('.').Select(byte.Parse).ToArray();
            if (parts.Length != 3 || parts[0] > 15 || parts[1] > 15)
            {
                throw new FormatException("Invalid individual address: " + address);
            }
            value = (ushort)((parts[0] << 12) | (parts[1] << 8) | parts[2]);
        }

        public static explicit operator IndividualAddress(string address)
        {
            return new IndividualAddress(address);
        }

        public static bool operator ==(IndividualAddress a, IndividualAddress b)
        {
            return a.value == b.value;
        }

        public static bool operator !=(IndividualAddress a, IndividualAddress b)
        {
            return a.value != b.value;
        }

        public bool Equals(IndividualAddress other)
        {
            return value == other.value;
        }

        public override bool Equals(object obj)
        {
            return obj is IndividualAddress other && Equals(other);
        }

        public override int GetHashCode()
        {
            return value;
        }

        public override string ToString()
        {
            return $"{value >> 12}.{(value >> 8) & 0x0F}.{value & 0xFF}";
        }
    }

    public enum PropertyDataType
    {
        Control,
        Generic02,
        Generic03,
        Generic04,
        Generic05,
        Generic06,
        BitSet8
    }
}

namespace Knx.Bus.Common.KnxIp
{
    [Flags]
    public enum AdapterTypes
    {
        All = -1
    }
}

namespace Knx.Bus.Common.Configuration
{
    /// <summary>
    /// Describes one USB bus interface.
    /// </summary>
    public class UsbConnectorParameters
    {
        public string Name { get; set; }
        public IndividualAddress? PreferredAddressToOpen { get; set; }
        public ushort? KnxManufacturerId { get; set; }
        public string DevicePath { get; set; }
    }
}
