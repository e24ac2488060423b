// Stand-in for the KNX Falcon SDK (not served). A KNX bus interface is a device: this stand-in
// finds no USB or KNXnet/IP interface, and opening a bus fails.
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Knx.Bus.Common;
using Knx.Bus.Common.Configuration;
using Knx.Bus.Common.KnxIp;

namespace Knx.Falcon.Sdk
{
    public static class UsbDeviceEnumerator
    {
        public static IAsyncResult BeginGetAvailableInterfaces()
        {
            return Task.FromResult(new UsbConnectorParameters[0]);
        }

        public static UsbConnectorParameters[] EndGetAvailableInterfaces(IAsyncResult result)
        {
            return ((Task<UsbConnectorParameters[]>)result).Result;
        }
    }

    public class DiscoveryResult
    {
        public string FriendlyName { get; set; }
        public IPAddress IpAddress { get; set; }
        public IndividualAddress IndividualAddress { get; set; }
        public IPAddress MulticastAddress { get; set; }
        public PhysicalAddress MacAddress { get; set; }
        public IPAddress LocalAddress { get; set; }
        public ushort IpPort { get; set; }
    }

    public class DiscoveryProgress
    {
        public DiscoveryResult Info { get; set; }
    }

    public class DiscoveryClient
    {
        public DiscoveryClient(AdapterTypes adapterTypes)
        {
        }

        /// <summary>
        /// Waits for the timeout; no KNXnet/IP router answers the stand-in.
        /// </summary>
        public IAsyncResult BeginDiscover(TimeSpan timeout, Action<DiscoveryProgress> progress)
        {
            return Task.Delay(timeout).ContinueWith(_ => new DiscoveryResult[0]);
        }

        public DiscoveryResult[] EndDiscover(IAsyncResult result)
        {
            return ((Task<DiscoveryResult[]>)result).Result;
        }
    }

    public enum ConnectionModes
    {
        ConnectionLess,
        ConnectionOriented
    }

    public class AsyncProgress
    {
        public long Current { get; set; }
        public double Percentage { get; set; }
        public bool CanBeCanceled { get; set; }
        public bool IsCompleted { get; set; }
    }

    public class LocalConfiguration
    {
        public IndividualAddress Address { get; set; }
    }

    public class Bus : IDisposable
    {
        internal const string NoInterface = "No KNX bus interface is available (stand-in).";

        public Bus(UsbConnectorParameters parameters)
        {
        }

        public bool IsConnected { get; private set; }

        public void Connect()
        {
            throw new InvalidOperationException(NoInterface);
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public LocalConfiguration GetLocalConfiguration()
        {
            throw new InvalidOperationException(NoInterface);
        }

        public void SetLocalConfiguration(LocalConfiguration configuration)
        {
            throw new InvalidOperationException(NoInterface);
        }

        public Device OpenDevice(IndividualAddress address, ConnectionModes mode)
        {
            throw new InvalidOperationException(NoInterface);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A device on the bus; never opened by the stand-in, since no bus connects.
    /// </summary>
    public class Device : IDisposable
    {
        internal Device()
        {
        }

        public ushort MaskVersion
        {
            get { throw new InvalidOperationException(Bus.NoInterface); }
        }

        public byte[] ReadMemory(int address, int length)
        {
            throw new InvalidOperationException(Bus.NoInterface);
        }

        public byte[] ReadProperty(int objectIndex, int propertyId, PropertyDataType dataType, int startIndex, int count, Action<AsyncProgress> progress = null)
        {
            throw new InvalidOperationException(Bus.NoInterface);
        }

        public void WriteProperty(int objectIndex, int propertyId, PropertyDataType dataType, int startIndex, int count, byte[] data, bool verify, Action<AsyncProgress> progress = null)
        {
            throw new InvalidOperationException(Bus.NoInterface);
        }

        public void Dispose()
        {
        }
    }
}
