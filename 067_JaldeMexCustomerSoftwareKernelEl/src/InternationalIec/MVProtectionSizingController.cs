namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;

    public class MVProtectionSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.MVProtectionSizingController {
       /// <summary>
       /// Initializes a new instance of the <see cref="MVProtectionSizingController" /> class.
       /// </summary>
        protected internal MVProtectionSizingController() :
            base() {
            this.ComponentSizingResult = new MVProtectionSizingResult();
        }//MVProtectionSizingController

       #region overriden methods

       /// <summary>
       /// Sizes the specified wishes for the 
       /// </summary>
       /// <param name="wishes">The wishes.</param>
       /// <param name="theSizedComponentId">The the sized component id.</param>
       /// <param name="theSizedFunctionalBlockName">Name of the the sized functional block.</param>
       /// <param name="theSizedComponentName">Name of the the sized component.</param>
       /// <param name="isFixedSizing">if set to <c>true</c> [is fixed sizing].</param>
       /// <returns><c>true</c> if cached solutions were used.</returns>
       public override bool Size(SizingWishes wishes, Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing) {
          MVProtectionSizingWishes mvProtectionWishes = (MVProtectionSizingWishes)wishes;

          // Clearing first ensures a failed sizing never leaves the solutions of a previous call
          // visible.
          ComponentSizingResult.Clear();

          string key = wishes.GenerateKeyAsStringForSolutionsCaching();

          bool cachedSolutionUsed = false;
          // Solutions are cached per declaring type and method name, keyed by the wishes, so two
          // wishes that yield the same key share one cached array.
          MVProtectionSolution[] mvProtectionSolutionArray =  (MVProtectionSolution[])RuntimeDatabaseManager.SolutionCachingManager.RetrieveCachedObject(MethodBase.GetCurrentMethod().DeclaringType.Name,
                                                                                                                                                         MethodBase.GetCurrentMethod().Name,
                                                                                                                                                         true,
                                                                                                                                                         key);
          // A cache miss triggers a full catalogue search; the result is returned to the caller
          // but is not stored in the cache here.
          if (mvProtectionSolutionArray == null) {
             mvProtectionSolutionArray = FindMVProtectionOffers(mvProtectionWishes, theSizedComponentId).ToArray();
          }//if (mvProtectionSolutionArray == null)
          else {
             cachedSolutionUsed = true;
          }

          // An empty result leaves the sizing result cleared with no current solution, and any
          // failure messages added during the search remain on the controller.
          if (mvProtectionSolutionArray != null &&
              mvProtectionSolutionArray.Length > 0) {
             ComponentSizingResult.SolutionList.AddRange(mvProtectionSolutionArray);

             // The first solution becomes the current one, so the order of the catalogue data
             // decides which offer is chosen by default.
             MVProtectionSolution currentSolution = mvProtectionSolutionArray.ElementAt(0);

             ComponentSizingResult.CurrentSolution = currentSolution;

             //remonter les messages de Sizing depuis le sizing de la solution et des sous composants vers le controller
             foreach (SizingMessage sizingMessage in currentSolution.SizingMessageList) {
                this.AddMessage(sizingMessage);
             }//foreach (SizingMessage sizingMessage in mvProtectionSolution.SizingMessageList)

             // The curve is refreshed only when a solution exists, using the protection type and
             // relay type from the wishes.
             CurveController.UpdateSolutionCurve(currentSolution, mvProtectionWishes.WishesMvProtectionType, mvProtectionWishes.WishesMVProtectionRelayType);
          }//if (mvProtectionSolutionArray != null && mvProtectionSolutionArray.Length>0)

          // The return value reports only whether the cache was hit, not whether sizing succeeded.
          return cachedSolutionUsed;        
       }//Size

       #endregion

       /// <summary>
       /// Searches the catalogue for solutions matching the wishes; failures are reported as sizing
       /// messages and yield an empty list rather than an exception, except for null wishes.
       /// </summary>
       public List<MVProtectionSolution> FindMVProtectionOffers(MVProtectionSizingWishes wishes, Guid theSizedComponentId) {

          if (wishes == null) {
             throw new ArgumentNullException("wishes");
          }//if (wishes == null)

          bool sizingFailed = false;

          List<MVProtectionSolution> mvProtectionSolutionList = new List<MVProtectionSolution>();

          // Protection types other than Fuse and Relay fall through both branches and return an
          // empty list with no message.
          if (wishes.WishesMvProtectionType == WishesMVProtectionType.Fuse) {
             List<IMVProtectionFuseOfferData> mvProtectionFuseOfferDataList = null;
             IEnumerable<IMVProtectionFuseOfferData> filteredMVProtectionFuseOfferDataList = Enumerable.Empty<IMVProtectionFuseOfferData>();

             mvProtectionFuseOfferDataList = MVProtectionRuntimeDatabase.ReadMVProtectionFuseOfferData();
             #region Sizing fails in case we have no MV protection fuse to go with

             // A null or empty catalogue is treated the same way: one "not found" message and no
             // further filtering.
             if (mvProtectionFuseOfferDataList == null ||
                 mvProtectionFuseOfferDataList.Count <= 0) {
                this.AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.MVProtection.Exception.MVProtectionFuseNotFound", theSizedComponentId, null));
                sizingFailed = true;
             }//if (mvProtectionFuseOfferDataList == null || mvProtectionFuseOfferDataList.Count<=0)

             #endregion

             #region Filter by fuse type

             // Once a stage fails, every later stage is skipped, so only the first failing
             // criterion produces a message; the final foreach then runs over an empty or
             // unfiltered sequence as left by the failing stage.
             if (!sizingFailed) {

                // Each filter stage is a deferred LINQ query built over the previous stage, so
                // every Any() call and the final foreach re-run the whole chain against the
                // catalogue list; the list must not change while sizing runs.
                filteredMVProtectionFuseOfferDataList = (from MVProtectionFuseData in mvProtectionFuseOfferDataList
                                                         where MVProtectionFuseData.FuseType.ToUpperInvariant() ==
                                                               wishes.FuseType.ToString().ToUpperInvariant()
                                                         select MVProtectionFuseData);

                if (!filteredMVProtectionFuseOfferDataList.Any()) {
                   this.AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.MVProtection.Exception.MVProtectionFuseNotFoundForFuseType",
                                                           theSizedComponentId, null,
                                                           ElectricalPropertyBuilder.Build(wishes.FuseType)));
                   sizingFailed = true;
                }//if (!filteredMVpProtectionFuseOfferDataList.Any())
             }//if (!sizingFailed)

             #endregion

             #region Filter by voltage

             if (!sizingFailed) {
                // Design voltage must match exactly; there is no tolerance, so a catalogue value
                // that differs in the last decimal will reject the offer.
                filteredMVProtectionFuseOfferDataList = (from MVProtectionFuseData in filteredMVProtectionFuseOfferDataList
                                                         where MVProtectionFuseData.DesignVoltage == wishes.DesignVoltage
                                                         select MVProtectionFuseData);
                if (!filteredMVProtectionFuseOfferDataList.Any()) {
                   this.AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.MVProtection.Exception.MVProtectionFuseNotFoundForDesignVoltage",
                                                           theSizedComponentId, null,
                                                           ElectricalPropertyBuilder.Build(wishes.DesignVoltage, Power10Ratio.Kilo, MksaUnit.Volt)));
                   sizingFailed = true;
                }//if (!filteredMVProtectionFuseOfferDataList.Any())

             }//if (!sizingFailed)

             #endregion

             #region Filter by protected transformer power

             if (!sizingFailed) {
                // Transformer power must also match exactly, so only offers listed for that
                // precise rating are kept.
                filteredMVProtectionFuseOfferDataList = (from MVProtectionFuseData in filteredMVProtectionFuseOfferDataList
                                                         where MVProtectionFuseData.ProtectedTransformerPower == wishes.ProtectedTransformerPower
                                                         select MVProtectionFuseData);

                if (!filteredMVProtectionFuseOfferDataList.Any()) {
                   this.AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.MVProtection.Warning.MVProtectionFuseNotFoundForProtectedTransformerPower", 
                                                           theSizedComponentId, null,
                                                           ElectricalPropertyBuilder.Build(wishes.ProtectedTransformerPower, Power10Ratio.Kilo, MksaUnit.VoltAmp)));
                   sizingFailed = true;
                }//if (!filteredMVProtectionFuseOfferDataList.Any())

             }//if (!sizingFailed)

             #endregion

             #region Filter by type of equipment

             if (!sizingFailed) {
                filteredMVProtectionFuseOfferDataList = (from MVProtectionFuseData in filteredMVProtectionFuseOfferDataList
                                                         where MVProtectionFuseData.TypeEqt.ToUpperInvariant() ==
                                                               wishes.TypeofEquipment.ToString().ToUpperInvariant()
                                                         select MVProtectionFuseData);

                if (!filteredMVProtectionFuseOfferDataList.Any()) {
                   // On failure this stage reports the transformer power message key and value,
                   // the same as the previous stage.
                   this.AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.MVProtection.Warning.MVProtectionFuseNotFoundForProtectedTransformerPower",
                                                           theSizedComponentId, null,
                                                           ElectricalPropertyBuilder.Build(wishes.ProtectedTransformerPower, Power10Ratio.Kilo, MksaUnit.VoltAmp)));
                   sizingFailed = true;
                }//if (!filteredMVProtectionFuseOfferDataList.Any())

             }//if (!sizingFailed)

             #endregion

             // When sizing failed at the catalogue read, this still iterates the initial empty
             // sequence, so the returned list is empty rather than null.
             foreach (IMVProtectionFuseOfferData mvProtectionFuseOfferData in filteredMVProtectionFuseOfferDataList) {
                List<MVProtectionSolution> solutionListForSpecificOffer = ConvertMVProtectionFuseDataToMVProtectionSolution(mvProtectionFuseOfferData);
                mvProtectionSolutionList.AddRange(solutionListForSpecificOffer);
             }//enforeach (IMVProtectionFuseData mvProtectionFuseOfferData in filteredMVProtectionFuseOfferDataList

          }//if(mVProtectionWishes.WishesMvProtectionType == WishesMvProtectionType.Fuse)

          #region Use case: VIP relay-based sizing

          else if (wishes.WishesMvProtectionType == WishesMVProtectionType.Relay) {

             if (wishes.WishesMVProtectionRelayType == WishesMVProtectionRelayType.VIP) {
                List<IMVProtectionVIPOfferData> mvProtectionVIPOfferDataList = null;
                IEnumerable<IMVProtectionVIPOfferData> filteredMVProtectionVIPOfferDataList = Enumerable.Empty<IMVProtectionVIPOfferData>();

                mvProtectionVIPOfferDataList = MVProtectionRuntimeDatabase.ReadMVProtectionVIPOfferData();

                #region Sizing fails in case we have no MV protection relay to go with

                if (mvProtectionVIPOfferDataList == null ||
                    mvProtectionVIPOfferDataList.Count <= 0) {
                   AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance, "Sizing.MVProtection.Exception.MVProtectionVIPNotFound", theSizedComponentId, null));
                   sizingFailed = true;
                }//if (mvProtectionVIPOfferDataList == null || mvProtectionVIPOfferDataList.Count<=0)
                #endregion

                #region Filter by DesignCurrent

                if (!sizingFailed) {
                   // The lower bound is strict and the upper bound inclusive, so the padded demand
                   // must lie in (MinRating, MaxRating]; a demand of 100 A needs 112.5 A, which is
                   // accepted by an offer rated 80–112.5 A but not by one rated 112.5–200 A.
                   double DMin = 1.125;
                   // Offers are matched against the maximum current demand padded by a factor of
                   // 1.125, so the filter and the reported current in the failure message both use
                   // the padded value, not the raw demand.
                   filteredMVProtectionVIPOfferDataList = (from VIPRelayDatum in mvProtectionVIPOfferDataList
                                                           where VIPRelayDatum.MaxRating >= wishes.MaxCurrentDemand * DMin 
                                                           & VIPRelayDatum.MinRating < wishes.MaxCurrentDemand * DMin
                                                           select VIPRelayDatum);

                   if (!filteredMVProtectionVIPOfferDataList.Any()) {
                      AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                                                         "Sizing.MVProtection.Error.MVProtectionVIPNotFoundForDesignCurrent", theSizedComponentId, null,
                                                         ElectricalPropertyBuilder.Build(wishes.MaxCurrentDemand * DMin, Power10Ratio.Unit,
                                                                                         MksaUnit.Ampere)));
                      sizingFailed = true;
                   }//if (!filteredMVProtectionVipOfferDataList.Any())
                }//if (!sizingFailed)

                #endregion

                #region Filter by VipRange

                if (!sizingFailed) {
                   // This filter is chained on the current-filtered sequence, so it only narrows
                   // offers that already passed the current check; reordering the two blocks would
                   // change which failure message is reported first.
                   filteredMVProtectionVIPOfferDataList = (from VIPRelayDatum in filteredMVProtectionVIPOfferDataList
                                                           where VIPRelayDatum.Range.Contains(wishes.VipRange)
                                                           select VIPRelayDatum);

                   if (!filteredMVProtectionVIPOfferDataList.Any()) {
                      AddMessage(GenerateSizingMessage(InternationalIecDictionaryAccessor.Instance,
                                                         "Sizing.MVProtection.Error.MVProtectionVIPNotFoundForVipRange", theSizedComponentId, null,
                                                         ElectricalPropertyBuilder.Build(wishes.VipRange, Power10Ratio.Unit,
                                                                                         MksaUnit.DeamLetter)));
                      sizingFailed = true;
                   }//if (!filteredMVProtectionVipOfferDataList.Any())
                }//if (!sizingFailed)

                #endregion

                foreach (IMVProtectionVIPOfferData mvProtectionVIPOfferData in filteredMVProtectionVIPOfferDataList) {
                    mvProtectionSolutionList.AddRange(
                        ConvertMVProtectionVIPDataToMVProtectionSolution(mvProtectionVIPOfferData));
                }

            #endregion sizing for VIP cases
             }//if(mVProtectionWishes.WishesMVProtectionRelayType == WishesMVProtectionRelayType.VIP)

                #region Use case: usage defined protection

             else {

                MVProtectionSolution mvProtectionSolution = ElectricalSolutionRessources.Instance.MVProtectionSolutionFactory.CreateSolution();
                mvProtectionSolution.Range = InternationalIecDictionaryAccessor.Instance.GetString("Sizing.MVProtection.GenericRange.NotApplicable");

                mvProtectionSolutionList.Add(mvProtectionSolution);
             }

             #endregion

          }//if (mVProtectionWishes.WishesMvProtectionType == WishesMvProtectionType.Relay)

          return mvProtectionSolutionList;
       }//FindMVProtectionOffers

       #region Conversion Methods

       /// <summary>
       /// Each fuse offer maps to exactly one solution; a list is returned so fuse and relay
       /// conversions can be appended uniformly.
       /// </summary>
       public static List<MVProtectionSolution> ConvertMVProtectionFuseDataToMVProtectionSolution(IMVProtectionFuseOfferData thepProtectionFuseOfferData) {

          List<MVProtectionSolution> mvProtectionSolutionList = new List<MVProtectionSolution>();

          MVProtectionSolution mvProtectionSolution = ElectricalSolutionRessources.Instance.MVProtectionSolutionFactory.CreateSolution();

          // The catalogue id is kept as the solution's database identifier; the VIP conversion
          // sets no such id.
          mvProtectionSolution.BddId = thepProtectionFuseOfferData.Id;
          mvProtectionSolution.FuseType = thepProtectionFuseOfferData.FuseType;
          mvProtectionSolution.DesignVoltage = thepProtectionFuseOfferData.DesignVoltage;
          mvProtectionSolution.AssignedVoltage = thepProtectionFuseOfferData.AssignedVoltage;
          mvProtectionSolution.Range = thepProtectionFuseOfferData.Range;
          mvProtectionSolution.Rating = thepProtectionFuseOfferData.Rating;
          mvProtectionSolution.ProtectedTransformerPower = thepProtectionFuseOfferData.ProtectedTransformerPower;

          mvProtectionSolutionList.Add(mvProtectionSolution);

          return mvProtectionSolutionList;
       }//ConvertMVProtectionFuseDataToMVProtectionSolution

       /// <summary>
       /// Conversion step
       /// </summary>
       /// <param name="thepProtectionVIPOfferData">The VIP relay offer data.</param>
       /// <returns>The solutions built from the offer.</returns>
       public static List<MVProtectionSolution> ConvertMVProtectionVIPDataToMVProtectionSolution(IMVProtectionVIPOfferData thepProtectionVIPOfferData) {

          List<MVProtectionSolution> mvProtectionSolutionList = new List<MVProtectionSolution>();

          MVProtectionSolution mvProtectionSolution = ElectricalSolutionRessources.Instance.MVProtectionSolutionFactory.CreateSolution();

          mvProtectionSolution.Range = thepProtectionVIPOfferData.Range;
          // Ratings are cleared before copying so a factory that pre-fills the list cannot leave
          // stale entries beside the offer's settings.
          mvProtectionSolution.VIPRelayRatings.Clear();
          mvProtectionSolution.VIPRelayRatings.AddRange(thepProtectionVIPOfferData.RatingSettings);
          mvProtectionSolution.VIPRelayMinRating = thepProtectionVIPOfferData.MinRating;
          mvProtectionSolution.VIPRelayMaxRating = thepProtectionVIPOfferData.MaxRating;

          mvProtectionSolutionList.Add(mvProtectionSolution);

          return mvProtectionSolutionList;
       }//ConvertMVProtectionVIPDataToMVProtectionSolution

       #endregion

    }//MVProtectionSizingController : MVProtectionSizingController

}//namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
