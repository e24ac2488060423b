/*
 * Finds KNX connection interfaces and wraps each one in a DisplayConnectionInterface that points
 * back to this helper. USB devices come from the Falcon SDK USB enumerator, and KNXnet/IP devices
 * come from a three-second network discovery. Both lookups return null instead of throwing when
 * they fail, and an empty list when nothing is found. SetIndividualAddress is reached through
 * DisplayConnectionInterface.SetIndividualAddress. It opens a short-lived bus on the USB connector
 * parameters and writes the local address 1.1.255. CloseBus releases a bus that callers have
 * stored on an interface.
 */
namespace JaldeMex.Omega.Services.Standalone.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.NetworkInformation;
    using NLog;
    using JaldeMex.Omega.Services.Standalone.EtsManagement;

    class FalconHelper : IFalconHelper
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public List<DisplayConnectionInterface> EnumerateUsbDevices()
        {
            try
            {
                var cis = new List<DisplayConnectionInterface>();

                // Begin and End are called back to back, so this call blocks until the USB
                // enumeration has finished.
                var ucps =
                    Knx.Falcon.Sdk.UsbDeviceEnumerator.EndGetAvailableInterfaces(
                        Knx.Falcon.Sdk.UsbDeviceEnumerator.BeginGetAvailableInterfaces());
                foreach (var ucp in ucps)
                {
                    // Passing this lets the interface call back into SetIndividualAddress later.
                    var ci = new DisplayConnectionInterface(this)
                    {
                        Type = DisplayConnectionInterfaceType.USB,
                        Name = ucp.Name
                    };
                    // When there is no preferred address, Address stays null, and the check below
                    // depends on that.
                    if (ucp.PreferredAddressToOpen != null)
                    {
                        ci.Address = ucp.PreferredAddressToOpen.ToString();
                    }

                    ci.PreferredAddressToOpen = ucp.PreferredAddressToOpen;
                    ci.KnxManufacturerId = ucp.KnxManufacturerId;
                    ci.DevicePath = ucp.DevicePath;
                    ci.UsbConnectorParameters = ucp;
                    // A device with a missing or 0.0.0 address is still added to the list; callers
                    // learn about the problem only through Error.
                    if (ci.Address == null)
                    {
                        ci.Error = Resources.Resources_StandAlone.txtErrorUsbNoAddress;
                    }
                    else if (ci.Address == "0.0.0")
                    {
                        ci.Error = Resources.Resources_StandAlone.txtErrorUsbZeroAddress;
                    }

                    cis.Add(ci);
                }

                return cis;
            }
            catch (Exception e)
            {
                logger.Error("error while going through usb interfaces" + e.ToString());
                // On failure this returns null, not an empty list, so callers must handle both
                // results.
                return null;
            }
        }

        public List<DisplayConnectionInterface> GetEthernetDevices()
        {
            try
            {
                var cis = new List<DisplayConnectionInterface>();

                //Define allowed network interface type
                var allowedNetworkInterfaceType = 0;
                // Only adapters whose status is Up are counted; any other adapter adds nothing to
                // the mask.
                var nics = NetworkInterface.GetAllNetworkInterfaces();
                if (nics != null && nics.Length > 0)
                {
                    foreach (var adapter in nics)
                    {
                        if (adapter.OperationalStatus == OperationalStatus.Up)
                        {
                            switch (adapter.NetworkInterfaceType)
                            {
                                case NetworkInterfaceType.Ethernet:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 4; //4 = 0100 (KnxNetIp / Ethernet)
                                    break;
                                case NetworkInterfaceType.Ppp:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 16; //16 =10000 (PPPoE)
                                    break;
                                case NetworkInterfaceType.Ethernet3Megabit:
                                case NetworkInterfaceType.FastEthernetT:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 4; //4 = 0100 (KnxNetIp / Ethernet)
                                    break;
                                case NetworkInterfaceType.FastEthernetFx:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 4; //4 = 0100 (KnxNetIp / Ethernet)
                                    break;
                                case NetworkInterfaceType.Wireless80211:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 8; //8 = 01000 (KnxNetIpWifi)
                                    break;
                                case NetworkInterfaceType.GigabitEthernet:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 4; //4 = 0100 (KnxNetIp / Ethernet)
                                    break;
                                case NetworkInterfaceType.Wman:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 8; //8 = 01000 (KnxNetIpWifi)
                                    break;
                                case NetworkInterfaceType.Wwanpp:
                                case NetworkInterfaceType.Wwanpp2:
                                    allowedNetworkInterfaceType = allowedNetworkInterfaceType | 16; //16 = 10000 (PPPoE)
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }

                // The mask is only tested for being non-zero. Discovery itself always uses
                // AdapterTypes.All, whichever bits are set. With no Up adapter of a listed type,
                // the method returns an empty list without any discovery.
                if (allowedNetworkInterfaceType > 0)
                {
                    var dClient =
                        new Knx.Falcon.Sdk.DiscoveryClient(
                            Knx.Bus.Common.KnxIp.AdapterTypes.All);
                    // Discovery runs for three seconds. The progress callback only logs each
                    // device as it is found; the results are collected from EndDiscover.
                    var iar = dClient.BeginDiscover(
                        TimeSpan.FromSeconds(3),
                        progress =>
                        {
                            if (progress.Info != null)
                            {
                                logger.Info(string.Format("Device detected: {0}", progress.Info.IndividualAddress));
                            }
                        });

                    // EndDiscover blocks until the three-second discovery window has closed, then
                    // returns every device that answered.
                    var finishedRouters = dClient.EndDiscover(iar);
                    foreach (var finishedRouter in finishedRouters)
                    {
                        var ci = new DisplayConnectionInterface(this)
                        {
                            Name = finishedRouter.FriendlyName,
                        };
                        // Without an IP address, both Address and Server stay null, while
                        // IpAddress below is still copied as null.
                        if (finishedRouter.IpAddress != null)
                        {
                            ci.Address = finishedRouter.IpAddress.ToString();

                            ci.Server = finishedRouter.IpAddress.ToString();
                        }

                        ci.IndividualAddress = finishedRouter.IndividualAddress;
                        ci.MulticastAddress = finishedRouter.MulticastAddress;
                        ci.IpAddress = finishedRouter.IpAddress;
                        ci.MacAddress = finishedRouter.MacAddress;
                        ci.LocalAddress = finishedRouter.LocalAddress.ToString();
                        ci.Port = finishedRouter.IpPort;
                        // Type is set to Ethernet, which makes
                        // DisplayConnectionInterface.SetIndividualAddress return false without
                        // calling back into this helper.
                        ci.Type = DisplayConnectionInterfaceType.Ethernet;
                        cis.Add(ci);
                    }
                }

                return cis;
            }
            catch (Exception e)
            {
                logger.Error("error while going through ethernet interfaces" + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Receives the interface that calls it. Only its UsbConnectorParameters are used, so this
        /// works only for interfaces created by EnumerateUsbDevices.
        /// </summary>
        public bool SetIndividualAddress(DisplayConnectionInterface connectionInterface)
        {
            try
            {
                // The using block disposes the temporary bus on both the success path and the
                // exception path.
                using (var bus = new Knx.Falcon.Sdk.Bus(connectionInterface.UsbConnectorParameters))
                {
                    bus.Connect();
                    // The current local configuration is read first, so that only its Address
                    // changes when it is written back.
                    var localConfiguration = bus.GetLocalConfiguration();
                    localConfiguration.Address = new Knx.Bus.Common.IndividualAddress("1.1.255");
                    bus.SetLocalConfiguration(localConfiguration);
                    // The shared preferred address is updated only after SetLocalConfiguration has
                    // succeeded; if the write throws, it keeps its old value.
                    EtsManager.CurrentPreferredAddressToOpen = "1.1.255";
                    return true;
                }
            }
            catch (Exception e)
            {
                logger.Error("error in set local conf in ets Param" + e.ToString());
                // Any connect, read or write failure is logged and reported as false.
                return false;
            }
        }

        public void CloseBus(DisplayConnectionInterface selectedInterface)
        {
            // Does nothing when no interface is selected or no bus has been opened on it.
            // Otherwise it disconnects before disposing.
            if (selectedInterface != null && selectedInterface.Bus != null)
            {
                selectedInterface.Bus.Disconnect();
                selectedInterface.Bus.Dispose();
            }
        }
    }
}
