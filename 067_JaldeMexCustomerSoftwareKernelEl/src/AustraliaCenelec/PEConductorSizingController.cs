using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.NCover;

using N_Equipment=JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using N_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec;


//Avoid to re-implement all methods
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.AustraliaCenelec
{
   /// <summary>
   /// Australian PE rule: a minimum of 2.5 mm², with a quarter-section rule for larger phases.
   /// </summary>
   [CoverageExclude]
   public class PEConductorSizingController : N_Sizing::PEConductorSizingController
   {
        protected internal PEConductorSizingController(CableSizingWishes cableSizingWishes, double phaseConductorSection, int phaseConductorNumberOf, double peMaximumSection, int maximumParallelConductor) : base(cableSizingWishes, phaseConductorSection, phaseConductorNumberOf, peMaximumSection, maximumParallelConductor)
        {
        }
 

        /// <summary>
        /// Replaces the inherited PE floor with 2.5 mm².
        /// </summary>
        protected override double MinimumPeSection
        {
            get { return 2.5; }
        }

        /// <summary>
        /// Enum.Parse throws if either core value is not a DistributedConstantConductorCore name.
        /// The finally block still restores the log indent.
        /// </summary>
        protected override double SizePEMethod2(double phaseCrossSectionArea, double k1, double k2, N_Equipment.Cable cableToSize)
        {
        //Cas ou phase = PE, => PE = mini 2.5 mm²
            double result = Double.NaN;
            try
            {
                Logger.Indent();
                //CablePVC S <= 6mm²; PE > = 2.5mm²....
                DistributedConstantConductorCore phaseConductorCore = (DistributedConstantConductorCore)
                            Enum.Parse(typeof(DistributedConstantConductorCore), cableToSize.PhaseConductorCore.Value);

                DistributedConstantConductorCore peConductorCore = (DistributedConstantConductorCore)
                            Enum.Parse(typeof(DistributedConstantConductorCore), cableToSize.PEConductorCore.Value);

                // Phases up to and including 6 mm² always get 2.5 mm², whatever their material.
                if (phaseCrossSectionArea <= 6)
                {
                    // table 54H 
                    result = 2.5;
                }
                else
                {
                    // For example, a 50 mm² phase gives 12.5 mm² before any material correction.
                    result = phaseCrossSectionArea / 4;

                    if (phaseConductorCore != peConductorCore)
                    {
                        // When the PE and phase materials differ, the section is scaled by k1/k2.
                        // For example, 12.5 with k1 115 and k2 143 gives about 10.05.
                        result = result * (k1 / k2);
                    }
                }
            }
            finally
            {
                Logger.Unindent();
            }
            return result;
        }
   }
}
