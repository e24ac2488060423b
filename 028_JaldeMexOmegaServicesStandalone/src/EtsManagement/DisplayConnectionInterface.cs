using System.Net;
using System.Net.NetworkInformation;
using Knx.Bus.Common.Configuration;
using Knx.Falcon.Sdk;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Configuration.Ets;

namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    using System;
    using JaldeMex.Omega.Services.Standalone.Helper;

    /// <summary>
    ///     Definition of ets entity columns.
    /// </summary>
    public class DisplayConnectionInterface : NotifyPropertyChangedBase
    {
        private string name;

        private Knx.Bus.Common.IndividualAddress individualAddress;

        private string address;

        private ushort port;

        private bool useNat;

        private string server;
        
        /// <summary>
        /// The helper that created this entry; it is used only by SetIndividualAddress.
        /// </summary>
        private readonly IFalconHelper falconHelper;

        /// <summary>
        ///     Set or get the usb connector paramenter.
        /// </summary>
        public UsbConnectorParameters UsbConnectorParameters { get; set; }


        /// <summary>
        ///     Set or get the error string.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        ///     Set or get the string corresponding to device path.
        /// </summary>
        public string DevicePath { get; set; }

        /// <summary>
        ///     Set or get the ip address.
        /// </summary>
        public IPAddress IpAddress { get; set; }


        /// <summary>
        ///     Set or get the KNX Manufacturer ID of this device
        /// </summary>
        public ushort? KnxManufacturerId { get; set; }

        /// <summary>
        ///     Set or get the MAC address.
        /// </summary>
        public PhysicalAddress MacAddress { get; set; }

        /// <summary>
        ///     Set or get the preferred address to open a bus with this interface
        /// </summary>
        public Knx.Bus.Common.IndividualAddress? PreferredAddressToOpen { get; set; }



        /// <summary>
        ///     Set or get the Buscu Interface Type concerned.
        /// </summary>
        public DisplayConnectionInterfaceType Type { get; set; }

        /// <summary>
        ///     Set or get the Bus object.
        /// </summary>
        public Knx.Falcon.Sdk.Bus Bus { get; set; }

        /// <summary>
        ///     Set or get the multicast address.
        /// </summary>
        public IPAddress MulticastAddress { get; internal set; }

        /// <summary>
        ///     Set or get the local address.
        /// </summary>
        public string LocalAddress { get; internal set; }

        /// <summary>
        ///     Set or get weather of this device interface is a user interface.
        /// </summary>
        public bool IsUserInterface { get; set; }

        /// <summary>
        ///     Set or get the name of this interface
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                // The change notification is raised only when the value actually differs. The same
                // rule applies in every setter below.
                if (this.name != value)
                {
                    this.name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        ///     Set or get the individual address.
        /// </summary>
        public Knx.Bus.Common.IndividualAddress IndividualAddress
        {
            get
            {
                return this.individualAddress;
            }

            set
            {
                if (this.individualAddress != value)
                {
                    this.individualAddress = value;
                    this.OnPropertyChanged("IndividualAddress");
                }
            }
        }

        /// <summary>
        ///     Set or get the address.
        /// </summary>
        public string Address
        {
            // Holds the individual address text for USB entries, which may be null, and the IP
            // text for Ethernet entries.
            get
            {
                return this.address;
            }

            set
            {
                if (this.address != value)
                {
                    this.address = value;
                    this.OnPropertyChanged("Address");
                }
            }
        }

        /// <summary>
        ///     Set or get the port.
        /// </summary>
        public ushort Port
        {
            get
            {
                return this.port;
            }

            set
            {
                if (this.port != value)
                {
                    this.port = value;
                    this.OnPropertyChanged("Port");
                }
            }
        }

        /// <summary>
        ///     Set or get the passerelle is using nat.
        /// </summary>
        public bool UseNat
        {
            get
            {
                return this.useNat;
            }

            set
            {
                if (this.useNat != value)
                {
                    this.useNat = value;
                    this.OnPropertyChanged("UseNat");
                }
            }
        }

        /// <summary>
        ///     Set or get the server address.
        /// </summary>
        public string Server
        {
            get
            {
                return this.server;
            }

            set
            {
                if (this.server != value)
                {
                    this.server = value;
                    this.OnPropertyChanged("Server");
                }
            }
        }

        /// <summary>
        ///     Set or get the connextion string
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        ///     Set or get weather this interface is selected.
        /// </summary>
        public bool IsSelected { get; set; }

        public DisplayConnectionInterface(IFalconHelper falconHelper)
        {
            this.falconHelper = falconHelper;
        }

        /// <summary>
        /// Ethernet entries, and entries already at "1.1.255", return false without opening a bus,
        /// so false means either skipped or failed. The literal must match the address written in
        /// FalconHelper.SetIndividualAddress; otherwise the write is repeated on every call.
        /// </summary>
        public bool SetIndividualAddress()
        {
            return Type != DisplayConnectionInterfaceType.Ethernet && Address != "1.1.255" && falconHelper.SetIndividualAddress(this);
        }
    }
}
