using System.Net;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// Ethernet settings of an interface.
    /// </summary>
    public interface IEthernetInterface: ICommonInterface
    {
        /// <summary>
        /// Addresses use IPAddress, while the MAC address is kept as text.
        /// </summary>
        IPAddress IPAddress { get; set; }

        IPAddress Mask { get; set; }

        IPAddress GatewayAddress { get; set; }
        
        string MacAddress { get; set; }

        string NetworkName { get; set; }

        /// <summary>
        /// Held as free text, not as an enum.
        /// </summary>
        string ConfigMode { get; set; }

    }
}
