using System.Diagnostics;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities
{
    /// <summary>
    /// Main class used to perform couple of operations allowing a first call of the electrical browersing engine
    /// </summary>
    public sealed class ElectricalPropertyLoader
    {

        /// <summary>
        /// The constructor is private and every member is static, so the class is never
        /// instantiated; it only forces type loading ahead of the first design run.
        /// </summary>
        private ElectricalPropertyLoader()
        {
        }

        /// <summary>
        /// Create a wish in order to put the static attributes in cache memory
        /// </summary>
        public static void CacheWishesProperties()
        {
            // Start and stop lines frame each pass so the log shows how long preloading took for
            // each family of types.
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalSolution.Utilities.ElectricalPropertyLoader : CacheWishesProperties() -> start");

            // The stopwatch measures only the construction below, which is where static fields and
            // type initializers run on first use.
            Stopwatch watch = Stopwatch.StartNew();

            // Constructing one instance is what triggers the static initialization of the wish
            // types; the object itself is not kept.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes.CableSolutionWishes cableSolutionWishes = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes.CableSolutionWishes();
            // Concatenating the object into the message calls its ToString, so that override also
            // runs once here.
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Wishes created : " + cableSolutionWishes);
            // Clearing the reference shows that only the side effect of construction is wanted;
            // the instance is left for the garbage collector.
            cableSolutionWishes = null;

            watch.Stop();
            // The stop message names ElectricalTopology rather than ElectricalSolution; anyone
            // searching the log for this class must look for both prefixes.
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalTopology.Utilities.ElectricalPropertyLoader : CacheWishesProperties() -> stop : " + watch.ElapsedMilliseconds + " ms");
        }

        /// <summary>
        /// Create a device in order to put the static attributes in cache memory
        /// </summary>
        public static void CacheDevicesProperties()
        {
            // This pass touches each concrete device type once so that their shared static data is
            // built before any design run needs it.
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalSolution.Utilities.ElectricalPropertyLoader : CacheDevicesProperties() -> start");

            Stopwatch watch = Stopwatch.StartNew();

            // Each variable is typed as the Device base, so the base type's static initialization
            // is also triggered by the first constructor call here.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices.Device circuitBreackerDevice = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices.CircuitBreakerDevice();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Device created : " + circuitBreackerDevice);
            
            // Each device type has its own static state, so every concrete type that should be
            // warm needs its own construction line.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices.Device fuseCombinationUnitDevice = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices.FuseCombinationUnitDevice();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Device created : " + fuseCombinationUnitDevice);

            // A device type left out of this list is initialized lazily on first use instead, and
            // that cost then falls on the first design run.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices.Device tripUnitDevice = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices.TripUnitDevice();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Device created : " + tripUnitDevice);

            watch.Stop();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalTopology.Utilities.ElectricalPropertyLoader : CacheDevicesProperties() -> stop : " + watch.ElapsedMilliseconds + " ms");
        }

        /// <summary>
        /// Create a solution in order to put the static attributes in cache memory
        /// </summary>
        public static void CacheSolutionsProperties()
        {
            // Both the neutral solution types and the transformer solution from the general
            // namespace are preloaded in this pass.
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalSolution.Utilities.ElectricalPropertyLoader : CacheSolutionsProperties() -> start");

            Stopwatch watch = Stopwatch.StartNew();

            // Construction warms the Solution base and CableSolution; the instance is dropped when
            // the method returns.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Solution cableSolution = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CableSolution();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Solution created : " + cableSolution);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Solution circuitBreackerSolution = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Solution created : " + circuitBreackerSolution);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Solution fuseCombinationUnitSolution = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.FuseCombinationUnitSolution();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Solution created : " + fuseCombinationUnitSolution);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Solution switchSolution = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.SwitchSolution();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Solution created : " + switchSolution);

            // TransformerSolution lives outside the Neutral namespace, so moving or renaming
            // either namespace changes which types are warmed here.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Solution transformerSolution = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.TransformerSolution();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "Solution created : " + transformerSolution);

            watch.Stop();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalTopology.Utilities.ElectricalPropertyLoader : CacheSolutionsProperties() -> stop : " + watch.ElapsedMilliseconds + " ms");
        }

        /// <summary>
        /// Create a displayResult in order to put the static attributes in cache memory
        /// </summary>
        public static void CacheDisplayResultProperties()
        {
            // This is the largest pass, with one construction for each display result type the
            // engine can show.
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalSolution.Utilities.ElectricalPropertyLoader : CacheDisplayResultProperties() -> start");

            Stopwatch watch = Stopwatch.StartNew();

            // Types from the Neutral sub-namespace and from the general namespace are mixed in
            // this list; keep the two groups in step when a display result type is added.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult bTSDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.BtsDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + bTSDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult busBarDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.BusbarDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + busBarDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult cableDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CableDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + cableDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult circuitBreackerDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CircuitBreakerDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + circuitBreackerDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult distributedConstantDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DistributedConstantDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + distributedConstantDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult distributionBTSDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.DistributionBtsDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + distributionBTSDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult lightingBTSDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LightingBtsDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + lightingBTSDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult hVNetworkFeederDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.HVNetworkFeederDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + hVNetworkFeederDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult loadDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + loadDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult lvlvTransformerDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.LVLVTransformerDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + lvlvTransformerDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult lVNetworkFeederDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LVNetworkFeederDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + lVNetworkFeederDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult lVSwitchBoardDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.LVSwitchBoardDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + lVSwitchBoardDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult rCDDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.RcdDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + rCDDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult modularContactorDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.ModularContactorDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + modularContactorDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult switchDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.SwitchDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + switchDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult synchronousGeneratorDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.SynchronousGeneratorDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + synchronousGeneratorDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult transformerDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.TransformerDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + transformerDisplayResult);
                        
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult capacitorDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.CapacitorDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + capacitorDisplayResult);
            
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.DisplayResult upsDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.UpsDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "DisplayResult created : " + upsDisplayResult);

            // The last two entries derive from ExploitationModeDisplayResult rather than
            // DisplayResult, so they warm a separate base type.
            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.ExploitationModeDisplayResult exploitationModeCableDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.ExploitationModeCableDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ExploitationModeDisplayResult created : " + exploitationModeCableDisplayResult);

            JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.ExploitationModeDisplayResult exploitationModeCircuitBreakerDisplayResult = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.ExploitationModeCircuitBreakerDisplayResult();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ExploitationModeDisplayResult created : " + exploitationModeCircuitBreakerDisplayResult);

            watch.Stop();
            Log4NetLogger.Info(typeof(ElectricalPropertyLoader), "ElectricalTopology.Utilities.ElectricalPropertyLoader : CacheDisplayResultProperties() -> stop : " + watch.ElapsedMilliseconds + " ms");
        }
    }
}
