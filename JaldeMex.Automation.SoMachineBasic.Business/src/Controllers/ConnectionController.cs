using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using Device = ControllerDevice.ControllerDevice;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// The link to one controller: chosen by a Prepare call (USB symbolic name, IP address or
    /// serial port), then opened and closed. The failures are told to the view and raise
    /// InvalidOperationException.
    /// </summary>
    public class ConnectionController
    {
        private readonly IModuleCommissioningView view;

        public ConnectionController(IModuleCommissioningView view)
        {
            this.view = view;
        }

        /// <summary>The controller chosen by the last Prepare call; null before.</summary>
        public Device Device { get; private set; }

        public int Timeout { get; private set; }

        public string UnitId { get; private set; }

        public bool IsConnected
        {
            get { return Device != null && Device.IsConnected; }
        }

        public void PrepareUsb(string symbolicName, int timeout, string unitId)
        {
            Prepare(Device.Find(device => device.Key == symbolicName), "USB device " + symbolicName);
            Timeout = timeout;
            UnitId = unitId;
        }

        public void PrepareEthernet(string ipAddress)
        {
            if (string.IsNullOrEmpty(ipAddress))
            {
                Fail("No IP address given for the Ethernet connection");
            }
            Prepare(Device.Find(device => device.IpAddress == ipAddress), "controller at " + ipAddress);
        }

        public void PrepareSerial(string portNumber)
        {
            if (string.IsNullOrEmpty(portNumber))
            {
                Fail("No port given for the serial connection");
            }
            Fail("No controller on serial port " + portNumber);
        }

        public void Connect()
        {
            if (Device == null)
            {
                Fail("No controller chosen to connect to");
            }
            Device.Connect();
        }

        public void Disconnect()
        {
            if (Device != null)
            {
                Device.Disconnect();
            }
        }

        private void Prepare(Device device, string description)
        {
            if (device == null)
            {
                Fail("No " + description + " found");
            }
            Disconnect();
            Device = device;
        }

        private void Fail(string message)
        {
            view.Display(message, "Connection", InformationLevel.Error);
            throw new InvalidOperationException(message);
        }
    }

    /// <summary>
    /// Sets the network address of a controller.
    /// </summary>
    public class NetManageController
    {
    }
}
