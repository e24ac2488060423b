namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;

    /// <summary>
    /// The MV cable sizing controller class
    /// </summary>
    public class MVCableSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.MVCableSizingController
    {
        protected internal MVCableSizingController()
        {
            this.ComponentSizingResult = new MVCableSizingResult();
        }

        /// <summary>
        /// Returns the flag set from the cache lookup; results go to ComponentSizingResult, with
        /// the first solution as the current one.
        /// </summary>
        public override bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            // A direct cast, so wishes of another type throw InvalidCastException rather than
            // being skipped.
            MVCableSizingWishes mvCableSizingWishes = (MVCableSizingWishes)wishes;
            // Clears the previous run's result before the cache lookup, so a call never mixes
            // solutions from two sizings.
            this.ComponentSizingResult.Clear();

            // Equal wishes give the same key, so the cached solution array is shared between calls
            // with the same wishes.
            string key = wishes.GenerateKeyAsStringForSolutionsCaching();

            bool isSizingFailed = false;
            // Null means no entry for this key, and only then are the catalogue offers read and
            // filtered.
            MVCableSolution[] solutionArray = (MVCableSolution[])RuntimeDatabaseManager.SolutionCachingManager.RetrieveCachedObject("MVCableSizingController", "Size", true, key);
            if (solutionArray == null)
            {
                solutionArray = this.FindMVCableOffers(mvCableSizingWishes, theSizedComponentId).ToArray();
            }
            else
            {
                isSizingFailed = true;
            }

            // With no solution, the result stays cleared and CurrentSolution is left unset.
            if (solutionArray != null && solutionArray.Length > 0)
            {
                this.ComponentSizingResult.SolutionList.AddRange(solutionArray);
                // The list comes from FindMVCableOffers sorted by IccMax then RatedCurrent, so the
                // first item has the lowest short-circuit rating that passed every filter.
                MVCableSolution theSolution = solutionArray.ElementAt(0);
                this.ComponentSizingResult.CurrentSolution = theSolution;
                // Only the selected solution's messages are raised; messages on the other
                // candidates are not reported.
                foreach (SizingMessage sizingMessage in theSolution.SizingMessageList)
                {
                    this.AddMessage(sizingMessage);
                }
            }

            return isSizingFailed;
        }

        /// <summary>
        /// Finds the MV cable offers in the database matching the wishes.
        /// </summary>
        ///  @param wishes User wishes about the sizing result
        ///  @param theSizedComponentId The identifier of the sized component
        ///  @return the list of MV cable solutions which respect wishes
        public List<MVCableSolution> FindMVCableOffers(MVCableSizingWishes wishes, Guid theSizedComponentId)
        {
            // Every filter reads a field of the wishes, so null is rejected before the catalogue
            // is read.
            if (wishes == null)
            {
                throw new ArgumentNullException("wishes");
            }

            bool hasFailed = false;
            List<MVCableSolution> mvCableSolutionList = new List<MVCableSolution>();

            List<IMVCableOfferData> mvCableOfferDataList = null;
            IEnumerable<IMVCableOfferData> mvCableOfferDataQuery = null;

            mvCableOfferDataList = MVCableRuntimeDatabase.ReadMVCableOfferData();
            // An empty catalogue is reported like a missing one, and the later filters are
            // skipped.
            if (mvCableOfferDataList == null || mvCableOfferDataList.Count <= 0)
            {
                this.AddMessage(
                    this.GenerateSizingMessage(
                        InternationalIecDictionaryAccessor.Instance,
                        "Sizing.MVCable.Error.MVCableNotFound",
                        theSizedComponentId,
                        null));
                hasFailed = true;
            }

            // The filters narrow the same query in a fixed order: core, voltage, short-circuit,
            // current. The first filter that leaves nothing sets hasFailed and names that
            // requirement; later ones are skipped.
            if (!hasFailed)
            {
                // The catalogue stores the core as text, so it is compared with the enum's name
                // and must match it exactly, including case.
                mvCableOfferDataQuery = from mvCableData in mvCableOfferDataList
                                        where mvCableData.ConductorCore == wishes.ConductorCore.ToString()
                                        select mvCableData;

                // Any() runs the deferred query. Each later Any() and the final foreach run the
                // whole chain again over the list.
                if (!mvCableOfferDataQuery.Any())
                {
                    this.AddMessage(
                        this.GenerateSizingMessage(
                            InternationalIecDictionaryAccessor.Instance,
                            "Sizing.MVCable.Error.MVCableNotFoundForConductorCore",
                            theSizedComponentId,
                            null,
                            ElectricalPropertyBuilder.Build(wishes.ConductorCore)));
                    hasFailed = true;
                }
            }

            if (!hasFailed)
            {
                // Rated voltage must be at least the design voltage; equal values pass.
                mvCableOfferDataQuery = from mvCableData in mvCableOfferDataQuery
                                        where mvCableData.RatedVoltage >= wishes.DesignVoltage
                                        select mvCableData;

                if (!mvCableOfferDataQuery.Any())
                {
                    this.AddMessage(
                        this.GenerateSizingMessage(
                            InternationalIecDictionaryAccessor.Instance,
                            "Sizing.MVCable.Error.MVCableNotFoundForDesignVoltage",
                            theSizedComponentId,
                            null,
                            ElectricalPropertyBuilder.Build(wishes.DesignVoltage, Power10Ratio.Kilo, MksaUnit.Volt)));
                    hasFailed = true;
                }
            }

            if (!hasFailed)
            {
                // The cable's short-circuit rating must cover the maximum three-phase fault
                // current; equal values pass.
                mvCableOfferDataQuery = from mvCableData in mvCableOfferDataQuery
                                        where mvCableData.IccMax >= wishes.Ik3Max
                                        select mvCableData;

                if (!mvCableOfferDataQuery.Any())
                {
                    this.AddMessage(
                        this.GenerateSizingMessage(
                            InternationalIecDictionaryAccessor.Instance,
                            "Sizing.MVCable.Error.MVCableNotFoundForIk3Max",
                            theSizedComponentId,
                            null,
                            ElectricalPropertyBuilder.Build(wishes.Ik3Max, Power10Ratio.Kilo, MksaUnit.Ampere)));
                    hasFailed = true;
                }
            }

            if (!hasFailed)
            {
                // The current filter runs last, so its message appears only when core, voltage and
                // short-circuit all had matches.
                mvCableOfferDataQuery = from mvCableData in mvCableOfferDataQuery
                                        where mvCableData.RatedCurrent >= wishes.DesignCurrent
                                        select mvCableData;

                if (!mvCableOfferDataQuery.Any())
                {
                    this.AddMessage(
                        this.GenerateSizingMessage(
                            InternationalIecDictionaryAccessor.Instance,
                            "Sizing.MVCable.Error.MVCableNotFoundForDesignCurrent",
                            theSizedComponentId,
                            null,
                            ElectricalPropertyBuilder.Build(wishes.DesignCurrent, Power10Ratio.Unit, MksaUnit.Ampere)));
                    hasFailed = true;
                }
            }

            // Null only when the catalogue was empty. After a failed filter the query is empty, so
            // the list stays empty.
            if (mvCableOfferDataQuery != null)
            {
                foreach (IMVCableOfferData mvCableData in mvCableOfferDataQuery)
                {
                    MVCableSolution mvCableSolutionItem = ConvertMVCableDataToMVCableSolution(mvCableData);
                    mvCableSolutionList.Add(mvCableSolutionItem);
                }
            }

            // For example, offers with IccMax 16 and 25 and equal current give the 16 one first.
            // Ties on IccMax go to the lower rated current.
            mvCableSolutionList = mvCableSolutionList.OrderBy(sw => sw.IccMax).ThenBy(sw => sw.RatedCurrent).ToList();

            return mvCableSolutionList;
        }

        /// <summary>
        /// Enum.Parse throws ArgumentException if the catalogue's core or live-conductor text names
        /// no enum member. It is case-sensitive.
        /// </summary>
        public static MVCableSolution ConvertMVCableDataToMVCableSolution(IMVCableOfferData mvCableOfferData)
        {
            MVCableSolution mvCableSolution = ElectricalSolutionRessources.Instance.MVCableSolutionFactory.CreateSolution();
            mvCableSolution.ConductorCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), mvCableOfferData.ConductorCore);
            mvCableSolution.LiveConductorType = (MVCableLiveConductorType)Enum.Parse(typeof(MVCableLiveConductorType), mvCableOfferData.LiveConductorType);
            mvCableSolution.CrossSectionArea = mvCableOfferData.CrossSectionArea;
            mvCableSolution.Designation = mvCableOfferData.Designation;
            mvCableSolution.IccMax = mvCableOfferData.IccMax;
            mvCableSolution.RatedCurrent = mvCableOfferData.RatedCurrent;
            mvCableSolution.RatedVoltage = mvCableOfferData.RatedVoltage;
            mvCableSolution.ConductorNumber = mvCableOfferData.ConductorNumber;
            return mvCableSolution;
        }
    }
}
