namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    using ElectricalEquipment;
    using ElectricalEquipmentSizing.Utilities;
    using ElectricalResources;
    using ElectricalSolution.Solutions;
    using ElectricalSolution.Solutions.Neutral;
    using System;
    using System.Collections.Generic;

    #region using

    #endregion

    # region PENConductorSizingController

    /// <summary>
    ///   PENConductorSizingController
    /// </summary>
    public class PENConductorSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PENConductorSizingController
    {
        #region Fields

        private readonly string activeConductorCoreValue;
        private readonly JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes cableSizingWishesItem;
        private readonly double maxAllowedSectionValue;
        private readonly int maximumParallelConductorValue;
        private readonly int numberOfCoreItem;
        private readonly int numberOfTotalConductorInParallelValue;
        private readonly double peMaximumSectionValue;
        private readonly int phaseConductorNumberOfValue;
        private readonly double phaseConductorSectionValue;

        #endregion

        #region Properties

        private JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes CableSizingWishes
        {
            get { return cableSizingWishesItem; }
        }

        private double PhaseConductorSection
        {
            get { return phaseConductorSectionValue; }
        }

        private int PhaseConductorNumberOf
        {
            get { return phaseConductorNumberOfValue; }
        }

        private double PEMaximumSection
        {
            get { return peMaximumSectionValue; }
        }

        private int MaximumParallelConductor
        {
            get { return maximumParallelConductorValue; }
        }

        private string ActiveConductorCore
        {
            get { return activeConductorCoreValue; }
        }

        private int NumberOfCore
        {
            get { return numberOfCoreItem; }
        }

        private int NumberOfTotalConductorInParallel
        {
            get { return numberOfTotalConductorInParallelValue; }
        }

        /// <summary>
        ///   Minimum de section de conducteur étant dépendant de la composition du conducteur PE (12,6,2/0)
        /// </summary>
        protected int MinumumPENConductorSection
        {
            // Reads the neutral core of the cable being sized, not the activeConductorCore passed
            // to the constructor. A core other than 3G/aluminium or 2G/copper throws NotSupportedException, so a
            // caller must only reach Size with one of these two.
            get
            {
                // 3 = 3G # Indique que soit uniquement les solutions de cable 3G mm²
                // An aluminium PEN (the core the cable offers) takes the same minimum.
                if (CableSizingWishes.CableToSize.NeutralConductorCore.Value == DistributedConstantConductorCore.ThreeG.ToString() || CableSizingWishes.CableToSize.NeutralConductorCore.Value == DistributedConstantConductorCore.Aluminium.ToString())
                {
                    return MinimumCableSection.MinimumAluminiumSectionForPE_PEN;
                }

                // 2 = 2G = 4G +T # Indique que soit uniquement les solutions de cable 2G mm² et 4G mm²
                // A copper PEN (the core the cable offers) takes the same minimum.
                if (CableSizingWishes.CableToSize.NeutralConductorCore.Value == DistributedConstantConductorCore.TwoG.ToString() || CableSizingWishes.CableToSize.NeutralConductorCore.Value == DistributedConstantConductorCore.Copper.ToString())
                {
                    return MinimumCableSection.MinimumCopperSectionForPEN;
                }

                // Failing here rather than returning a default keeps an unsupported core from
                // getting a silent minimum section.
                throw new NotSupportedException();
            }
        }


        #endregion

        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="T:PENConductorSizingController" /> class.
        /// </summary>
        /// <param name="cableSizingWishes">Cable sizing wishes</param>
        /// <param name="phaseConductorSection">Phase conductor section (mm²)</param>
        /// <param name="phaseConductorNumberOf">Number of phase conductor</param>
        /// <param name="peMaximumSection">PE conductor section (mm²)</param>
        /// <param name="maximumParallelConductor">Maximum conductor in parallel</param>
        /// <param name="activeConductorCore">Active conductor core</param>
        /// <param name="numberOfCore">Number of core</param>
        /// <param name="numberOfTotalConductorInParallel">Total calculated number of total conductor in parallel</param>
        /// <param name="maxAllowedSection">Maximum allowed section</param>
        protected internal PENConductorSizingController(
            ElectricalSolution.SizingComponentWishes.CableSizingWishes cableSizingWishes,
            double phaseConductorSection,
            int phaseConductorNumberOf,
            double peMaximumSection,
            int maximumParallelConductor,
            string activeConductorCore,
            int numberOfCore,
            int numberOfTotalConductorInParallel,
            double maxAllowedSection)
        {
            cableSizingWishesItem = cableSizingWishes;
            phaseConductorNumberOfValue = phaseConductorNumberOf;
            phaseConductorSectionValue = phaseConductorSection;
            peMaximumSectionValue = peMaximumSection;
            maximumParallelConductorValue = maximumParallelConductor;
            activeConductorCoreValue = activeConductorCore;
            numberOfCoreItem = numberOfCore;
            maxAllowedSectionValue = maxAllowedSection;
            numberOfTotalConductorInParallelValue = numberOfTotalConductorInParallel;
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Size
        /// </summary>
        /// <param name="sizingMessageList">Sizing message list</param>
        /// <returns>ConductorResult</returns>
        public override ConductorResult Size(List<SizingMessage> sizingMessageList)
        {
            ConductorResult
                neutralConductorSizingResult = null;

            // Dans le cas d'un polaire neutre ou d'un polaire PE,
            // evalue la solution dans le cas ou le conducteur correspond 
            // a la composition du conducteur de neutre
            if (CableSizingWishes.Polarity == PolarityEnumeration.ThreePhasesNeutral || CableSizingWishes.Polarity == PolarityEnumeration.OnePhaseNeutral)
            {
                // The neutral controller is given the maximum allowed section but not the PE
                // maximum or the parallel limit, so it sizes against different constraints from
                // the PE controller below.
                neutralConductorSizingResult =
                    ElectricalEquipmentSizingFactory.Instance.CreateNeutralConductorSizingController(CableSizingWishes,
                                                                                                     PhaseConductorSection,
                                                                                                     PhaseConductorNumberOf,
                                                                                                     ActiveConductorCore,
                                                                                                     NumberOfCore,
                                                                                                     NumberOfTotalConductorInParallel,
                                                                                                     maxAllowedSectionValue)
                                                                .Size(sizingMessageList);
            }

            // PE sizing runs for every polarity, so sizingMessageList can receive messages from
            // both controllers in this order, neutral first.
            ConductorResult
                peConductorSizingResult = ElectricalEquipmentSizingFactory.Instance.CreatePEConductorSizingController(CableSizingWishes,
                                                                                                                      PhaseConductorSection,
                                                                                                                      PhaseConductorNumberOf,
                                                                                                                      PEMaximumSection,
                                                                                                                      MaximumParallelConductor)
                                                                          .Size(sizingMessageList);

            // This must repeat the same polarity test as the neutral sizing step above, because
            // neutralConductorSizingResult is null for any other polarity and would be
            // dereferenced in the comparison.
            if (CableSizingWishes.Polarity == PolarityEnumeration.ThreePhasesNeutral || CableSizingWishes.Polarity == PolarityEnumeration.OnePhaseNeutral)
            {
                // A tie on TotalNormativeSection keeps the PE result; the neutral result wins only
                // when strictly larger. The comparison is on the total section, but the minimum
                // below is applied to NormativeConductorSection.
                if (neutralConductorSizingResult.TotalNormativeSection > peConductorSizingResult.TotalNormativeSection)
                {
                    ConductorResult = neutralConductorSizingResult;
                }
                else
                {
                    ConductorResult = peConductorSizingResult;
                }
            }
            else
            {
                ConductorResult = peConductorSizingResult;
            }

            // The combined conductor is never smaller than the core-dependent minimum: a 3G core
            // with a computed 10 mm² result is raised to 16 mm², while a computed 25 mm² stays 25.
            // Any other core throws here, after both sub-sizings have already written to
            // sizingMessageList.
            ConductorResult.NormativeConductorSection = Math.Max(MinumumPENConductorSection, ConductorResult.NormativeConductorSection);

            return ConductorResult;
        }

        #endregion
    }

    # endregion
}
