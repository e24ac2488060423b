/*
 * Formats an IEEE address for display by splitting a 16-character string into four upper-cased
 * groups of four, e.g. "0011223344aabbcc" becomes "0011 2233 44AA BBCC"; null and other lengths
 * pass through unchanged.
 */
using System;

namespace JaldeMex.Omega.Zigbee.UI.Devices
{
    public static class ZigbeeHelper
    {
        public static string FormatIeeeAddress(string ieeeAddress)
        {
            if (ieeeAddress == null)
            {
                return null;
            }

            if (ieeeAddress.Length == 16)
            {
                return ieeeAddress.Substring(0, 4).ToUpper() + " " + ieeeAddress.Substring(4, 4).ToUpper() + " " + ieeeAddress.Substring(8, 4).ToUpper() + " " + ieeeAddress.Substring(12, 4).ToUpper();
            }

            return ieeeAddress;
        }
    }
}
