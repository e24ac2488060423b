using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// The kind of MV protection of a transformer that the calculation sizes.
    /// </summary>
    public enum CalculationMVProtectionType
    {
        None = 0,
        Fuse = 1,
        Relay = 2
    }

    /// <summary>
    /// Calculation component of the MV protection of an MV/LV transformer: sized from the
    /// transformer power and the MV voltage, as fuses or as a relay, then set against the
    /// short-circuit currents of the LV side.
    /// </summary>
    public class CalculationMVProtection : CalculationComponent
    {
        public CalculationMVProtection(NetMVProtection myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames, CalculationMVProtectionType protectionType)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
            this.CalculationMvProtectionType = protectionType;
        }

        public CalculationMVProtectionType CalculationMvProtectionType { get; private set; }

        public MVProtectionSizingWishes SizingWishes
        {
            get { return base.SizingWishes as MVProtectionSizingWishes; }
            set { base.SizingWishes = value; }
        }

        /// <summary>
        /// Wishes for MV fuses protecting a transformer of the given power.
        /// </summary>
        public bool CreateFuseSizingWishes(MVProtectionFuseType fuseType, double designVoltage, double protectedTransformerPower, MVProtectionTypeEquipment typeOfEquipment)
        {
            this.SizingWishes = new MVProtectionSizingWishes(WishesMVProtectionType.Fuse, WishesMVProtectionRelayType.None);
            this.SizingWishes.FuseType = fuseType;
            this.SizingWishes.TypeofEquipment = typeOfEquipment;
            return this.FillCommonWishes(designVoltage, protectedTransformerPower);
        }

        /// <summary>
        /// Wishes for an MV relay protecting a transformer of the given power.
        /// </summary>
        public bool CreateRelaySizingWishes(double designVoltage, double protectedTransformerPower)
        {
            // The relay type and VIP range the user chose on the protection (066's Generic/Vip).
            var protection = ((NetMVProtection)this.DesignElectricalNetworkComponent).ElectricalComponent;
            this.SizingWishes = new MVProtectionSizingWishes(WishesMVProtectionType.Relay, protection.RelayMVType.Value == "Generic" ? WishesMVProtectionRelayType.Generic : WishesMVProtectionRelayType.VIP);
            this.SizingWishes.VipRange = protection.RelayVipRange.Value;
            return this.FillCommonWishes(designVoltage, protectedTransformerPower);
        }

        private bool FillCommonWishes(double designVoltage, double protectedTransformerPower)
        {
            this.SizingWishes.DesignVoltage = designVoltage;
            this.SizingWishes.ProtectedTransformerPower = protectedTransformerPower;
            this.SizingWishes.MaxCurrentDemand = this.DesignElectricalNetworkComponent.CurrentMaxDemand;
            if (designVoltage <= 0 || protectedTransformerPower <= 0)
            {
                AddSizingMessageWithComponentName("Sizing.MVProtection.Error.UndefinedProtectedTransformer");
                return false;
            }
            return true;
        }

        protected override void FindSolutionList()
        {
            if (SolutionRequired && !IsFixedSizing && SizingWishes != null)
            {
                MVProtectionSizingController controller = ElectricalEquipmentSizingFactory.Instance.CreateMVProtectionSizingController();
                controller.FunctionalBlockName = this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                controller.ComponentName = this.DesignElectricalNetworkComponent.Name.Value;
                controller.SizingTracking = this.SizingTracking;
                this.SizingController = controller;
                DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value = controller.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id, this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value, this.DesignElectricalNetworkComponent.Name.Value, IsFixedSizing);
            }
        }

        /// <summary>
        /// Sets the curve of the chosen protection from its defaults (a relay's rating below) and
        /// checks it against the network: its rating must carry the demand, and it must trip on the minimum MV
        /// short-circuit current when it is known (negative infinity or 0 when not calculated). Returns false
        /// when there is no solution or a check fails.
        /// </summary>
        public bool UpdateMVProtectionCurveSetting(double lvShortCircuitRatioMin, double mvShortCircuitMin, double currentMaxDemand, bool lvProtectionIsCircuitBreaker)
        {
            MVProtectionSolution solution = ComponentSizingResult == null ? null : ComponentSizingResult.CurrentSolution as MVProtectionSolution;
            if (solution == null)
            {
                return false;
            }

            bool result = solution.ResetCurveParameter() && solution.UpdateParameter();
            MVRelayCurve relayCurve = solution.RelayCurve as MVRelayCurve;
            if (relayCurve != null && !((MVProtectionSizingResult)ComponentSizingResult).CurveLocked)
            {
                // An unlocked relay is set to its first rating that carries the demand (a VIP's
                // catalogue settings, a generic relay's 1 A steps), the rating the solution keeps
                // and the one that unlocking its curve restores.
                DoubleCollectionElectricalProperty setting = relayCurve.MVRelayProtectionFunctionSetting.RatingCurrentValue;
                setting.Value = setting.ValueList.Keys.Where(value => value >= currentMaxDemand).DefaultIfEmpty(setting.Value).Min();
                relayCurve.SetInitialSettingValues();
                solution.Rating = setting.Value;
            }
            solution.GenerateCurve();

            double rating = solution.Rating;
            if (rating < currentMaxDemand)
            {
                AddSizingMessageWithComponentName("Sizing.MVProtection.Error.RatingLowerThanDemand", ElectricalPropertyBuilder.Build(currentMaxDemand, Power10Ratio.Unit, MksaUnit.Ampere));
                result = false;
            }
            if (mvShortCircuitMin > 0 && rating >= mvShortCircuitMin)
            {
                AddSizingMessageWithComponentName("Sizing.MVProtection.Error.NoTripOnMinimumShortCircuit", ElectricalPropertyBuilder.Build(mvShortCircuitMin, Power10Ratio.Unit, MksaUnit.Ampere));
                result = false;
            }
            return result;
        }
    }
}
