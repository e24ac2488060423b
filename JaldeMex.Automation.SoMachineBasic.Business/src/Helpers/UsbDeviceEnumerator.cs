using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Lists the controllers plugged in over USB.
    /// </summary>
    public static class UsbDeviceEnumerator
    {
        /// <summary>
        /// The plugged-in devices whose (vendor id, product id) is one of the given pairs.
        /// </summary>
        public static List<UsbCpuViewModel> ListAvailable(List<Tuple<int, int>> productsToSearch)
        {
            lock (ControllerDevice.ControllerDevice.Attached)
            {
                return ControllerDevice.ControllerDevice.Attached
                    .Where(device => productsToSearch.Contains(Tuple.Create(device.VendorId, device.ProductId)))
                    .Select(device => new UsbCpuViewModel(device.Key))
                    .ToList();
            }
        }
    }
}
