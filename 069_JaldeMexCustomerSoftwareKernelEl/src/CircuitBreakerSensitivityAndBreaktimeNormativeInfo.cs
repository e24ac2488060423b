/*
 * Collects, once at construction, the normative inputs that a circuit breaker's sensitivity and
 * break-time checks need from one network component. These are the RCD functional-block level of
 * its owner block, the earthing arrangement, the rated voltage, a default current and the maximum
 * demand current.
 */
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
   public partial class CircuitBreakerSensitivityAndBreaktimeNormativeInfo : ISensitivityAndBreaktimeNormativeInfo
   {
      public CircuitBreakerSensitivityAndBreaktimeNormativeInfo(ElectricalNetworkComponent netCircuitBreaker)
      {
         FunctionalBlock block = netCircuitBreaker.OwnerFunctionalBlock;
         FromFunctionnalBlock = this.GetRcdFunctionnalBlock(block);
         this.HasAdditionnalProtection = false; 
         // Enum.Parse throws if the earthing string names no SystemEarthingArrangementEnumeration
         // member.
         Sea = (SystemEarthingArrangementEnumeration)(Enum.Parse(typeof(SystemEarthingArrangementEnumeration), netCircuitBreaker.ElectricalComponent.SystemEarthingArrangement.Value));
         Voltage = netCircuitBreaker.ElectricalComponent.Vr.Value;
         // Set to 30 for every component, and additional protection always starts false.
         DefaultCurrent = 30;
         ISize = netCircuitBreaker.CurrentMaxDemand; 
      }

      public bool IsTerminal
      {
         // Only the Lowest, Second and Third levels count as terminal, and any other level gives
         // false.
         get { return (FromFunctionnalBlock == RcdFunctionnalBlock.Lowest || FromFunctionnalBlock == RcdFunctionnalBlock.Second || FromFunctionnalBlock == RcdFunctionnalBlock.Third); }         
      }

      public RcdFunctionnalBlock FromFunctionnalBlock
      {
         get;
         set;
      }

      public bool HasAdditionnalProtection
      {
         get;
         set;
      }

      public SystemEarthingArrangementEnumeration Sea
      {
         get;
         set;
      }

      public double Voltage
      {
         get;
         set;
      }

      public double PhaseNeutralVoltage
      {
         get
         {
            // Voltage is truncated to int before conversion, so a value of 400.7 is converted as
            // 400.
            return SizingWishes.ConvertPhasePhaseToPhaseNeutralVoltage((int)Voltage);
         }
      }

      public double DefaultCurrent
      {
         get;
         set;
      }

      public double ISize
      {
         get;
         set;
      }
   }
}
