using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Sizes the phase conductor of a cable in the International IEC area, either directly or
    /// derived from a neutral that was sized first.
    /// </summary>
    public class PhaseConductorSizingController : JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.PhaseConductorSizingController
    {
        #region Attributes
        private readonly int neutralConductorNumberOfValue;
        private readonly double neutralConductorSectionValue;
        private readonly double neutralIzth;
        private readonly int numberOfCoreItem;
        private readonly int numberOfTotalConductorInParallel;
        private readonly string phaseConductorCoreValue;
        private readonly JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes cableSizingWishesItem;
        private int maximumAllowedParallelCableValue;
        #endregion

        #region Constructors
        /// <summary>
        /// The constructor takes maximumAllowedParallelCable before
        /// numberOfTotalConductorInParallel, which is the reverse of the factory method's order, so
        /// callers must keep these two straight.
        /// </summary>
        protected internal PhaseConductorSizingController(double neutralConductorSection, int neutralConductorNumberOf, double neutralIzth,
                                                          string phaseConductorCoreValue, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes cableSizingWishes,
                                                          int numberOfCore, int maximumAllowedParallelCable, int numberOfTotalConductorInParallel) : base()
        {
            this.neutralConductorNumberOfValue = neutralConductorNumberOf;
            this.neutralIzth = neutralIzth;
            this.neutralConductorSectionValue = neutralConductorSection;
            this.cableSizingWishesItem = cableSizingWishes;
            this.phaseConductorCoreValue = phaseConductorCoreValue;
            this.numberOfCoreItem = numberOfCore;
            this.maximumAllowedParallelCableValue = maximumAllowedParallelCable;
            this.numberOfTotalConductorInParallel = numberOfTotalConductorInParallel;

            // Impedance and reactance data are refreshed here for the frequency ratio and core,
            // before any Size call runs.
            ConductorResult.UpdateDataForImpedanceAndReactance(cableSizingWishes.FrequencyRatio, phaseConductorCoreValue, cableSizingWishes.CableToSize);
        }
        #endregion

        #region MethodsPublic
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ConductorResult Size(List<JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SizingMessage> sizingMessageList)
        {
            Logger.Indent ();
            // These two checks are independent ifs; when the sizing conductor is neither Phase nor
            // Neutral, nothing is sized and the result depends on the section already held.
            if (cableSizingWishesItem.SizingConductor == CableActiveConductor.Phase)
            {
                //--------------------------------------------------------
                //--- Sizing Phase conductor ------------------
                this.SizeActivePhase (sizingMessageList);
            }
            if (cableSizingWishesItem.SizingConductor == CableActiveConductor.Neutral)
            {
                // An equal phase/neutral ratio copies the neutral result; any other ratio searches
                // for a phase section under an oversized neutral.
                if (cableSizingWishesItem.PhaseNeutralRatio == NeutralPhaseRatioEnum.Equal)
                {
                    //------------------------------------------------
                    //--- Sizing Phase conductor --------------------
                    SizeEqualPhase ();
                }
                else
                {
                    //------------------------------------------------
                    //--- Sizing Phase conductor --------------------
                    SizePhaseForOversizedNeutral (sizingMessageList);
                }
            }
            Logger.Unindent();
            // A section of zero or below means no solution was found, and callers receive null
            // instead of a partial result.
            if (ConductorResult.NormativeConductorSection <= 0d)
                return null;
            else
                return ConductorResult;
        }
        #endregion

        private void SizeActivePhase (List<JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SizingMessage> sizingMessageList)
        {
            var conductorToSize = ElectricalEquipmentSizingFactory.CreateConductorResult ();
            ElectricalEquipmentSizingFactory.Instance.CreateCableSizingNormativeElement ().CalculateActiveConductorF
                (conductorToSize, cableSizingWishesItem, cableSizingWishesItem.ISizePhase, numberOfTotalConductorInParallel);

            // A NaN touching-conductor factor means the grouping exceeds the table; a message is
            // recorded, but sizing still continues.
            if (double.IsNaN (conductorToSize.F2TouchingConductors))
            {
                IMessageLocalizer localizer = ElectricalEquipmentSizingResources.Instance.Dictionary;
                sizingMessageList.Add (new SizingMessage (cableSizingWishesItem.DesignElectricalNetworkComponentId, Guid.Empty, "Sizing.Cable.Error.ExcededConduitAllowerByTable52S", localizer, new INotifyingParameter[0]));
            }

            ConductorResult sizingResult = ElectricalEquipmentSizingFactory.Instance.CreateActiveConductorSizingController
                (conductorToSize, cableSizingWishesItem, cableSizingWishesItem.ISizePhase, numberOfTotalConductorInParallel, phaseConductorCoreValue, numberOfCoreItem).Size
                (sizingMessageList);

            //------------------------------------------------
            //--- Calculate the sizing  -----------------------
            if (sizingResult != null)
            {
                ConductorResult = sizingResult;
            } else
            {
                // Zeroing the section on failure makes Size return null.
                ConductorResult.NormativeConductorSection = 0;
            }
        }

        /// <summary>
        /// Tries one more parallel conductor per pass until a section is found or the allowed
        /// maximum is passed. For example, with 2 additional touching circuits and no fixed
        /// solution, the search starts at 3.
        /// </summary>
        private void SizePhaseForOversizedNeutral (List<JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.SizingMessage> sizingMessageList)
        {
            // Math.Max keeps the start at one or more even if the touching-circuit count is
            // negative.
            var numberOfParallelConductorSearched2 = Math.Max (1, 1 + cableSizingWishesItem.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value);
            if (cableSizingWishesItem.IsFixed)
            {
                numberOfParallelConductorSearched2 = cableSizingWishesItem.FixedSolution.PhaseConductorResult.NumberOfConductor;
                numberOfParallelConductorSearched2 += cableSizingWishesItem.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;
                // With a fixed solution, the limit is set one above the start, so at most two
                // counts are tried.
                maximumAllowedParallelCableValue = numberOfParallelConductorSearched2 + 1;
            }
            else
            {
                numberOfParallelConductorSearched2 = Math.Max (1, 1 + cableSizingWishesItem.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value);
            }
            // The loop stops at the first pass that leaves a nonzero section; if the start already
            // exceeds the maximum, the section stays as it was.
            while (numberOfParallelConductorSearched2 <= maximumAllowedParallelCableValue && ConductorResult.NormativeConductorSection == 0)
            {
                var conductorToSize = ElectricalEquipmentSizingFactory.CreateConductorResult ();
                ElectricalEquipmentSizingFactory.Instance.CreateCableSizingNormativeElement().CalculateF(conductorToSize, cableSizingWishesItem, cableSizingWishesItem.ISizePhase, numberOfParallelConductorSearched2);
                ConductorResult activeConductorSizingResult = ElectricalEquipmentSizingFactory.Instance.CreateActiveConductorSizingController
                    (conductorToSize, cableSizingWishesItem, cableSizingWishesItem.ISizePhase, numberOfParallelConductorSearched2, phaseConductorCoreValue, numberOfCoreItem).Size(sizingMessageList);
                //------------------------------------------------
                //--- Calculate the sizing  -----------------------
                if (activeConductorSizingResult != null)
                {
                    ConductorResult = activeConductorSizingResult;
                    // Touching circuits are counted in the search but are removed from the stored
                    // conductor count. For example, a search value of 4 with 2 touching circuits
                    // stores 2.
                    ConductorResult.NumberOfConductor = numberOfParallelConductorSearched2 - cableSizingWishesItem.CableToSize.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;
                }
                else
                {
                    // Resetting to zero on failure keeps the loop condition true so the next count
                    // is tried.
                    ConductorResult.NormativeConductorSection = 0;
                }
                numberOfParallelConductorSearched2 ++;
            }
        }

        /// <summary>
        /// Size the phase conductor in the case of equal phase/neutral sizing.
        /// </summary>
        private void SizeEqualPhase ()
        {
            // All three values come straight from the neutral result; no table lookup is made.
            ConductorResult.NormativeConductorSection = this.neutralConductorSectionValue;
            ConductorResult.NumberOfConductor = neutralConductorNumberOfValue;
            ConductorResult.MinimalIz = this.neutralIzth;
        }
    }
}
