using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation.CalculationTools
{
    /// <summary>
    /// Shared steps of the sizing wishes of the switchgear (circuit breaker, fuse combination unit,
    /// switch): the sizing currents of the phase and neutral conductors and the pole
    /// configurations to size for.
    /// </summary>
    public static class WishesHelper
    {
        /// <summary>
        /// Third-harmonic rate (%) above which the neutral carries more current than the phases
        /// and becomes the sizing conductor.
        /// </summary>
        private const double NeutralSizingThdi3 = 33;

        /// <summary>
        /// The conductor that sizes the device: the neutral when the third-harmonic rate of a
        /// three-phase circuit with a neutral exceeds 33 %, else the phase.
        /// </summary>
        public static CableActiveConductor GetSizingConductor(ElectricalNetworkComponent component)
        {
            if (component.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral && component.ElectricalComponent.Thdi3.Value > NeutralSizingThdi3)
            {
                return CableActiveConductor.Neutral;
            }
            return CableActiveConductor.Phase;
        }

        /// <summary>
        /// The phase sizing current: the user current locked on the switchgear (ISizePhaseUser,
        /// which 074 keeps at the computed current while it is free), else the largest demand over
        /// the operating modes, with Ku.
        /// </summary>
        public static double GetSizingPhaseCurrent(ElectricalNetworkComponent component)
        {
            Switchgear switchgear = component.ElectricalComponent as Switchgear;
            if (switchgear != null && switchgear.ISizePhaseUser.IsLocked)
            {
                return switchgear.ISizePhaseUser.Value;
            }
            return component.CurrentMaxDemandWithKu;
        }

        /// <summary>
        /// The neutral sizing current: none without a neutral; the third-harmonic currents of the
        /// three phases add up in the neutral (3 x THDi3 x Iphase) when the neutral sizes the
        /// device, else the neutral is sized like a phase.
        /// </summary>
        public static double GetSizingNeutralCurrent(CableActiveConductor sizingConductor, ElectricalNetworkComponent component, double phaseSizingCurrent)
        {
            if (!HasNeutral(component))
            {
                return 0;
            }
            if (sizingConductor == CableActiveConductor.Neutral)
            {
                return 3 * component.ElectricalComponent.Thdi3.Value / 100 * phaseSizingCurrent;
            }
            return phaseSizingCurrent;
        }

        /// <summary>
        /// The pole configurations that the normative table allows for the device, its earthing
        /// arrangement, its polarity (or the default one when the polarity is unknown) and the
        /// neutral ratio.
        /// </summary>
        public static PolarityForSizingCollection GetActiveConductorsPolesConfigurationsForSizing(ElectricalNetworkComponent component, NeutralPhaseRatioEnum neutralPhaseRatio, PolarityEnumeration defaultPolarity)
        {
            PolarityEnumeration polarity = component.ElectricalComponent.PolarityAsEnum;
            if (polarity == PolarityEnumeration.Polarity_Unknown || polarity == PolarityEnumeration.Undefined)
            {
                polarity = defaultPolarity;
            }
            PolarityNormativeElement polarityTable = ElectricalResourcesFactory.Instance.CreatePolarityNormativeElement();
            return polarityTable.GetPolaritiesForSizing(GetTableComponentName(component), component.ElectricalComponent.ReadSeaAsEnum(), polarity, neutralPhaseRatio);
        }

        /// <summary>
        /// Keeps the configurations whose necessary conditions hold. No rule of the table is
        /// named by this version of the rules, so a configuration that needs one is dropped.
        /// </summary>
        public static PolarityForSizingCollection VerifyConditionsForPolarityList(PolarityForSizingCollection polarities, PolarityEnumeration polarity, bool isRcdProtectedUpstream, double phaseSizingCurrent, double neutralSizingCurrent, bool isNeutralReducedIfPossible, double thdi3)
        {
            if (polarities != null)
            {
                polarities.FilterByConditions();
            }
            return polarities;
        }

        private static bool HasNeutral(ElectricalNetworkComponent component)
        {
            string polarity = component.ElectricalComponent.PolarityAsEnum.ToString();
            return polarity.Contains("Neutral") || polarity.EndsWith("N") || polarity.Contains("PN");
        }

        private static PolarityTableComponentName GetTableComponentName(ElectricalNetworkComponent component)
        {
            if (component is NetFuseCombinationUnit)
            {
                return PolarityTableComponentName.FuseCombinationUnit;
            }
            if (component is NetSwitch)
            {
                return PolarityTableComponentName.Switch;
            }
            return PolarityTableComponentName.CircuitBreaker;
        }
    }
}
