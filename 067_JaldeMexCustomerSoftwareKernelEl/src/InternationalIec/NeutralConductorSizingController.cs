using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// This class is used to do neutral sizing.
    /// </summary>
    /// <remarks>
    /// This class is a controller, so it implements only methods needed to make
    /// the controller working (input and output).
    /// </remarks>
    public class NeutralConductorSizingController : ElectricalEquipmentSizing.NeutralConductorSizingController
	{
        private readonly string activeConductorCoreValue;
        private CableSizingWishes cableSizingWishesItem;
        private readonly double maxAllowedSectionValue;
        private readonly int numberOfCoreItem;
        private readonly int numberOfTotalConductorInParallelValue;
        private readonly int phaseConductorNumberOfValue;
        private readonly double phaseCrossSectionAreaValue;

        /// <summary>
        /// Gets the cable to size.
        /// </summary>
        /// <value>The cable to size.</value>
        protected Cable CableToSize
        {
            get
            {
                return (Cable) CableSizingWishes.CableToSize;
            }
        }
		
		/// <summary>
		/// Gets or sets the cable sizing wishes.
		/// </summary>
		public CableSizingWishes CableSizingWishes
		{
			get
			{
				return cableSizingWishesItem;
			}
			set
			{
				cableSizingWishesItem = value;
			}
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="cableSizingWishes">The cable sizing wishes.</param>
		/// <param name="phaseCrossSectionArea">The phase cross section area.</param>
		/// <param name="phaseConductorNumberOf">The number of phase conductors.</param>
		/// <param name="activeConductorCore">The active conductor core.</param>
		/// <param name="numberOfCore">The number of cores.</param>
		/// <param name="numberOfTotalConductorInParallel">The total number of conductors in parallel.</param>
		/// <param name="maxAllowedSection">The maximum allowed section.</param>
		public NeutralConductorSizingController(CableSizingWishes cableSizingWishes,
			double phaseCrossSectionArea , 
			int phaseConductorNumberOf,			
			string activeConductorCore,
			int numberOfCore,
			int numberOfTotalConductorInParallel,
            double maxAllowedSection )
		{
			this.cableSizingWishesItem = cableSizingWishes;
			this.phaseCrossSectionAreaValue = phaseCrossSectionArea;
			this.phaseConductorNumberOfValue = phaseConductorNumberOf;
			this.activeConductorCoreValue = activeConductorCore;
			this.numberOfCoreItem = numberOfCore;
            this.maxAllowedSectionValue = maxAllowedSection;
            this.numberOfTotalConductorInParallelValue = numberOfTotalConductorInParallel;

            // The result is seeded with impedance and reactance data for the neutral core before
            // any sizing runs, so Size works on an already prepared ConductorResult.
            ConductorResult.UpdateDataForImpedanceAndReactance(cableSizingWishes.FrequencyRatio, cableSizingWishes.CableToSize.NeutralConductorCore.Value,
                cableSizingWishes.CableToSize);
		}

		/// <summary>
		/// Perform the sizing, and returns the sizing result.
		/// </summary>
        public override ConductorResult Size(List<SizingMessage> sizingMessageList)
		{
            // A section of zero or below means no neutral could be sized, either because the
            // active sizing returned null or because the phase core matched neither
            // reduced-neutral rule, which yields -1.
            ConductorResult.NormativeConductorSection = SizeNeutral(sizingMessageList);

            if (ConductorResult.NormativeConductorSection <= 0.0)
            {
                return null;
            }

            // Only the reduced bare-neutral loop and the active sizing set a conductor count;
            // every other path leaves zero and falls back here.
            if (ConductorResult.NumberOfConductor == 0)
            {
                if (phaseCrossSectionAreaValue > 0)
                {
                    ConductorResult.NumberOfConductor = phaseConductorNumberOfValue;
                }
                else
                {
                    // With no phase section given, the count is the parallel total less the
                    // touching circuits added by the installation method.
                    ConductorResult.NumberOfConductor = numberOfTotalConductorInParallelValue - cableSizingWishesItem.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;
                }
            }


            ConductorResult result = ElectricalEquipmentSizingFactory.CreateConductorResult();
            // F and K3 are always recomputed for the phase current and copied over, even when the
            // active sizing already filled in its own result.
            ElectricalEquipmentSizingFactory.Instance.CreateCableSizingNormativeElement().CalculateActiveConductorF(result, cableSizingWishesItem, cableSizingWishesItem.ISizePhase, numberOfTotalConductorInParallelValue);

            ConductorResult.F = result.F;
            ConductorResult.K3 = result.K3; 

            return ConductorResult;
		}

		/// <summary>
		/// Size neutral with minimum phase section to allow reduced.
		/// </summary>
		/// <param name="minimumSectionToAllowReduced">Phase section above which the neutral may be reduced.</param>
        protected double SizeNeutralWithMinimumPhaseSectionToAllowReduced(double minimumSectionToAllowReduced)
		{
		    Logger.Indent();
            
            double sizeNeutral;
			// Skip if section is not above the minimum section to allow reduced
			if (phaseCrossSectionAreaValue <= minimumSectionToAllowReduced)
			{
				sizeNeutral = phaseCrossSectionAreaValue;
			}
			//Test if we size a reduced neutral. If yes, then size the neutral with half the phase section.
			else if (cableSizingWishesItem.CableToSize.NeutralPhaseCsaRequested.Value == NeutralPhaseRatioEnum.Reduced.ToString())
			{
				if (cableSizingWishesItem.CableToSize.LiveConductorType.Value != CableLiveConductorType.Insulated.ToString())
				{	   
                    const double NEUTRAL_DIVIDER = 2.0;
					// The reduced neutral carries half of the total phase section, for example 3
					// phases of 50 give 3 * 50 / 2 = 75.
					double firstComputedNeutral = phaseCrossSectionAreaValue * phaseConductorNumberOfValue / NEUTRAL_DIVIDER;

					ConductorResult.NumberOfConductor = 1;
					ConductorResult.NormativeConductorSection = firstComputedNeutral;
                    // The neutral is split across more parallel conductors until each fits the
                    // maximum section; with 75 and a maximum of 50, two conductors of 37.5 are
                    // used. A maximum of zero or below would never end this loop.
                    while (ConductorResult.NormativeConductorSection > maxAllowedSectionValue)
                    {
                        ConductorResult.NumberOfConductor++;
                        ConductorResult.NormativeConductorSection = firstComputedNeutral / ConductorResult.NumberOfConductor;
                    }
                    sizeNeutral = ConductorResult.NormativeConductorSection;
				}
				else
				{
                    const double NEUTRAL_DIVIDER = 2.0;
					// Insulated live conductors halve a single phase section and leave the
					// conductor count untouched, unlike the bare case above.
					sizeNeutral = phaseCrossSectionAreaValue / NEUTRAL_DIVIDER;
				}
			}
			else
			{
				sizeNeutral = phaseCrossSectionAreaValue;
			}

            Logger.Unindent();

			return sizeNeutral;
		}
		
		/// <summary>
		/// Director method for sizing of the neutral conductor.
		/// </summary>
        protected double SizeNeutral(List<SizingMessage> sizingMessageList)
		{
            Logger.Indent();

            double sizeNeutral;
            // Test if we have to size a neutral as active conductor.
			if (cableSizingWishesItem.SizingConductor == CableActiveConductor.Active || cableSizingWishesItem.SizingConductor == CableActiveConductor.Neutral)
			{
                sizeNeutral = SizeActiveNeutral(sizingMessageList);
			}
			else
			{
				switch (cableSizingWishesItem.PhaseNeutralRatio)
				{
					case NeutralPhaseRatioEnum.Equal :
						sizeNeutral = SizeEqualNeutral();
						break;
						
					case NeutralPhaseRatioEnum.Reduced :
						sizeNeutral = SizeReducedNeutral();
						break;
					
					case NeutralPhaseRatioEnum.NotUsed :
							// NotUsed and Intermediate are sized as an equal neutral; any other
							// ratio value throws.
							sizeNeutral = SizeEqualNeutral();
							break;

                    case NeutralPhaseRatioEnum.Intermediate:
                        sizeNeutral = SizeEqualNeutral();
                        break;

					default :
						throw new NotSupportedException();
				}
			}

            Logger.Unindent();

			return sizeNeutral;
		}
		
		/// <summary>
		/// Size neutral conductor with active neutral conductor method.
		/// </summary>
		/// <returns>
		/// The size of the neutral.
		/// </returns>
        private double SizeActiveNeutral(List<SizingMessage> sizingMessageList)
		{
            ConductorResult result = ElectricalEquipmentSizingFactory.CreateConductorResult();

            ElectricalEquipmentSizingFactory.Instance.CreateCableSizingNormativeElement().CalculateActiveConductorF(result, cableSizingWishesItem, cableSizingWishesItem.ISizePhase, numberOfTotalConductorInParallelValue);

            ConductorResult activeConductorResult =
                ElectricalEquipmentSizingFactory.Instance.CreateActiveConductorSizingController(result, cableSizingWishesItem, cableSizingWishesItem.ISizeNeutral, numberOfTotalConductorInParallelValue,
                    activeConductorCoreValue, numberOfCoreItem).Size(sizingMessageList);

			if (activeConductorResult != null)
			{
				// The active result replaces the controller result wholesale, including its
				// conductor count.
				ConductorResult = activeConductorResult;
				return ConductorResult.NormativeConductorSection;
			}
			return 0.0;
		}
		
		/// <summary>
		/// Size equal neutral.
		/// </summary>
		/// <remarks>
		/// The neutral is equal to phase.
		/// </remarks>
		/// <returns>The size of the neutral.</returns>
		private double SizeEqualNeutral()
		{
            Logger.Indent();

            double sizeNeutral = phaseCrossSectionAreaValue;

            Logger.Unindent();

			return sizeNeutral;
		}
		
		/// <summary>
		/// Size reduced neutral.
		/// </summary>
		/// <returns>The size of the neutral.</returns>
		private double SizeReducedNeutral()
		{
			// -1 stays when the phase core is neither Neutral83 (copper) nor Neutral84 (aluminium), which makes Size
			// return null.
			double sizeNeutral = -1.0;

            Logger.Indent();

			// 83 rule
            if (cableSizingWishesItem.CableToSize.PhaseConductorCore.Value == DistributedConstantConductorCore.Neutral83.ToString() || cableSizingWishesItem.CableToSize.PhaseConductorCore.Value == DistributedConstantConductorCore.Copper.ToString())
			{
                // Neutral83 cores may be reduced only above 16 of phase section, Neutral84 cores
                // only above 25.
                sizeNeutral = SizeNeutralWithMinimumPhaseSectionToAllowReduced(16.0);
			}			
		    // 84 rule
			else if (cableSizingWishesItem.CableToSize.PhaseConductorCore.Value == DistributedConstantConductorCore.Neutral84.ToString() || cableSizingWishesItem.CableToSize.PhaseConductorCore.Value == DistributedConstantConductorCore.Aluminium.ToString())
			{
                sizeNeutral = SizeNeutralWithMinimumPhaseSectionToAllowReduced(25.0);
			}
			
            Logger.Unindent();

			return sizeNeutral;
		}
			  
		/// <summary>
		/// Calculates the F circuit factor .
		/// </summary>
		protected virtual void CalculateF()
		{
            Logger.Indent();
			
            ConductorResult.F = ConductorResult.F1 * ConductorResult.F2TouchingConductors * ConductorResult.F3NeutralThdi3 * ConductorResult.F3SoilThermalResistivity *
				                CableToSize.KUser.Value;

            Logger.Unindent();
		}

	}
}
