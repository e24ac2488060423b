using Enumerations = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using System;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        #region Calculation

        /// <summary>
        /// Initializes Switch sizing wishes from an existing topology
        /// </summary>
        /// <param name="calculationComponentToInit"></param>
        private bool InitSwitchWhishes(CalculationComponent calculationComponentToInit)
        {
            bool wishesCreated = true;
            CalculationSwitch calculationSwitch = (CalculationSwitch)calculationComponentToInit;
            bool isDownstreamStatic = false;
            bool isDownstreamSeaSource = false;
            bool isDownStreamPhaseSwitch = false;
            bool isDownStreamCapacitor = false;
            bool isUpStreamProtectionExist = false;

            //Check the current devices types
            var netSwitch = calculationComponentToInit.DesignElectricalNetworkComponent as NetSwitch;
            // A component of the wrong type skips wish creation and returns false instead of
            // throwing.
            if( netSwitch == null)
                wishesCreated = false;
            var electricalSwitch = calculationComponentToInit.DesignElectricalNetworkComponent.ElectricalComponent as Switch;
            if( electricalSwitch == null)
                wishesCreated = false;

            if (wishesCreated)
            {
                // Declare the current device properties wich can be updated by the Upstream connected Rcd or Ccb
                string upStreamProtectionDesignation = null;
                // A value of -1 marks "no upstream protection found" for rating and poles. The Ik
                // values default to 0.
                double upStreamProtectionIcs = -1;
                int upStreamProtectionPoles = -1;
                double upStreamProtectionIkMaxAtBreakingTime005 = 0.0;
                double upStreamProtectionIkMaxAtBreakingTime01 = 0.0;
                double upStreamProtectionIkMaxAtBreakingTime03 = 0.0;
                // This becomes MotorFeeder only when a motor block hangs off the downstream
                // busbar. Otherwise it stays MainSwitchAndFeeder.
                IProtectApplication upStreamProtectionTypeOf = IProtectApplication.MainSwitchAndFeeder;

                bool IsUpStreamProtectionExistAndDirectConnectedTtProtection = false;
                double upStreamProtectionItm = 0;
                // Retrieve the Upstream connected protections
                var connectedProtections = ReadUpstreamConnectedProtections(calculationSwitch);

                if (connectedProtections.Count > 0)
                {
                    // The loop stops at the first upstream protection whose path to this switch
                    // has no LV power transformer, because that sets isUpStreamProtectionExist.
                    // Protections behind a transformer are read, but later ones may overwrite
                    // their values.
                    for (int i = 0; (i < connectedProtections.Count) && (isUpStreamProtectionExist == false); i++)
                    {
                        CalculationProtection calculationProtectionAssociatedToSwitch = connectedProtections.Keys.ElementAt(i);
                        if (calculationProtectionAssociatedToSwitch != null)
                        {
                            var circuitBreakerSolution = connectedProtections.Values.ElementAt(i).SolutionSwitchgear;

                            var switchgearWithProtectionCurveSolution = circuitBreakerSolution as CircuitBreakerSolution;

                            // Rating, poles and curve values are read from any switchgear
                            // solution. Designation and Itm are read only when it is a circuit
                            // breaker solution, so otherwise they keep null and 0.
                            if (circuitBreakerSolution != null)
                            {
                                if (switchgearWithProtectionCurveSolution != null)
                                {
                                    upStreamProtectionDesignation = circuitBreakerSolution.IBreakDesignation.Value;

                                    // IEC devices take Itm from Icu. Devices under any other
                                    // standard take it from Icn.
                                    if (switchgearWithProtectionCurveSolution.StandardTypeOf == SwitchgearStandardTypeOf.IEC)
                                        upStreamProtectionItm = switchgearWithProtectionCurveSolution.IBreakDevice.CircuitBreakerComponent.Icu.Value;
                                    else
                                        upStreamProtectionItm = switchgearWithProtectionCurveSolution.IBreakDevice.CircuitBreakerComponent.Icn.Value;
                                }
                           
                                upStreamProtectionIcs = circuitBreakerSolution.IProtectRating.Value;
                                upStreamProtectionPoles = new Polarity(circuitBreakerSolution.Poles).InterruptedPoles;               
                                // These read the maximum short-circuit current the curve clears at
                                // 0.5, 1 and 3 time units. The field suffixes 005, 01 and 03 map
                                // to these arguments in this order.
                                upStreamProtectionIkMaxAtBreakingTime005 = circuitBreakerSolution.SwitchProtectionCurve.MaximumIccAtBreakingTime(0.5);
                                upStreamProtectionIkMaxAtBreakingTime01 = circuitBreakerSolution.SwitchProtectionCurve.MaximumIccAtBreakingTime(1);
                                upStreamProtectionIkMaxAtBreakingTime03 = circuitBreakerSolution.SwitchProtectionCurve.MaximumIccAtBreakingTime(3);

                                ElectricalNetworkComponent oppositeProtectionForSwitch =
                                ElectricalNetwork.GetOppositeComponent(
                                calculationProtectionAssociatedToSwitch.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Technological));
                                bool HasLvTransormerUpStreamProtection = false;
                                // This walks from the protection through technological terminals
                                // until it returns to this switch. It stops at a null opposite
                                // component, which ends the walk without reaching the switch.
                                while (oppositeProtectionForSwitch != null && oppositeProtectionForSwitch.Id != calculationSwitch.DesignElectricalNetworkComponent.Id)
                                {
                                    if (oppositeProtectionForSwitch as NetLVPowerTransformer != null)
                                    {
                                        HasLvTransormerUpStreamProtection = true;
                                    }
                                    oppositeProtectionForSwitch = ElectricalNetwork.GetOppositeComponent(
                                        oppositeProtectionForSwitch.AllTerminals.GetFirstConnectedTerminal(TerminalType.Technological));
                                } 

                                // Only a protection with no LV power transformer on its path
                                // counts as the upstream protection for filiation and
                                // direct-connection checks.
                                if (!HasLvTransormerUpStreamProtection)
                                {
                                    ElectricalNetworkComponent oppositeProtectionForSwitch2 =
                                    ElectricalNetwork.GetOppositeComponent(
                                    calculationProtectionAssociatedToSwitch.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Technological)) ;

                                    ElectricalNetworkComponent connectedToInHighNetSwitch =
                                        ElectricalNetwork.GetOppositeComponent(
                                            netSwitch.AllTerminals.GetFirstConnectedTerminal(
                                                TerminalType.Power));

                                    // If the switch has no connected power terminal, the
                                    // control-input terminal is used to find its neighbour.
                                    if (connectedToInHighNetSwitch == null)
                                        connectedToInHighNetSwitch =
                                            ElectricalNetwork.GetOppositeComponent(
                                                netSwitch.AllTerminals.GetFirstConnectedTerminal(
                                                    TerminalType.ControlInput));

                                    // The protection side follows the same fallback, from the
                                    // technological terminal to the control-input terminal.
                                    if (oppositeProtectionForSwitch2 == null)
                                        oppositeProtectionForSwitch2 =
                                            ElectricalNetwork.GetOppositeComponent(
                                                calculationProtectionAssociatedToSwitch.DesignElectricalNetworkComponent
                                                    .AllTerminals.GetFirstConnectedTerminal(
                                                        TerminalType.ControlInput));

                                    isUpStreamProtectionExist = true;
                                    // The protection counts as directly connected only when the
                                    // component beside it is the same one on this switch's power
                                    // or control-input side, and that component is a cable or a
                                    // busway.
                                    if (oppositeProtectionForSwitch2.Id == connectedToInHighNetSwitch.Id)
                                        if (oppositeProtectionForSwitch2 as NetCable != null ||
                                            oppositeProtectionForSwitch2 as NetBts != null)
                                        {
                                            IsUpStreamProtectionExistAndDirectConnectedTtProtection = true; 
                                        }
                                }
                            }
                        }
                    }
                }

                NetBusbar downStreamBusbar = null;
                
                // A busbar on the power terminal means the switch feeds it from above. The flags
                // set here differ from those for a busbar found on the technological terminal.
                downStreamBusbar = ElectricalNetwork.GetOppositeComponent(calculationSwitch.DesignElectricalNetworkComponent
                    .AllTerminals.GetFirstConnectedTerminal(TerminalType.Power)) as NetBusbar;

                if (downStreamBusbar != null)
                {
                    foreach (var terminal in downStreamBusbar.AllTerminals.Values)
                    {
                        if (terminal.Type == TerminalType.Technological)
                        {
                            var busConnectedTo = ElectricalNetwork.GetOppositeComponent(terminal);
                            // The first motor block found on any technological terminal of the
                            // busbar is enough, so the search breaks there.
                            if (busConnectedTo != null && busConnectedTo.OwnerFunctionalBlock.IsMotorBlock())
                            {
                                upStreamProtectionTypeOf = IProtectApplication.MotorFeeder;
                                break;
                            }                            
                        }
                    }

                    // On the power side, an SEA source busbar means a SEA source downstream, and
                    // any other busbar is treated as a capacitor.
                    if (downStreamBusbar.IsSEASourceBusbar())
                        isDownstreamSeaSource = true;
                    else
                        isDownStreamCapacitor = true;
                }

                else
                {
                    downStreamBusbar = ElectricalNetwork.GetOppositeComponent(calculationSwitch.DesignElectricalNetworkComponent
                        .AllTerminals.GetFirstConnectedTerminal(TerminalType.Technological)) as NetBusbar;

                    if (downStreamBusbar != null)
                    {
                        // On the technological side, an SEA source busbar means static downstream,
                        // and any other busbar means a phase switch.
                        if (downStreamBusbar.IsSEASourceBusbar())
                            isDownstreamStatic = true;
                        else
                            isDownStreamPhaseSwitch = true;
                    }
                }

                //Get the switch box if exist
                var UpstreamBox = netSwitch.BoxComponent as NetLVSwitchboard;

                bool IsUpstreamTransfertBoxForInterferenceRisk = false;
                string switchboardRange = null;
                if (UpstreamBox != null)
                {
                    IsUpstreamTransfertBoxForInterferenceRisk = true;
                    switchboardRange = UpstreamBox.Range.Value;
                }

                // Set the maximum Ik over the exploitation connexions of the first upstream connection
                double switchMaxIkMax = -1;
                foreach (ExploitationCalculationConnexion downstreamExploitationCalculationConnexion in calculationComponentToInit.UpstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary.Values)
                {
                    if (downstreamExploitationCalculationConnexion.ShortCircuitSetValue != null)
                    {
                        double ikMax;
                        downstreamExploitationCalculationConnexion.ShortCircuitSetValue.IkMax(
                            calculationComponentToInit.DesignElectricalNetworkComponent.ElectricalComponent.PolarityAsEnum, out ikMax);
                        switchMaxIkMax = Math.Max(switchMaxIkMax, ikMax);
                    }
                }

                // Static and SEA source are merged into one flag. Filiation needs an upstream
                // protection, the global TestFiliation switch and the device's own request all
                // together.
                wishesCreated = calculationSwitch.CreateSizingWishes(isDownstreamStatic || isDownstreamSeaSource,
                    isDownStreamPhaseSwitch, isDownStreamCapacitor,
                    isUpStreamProtectionExist && Functionnalities.TestFiliation && electricalSwitch.IsFiliationAsked.Value,
                    upStreamProtectionDesignation, upStreamProtectionIcs, upStreamProtectionPoles,
                    upStreamProtectionIkMaxAtBreakingTime005, upStreamProtectionIkMaxAtBreakingTime01,
                    upStreamProtectionIkMaxAtBreakingTime03, IsUpStreamProtectionExistAndDirectConnectedTtProtection,
                    upStreamProtectionTypeOf, IsUpstreamTransfertBoxForInterferenceRisk,
                    switchboardRange, 
                    (WithDrawability)Enum.Parse(typeof(WithDrawability), electricalSwitch.IsWithdrawable.Value),
                    (BreakingVisibilityTypeEnumeration)Enum.Parse(typeof(BreakingVisibilityTypeEnumeration), (electricalSwitch).IsBreakingVisible.Value),
                    (HasRemoteOpeningTypeEnumeration)Enum.Parse(typeof(HasRemoteOpeningTypeEnumeration), electricalSwitch.IsRemoteControl.Value),
                    electricalSwitch.MotorMechanismRequired.Value, 
                    switchMaxIkMax, upStreamProtectionItm);
            }
            return wishesCreated;
        }
        /// <summary>
        /// initializes MV cable sizing wishes from an existing topology 
        /// </summary>
        /// <param name="calculationComponentToInit"></param>
        private static bool InitMVCableWhishes(CalculationComponent calculationComponentToInit)
        {
            //Check the current devices type
            var calculationMvCable = (CalculationMVCable)calculationComponentToInit;
            var netMvCable = calculationComponentToInit.DesignElectricalNetworkComponent as NetMVCable;

            // The stored property strings must match enum member names, or Enum.Parse throws.
            var phaseConductorCore = (DistributedConstantConductorCore)Enum.Parse(typeof(DistributedConstantConductorCore), netMvCable.ElectricalComponent.PhaseConductorCore.Value);
            var liveConductorType = (MVCableLiveConductorType)Enum.Parse(typeof(MVCableLiveConductorType), netMvCable.ElectricalComponent.LiveConductorType.Value);
            return calculationMvCable.CreateSizingWishes(phaseConductorCore,
                netMvCable.CurrentMaxDemand,
                netMvCable.ElectricalComponent.Vr.Value, 
                calculationComponentToInit.UpstreamConnectionDictionary.First().Value.MaxShortCircuits.Ik3Max, 
                liveConductorType);
        }

        /// <summary>
        /// Initializes MV protection sizing wishes from an existing topology 
        /// </summary>
        /// <param name="calculationComponentToInit"></param>
        private static bool InitMVProtectionWhishes(CalculationComponent calculationComponentToInit)
        {
            bool wishesCreated = true;
            //Check the current devices type
            var calculationMVProtection = (CalculationMVProtection)calculationComponentToInit;
            var mvProtection = calculationComponentToInit.DesignElectricalNetworkComponent as NetMVProtection;

            //Get the upstream MV load main transformer
            var upStreamTransformer = (mvProtection.OwnerFunctionalBlock as SourceBlock).TransformerItem;

            // Protection types other than fuse and relay create no wishes and return true.
            switch (calculationMVProtection.CalculationMvProtectionType)
            {
                case CalculationMVProtectionType.Fuse:

                    //Get the fuse type            
                    Enumerations.MVProtectionFuseType mvProtectionFuseType = Enumerations.MVProtectionFuseType.Undefined;

                    // Fuse standard and equipment type are compared case-insensitively with the
                    // invariant culture. Unknown values keep Default.
                    if (mvProtection.ElectricalComponent.FuseStandardType.Value.ToLower(CultureInfo.InvariantCulture) == "din")
                        mvProtectionFuseType = Enumerations.MVProtectionFuseType.Din;
                    else if (mvProtection.ElectricalComponent.FuseStandardType.Value.ToLower(CultureInfo.InvariantCulture) == "ute")
                        mvProtectionFuseType = Enumerations.MVProtectionFuseType.Ute;
                    
                    //Get the fuse Mv protection equipment  type            
                    Enumerations.MVProtectionTypeEquipment mvProtectionTypeEquipment = Enumerations.MVProtectionTypeEquipment.Other;

                    if (mvProtection.ElectricalComponent.Typeofequipment.Value.ToLower(CultureInfo.InvariantCulture) == "sm6")
                        mvProtectionTypeEquipment = Enumerations.MVProtectionTypeEquipment.SM6;
                    else if (mvProtection.ElectricalComponent.Typeofequipment.Value.ToLower(CultureInfo.InvariantCulture) == "rm6")
                        mvProtectionTypeEquipment = Enumerations.MVProtectionTypeEquipment.RM6;

                    wishesCreated = calculationMVProtection.CreateFuseSizingWishes(mvProtectionFuseType,
                        mvProtection.ElectricalComponent.Vr.Value,
                        upStreamTransformer.ElectricalComponent.Sr.Value,
                        mvProtectionTypeEquipment);
                    break;

                case CalculationMVProtectionType.Relay:
                    wishesCreated = calculationMVProtection.CreateRelaySizingWishes(mvProtection.ElectricalComponent.Vr.Value, upStreamTransformer.ElectricalComponent.Sr.Value);
                    break;
            }
            return wishesCreated;
        }

        /// <summary>
        /// Initializes Circuit breacker or switch sizing wishes from an existing topology
        /// </summary>
        /// <param name="calculationComponentToInit"></param>
        private bool InitCircuitBreakerWhishes(CalculationComponent calculationComponentToInit)
        {
            //Check the devices in the downstream cable connected to this switch

            IWiringSystem downStreamWiring = FindDownStreamProtectedWiringSystem((CalculationCircuitBreaker)calculationComponentToInit);
            NetLVSwitchboard connectedBusbar = FindConnectedBusbar((CalculationCircuitBreaker)calculationComponentToInit);

            // Find UpStream btsSolution and UPS
            BtsSolution upStreamBtsSolution = FindDirectUpstreamConnectedBtsSolution((CalculationCircuitBreaker)calculationComponentToInit);
            NetUps netUps = null;

            //Get the current device in the topology
            CircuitBreaker circuitBreaker = calculationComponentToInit.DesignElectricalNetworkComponent.ElectricalComponent as CircuitBreaker;

            //Analyse the Up stream devices if the current device is a CircuitBreaker which have a selectivity flag
            List<ProtectionSolutionForFiliation> upStreamProtections = null;
            // Upstream protections are gathered only when filiation is asked. Otherwise null is
            // passed on to sizing.
            if (circuitBreaker.IsFiliationAsked.Value)
            {
                upStreamProtections = ReadUpstreamConnectedProtections((CalculationCircuitBreaker)calculationComponentToInit).Values.ToList();
                // The protections are sorted so the one with the highest IkMax comes first.
                upStreamProtections = upStreamProtections.OrderByDescending(x => x.IkMax).ToList();
            }

            // Define a value for the output power characteristics of load upstream connected
            bool isDownstreamSeaSource = false;
            bool isDownstreamStatic = false;
            bool isDownStreamPhaseSwitch = false;
            bool isDownStreamCapacitor = false;
            // In this method isUpStreamProtectionExist is never set. The upstream protection list
            // carries that information instead.
            bool isUpStreamProtectionExist = false;

            Distribution downStreamBusbar = null;

            // Retrieve the Downstream busbar loads characteristics
            downStreamBusbar = ElectricalNetwork.GetOppositeComponent(calculationComponentToInit.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Power)) as Distribution;

            // The flag mapping here is the mirror of the switch case. Power side gives static or
            // capacitor, and technological side gives SEA source or phase switch.
            if (downStreamBusbar != null)
            {
                if (downStreamBusbar.IsSEASourceBusbar())
                    isDownstreamStatic = true;
                else
                    isDownStreamCapacitor = true;
            }
            else
            {
                downStreamBusbar = ElectricalNetwork.GetOppositeComponent(calculationComponentToInit.DesignElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Technological)) as Distribution;

                if (downStreamBusbar != null)
                {
                    if (downStreamBusbar.IsSEASourceBusbar())
                        isDownstreamSeaSource = true;
                    else
                        isDownStreamPhaseSwitch = true;
                }

            }
            
            // Find UpStream UPS with primary CdP
            netUps = FindDirectUpstreamConnectedUps((CalculationCircuitBreaker)calculationComponentToInit);            

            // Find downstream UPS for propagating the CDP table
            NetUps downstreamUpsWithprimaryCdp = FindDownstreamUpsForProtectionCoordination((CalculationCircuitBreaker)calculationComponentToInit);

            MotorStarterSizingWishes motorStarterSizingWishes = null;                        
            var motorLoadBlock = calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock as MotorLoadBlock;

            if (motorLoadBlock != null)
            {
                motorStarterSizingWishes = MotorLoadBlock.CreateWishesFromFunctionalBlock(motorLoadBlock);
            }

            ModularContactorSizingWishes contactorSizingWishes = null;

            var loadBlock = calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock as LoadBlock;

            // A contactor wish is built only for a load block whose breaker has
            // NeedModularContactor set and true. A null property counts as not needed.
            if ((loadBlock != null) && ((((Switchgear)calculationComponentToInit.DesignElectricalNetworkComponent.ElectricalComponent as CircuitBreaker).NeedModularContactor != null) && ((Switchgear)calculationComponentToInit.DesignElectricalNetworkComponent.ElectricalComponent as CircuitBreaker).NeedModularContactor.Value))            
            {
                contactorSizingWishes = LoadBlock.CreateWishesFromFunctionalBlock(loadBlock);
            }

            //Find direct upstream capacitor and factor coefficient
            double capacitorInrushCurrentFactor = -1.0;

            var capacitorBlock = calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock as CapacitorBlock;
            if (capacitorBlock != null)
            {
                //1.36 For a preventi automatic capacitor bank
                //1.50 For a preventi dual automatic capacitor bank
                // An automatic bank carries its kind as its solution's nature; its type is its range.
                var bankSolution = capacitorBlock.CapacitorItem.CurrentSolution as CapacitorSolution;
                switch (bankSolution != null && bankSolution.Nature == CapacitorNature.Automatic ? CapacitorType.Automatic : capacitorBlock.CapacitorItem.CapacitorType)
                {
                    case CapacitorType.Automatic:
                        capacitorInrushCurrentFactor = 1.36;
                        break;

                    case CapacitorType.DualBank:
                        capacitorInrushCurrentFactor = 1.5;
                        break;

                    case CapacitorType.Isolated:
                        //1.12 For compensation device with damping inductors for MetalClad switchgear = 1.31 otherwise
                        if (capacitorBlock.CapacitorItem.CurrentSolution != null)
                        {
                            var capSolution = capacitorBlock.CapacitorItem.CurrentSolution as CapacitorSolution;
                            // The accord ratio is the accord value divided by the network
                            // frequency. For example, 135 / 50 = 2.7 still selects 1.12, and
                            // anything above selects 1.31.
                            double accordFactor = (((capSolution.Accord * 1.0) / electricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value));
                            if (capSolution != null && accordFactor <= 2.7)
                            {
                                capacitorInrushCurrentFactor = 1.12;
                            }
                            else
                            {
                                capacitorInrushCurrentFactor = 1.31;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            //Find the upstream coordinating bts connected to the current device if it exist

             int circuitBreakerCoordinatingBtsId =0;
             bool circuitBreakerCoordinatingBtsIsEnabled = false;

             // A source block never gets busway coordination. Otherwise the coordination flag
             // comes from the busway and the id from its current solution.
             if (calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock != null  && !(calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock) )
             {
                 if (calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Bts != null)
                 {
                     if (calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Bts.Bts != null)
                     {
                         circuitBreakerCoordinatingBtsIsEnabled = calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Bts.Bts.CoordinationWithCircuitBreaker.Value;
                         if ((calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Bts.BtsCurrentSolution != null) && (circuitBreakerCoordinatingBtsIsEnabled))
                         {
                             // The id stays 0 when coordination is disabled or no busway solution
                             // exists.
                             circuitBreakerCoordinatingBtsId = calculationComponentToInit.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Bts.BtsCurrentSolution.BddId;
                         }
                     }
                 }
             }

            bool downstreamIsConnectedToEnclosedTap = ((CalculationCircuitBreaker)calculationComponentToInit).IsComponentProtectedByUpstreamRcds();

            bool isOptimizedCircuitBreakerSizingDisabled = Functionnalities.IsOptimizedCircuitBreakerSizingDisabled; 
            
            return ((CalculationCircuitBreaker)calculationComponentToInit).CreateSizingWishes(
                downStreamWiring,
                isDownstreamSeaSource, isDownstreamStatic, isDownStreamPhaseSwitch, isDownStreamCapacitor,
                isUpStreamProtectionExist, netUps, downstreamUpsWithprimaryCdp,
                connectedBusbar, upStreamBtsSolution,
                upStreamProtections, Functionnalities.TestFiliation, 
                downstreamIsConnectedToEnclosedTap,
                electricalNetwork.ElectricalDistributionSolutionItem.CablesNeutralPhaseCsaRequested.Value 
                                      == NeutralPhaseRatioEnum.Rn_1.ToString(),
                motorStarterSizingWishes, contactorSizingWishes,
                capacitorInrushCurrentFactor, isOptimizedCircuitBreakerSizingDisabled,
                circuitBreakerCoordinatingBtsIsEnabled, circuitBreakerCoordinatingBtsId);
          }
        #endregion    
    }
}
