using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    /// <summary>
    /// Making capacities of a carrier, keyed by FuseCarrierOfferMainData.BuildFuseIcmKey, in the
    /// order they were read.
    /// </summary>
    public class VoltageIcmDictionary : Dictionary<string, FuseCarrierVoltageIcm>
    {
        /// <summary>
        /// Icm of the first entry whose voltage range holds the voltage and which withstands the
        /// peak current, 0 when there is none.
        /// </summary>
        public double GetFirstIcmWith(double voltage, double ipCurrent)
        {
            return this.Values.Where(icm => icm.VoltageMin <= voltage && icm.VoltageMax >= voltage && icm.Icm >= ipCurrent)
                       .Select(icm => icm.Icm).FirstOrDefault();
        }
    }
}
