using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public abstract class KernelFunctionalBlockStorage
    {
        #region attributes

        private Collection<FromToConnection> fromToConnectedBlocks = new Collection<FromToConnection>();

        private Collection<FunctionalBlockCopy> copiedFunctionalBlockCopies = new Collection<FunctionalBlockCopy>();

        private Dictionary<Guid, Guid> associatedFunctionalBlockIds = new Dictionary<Guid, Guid>();

        private Dictionary<Guid, Guid> associatedElectricalNetworkComponentIds = new Dictionary<Guid, Guid>();

        #endregion

        #region properties

        public Dictionary<Guid, Guid> AssociatedFunctionalBlockIds
        {
            get
            {
                return this.associatedFunctionalBlockIds;
            }
        }

        public Dictionary<Guid, Guid> AssociatedElectricalNetworkComponentIds
        {
            get
            {
                return this.associatedElectricalNetworkComponentIds;
            }
        }

        public Collection<FromToConnection> FromToConnectedBlocks
        {
            get
            {
                return this.fromToConnectedBlocks;
            }
        }

        public Collection<FunctionalBlockCopy> CopiedFunctionalBlockCopies
        {
            get
            {
                return this.copiedFunctionalBlockCopies;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Keep blocks information.
        /// </summary>
        /// <param name="functionalBlockToCopy">The functional block to copy.</param>
        internal virtual void KeepBlocks(Collection<FunctionalBlock> functionalBlockToCopy)
        {
            // Each selected block is kept as a separate copy; calling this again without Clear
            // appends to the existing copies.
            foreach (FunctionalBlock blockToCopy in functionalBlockToCopy)
            {
                FunctionalBlockCopy copy = new FunctionalBlockCopy(blockToCopy);

                this.copiedFunctionalBlockCopies.Add(copy);
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        internal abstract void Clear();

        /// <summary>
        /// Gets the electrical property copies.
        /// </summary>
        /// <param name="sourceIHasElectricalProperty">Source object as IHasElectricalProperty.</param>
        /// <returns>The collection of electrical property copies.</returns>
        internal static Dictionary<String, ElectricalPropertyCopy> GetElectricalPropertyCopies(IHasElectricalProperty sourceIHasElectricalProperty)
        {
            return GetElectricalPropertyCopies(sourceIHasElectricalProperty, false);
        }

        /// <summary>
        /// Gets the electrical property copies.
        /// </summary>
        /// <param name="sourceIHasElectricalProperty">Source object as IHasElectricalProperty.</param>
        /// <param name="forceCopy">If true, the property is copied even if it doesn't have the PastedProperty attribute</param>
        /// <returns>The collection of electrical property copies.</returns>
        internal static Dictionary<String, ElectricalPropertyCopy> GetElectricalPropertyCopies(IHasElectricalProperty sourceIHasElectricalProperty, bool forceCopy)
        {
            Dictionary<String, ElectricalPropertyCopy> electricalPropertyCopies =
                new Dictionary<String, ElectricalPropertyCopy>();

            // Only public instance properties are inspected, as GetProperties() returns no others.
            foreach (PropertyInfo sourceInfo in sourceIHasElectricalProperty.GetType().GetProperties())
            {
                bool mustBeCopied = false;
                Object[] customAttributes = sourceInfo.GetCustomAttributes(true);
                if (!forceCopy)
                {
                    foreach (Object customAttribute in customAttributes)
                    {
                        if (customAttribute is PastedPropertyAttribute)
                        {
                            mustBeCopied = true;
                            break;
                        }
                    }
                }
                else
                {
                    mustBeCopied = true;
                }
                // Only properties whose type derives from ElectricalProperty and whose value has a
                // key are kept; the key is the lookup used when pasting.
                if (mustBeCopied && KernelController.IsDerivedFromElectricalProperty(sourceInfo.PropertyType))
                {
                    ElectricalProperty sourceElectricalProperty = sourceInfo.GetValue(sourceIHasElectricalProperty, null) as ElectricalProperty;
                    if (sourceElectricalProperty != null && sourceElectricalProperty.Key != null)
                    {
                        // Add throws when two properties of the object return the same key.
                        electricalPropertyCopies.Add(sourceElectricalProperty.Key, new ElectricalPropertyCopy(sourceElectricalProperty));
                    }
                }
            }
            return electricalPropertyCopies;
        }

        /// <summary>
        /// Clone the object given
        /// </summary>
        /// <typeparam name="T">The type of the object to clone</typeparam>
        /// <param name="RealObject">The object to clone</param>
        /// <returns>The cloned object</returns>
        public static T Clone<T>(T RealObject)
        {
            // Null is returned as is, because BinaryFormatter cannot serialize it. Any non-null
            // object must be marked serializable throughout its graph, or Serialize throws.
            if (RealObject == null)
            {
                return RealObject;
            }
            using (Stream objectStream = new MemoryStream())
            {
                IFormatter formatter = new BinaryFormatter { SurrogateSelector = JaldeMex.CustomerSoftware.Kernel.Project.TypeSerializationSurrogate.CreateSelector() };
                formatter.Serialize(objectStream, RealObject);
                // The stream is rewound so Deserialize reads from the bytes just written instead
                // of the end of the stream.
                objectStream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(objectStream);
            }
        }

        /// <summary>
        /// Keeps the block and component references.
        /// </summary>
        /// <param name="sourceFunctionalBlock">The source functional block.</param>
        /// <param name="destinationFunctionalBlock">The destination functional block.</param>
        public void KeepBlockAndComponentReferences(FunctionalBlockCopy sourceFunctionalBlock, FunctionalBlock destinationFunctionalBlock, bool calledOnUseCaseCopyPaste = false)
        {
            // Adds functional block association basing on their respective guids
            this.AssociatedFunctionalBlockIds.Add(sourceFunctionalBlock.FunctionalBlockCopyGuid, destinationFunctionalBlock.Id);

            // Convert collections to array to avoid "collection changed" exception when modifying a collection
            ElectricalNetworkComponentCopy[] electricalNetworkComponentCopyToApplyProperty = new ElectricalNetworkComponentCopy[sourceFunctionalBlock.InnerElectricalNetworkComponentToCopy.Count];
            // SortedElectricalComponents() is called twice here and must return the same count and
            // order both times, or CopyTo would overflow the array.
            ElectricalNetworkComponent[] sortedElectricalNetworkComponentToCopy = new ElectricalNetworkComponent[destinationFunctionalBlock.SortedElectricalComponents().Count];

            sourceFunctionalBlock.InnerElectricalNetworkComponentToCopy.CopyTo(electricalNetworkComponentCopyToApplyProperty, 0);
            destinationFunctionalBlock.SortedElectricalComponents().CopyTo(sortedElectricalNetworkComponentToCopy, 0);

            // If anything wrong happened : chosen functional block is different from the one added in the functional bay functional chain 
            // => don't copy component from source to destination block
            if (electricalNetworkComponentCopyToApplyProperty.Length > sortedElectricalNetworkComponentToCopy.Length)
            {
                int offset = 0;
                for (int i = 0; i < sortedElectricalNetworkComponentToCopy.Length; i++)
                {
                    if (electricalNetworkComponentCopyToApplyProperty[i + offset].ElectricalNetworkComponentType == sortedElectricalNetworkComponentToCopy[i].ElectricalNetworkComponentType)
                    {
                        // Dictionary.Add throws on a repeated source component guid, which can
                        // happen when two destination slots are paired to the same source entry.
                        this.AssociatedElectricalNetworkComponentIds.Add(
                            electricalNetworkComponentCopyToApplyProperty[i + offset].InnerElectricalComponentCopy.ElectricalComponentCopyGuid, sortedElectricalNetworkComponentToCopy[i].ElectricalComponent.Id);
                        // Phase connection is carried only during a plain copy and paste; other
                        // callers only record the id mapping.
                        if (calledOnUseCaseCopyPaste)
                        {
                            sortedElectricalNetworkComponentToCopy[i].PhaseConnection = electricalNetworkComponentCopyToApplyProperty[i + offset].PhaseConnection;
                        }
                    }
                    else
                    {
                        offset = 1;
                        // Relies on the source having at least one more entry than the
                        // destination, so i + 1 stays inside the source array.
                        this.AssociatedElectricalNetworkComponentIds.Add(
                            electricalNetworkComponentCopyToApplyProperty[i + 1].InnerElectricalComponentCopy.ElectricalComponentCopyGuid, sortedElectricalNetworkComponentToCopy[i].ElectricalComponent.Id);
                        if (calledOnUseCaseCopyPaste)
                        {
                            sortedElectricalNetworkComponentToCopy[i].PhaseConnection = electricalNetworkComponentCopyToApplyProperty[i + 1].PhaseConnection;
                        }
                    }
                }
            }
            else if (electricalNetworkComponentCopyToApplyProperty.Length < sortedElectricalNetworkComponentToCopy.Length)
            {
                int offset = 0;
                for (int i = 0; i < electricalNetworkComponentCopyToApplyProperty.Length; i++)
                {
                    if (electricalNetworkComponentCopyToApplyProperty[i].ElectricalNetworkComponentType == sortedElectricalNetworkComponentToCopy[i + offset].ElectricalNetworkComponentType)
                    {
                        this.AssociatedElectricalNetworkComponentIds.Add(
                            electricalNetworkComponentCopyToApplyProperty[i].InnerElectricalComponentCopy.ElectricalComponentCopyGuid, sortedElectricalNetworkComponentToCopy[i + offset].ElectricalComponent.Id);
                        if (calledOnUseCaseCopyPaste)
                        {
                            sortedElectricalNetworkComponentToCopy[i + offset].PhaseConnection = electricalNetworkComponentCopyToApplyProperty[i].PhaseConnection;
                        }
                    }
                    else
                    {
                        offset = 1;
                        this.AssociatedElectricalNetworkComponentIds.Add(
                            electricalNetworkComponentCopyToApplyProperty[i].InnerElectricalComponentCopy.ElectricalComponentCopyGuid, sortedElectricalNetworkComponentToCopy[i + 1].ElectricalComponent.Id);
                        if (calledOnUseCaseCopyPaste)
                        {
                            sortedElectricalNetworkComponentToCopy[i + 1].PhaseConnection = electricalNetworkComponentCopyToApplyProperty[i].PhaseConnection;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < electricalNetworkComponentCopyToApplyProperty.Length; i++)
                {
                    this.AssociatedElectricalNetworkComponentIds.Add(
                        electricalNetworkComponentCopyToApplyProperty[i].InnerElectricalComponentCopy.ElectricalComponentCopyGuid, sortedElectricalNetworkComponentToCopy[i].ElectricalComponent.Id);
                    if (calledOnUseCaseCopyPaste)
                    {
                        sortedElectricalNetworkComponentToCopy[i].PhaseConnection = electricalNetworkComponentCopyToApplyProperty[i].PhaseConnection;
                    }
                }
            }

        }

        /// <summary>
        /// Applies the properties from first block to second block.
        /// </summary>
        /// <param name="sourceFunctionalBlock">The source functional block.</param>
        /// <param name="destinationFunctionalBlock">The destination functional block.</param>
        /// <param name="currentCount">currentCount.</param>
        /// <param name="beforeConnection">beforeConnection.</param>
        public static void ApplyPropertiesFromFirstBlockToSecondBlock(FunctionalBlockCopy sourceFunctionalBlock, FunctionalBlock destinationFunctionalBlock, int currentCount, bool beforeConnection)
        {
            //Get the properties and copy them in the destination element.
            copyElectricalProperties(sourceFunctionalBlock, destinationFunctionalBlock, currentCount, beforeConnection);

            // Convert collections to array to avoid "collection changed" exception when modifying a collection
            ElectricalNetworkComponentCopy[] electricalNetworkComponentCopyToApplyProperty = new ElectricalNetworkComponentCopy[sourceFunctionalBlock.InnerElectricalNetworkComponentToCopy.Count];
            ElectricalNetworkComponent[] sortedElectricalNetworkComponentToCopy = new ElectricalNetworkComponent[destinationFunctionalBlock.SortedElectricalComponents().Count];

            sourceFunctionalBlock.InnerElectricalNetworkComponentToCopy.CopyTo(electricalNetworkComponentCopyToApplyProperty, 0);
            destinationFunctionalBlock.SortedElectricalComponents().CopyTo(sortedElectricalNetworkComponentToCopy, 0);

            // If anything wrong happened : chosen functional block is different from the one added in the functional bay functional chain 
            // => don't copy component from source to destination block
            if (electricalNetworkComponentCopyToApplyProperty.Length > sortedElectricalNetworkComponentToCopy.Length)
            {
                int offset = 0;
                for (int i = 0; i < sortedElectricalNetworkComponentToCopy.Length; i++)
                {
                    if (electricalNetworkComponentCopyToApplyProperty[i + offset].ElectricalNetworkComponentType == sortedElectricalNetworkComponentToCopy[i].ElectricalNetworkComponentType)
                    {
                        ApplyPropertiesFromFirstElectricalComponentToSecondElectricalComponent(electricalNetworkComponentCopyToApplyProperty[i + offset], sortedElectricalNetworkComponentToCopy[i], currentCount, beforeConnection);
                    }
                    else
                    {
                        offset = 1;
                        ApplyPropertiesFromFirstElectricalComponentToSecondElectricalComponent(electricalNetworkComponentCopyToApplyProperty[i + 1], sortedElectricalNetworkComponentToCopy[i], currentCount, beforeConnection);
                    }
                }
            }
            else if (electricalNetworkComponentCopyToApplyProperty.Length < sortedElectricalNetworkComponentToCopy.Length)
            {
                int offset = 0;
                for (int i = 0; i < electricalNetworkComponentCopyToApplyProperty.Length; i++)
                {
                    if (electricalNetworkComponentCopyToApplyProperty[i].ElectricalNetworkComponentType == sortedElectricalNetworkComponentToCopy[i + offset].ElectricalNetworkComponentType)
                    {
                        ApplyPropertiesFromFirstElectricalComponentToSecondElectricalComponent(electricalNetworkComponentCopyToApplyProperty[i], sortedElectricalNetworkComponentToCopy[i + offset], currentCount, beforeConnection);
                    }
                    else
                    {
                        offset = 1;
                        ApplyPropertiesFromFirstElectricalComponentToSecondElectricalComponent(electricalNetworkComponentCopyToApplyProperty[i], sortedElectricalNetworkComponentToCopy[i + 1], currentCount, beforeConnection);
                    }
                }
            }
            else
            {
                for (int i = 0; i < electricalNetworkComponentCopyToApplyProperty.Length; i++)
                {
                    ApplyPropertiesFromFirstElectricalComponentToSecondElectricalComponent(electricalNetworkComponentCopyToApplyProperty[i], sortedElectricalNetworkComponentToCopy[i], currentCount, beforeConnection);
                }
            }

        }

        public static void ApplyPropertiesFromFirstElectricalComponentToSecondElectricalComponent(ElectricalNetworkComponentCopy sourceElectricalNetworkComponentCopy, ElectricalNetworkComponent destinationElectricalNetworkComponent, int currentCount, bool beforeConnection)
        {
            copyElectricalProperties(sourceElectricalNetworkComponentCopy, destinationElectricalNetworkComponent, currentCount, beforeConnection);

            // If destination Electrical network component is a Busbar the NetLVSwitchboard is copied also
            NetBusbar destNetBusbar = destinationElectricalNetworkComponent as NetBusbar;
            if (destNetBusbar != null && destNetBusbar.DefaultBoxComponent != null && sourceElectricalNetworkComponentCopy.NetLvSwitchboardCopy != null)
            {
                copyElectricalProperties(sourceElectricalNetworkComponentCopy.NetLvSwitchboardCopy, destNetBusbar.DefaultBoxComponent as NetLVSwitchboard, currentCount, beforeConnection);
            }

            // Copy sizing information
            if (beforeConnection && destinationElectricalNetworkComponent.DisplayedResult != null && destinationElectricalNetworkComponent.ElectricalNetworkComponentType == sourceElectricalNetworkComponentCopy.ElectricalNetworkComponentType)
            {
                // Copy Result Solution
                destinationElectricalNetworkComponent.CurrentSolution = KernelFunctionalBlockStorage.Clone<Solution>(sourceElectricalNetworkComponentCopy.CurrentSolution);
                // Copy Solution choice type
                destinationElectricalNetworkComponent.SizingResult.SolutionChoiceType = sourceElectricalNetworkComponentCopy.SolutionChoiceType;
                // Copy curve locked if destination is a Circuit Breaker
                CircuitBreakerSizingResult destCbResult = destinationElectricalNetworkComponent.SizingResult as CircuitBreakerSizingResult;
                CircuitBreakerSolution srcCbResult = sourceElectricalNetworkComponentCopy.CurrentSolution as CircuitBreakerSolution;
                if (srcCbResult != null && srcCbResult.SwitchProtectionCurve != null && destCbResult != null)
                {
                    // IsLocked.Value is read without a null check; a protection curve setting with
                    // no lock value throws here.
                    destCbResult.CurveLocked = srcCbResult.SwitchProtectionCurve.ProtectionFunctionSetting.IsLocked.Value;
                }

                // Copy curve locked if destination is an Mv Protection
                MVProtectionSizingResult destMvPrResult = destinationElectricalNetworkComponent.SizingResult as MVProtectionSizingResult;
                MVProtectionSolution srcMvPrResult = sourceElectricalNetworkComponentCopy.CurrentSolution as MVProtectionSolution;
                if (srcMvPrResult != null && srcMvPrResult.RelayCurve != null && destMvPrResult != null)
                {
                    destMvPrResult.CurveLocked = srcMvPrResult.RelayCurve.MVRelayProtectionFunctionSetting.IsLocked.Value;
                }

                IHasRcdResult destinationRcdHasSizingResult = destinationElectricalNetworkComponent as IHasRcdResult;
                if (destinationRcdHasSizingResult != null && destinationRcdHasSizingResult.RcdSizingResult != null)
                {
                    // Copy Rcd Result Solution
                    destinationRcdHasSizingResult.RcdSizingResult.CurrentSolution = KernelFunctionalBlockStorage.Clone<RcdSolution>(sourceElectricalNetworkComponentCopy.CurrentRcdSolution);

                    // Copy Rcd Solution choice type
                    destinationRcdHasSizingResult.RcdSizingResult.SolutionChoiceType = sourceElectricalNetworkComponentCopy.SolutionRcdChoiceType;
                }
            }
            // The inner component properties are copied after the network component and sizing
            // result; the tripping device and direct link adjustments below read the values
            // written here.
            copyElectricalProperties(sourceElectricalNetworkComponentCopy.InnerElectricalComponentCopy, destinationElectricalNetworkComponent.ElectricalComponent, currentCount, beforeConnection);
            // Copy "MethodOfInstallation" only if the cable is not a direct link
            Cable destCable = destinationElectricalNetworkComponent.ElectricalComponent as Cable;
            // Method of installation is skipped for a direct link, as that choice has no
            // installation method to receive.
            if (beforeConnection && destCable != null && sourceElectricalNetworkComponentCopy.InnerElectricalComponentCopy.CableMethodOfInstallation != null && destCable.ComponentChangeChoice.Value != WiringSystemChoice.None.ToString())
            {
                {
                    sourceElectricalNetworkComponentCopy.InnerElectricalComponentCopy.CableMethodOfInstallation.CopyTo(destCable.MethodOfInstallation);
                }
            }

            foreach (var exploitationElectricalNetworkComponentCopy in sourceElectricalNetworkComponentCopy.ExploitationElectricalNetworkComponentsCopy)
            {
                // The indexer throws KeyNotFoundException if the destination has no component for
                // an exploitation mode kept on the source.
                copyElectricalProperties(exploitationElectricalNetworkComponentCopy, destinationElectricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationElectricalNetworkComponentCopy.ExploitationElectricalNetworkComponentExploitationModeIdCopyGuid], currentCount, beforeConnection);
            }

            if (beforeConnection && destinationElectricalNetworkComponent.DisplayedResult != null)
            {
                // Copy Component display result properties
                copyElectricalProperties(sourceElectricalNetworkComponentCopy.DisplayResultCopy, destinationElectricalNetworkComponent.DisplayedResult, currentCount, beforeConnection);
                foreach (var exploitationModeDisplayResultCopy in sourceElectricalNetworkComponentCopy.DisplayResultCopy.ExploitationDisplayResultsCopy)
                {
                    copyElectricalProperties(exploitationModeDisplayResultCopy, destinationElectricalNetworkComponent.DisplayedResult.GetExploitationModeDisplayResult(exploitationModeDisplayResultCopy.ExploitationModeDisplayResultCopyExploitationModeIdCopyGuid), currentCount, beforeConnection);
                }
            }

            // Copy of the Tripping Device Type --> After the ElectricalComponent Copy
            if ((destinationElectricalNetworkComponent is NetCircuitBreaker || destinationElectricalNetworkComponent is NetFuseCombinationUnit) &&
                destinationElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value.ToString() == SwitchgearChoice.None.ToString())
            {
                destinationElectricalNetworkComponent.NoProtectionComponentPropertySet();
            }

            if ((destinationElectricalNetworkComponent is NetCable || destinationElectricalNetworkComponent is NetBts) &&
                destinationElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value.ToString() == WiringSystemChoice.None.ToString())
            {
                destinationElectricalNetworkComponent.DirectLinkComponentPropertySet();
            }
        }

        /// <summary>
        /// Copies the electrical properties.
        /// </summary>
        /// <param name="sourceIHasElectricalProperty">The source component as IHasElectricalProperty.</param>
        /// <param name="destinationIHasElectricalProperty">The destination component as IHasElectricalProperty.</param>
        /// <param name="currentCount">the counter.</param>
        /// <param name="beforeConnection">beforeConnection.</param>//LVE-KER:HP23-2-5
        private static void copyElectricalProperties(IHasElectricalPropertyToKeep sourceIHasElectricalProperty, 
            IHasElectricalProperty destinationIHasElectricalProperty, int currentCount, bool beforeConnection)
        {
            copyElectricalProperties(sourceIHasElectricalProperty, destinationIHasElectricalProperty, currentCount, false, beforeConnection);
        }

        /// <summary>
        /// Copies the electrical properties.
        /// </summary>
        /// <param name="sourceIHasElectricalProperty">The source component as IHasElectricalProperty.</param>
        /// <param name="destinationIHasElectricalProperty">The destination component as IHasElectricalProperty.</param>
        /// <param name="forceCopy">If true, the property is copied even if it doesn't have the PastedProperty attribute</param>
        /// <param name="currentCount">the counter.</param>
        /// <param name="beforeConnection">beforeConnection.</param>
        private static void copyElectricalProperties(IHasElectricalPropertyToKeep sourceIHasElectricalProperty, IHasElectricalProperty destinationIHasElectricalProperty, int currentCount, bool forceCopy
            , bool beforeConnection)
        {
            //Browse all properties of the destination element
            PropertyInfo[] destinationProperties = destinationIHasElectricalProperty.GetType().GetProperties();

            // Declared outside the loop, so a property copied under forceCopy resets it to
            // Overwrite, while a property without the attribute keeps the last attribute's
            // operation but is not copied because doCopy stays false.
            PastedPropertyOperations currentCopyyOperation = PastedPropertyOperations.Overwrite;

            //generation of operation order.
            int currentOrder = int.MaxValue;

            // Keyed by order plus a small offset so that transfers run in ascending
            // PastedPropertyOrder, not in reflection order; a property set later in the sequence
            // can therefore rely on those written before it.
            SortedDictionary<double, DestinationToSourceInformation> destinations = new SortedDictionary<double, DestinationToSourceInformation>();
            Dictionary<int, double> ordersIndex = new Dictionary<int, double>();

            //find the attributes set for each property searching by reflection.(only the property with this attributes may be copied.)
            foreach (PropertyInfo destinationProperty in destinationProperties)
            {
                bool doCopy = false;
                Object[] customAttributes = destinationProperty.GetCustomAttributes(true);

                //LVE-KER:HP23-2-5 begin
                if (!forceCopy)
                {
                    foreach (Object customAttribute in customAttributes)
                    {
                        PastedPropertyAttribute temporary = customAttribute as PastedPropertyAttribute;
                        if (temporary != null)
                        {
                            currentCopyyOperation = temporary.PastedPropertyOperation;
                            currentOrder = temporary.PastedPropertyOrder;
                            //The flag for CopyAfterConnection is only done to get better performances : 
                            //through all the lifetime of Electrical Network, more than 80% of PasteProperty are not to be applied after connection.
                            //because after copy, we apply many times this.
                            //so in beforeConnection var => apply the ones that are not necessary after connection.
                            doCopy = (temporary.NeedToBeCopiedAfterConnection != beforeConnection) &&
                                 ((sourceIHasElectricalProperty.DotNetType == destinationIHasElectricalProperty.GetType()) 
                                 || temporary.CopiedInSwitchComponent); //LVE-KER:HP-23-2-8
                            break;
                        }
                    }
                }
                else
                {
                    doCopy = true;
                    currentCopyyOperation = PastedPropertyOperations.Overwrite;
                }
                //LVE-KER:HP23-2-5 end

                //if it has the good attribute
                if (doCopy && KernelController.IsDerivedFromElectricalProperty(destinationProperty.PropertyType))
                {
                    //get the electrical property
                    ElectricalProperty destinationElectricalProperty = destinationProperty.GetValue(destinationIHasElectricalProperty, null) as ElectricalProperty;
                    //if the destination element has this property and is property with a key
                    if (destinationElectricalProperty != null && destinationElectricalProperty.Key != null)
                    {
                        if (sourceIHasElectricalProperty.ElectricalPropertyToKeep.ContainsKey(destinationElectricalProperty.Key))
                        {
                            ElectricalPropertyCopy sourceElectricalProperty = sourceIHasElectricalProperty.ElectricalPropertyToKeep[destinationElectricalProperty.Key];
                            if (!ordersIndex.ContainsKey(currentOrder))
                            {
                                ordersIndex.Add(currentOrder, 0);
                            }
                            // Each entry sharing this order gets a key 0.0001 above the last
                            // (order 5 gives 5.0001, 5.0002, ...), so several properties with the
                            // same PastedPropertyOrder never collide in the SortedDictionary and
                            // are applied in the order they were found.
                            ordersIndex[currentOrder] += 0.0001;
                            destinations.Add(currentOrder + ordersIndex[currentOrder], new DestinationToSourceInformation(destinationElectricalProperty, sourceElectricalProperty, currentCopyyOperation));
                        }

                        // Special case for DistanceFromBS when contained by a NetCircuitBreaker
                        if (destinationElectricalProperty != null && destinationElectricalProperty.Key != null)
                        {
                            // A distance from origin kept on a circuit breaker may land on a fuse
                            // combination unit and the reverse; the circuit breaker key wins when
                            // the source holds both.
                            if (sourceIHasElectricalProperty.ElectricalPropertyToKeep.ContainsKey("EC.CBR.ATT.DistanceFromOrigin")
                                || sourceIHasElectricalProperty.ElectricalPropertyToKeep.ContainsKey("EC.FCU.ATT.DistanceFromOrigin"))
                            {
                                // When the key already matched directly above, this adds a second
                                // entry for the same destination, so the value is written twice,
                                // the second time from the circuit breaker source when present.
                                if (destinationElectricalProperty.Key == "EC.CBR.ATT.DistanceFromOrigin"
                                    || destinationElectricalProperty.Key == "EC.FCU.ATT.DistanceFromOrigin")
                                {
                                    ElectricalPropertyCopy sourceElectricalProperty = sourceIHasElectricalProperty.ElectricalPropertyToKeep.ContainsKey("EC.CBR.ATT.DistanceFromOrigin")
                                                                                        ? sourceIHasElectricalProperty.ElectricalPropertyToKeep["EC.CBR.ATT.DistanceFromOrigin"]
                                                                                        : sourceIHasElectricalProperty.ElectricalPropertyToKeep["EC.FCU.ATT.DistanceFromOrigin"];

                                    if (!ordersIndex.ContainsKey(currentOrder))
                                    {
                                        ordersIndex.Add(currentOrder, 0);
                                    }
                                    ordersIndex[currentOrder] += 0.0001;
                                    destinations.Add(currentOrder + ordersIndex[currentOrder], new DestinationToSourceInformation(destinationElectricalProperty, sourceElectricalProperty, currentCopyyOperation));
                                }
                            }
                        }

                    }
                }

            }

            // Transfers are applied in ascending key order, i.e. by PastedPropertyOrder and then
            // in discovery order.
            foreach (KeyValuePair<double, DestinationToSourceInformation> fromKeyValuePair in destinations)
            {
                transferPropertyValues(fromKeyValuePair.Value.DestinationElectricalProperty, fromKeyValuePair.Value.SourceElectricalProperty, fromKeyValuePair.Value.PastedPropertyOperation, currentCount);
            }
        }

        /// <summary>
        /// Transfer properties values.
        /// </summary>
        /// <param name="destinationElectricalProperty">The destination electrical property.</param>
        /// <param name="sourceElectricalProperty">The source electrical property.</param>
        /// <param name="pastedPropertyOperation">The operation to do on Property when paste.</param>
        /// <param name="currentCount">the number of paste.</param>
        private static void transferPropertyValues(ElectricalProperty destinationElectricalProperty, ElectricalPropertyCopy sourceElectricalProperty, PastedPropertyOperations pastedPropertyOperation, int currentCount)
        {

            // Each pasted property is logged with its owner and key.
            Log4NetLogger.Info(typeof(KernelFunctionalBlockStorage), destinationElectricalProperty.OwnerObject + " : " + destinationElectricalProperty.Key);
            //the value to paste
            String valueToPaste = sourceElectricalProperty.PropertyDisplayedValue;

            //if it's a add operation : add the value to paste after the value itself (+" (i)")
            if (pastedPropertyOperation == PastedPropertyOperations.Add
                && destinationElectricalProperty is StringElectricalProperty
                && currentCount > -1)
            {
                int position = currentCount;
                //use a marker instead of a break in while.
                bool valueAlreadyExist = false;
                // For names other than a component name the suffix uses the count unchanged, e.g.
                // "Load" with count 2 gives "Load (2)", even if that value already exists.
                String resultValue = valueToPaste + " (" + position + ")";
                //specific behavior for Component name
                if (destinationElectricalProperty.Key == "EC.CMP.ATT.ComponentName")
                {
                    // Raises the suffix until no block or component in the owning network has that
                    // name: if "Load (2)" and "Load (3)" exist, the result is "Load (4)". The scan
                    // restarts from the first block after each increment.
                    do
                    {
                        //by default, the value without '(i)' in not existing in components of destination functionalBlock.
                        valueAlreadyExist = false;
                        resultValue = valueToPaste + " (" + position + ")";
                        NetworkItem networkItem = destinationElectricalProperty.OwnerObject as NetworkItem;
                        if (networkItem != null && networkItem.OwnerElectricalNetwork != null)
                        {
                            //Check if a block (or a component contained in one) already exist with the value.
                            foreach (FunctionalBlock functionalBlock in networkItem.OwnerElectricalNetwork.FunctionalBlocks.Values)
                            {
                                if (functionalBlock.Name.DisplayedValue == resultValue)
                                {
                                    //the block exist -> set the marker to indicate the block already exist
                                    valueAlreadyExist = true;
                                    position++;
                                    break;
                                }
                                foreach (ElectricalNetworkComponent electricalNetworkComponent in functionalBlock.ElectricalComponents.Values)
                                {
                                    if (electricalNetworkComponent.Name.DisplayedValue == resultValue)
                                    {
                                        //the component exist -> set the marker to indicate the block already exist
                                        valueAlreadyExist = true;
                                        //the resultValue is modified -> for next "do while" iteration.
                                        position++;
                                        break;
                                    }
                                }
                                if (valueAlreadyExist)
                                {
                                    break;
                                }
                            }
                        }

                    }
                    while (valueAlreadyExist); // "do" until we find an unexisting value.
                }
                // The suffixed name is final; the source lock state and input mode are not
                // transferred for an Add operation.
                destinationElectricalProperty.DisplayedValue = resultValue;
                return;
            }
            else
            {
                StringCollectionElectricalProperty destinationAsStringCollection = destinationElectricalProperty as StringCollectionElectricalProperty;
                // The value is written only when the destination accepts it: flags enums,
                // properties with no value list, or lists that contain the source value. Lock
                // state, input mode and applicability are still carried over when the value is
                // refused.
                if (destinationElectricalProperty is FlagsEnumElectricalProperty || destinationElectricalProperty.GetValueList().Count == 0 || destinationElectricalProperty.GetValueList().Contains(sourceElectricalProperty.PropertyValue))
                {
                    //Specific behavior for Sr in Loads
                    if (destinationElectricalProperty.Key == "EC.CMP.ATT.Sr")
                    {
                        AbstractLoad destinationElectricalComponent = destinationElectricalProperty.OwnerObject as AbstractLoad;
                        if (destinationElectricalComponent != null)
                        {
                            // For loads, a coherence mode of Mode01 or Mode02 leaves Sr unchanged;
                            // only the generator and transformer owners take Sr without a mode
                            // check.
                            if (destinationElectricalComponent.CoherenceMode.Value == "Mode01" || destinationElectricalComponent.CoherenceMode.Value == "Mode02")
                            {
                                return;
                            }
                        }
                        // An Sr property on any owner other than a load, synchronous generator or
                        // power transformer is never written.
                        if (destinationElectricalComponent == null && !(destinationElectricalProperty.OwnerObject is SynchronousGenerator) && !(destinationElectricalProperty.OwnerObject is PowerTransformer))
                        {
                            return;
                        }
                    }
                    //Specific behavior for Pr in Loads
                    if (destinationElectricalProperty.Key == "EC.CMP.ATT.Pr")
                    {
                        AbstractLoad destinationLoadElectricalComponent = destinationElectricalProperty.OwnerObject as AbstractLoad;
                        if (destinationLoadElectricalComponent == null)
                        {
                            return;
                        }
                        // Pr is written only on loads, and never under Mode01 or Mode03.
                        if (destinationLoadElectricalComponent.CoherenceMode.Value == "Mode01" || destinationLoadElectricalComponent.CoherenceMode.Value == "Mode03")
                        {
                            return;
                        }
                    }
                    //Specific behavior for Ir in Loads
                    if (destinationElectricalProperty.Key == "EC.CMP.ATT.Ir")
                    {
                        //Ir can also be pasted on a voltage source
                        var destinationLoadIEcAsVoltageSource = destinationElectricalProperty.OwnerObject as IVoltageSource;
                        AbstractLoad destinationLoadElectricalComponent = destinationElectricalProperty.OwnerObject as AbstractLoad;
                        if (destinationLoadElectricalComponent == null && destinationLoadIEcAsVoltageSource == null)
                        {
                            return;
                        }
                        // Voltage sources take Ir whatever their mode; loads refuse it under
                        // Mode02 or Mode03. Together with Sr and Pr, each mode leaves exactly one
                        // of the three values open on a load.
                        if (destinationLoadElectricalComponent != null && (destinationLoadElectricalComponent.CoherenceMode.Value == "Mode02" || destinationLoadElectricalComponent.CoherenceMode.Value == "Mode03"))
                        {
                            return;
                        }
                    }
                    //Specific behavior for Vr in voltage sources and transformers
                    else if (destinationElectricalProperty.Key == "EC.CMP.ATT.Vr")
                    {
                        // Vr is written only on voltage sources and transformers.
                        if (!(destinationElectricalProperty.OwnerObject is IVoltageSource) && !(destinationElectricalProperty.OwnerObject is ITransformer))
                        {
                            return;
                        }
                    }
                    // specific behavior for input when switchgear < Isize (the user current has no maximum, 0, unless one is set)
                    if (sourceElectricalProperty.PropertyKey == "EC.SWG.ATT.ISizePhaseUser" && ((DoubleElectricalProperty)destinationElectricalProperty).Maximum > 0
                        && Convert.ToDouble(sourceElectricalProperty.PropertyValue, CultureInfo.InvariantCulture) >= ((DoubleElectricalProperty)destinationElectricalProperty).Maximum)
                    {
                        return;
                    }
                    if (destinationAsStringCollection != null)
                    {
                        // if the property is a ISE property whose displayed text (like Material:Copper) differs from the inner value (like "Copper")
                        // then only copy the inner value (and let it convert it to a displayed value).
                        String valueToPasteAsString = (String)sourceElectricalProperty.PropertyValue;
                        if (destinationAsStringCollection.Value != valueToPasteAsString)
                        {
                            destinationAsStringCollection.Value = valueToPasteAsString;
                        }
                    }
                    else
                    {
                        destinationElectricalProperty.WriteValue(sourceElectricalProperty.PropertyValue);
                    }

                }

                // Runs after the value write so the lock state set by the source is not disturbed
                // by writing the value.
                destinationElectricalProperty.WriteIsLockedValue(sourceElectricalProperty.IsLocked);
                destinationElectricalProperty.InputMode = sourceElectricalProperty.InputMode;
                destinationElectricalProperty.IsApplicable = sourceElectricalProperty.IsApplicable;

            }
        }

        #endregion
    }
}
