using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Types of electrical source
    /// </summary>
    [Serializable()]
    public enum SourceChoice
    {
        /// <summary>
        /// LV network feeder
        /// </summary>
        LVNetworkFeeder,
        /// <summary>
        /// HV fuse transformer
        /// </summary>
        HVFuseTransformer,
        /// <summary>
        /// HV circuit breaker transformer
        /// </summary>
        HVCircuitBreakerTransformer,
        /// <summary>
        /// Generator
        /// </summary>
        Generator,
        HVFeederMVFeeder,
        HVFeederMVTransfo,
        LvFeeder,
        LvUtility = 7,
        Utility = 8,
        OnlyTransformer = 9
    }
}
