// Stand-in for Welsaria.Omega.Core (not served): the ETS runtime network types that callers use.
// The default network has no bus interface behind it and refuses every device request.
using System;
using System.Threading.Tasks;

namespace Welsaria.Omega.Core.Design
{
    public enum ProgrammingMode
    {
        Off,
        On
    }
}

namespace Welsaria.Omega.Core.Configuration.Ets
{
    public enum PropertyType
    {
        BitSet8,
        Generic22Octets
    }

    /// <summary>
    /// Device access over the KNX bus, by individual address as a 16-bit number.
    /// </summary>
    public interface IEtsRuntimeNetwork
    {
        Task<bool> PingAsync(int ia);
        Task<ushort> ReadMaskVersionAsync(int ia);
        Task<byte[]> ReadMemoryAsync(int ia, int address, int length);
        Task WriteMemoryAsync(int ia, int address, byte[] data);
        Task<int> ReadObjectIndex(int ia, int objectType, int instance);
        Task<byte[]> ReadPropertyAsync(int ia, int objectIndex, int propertyId, PropertyType type, int startIndex, int count);
        Task WritePropertyAsync(int ia, int objectIndex, int propertyId, PropertyType type, int startIndex, int count, byte[] data);
    }

    public static class EtsServiceFactory
    {
        private static object etsProject;

        public static void SetEtsProject(object project)
        {
            etsProject = project;
        }
    }

    public static class EtsRuntimeNetworkFactory
    {
        public static IEtsRuntimeNetwork Create()
        {
            return new NoInterfaceNetwork();
        }

        private class NoInterfaceNetwork : IEtsRuntimeNetwork
        {
            private static Exception NoInterface()
            {
                return new InvalidOperationException("No KNX bus interface is available (stand-in).");
            }

            public Task<bool> PingAsync(int ia) => throw NoInterface();
            public Task<ushort> ReadMaskVersionAsync(int ia) => throw NoInterface();
            public Task<byte[]> ReadMemoryAsync(int ia, int address, int length) => throw NoInterface();
            public Task WriteMemoryAsync(int ia, int address, byte[] data) => throw NoInterface();
            public Task<int> ReadObjectIndex(int ia, int objectType, int instance) => throw NoInterface();
            public Task<byte[]> ReadPropertyAsync(int ia, int objectIndex, int propertyId, PropertyType type, int startIndex, int count) => throw NoInterface();
            public Task WritePropertyAsync(int ia, int objectIndex, int propertyId, PropertyType type, int startIndex, int count, byte[] data) => throw NoInterface();
        }
    }

    public static class IndividualAddressExtensions
    {
        /// <summary>
        /// "area.line.device" to its 16-bit value, for example "1.1.5" gives 0x1105.
        /// </summary>
        public static int StringToIa(this string address)
        {
            var parts = address.Split('.');
            return (int.Parse(parts[0]) << 12) | (int.Parse(parts[1]) << 8) | int.Parse(parts[2]);
        }
    }
}
