using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Listeners set IsSolutionValid; it defaults to false unless a handler assigns true.
    /// </summary>
    public class SolutionValidityEventArgs : EventArgs
    {
        //Return true if you think the given solution is valid
        public Boolean IsSolutionValid { get; set; }
        
	}
}
