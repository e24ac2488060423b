using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Zigbee.Devices;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    /// <summary>
    /// Web-socket connection to the Zigbee gateway; the host registers the client in DIHelper.
    /// </summary>
    public interface IZigbeeWebSocketsClient
    {
        /// <summary>
        /// Reads the given attributes of one device cluster and fills their Value. A null endpoint
        /// reads the device-wide attribute; a null manufacturer reads a standard attribute.
        /// </summary>
        Task GetNamedAttributesAsync(string ieeeAddress, int? endpoint = null, List<DeviceAttributeBase> attributes = null,
                                     DeviceCluster clusterId = default, DeviceManufacturer? manufacturerId = null,
                                     CancellationToken token = default);
    }
}
