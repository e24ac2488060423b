/*
 * Collects every descriptor reference used by a device tree by walking each device's interfaces
 * and their devices recursively, depth first, then removing repeats.
 */
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary></summary>
    public static class CommonDeviceHelper
    {
        /// <summary></summary>
        public static IEnumerable<IDeviceReference> GetUsedDeviceReferences(ICommonDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            var usedReferences = new List<IDeviceReference>();

            // The device's own reference is added before its children's references, so it comes
            // first in the result.
            usedReferences.Add(device.Reference);

            foreach (var interf in device.Interfaces)
            {
                foreach (var subDevice in interf.Devices)
                {
                    usedReferences.AddRange(GetUsedDeviceReferences(subDevice));
                }
            }

            // Distinct uses IDeviceReference equality. For DeviceReference, matching type, ID and
            // version count as one entry. The first occurrence is kept.
            return usedReferences.Distinct();
        }
    }
}
