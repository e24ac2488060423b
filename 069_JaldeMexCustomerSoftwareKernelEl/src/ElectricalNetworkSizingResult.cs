using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    // Not written yet (069 in progress): only the name, so the callers' remaining gaps show.
    public class ElectricalNetworkSizingResult
    {
    }
}
