using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// One entry of the report's sorted cable list (tag ListNetCableSorted): the network cable and
    /// its displayed name, so a template reaches any cable property through the NetCable path.
    /// </summary>
    public class NetCableSorted
    {
        public NetCableSorted(NetCable netCable)
        {
            NetCable = netCable;
        }

        public NetCable NetCable { get; private set; }

        public String Name
        {
            get { return NetCable.Name.DisplayedValue; }
        }
    }

    /// <summary>
    /// Finder of the report's component lists.
    /// </summary>
    internal static class ElectricalComponentFinder
    {
        /// <summary>
        /// The cables of the given items, ordered by their displayed name.
        /// </summary>
        public static IList<NetCableSorted> GetListCableSorted(List<NetworkItem> networkItems)
        {
            return networkItems.OfType<NetCable>()
                .Select(netCable => new NetCableSorted(netCable))
                .OrderBy(netCableSorted => netCableSorted.Name, StringComparer.CurrentCulture)
                .ToList();
        }
    }
}
