using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities
{
    /// <summary>
    /// Static utility class making the loading of all functionnal blocks electrical properties. 
    /// </summary>
    [Serializable()]
    public sealed class ElectricalPropertyLoader
    {
        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        private ElectricalPropertyLoader()
        {
        }
        #endregion //Constructors

        #region Methods
        /// <summary>
        /// Cache functionnal blocks electrical properties, to accelerate the 
        /// net interface drawing.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.Connection", Justification = "Instantiate for caching purpose")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.DistributionBlock", Justification = "Instantiate for caching purpose")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.InterconnectionBlock", Justification = "Instantiate for caching purpose")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.LoadBlock", Justification = "Instantiate for caching purpose")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.LVTransformerBlock", Justification = "Instantiate for caching purpose")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks.SourceBlock", Justification = "Instantiate for caching purpose")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Connection", Justification = "Instantiate for caching purpose")]
        public static void CacheFunctionalBlocksProperties()
        {
            Logging.Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalTopology.Utilities.ElectricalPropertyLoader : CacheFunctionalBlocksProperties() -> start");
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            // Each construction is done only to fill per-type property caches; the objects
            // themselves are discarded.
            ElectricalNetwork.CreateElectricalNetwork();
            new Connection();
            new DistributionBlock();

            // One block of each kind is built for every WiringSystemChoice value, so each wiring
            // variant's properties are cached.
            foreach (WiringSystemChoice wsc in Enum.GetValues(typeof(WiringSystemChoice)))
            {
                new SourceBlock(wsc);
                new InterconnectionBlock(wsc);
                new LoadBlock(wsc);
                new LVTransformerBlock(wsc);
            }
            watch.Stop();

            long timeMs = watch.ElapsedMilliseconds;
            // The elapsed time is logged so the cost of loading can be tracked.
            Logging.Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalTopology.Utilities.ElectricalPropertyLoader : CacheFunctionalBlocksProperties() -> stop : " + timeMs + " ms");
        }
        #endregion //Methods
    }
}
