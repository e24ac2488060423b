using System;
using System.Diagnostics;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities
{
  /// <summary>
  /// Permet de pré-charger toutes les propriétés techniques
  /// des composants éléctriques
  /// </summary>
  [Serializable]
  public sealed class ElectricalPropertyLoader 
  {
    /// <summary>
    /// constructeur
    /// </summary>
    private ElectricalPropertyLoader()
    {
      // rien
    }

    /// <summary>
    /// Force la mise en cache de tous les composants élctriques 
    /// </summary>
    public static void CacheElectricalComponentsProperties()
    {
      // The factory calls below run only for their side effect of loading and caching each
      // component type's properties; the created objects are discarded.
      Log4NetLogger.Info(typeof (ElectricalPropertyLoader),
                         "ElectricalEquipment.Utilities.ElectricalPropertyLoader : " +
                         "CacheElectricalComponentsProperties() -> start");
      //
      Stopwatch timer = Stopwatch.StartNew();

      // asynchronous motor
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateAsynchronousMotor();
      // bts lighting unit
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateBtsLighting();
      // bts link 
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateBtsLink();
      // bts
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateBtsDistribution();
      // busbar
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateBusbar();
      // cable
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateCable();
      // circuit breaker
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateCircuitBreaker();
      // MV switchgear
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateMVSwitchgear();
      // electrical distribution
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateElectricalDistribution();
      // fuse
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateFuse();
      // fuse combination unit
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateFuseCombinationUnit();
      //HVNetworkFeeder
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateHVNetworkFeeder();
      // lighting
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateLighting();
      //LVNetworkFeeder
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateLVNetworkFeeder();
      //SoftStarter
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateSoftStarter();
      //Load
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreatePassiveLoad();
      // LV/LV power transformer
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateLVLVPowerTransformer();
      // HV/LV power transformer
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateHVLVPowerTransformer();
      // socket
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateSocket();
      // switch
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateSwitch();


      // sync generator
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateSynchronousGenerator();
      // trip unit
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateTripUnit();
      // Variable Speed Drive
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateVariableSpeedDrive();
      // synchronous generator
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateSynchronousGenerator();
      // uninterruptible power supply
      ElectricalEquipmentResources.Instance.ElectricalComponentFactory.
          CreateUps();

      // Elapsed time covers every factory call above, so one slow component type raises the whole
      // figure.
      timer.Stop();

      // The total is logged in milliseconds on the stop line so start and stop entries can be
      // paired in the log.
      long timeElapse = timer.ElapsedMilliseconds;

      // The log message always ends in "ms", so only a whole number of milliseconds is written,
      // never fractions.
      Log4NetLogger.Info(typeof (ElectricalPropertyLoader),
                         "ElectricalEquipment.Utilities.ElectricalPropertyLoader : " +
                         "CacheElectricalComponentsProperties() -> stop : " + timeElapse + " ms");

    }

  }
}
