// Stand-in for the controller device (a small PLC reached over USB or Ethernet), which is not
// rebuilt: it holds memory bits and words, a project image, a firmware version and the
// application password, so that the transfer tool's download, upload, backup, restore and
// update really move data. The attached devices live in this process only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ControllerDevice
{
    public class ControllerDevice
    {
        private static readonly List<ControllerDevice> attached = new List<ControllerDevice>();

        /// <summary>
        /// One controller is plugged in over USB from the start: vendor 0x16DE, product 0x0221,
        /// 512 memory bits, 2000 memory words, no program, not protected, stopped.
        /// </summary>
        static ControllerDevice()
        {
            attached.Add(new ControllerDevice("USB#VID_16DE&PID_0221#M221", 0x16DE, 0x0221, null, 512, 2000));
        }

        public ControllerDevice(string key, int vendorId, int productId, string ipAddress, int bitCount, int wordCount)
        {
            Key = key;
            VendorId = vendorId;
            ProductId = productId;
            IpAddress = ipAddress;
            Bits = new bool[bitCount];
            Words = new short[wordCount];
            ProjectImage = new byte[0];
            FirmwareVersion = string.Empty;
        }

        /// <summary>Devices currently plugged in (USB) or on the network (Ethernet).</summary>
        public static IList<ControllerDevice> Attached
        {
            get { return attached; }
        }

        public string Key { get; private set; }

        public int VendorId { get; private set; }

        public int ProductId { get; private set; }

        public string IpAddress { get; set; }

        public bool[] Bits { get; private set; }

        public short[] Words { get; private set; }

        public byte[] ProjectImage { get; set; }

        public string FirmwareVersion { get; set; }

        /// <summary>Null while the application is not protected.</summary>
        public string ApplicationPassword { get; set; }

        public bool IsRunning { get; set; }

        public bool IsConnected { get; private set; }

        public static ControllerDevice Find(Func<ControllerDevice, bool> match)
        {
            lock (attached)
            {
                return attached.FirstOrDefault(match);
            }
        }

        public void Connect()
        {
            if (!attached.Contains(this))
            {
                throw new InvalidOperationException("Device " + Key + " is not attached");
            }
            IsConnected = true;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        private void CheckConnected()
        {
            if (!IsConnected)
            {
                throw new InvalidOperationException("Device " + Key + " is not connected");
            }
        }

        public bool ReadBit(int address)
        {
            CheckConnected();
            return Bits[address];
        }

        public void WriteBit(int address, bool value)
        {
            CheckConnected();
            Bits[address] = value;
        }

        public short ReadWord(int address)
        {
            CheckConnected();
            return Words[address];
        }

        public void WriteWord(int address, short value)
        {
            CheckConnected();
            Words[address] = value;
        }

        public byte[] ReadProjectImage()
        {
            CheckConnected();
            return (byte[])ProjectImage.Clone();
        }

        public void WriteProjectImage(byte[] image)
        {
            CheckConnected();
            if (IsRunning)
            {
                throw new InvalidOperationException("Controller is running");
            }
            ProjectImage = (byte[])image.Clone();
        }

        public void WriteFirmware(string version)
        {
            CheckConnected();
            if (IsRunning)
            {
                throw new InvalidOperationException("Controller is running");
            }
            FirmwareVersion = version;
            ProjectImage = new byte[0];
        }
    }
}
