using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Logging;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// This class is used to size the PE conductor.
    /// </summary>
    /// <remarks>
    /// This class is a controller, so it implements only methods needed to make
    /// the controller working (input and output).
    /// </remarks>
    public class PEConductorSizingController : ElectricalEquipmentSizing.PEConductorSizingController
    {
        private readonly CableSizingWishes cableSizingWishes;
        private readonly int maximumPararelConductor;
        private readonly double peMaximumSection;
        private readonly int phaseConductorNumberOf;
        private readonly double phaseConductorSection;

        /// <summary>
        /// Gets the minimum PE section.
        /// </summary>
		protected virtual double MinimumPeSection
		{
			get
			{
				// NaN is never returned, since every branch either assigns a minimum or throws.
				double minimumPeSection = Double.NaN;

				try
				{
					Logger.Indent();

					if (CableSizingWishes.CableToSize.PEConductorCore.Value == DistributedConstantConductorCore.Neutral84.ToString() || CableSizingWishes.CableToSize.PEConductorCore.Value == DistributedConstantConductorCore.Aluminium.ToString())
					{
                        const double MIN_PE_42_SECTION = 16.0;
						minimumPeSection = MIN_PE_42_SECTION;
					}
					else if (CableSizingWishes.CableToSize.PEConductorCore.Value == DistributedConstantConductorCore.Neutral83.ToString() || CableSizingWishes.CableToSize.PEConductorCore.Value == DistributedConstantConductorCore.Copper.ToString())
					{
                        const double MIN_PE_41_SECTION = 4.0;
						minimumPeSection = MIN_PE_41_SECTION;
					}
					else
					{
						// A PE core other than Neutral83 (copper) or Neutral84 (aluminium) throws here, so SizePE fails
						// on that path as well.
						throw new InvalidOperationException("Unknow PEConductorCore");
					}
				}
				finally
				{
					Logger.Unindent();
				}

				return minimumPeSection;
			}
		}

		protected CableSizingWishes CableSizingWishes
		{
			get
			{
				return cableSizingWishes;
			}
		}
		
        protected Cable CableToSize
        {
            get { return cableSizingWishes.CableToSize; }
        }

        protected double PhaseConductorSection
        {
            get { return phaseConductorSection; }
        }

        protected int PhaseConductorNumberOf
        {
            get { return phaseConductorNumberOf; }
        }
		
		protected double PEMaximumSection
		{
			get
			{
				return peMaximumSection;
			}
		}
		
		protected int MaximumParallelConductor
		{
			get
			{
				return maximumPararelConductor;
			}
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="cableSizingWishes">The cable sizing wishes.</param>
		/// <param name="phaseConductorSection">The phase conductor section.</param>
		/// <param name="phaseConductorNumberOf">The number of phase conductors.</param>
		/// <param name="peMaximumSection">The maximum PE section.</param>
		/// <param name="maximumParallelConductor">The maximum number of parallel conductors.</param>
        protected internal PEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection,
			int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor)
		{
			this.cableSizingWishes = cableSizingWishes;
			this.phaseConductorNumberOf = phaseConductorNumberOf;
			this.phaseConductorSection = phaseConductorSection;
			this.peMaximumSection = peMaximumSection;
			this.maximumPararelConductor = maximumParallelConductor;

            ConductorResult.UpdateDataForImpedanceAndReactance(cableSizingWishes.FrequencyRatio, cableSizingWishes.CableToSize.PEConductorCore.Value,
                            cableSizingWishes.CableToSize);
        }
		
        /// <summary>
        /// Perform the sizing, and returns the sizing result.
        /// </summary>
        public override ConductorResult Size(List<SizingMessage> sizingMessageList)
        {
            LoopToSizePE(sizingMessageList);
            return ConductorResult;
        }
        protected static bool IsIk3CorrectForSizing(double ik3)
        {
            // Zero, negative, NaN and double.MaxValue all count as unusable short-circuit
            // currents.
            return !double.IsNaN(ik3) && ik3 > 0.0 && Math.Abs(ik3 - double.MaxValue) > Double.Epsilon;
        }

		protected void LoopToSizePE(List<SizingMessage> sizingMessageList)
		{
			Logger.Indent();

            bool isInsulatedForPeLiveConductor =
                CableSizingWishes.CableToSize.LiveConductorType.Value == CableLiveConductorType.Insulated.ToString();
            bool isInsulatedPe =
                CableSizingWishes.CableToSize.PEConductorType.Value == CablePEConductorType.PeInsulated.ToString();
            // An insulated PE beside insulated live conductors runs in parallel with the phases,
            // so its count is pinned to the phase count and the loop runs just once.
            bool isParallelPeWithPhaseInInsuledCable = isInsulatedForPeLiveConductor && isInsulatedPe;

			ConductorResult.NumberOfConductor = 0;
            
            bool peIsBelowMaximumSection = false;
            bool isSizingSuccessful = false;
            bool canIncreaseNumberOfConductor = false;

            do
			{
				ConductorResult.NumberOfConductor++;

                if (isParallelPeWithPhaseInInsuledCable)
				{
                    ConductorResult.NumberOfConductor = phaseConductorNumberOf;
				}

                // Messages from earlier tries are dropped so only those of the last attempt
                // remain.
                sizingMessageList.Clear();
                ConductorResult.NormativeConductorSection = SizePE(sizingMessageList);

                if (ConductorResult.NormativeConductorSection > 0.0)
                {
                    // The total PE section is shared equally, for example 70 over two conductors
                    // gives 35 each. A zero or failed section is left as is, so it is never
                    // divided.
                    ConductorResult.NormativeConductorSection =
                        ConductorResult.NormativeConductorSection / ConductorResult.NumberOfConductor;
                }


                peIsBelowMaximumSection = ConductorResult.NormativeConductorSection <= this.PEMaximumSection;
                isSizingSuccessful = ConductorResult.NormativeConductorSection > 0.0;
                canIncreaseNumberOfConductor = ConductorResult.NumberOfConductor < MaximumParallelConductor;

            } while (!(peIsBelowMaximumSection && isSizingSuccessful) && canIncreaseNumberOfConductor && !isParallelPeWithPhaseInInsuledCable);

			Logger.Unindent();
		}

        protected virtual double SizePE(List<SizingMessage> sizingMessageList)
		{
			Logger.Indent();
			double sizeNeutral = 0;

            
            double correctedPhasesCrossSection = CalculateTotalCorrectedPhaseSection();

            if (CableSizingWishes.CanUsePeSizingMethod1)
			{
				double sizePe1 = SizePEMethod1(CableSizingWishes.MaxIk, CableSizingWishes.ShortCircuitBreakTime); 
				double sizePe2 = SizePEMethod2(correctedPhasesCrossSection); 

				// The smaller of the short-circuit and ratio results wins, and the chosen method
				// is recorded with it.
				if (sizePe1 < sizePe2)
				{
					sizeNeutral = sizePe1;
					ConductorResult.PeSizingMethod = PESizingMethodEnumeration.Method1;					
				}
				else
				{
					sizeNeutral = sizePe2;
					ConductorResult.PeSizingMethod = PESizingMethodEnumeration.Method2;
				}
			}
			else
			{
                // Without method 1 the plain phase total is used, not
                // CalculateTotalCorrectedPhaseSection, which subclasses can override.
                sizeNeutral = SizePEMethod2(PhaseConductorSection * PhaseConductorNumberOf);
				ConductorResult.PeSizingMethod = PESizingMethodEnumeration.Method2;
               
            }
    
			if (CableSizingWishes.CableToSize.LiveConductorType.Value.ToString()==CableLiveConductorType.Insulated.ToString()
                && CableSizingWishes.CableToSize.PEConductorType.Value==CablePEConductorType.PeInsulated.ToString())// Separate PE
			{
                // no limitation
			}
            else if (CableSizingWishes.CableToSize.LiveConductorType.Value.ToString() == CableLiveConductorType.AluSup3G4_25.ToString())
            {
                //bare and insulated Alu aerial Pe
            }
            else
			{
				// The core minimum is applied to the total PE section before LoopToSizePE divides
				// it over parallel conductors.
				sizeNeutral = Math.Max(MinimumPeSection, sizeNeutral);
			}
			Logger.Unindent();
			return sizeNeutral;
		}

        /// <summary>
        /// Calculates the total corrected phase section.
        /// </summary>
        protected virtual double CalculateTotalCorrectedPhaseSection()
        {
            return PhaseConductorSection * PhaseConductorNumberOf;
        }

		/// <summary>
		///Size pe method 1: formula Iscc*sqrt(t) = K*S.
		/// </summary>
		protected double SizePEMethod1(double iRms,double timeHT)
		{
			Logger.Indent();

			double sizePE = 0.0;

            double k = ElectricalResourcesFactory.Instance.CableNormativeElement.ReadKForPeConductor(CableSizingWishes.CableToSize.PEConductorType.Value, CableSizingWishes.CableToSize.Insulation.Value, CableSizingWishes.CableToSize.PEConductorCore.Value, IsSectionGreaterThan300());

			// A zero k would divide by zero, so the section stays zero and a warning is raised
			// instead.
			if (k != 0)
			{
				// From I * sqrt(t) = k * S, S = sqrt(I * I * t) / k; for example 10000 with t =
				// 0.04 and k = 143 gives 2000 / 143, about 14.
				sizePE = Math.Sqrt(iRms * iRms * timeHT) / k;
			}

			if (sizePE == 0)
			{
                JaldeMex.CustomerSoftware.Kernel.Notifying.IMessageLocalizer localizer = ElectricalEquipmentSizingResources.Instance.Dictionary;
                JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.Notify(JaldeMex.CustomerSoftware.Kernel.Notifying.MessageBehavior.Warning, new SizingMessage(Guid.Empty, Guid.Empty, "MES_PBSECTIONPEHT", localizer));
			}

			Logger.Unindent();
			return sizePE;
		}

        /// <summary>
        /// Determines whether [is section greater than 300] [the specified Cable sizing wishes].
        /// </summary >
        protected bool IsSectionGreaterThan300()
        {
            Logger.Indent();

            bool isSectionGreaterThan300 = false;

            double ik3TimesTimeHt = CableSizingWishes.MaxIk;
            bool isPeCopper = (CablePEConductorType.PeInsulated.ToString() == CableSizingWishes.CableToSize.PEConductorType.Value);

            // MaxIk squared times the protection time is compared with a coefficient threshold to
            // choose the k table for large sections.
            double phaseCsa = ik3TimesTimeHt * ik3TimesTimeHt * CableSizingWishes.CableToSize.ProtectionHTTime.Value;

            double coeffKThreshold = ElectricalResourcesFactory.Instance.ReadCableCoeffk(isPeCopper, CableSizingWishes.CableToSize.PEConductorCore.Value);

            if (phaseCsa > coeffKThreshold)
            {
                isSectionGreaterThan300 = true;
            }
            else
            {
                isSectionGreaterThan300 = false;
            }
            
            Logger.Unindent();
            return isSectionGreaterThan300;
            
        }
		
		/// <summary>
		/// Size pe method 2: formula SPE = KSP / KPE.
		/// </summary>
		protected double SizePEMethod2(double phaseCrossSectionArea)
		{
            double sizePe = 0;

            try
            {
                Logger.Indent();

                double phaseK1 = 100; // Multiplying factor for phase conductor calculated on the basis of a temperature (of the conductor) increase
                double peK2 = 100; // Multiplying factor for PE calculated on the basis of a temperature (of the conductor) increase
                // With the same core material both k stay 100, so their ratio is 1 and the section
                // passes through unchanged.
                if (CableSizingWishes.CableToSize.PhaseConductorCore.Value != CableSizingWishes.CableToSize.PEConductorCore.Value)
                {
                    phaseK1 = ElectricalResourcesFactory.Instance.CableNormativeElement.ReadKForPhaseConductor(
                        CableSizingWishes.CableToSize.Insulation.Value, CableSizingWishes.CableToSize.PhaseConductorCore.Value, phaseCrossSectionArea >= 300);

                    peK2 = ElectricalResourcesFactory.Instance.CableNormativeElement.ReadKForPeConductor(CableSizingWishes.CableToSize.PEConductorType.Value, CableSizingWishes.CableToSize.Insulation.Value, CableSizingWishes.CableToSize.PEConductorCore.Value, phaseCrossSectionArea >= 300);
                }

                sizePe = SizePEMethod2(phaseCrossSectionArea,phaseK1,peK2,CableToSize);
                
            }
            finally
            {
                Logger.Unindent();
            }
            
            return sizePe;
		}

        protected virtual double SizePEMethod2(double phaseCrossSectionArea, double k1, double k2, Cable cableToSize)
        {
            Logger.Indent();

            double sizePe = 0;
            // Up to 16 the PE equals the phase section, scaled by k1 / k2 when the core materials
            // differ.
            if (phaseCrossSectionArea <= 16)
            {
                if (CableSizingWishes.CableToSize.PhaseConductorCore.Value ==
                    cableToSize.PEConductorCore.Value)
                {
                    sizePe = phaseCrossSectionArea;
                }
                else
                {
                    sizePe = k1 * phaseCrossSectionArea / k2;
                }
            }
            else if (phaseCrossSectionArea > 16 && phaseCrossSectionArea <= 35)
            {
                if (CableSizingWishes.CableToSize.PhaseConductorCore.Value ==
                    cableToSize.PEConductorCore.Value)
                {
                    // From above 16 up to 35 the PE is held at 16, again scaled by k1 / k2 for
                    // different materials.
                    sizePe = 16;
                }
                else
                {
                    sizePe = k1 * 16 / k2;
                }
            }

           

            //Netherlands specific, reduce only when buried in ground or insulated
            else if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "NetherlandsNen")
            {
                // Only buried cables or insulated live conductors are halved in this area; all
                // others keep the full section, since the divisor there is 1.
                if (((ElectricalEquipment.InternationalIec.Cable)CableSizingWishes.CableToSize).MethodOfInstallation.Situation.Value == "Buried_in_ground" || cableToSize.LiveConductorType.Value == "Insulated")
                {
                    if (CableSizingWishes.CableToSize.PhaseConductorCore.Value == cableToSize.PEConductorCore.Value)
                    {
                        sizePe = phaseCrossSectionArea / 2;
                    }
                    else
                    {
                        sizePe = k1 * phaseCrossSectionArea / (k2 * 2);
                    }
                }
                else
                {
                    
                    if (CableSizingWishes.CableToSize.PhaseConductorCore.Value == cableToSize.PEConductorCore.Value)
                    {
                        sizePe = phaseCrossSectionArea / 1;
                    }
                    else
                    {
                        sizePe = k1 * phaseCrossSectionArea / (k2 * 1);
                    }
                }

            }

            // above 35, reduce by 2
            else if (CableSizingWishes.CableToSize.PhaseConductorCore.Value == cableToSize.PEConductorCore.Value)
            {
                // Above 35 the PE is half the phase section, for example 95 gives 47.5, and with
                // different materials this becomes k1 * S / (k2 * 2).
                sizePe = phaseCrossSectionArea / 2;
            }
            else
            {
                sizePe = k1 * phaseCrossSectionArea / (k2 * 2);
            }

            Logger.Unindent();

            return sizePe;
        }
    }
}
