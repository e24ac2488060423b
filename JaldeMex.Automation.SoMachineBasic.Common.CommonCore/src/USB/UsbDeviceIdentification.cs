using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.USB
{
    /// <summary>
    /// The USB vendor and product ids of the controllers.
    /// </summary>
    public static class UsbDeviceIdentification
    {
        public const int VendorId = 0x16DE;

        public static readonly Tuple<int, int> M221Controller = Tuple.Create(VendorId, 0x0221);

        public static readonly Tuple<int, int> Me100Controller = Tuple.Create(VendorId, 0x0100);

        public static readonly Tuple<int, int> Me200Controller = Tuple.Create(VendorId, 0x0200);
    }
}
