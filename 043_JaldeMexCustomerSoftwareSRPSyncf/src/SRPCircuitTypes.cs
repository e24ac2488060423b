using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Circuit type enumeration
    /// </summary>
    public enum SRPCircuitTypes
    {
        /// <summary>
        /// Unknown Block Type
        /// </summary>
        UnknownBlockType = 0,
        /// <summary>
        /// Complexe Component
        /// </summary>
        LVSwitchboardComplexeComponent = 1,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/CB/Source
        /// </summary>
        MTSourceCBMvlvTransformerCableCBSourceBlockType = 2,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/CB/Source
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBSourceBlockType = 3,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/Fuse/Source
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseSourceBlockType = 4,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/Fuse/Source
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseSourceBlockType = 5,
        /// <summary>
        /// BT source/Cable/CB/Source
        /// </summary>
        BTSourceCBCableCBSourceBlockType = 6,
        /// <summary>
        /// BT source/Bts/CB/Source
        /// </summary>
        BTSourceCBBtsCBSourceBlockType = 7,
        /// <summary>
        /// SynchronousGenerator/Cable/CB/Source
        /// </summary>
        SynchronousGeneratorCableCBSourceBlockType = 8,
        /// <summary>
        /// SynchronousGenerator/Bts/CB/Source
        /// </summary>
        SynchronousGeneratorBtsCBSourceBlockType = 9,
        /// <summary>
        /// Busbar distribution/Busbar/--
        /// </summary>
        BusbarDistributionBlockType = 10,
        /// <summary>
        /// Bts distribution/Bts/--
        /// </summary>
        BtsDistributionBlockType = 11,
        /// <summary>
        /// Rising BTS distribution/Bts/--
        /// </summary>
        RisingBTSDistributionBlockType = 12,
        /// <summary>
        /// CB/Cable/CB/Interconnexion
        /// </summary>
        CBCableCBInterconnexionBlockType = 13,
        /// <summary>
        /// CB/Bts/CB/Interconnexion
        /// </summary>
        CBBtsCBInterconnexionBlockType = 14,
        /// <summary>
        /// CB/Cable/Bts/Interconnexion
        /// </summary>
        CBCableBtsInterconnexionBlockType = 15,
        /// <summary>
        /// CB/Cable/PassiveLoad/--
        /// </summary>
        CBCablePassiveLoadBlockType = 16,
        /// <summary>
        /// CB/Bts/PassiveLoad/--
        /// </summary>
        CBBtsPassiveLoadBlockType = 17,
        /// <summary>
        /// CB/Cable/Lighting/--
        /// </summary>
        CBCableLightingLoadBlockType = 18,
        /// <summary>
        /// CB/Bts/Lighting/--
        /// </summary>
        CBBtsLightingLoadBlockType = 19,
        /// <summary>
        /// CB/Cable/LVLVTransformer/Interconnexion
        /// </summary>
        CBCableLvlvTransformerInterconnexionBlockType = 20,
        /// <summary>
        /// CB/CEP/LVLVTransformer/Interconnexion
        /// </summary>
        CBCepLvlvTransformerInterconnexionBlockType = 21,
        /// <summary>
        /// CB/Cable/Socket/--
        /// </summary>
        CBCableSocketLoadBlockType = 22,
        /// <summary>
        /// CB/Bts/Socket/--
        /// </summary>
        CBBtsSocketLoadBlockType = 23,
        /// <summary>
        /// Cable/Socket/--
        /// </summary>
        CableSocketLoadBlockType = 24,
        /// <summary>
        /// Bts/Socket/--
        /// </summary>
        BtsSocketLoadBlockType = 25,
        /// <summary>
        /// CB/Cable/Switch/LVLVTransformer/Interconnexion
        /// </summary>
        CBCableSwitchLvlvTransformerInterconnexionBlockType = 26,
        /// <summary>
        /// CB/Bts/Switch/LVLVTransformer/Interconnexion
        /// </summary>
        CBBtsSwitchLvlvTransformerInterconnexionBlockType = 27,
        /// <summary>
        /// CB/Cable/LVLVTransformer/Switch/Interconnexion
        /// </summary>
        CBCableLvlvTransformerSwitchInterconnexionBlockType = 28,
        /// <summary>
        /// CB/Bts/LVLVTransformer/Switch/Interconnexion
        /// </summary>
        CBBtsLvlvTransformerSwitchInterconnexionBlockType = 29,
        /// <summary>
        /// CB/Cable/Switch/Interconnexion
        /// </summary>
        CBCableSwitchInterconnexionBlockType = 30,
        /// <summary>
        /// CB/Bts/Switch/Interconnexion
        /// </summary>
        CBBtsSwitchInterconnexionBlockType = 31,
        /// <summary>
        /// CB/Cable/Interconnexion
        /// </summary>
        CBCableInterconnexionBlockType = 32,
        /// <summary>
        /// CB/Bts/Interconnexion
        /// </summary>
        CBBtsInterconnexionBlockType = 33,
        /// <summary>
        /// Switch/Interconnexion
        /// </summary>
        SwitchInterconnexionBlockType = 34,
        /// <summary>
        /// CB/Interconnexion
        /// </summary>
        CBInterconnexionBlockType = 35,
        /// <summary>
        /// Cable/Lighting/--
        /// </summary>
        CableLightingLoadBlockType = 36,
        /// <summary>
        /// Bts/Lighting/--
        /// </summary>
        BtsLightingLoadBlockType = 37,
        /// <summary>
        /// CB/Cable/LVLVTransformer/CB/Interconnexion
        /// </summary>
        CBCableLvlvTransformerCBInterconnexionBlockType = 38,
        /// <summary>
        /// CB/Bts/LVLVTransformer/CB/Interconnexion
        /// </summary>
        CBBtsLvlvTransformerCBInterconnexionBlockType = 39,
        /// <summary>
        /// Fuse/Cable/Interconnexion
        /// </summary>
        FuseCableInterconnexionBlockType = 40,
        /// <summary>
        /// BT source/Cable/CB/Source
        /// </summary>
        BTSourceCableCBSourceBlockType = 41,
        /// <summary>
        /// BT source/Bts/CB/Source
        /// </summary>
        BTSourceBtsCBSourceBlockType = 42,
        /// <summary>
        /// DistributionBreaker/BTSDistribution/--
        /// </summary>
        DistributionBTSDistributionBlockType = 43,
        /// <summary>
        /// CB/Bts/LVLVTransformer/Interconnexion
        /// </summary>
        CBBtsLvlvTransformerInterconnexionBlockType = 44,
        /// <summary>
        /// Fuse/Cable/Switch/Interconnexion
        /// </summary>
        FuseCableSwitchInterconnexionBlockType = 45,
        /// <summary>
        /// Fuse/Bts/Switch/Interconnexion
        /// </summary>
        FuseBtsSwitchInterconnexionBlockType = 46,
        /// <summary>
        /// DistributionBreaker/LightingBTSDistribution/--
        /// </summary>
        LightingBTSDistributionBlockType = 47,
        /// <summary>
        /// Asynchronous Motor
        /// </summary>
        Motor = 48,
        /// <summary>
        /// Fuse/Cable/PassiveLoad/--
        /// </summary>
        FuseCablePassiveLoadBlockType = 49,
        /// <summary>
        /// Fuse/Bts/PassiveLoad/--
        /// </summary>
        FuseBtsPassiveLoadBlockType = 50,
        /// <summary>
        /// SynchronousGenerator/Cable/Fuse/Source
        /// </summary>
        SynchronousGeneratorCableFuseSourceBlockType = 51,
        /// <summary>
        /// SynchronousGenerator/Bts/Fuse/Source
        /// </summary>
        SynchronousGeneratorBtsFuseSourceBlockType = 52,
        /// <summary>
        /// Fuse/Cable/Lighting/--
        /// </summary>
        FuseCableLightingLoadBlockType = 53,
        /// <summary>
        /// Fuse/Bts/Lighting/--
        /// </summary>
        FuseBtsLightingLoadBlockType = 54,
        /// <summary>
        /// Fuse/Cable/LVLVTransformer/Switch/Interconnexion
        /// </summary>
        FuseCableLvlvTransformerSwitchInterconnexionBlockType = 55,
        /// <summary>
        /// Fuse/Bts/LVLVTransformer/Switch/Interconnexion
        /// </summary>
        FuseBtsLvlvTransformerSwitchInterconnexionBlockType = 56,
        /// <summary>
        /// Fuse/Cable/Switch/LVLVTransformer/Interconnexion
        /// </summary>
        FuseCableSwitchLvlvTransformerInterconnexionBlockType = 57,
        /// <summary>
        /// Fuse/Bts/Switch/LVLVTransformer/Interconnexion
        /// </summary>
        FuseBtsSwitchLvlvTransformerInterconnexionBlockType = 58,
        /// <summary>
        /// Fuse/Cable/LVLVTransformer/Interconnexion
        /// </summary>
        FuseCableLvlvTransformerInterconnexionBlockType = 59,
        /// <summary>
        /// Fuse/Bts/LVLVTransformer/Interconnexion
        /// </summary>
        FuseBtsLvlvTransformerInterconnexionBlockType = 60,
        /// <summary>
        /// Fuse/Cable/LVLVTransformer/Fuse/Interconnexion
        /// </summary>
        FuseCableLvlvTransformerFuseInterconnexionBlockType = 61,
        /// <summary>
        /// Fuse/Bts/LVLVTransformer/Fuse/Interconnexion
        /// </summary>
        FuseBtsLvlvTransformerFuseInterconnexionBlockType = 62,
        /// <summary>
        /// Fuse/Cable/Socket/--
        /// </summary>
        FuseCableSocketLoadBlockType = 63,
        /// <summary>
        /// Fuse/Bts/Socket/--
        /// </summary>
        FuseBtsSocketLoadBlockType = 64,
        /// <summary>
        /// Fuse/Cable/Bts/Interconnexion
        /// </summary>
        FuseCableBtsInterconnexionBlockType = 65,
        /// <summary>
        /// Fuse/Bts/Interconnexion
        /// </summary>
        FuseBtsInterconnexionBlockType = 66,
        /// <summary>
        /// BT source/Bts/Fuse/Source
        /// </summary>
        BTSourceBtsFuseSourceBlockType = 67,
        /// <summary>
        /// BT source/Cable/Fuse/Source
        /// </summary>
        BTSourceCableFuseSourceBlockType = 68,
        /// <summary>
        /// Fuse/Interconnexion
        /// </summary>
        FuseInterconnexionBlockType = 69,
        /// <summary>
        /// Fuse/Cable/Fuse/Interconnexion
        /// </summary>
        FuseCableFuseInterconnexionBlockType = 70,
        /// <summary>
        /// Fuse/Bts/Fuse/Interconnexion
        /// </summary>
        FuseBtsFuseInterconnexionBlockType = 71,
        /// <summary>
        /// CB/Cable/Fuse/Interconnexion
        /// </summary>
        CBCableFuseInterconnexionBlockType = 72,
        /// <summary>
        /// CB/Bts/Fuse/Interconnexion
        /// </summary>
        CBBtsFuseInterconnexionBlockType = 73,
        /// <summary>
        /// Fuse/Cable/CB/Interconnexion
        /// </summary>
        FuseCableCBInterconnexionBlockType = 74,
        /// <summary>
        /// Fuse/Bts/CB/Interconnexion
        /// </summary>
        FuseBtsCBInterconnexionBlockType = 75,
        /// <summary>
        /// Fuse/Cable/LVLVTransformer/CB/Interconnexion
        /// </summary>
        FuseCableLvlvTransformerCBInterconnexionBlockType = 76,
        /// <summary>
        /// Fuse/Bts/LVLVTransformer/CB/Interconnexion
        /// </summary>
        FuseBtsLvlvTransformerCBInterconnexionBlockType = 77,
        /// <summary>
        /// CB/Cable/LVLVTransformer/Fuse/Interconnexion
        /// </summary>
        CBCableLvlvTransformerFuseInterconnexionBlockType = 78,
        /// <summary>
        /// CB/Bts/LVLVTransformer/Fuse/Interconnexion
        /// </summary>
        CBBtsLvlvTransformerFuseInterconnexionBlockType = 79,
        /// <summary>
        /// CB/Coupler/--
        /// </summary>
        CBCouplerBlockType = 80,
        /// <summary>
        /// CB/Cable/Coupler/--
        /// </summary>
        CBCableCBCouplerBlockType = 81,
        /// <summary>
        /// Switch/Coupler/--
        /// </summary>
        SwitchCouplerBlockType = 82,
        /// <summary>
        /// CB/Bts/Coupler/--
        /// </summary>
        CBBtsCBCouplerBlockType = 83,
        /// <summary>
        /// CB/Cable/Motor/--
        /// </summary>
        CBCableMotorLoadBlockType = 84,
        /// <summary>
        /// Fuse/Cable/Motor/--
        /// </summary>
        FuseCableMotorLoadBlockType = 85,
        /// <summary>
        /// CB/Bts/Motor/--
        /// </summary>
        CBBtsMotorLoadBlockType = 86,
        /// <summary>
        /// Fuse/Bts/Motor/--
        /// </summary>
        FuseBtsMotorLoadBlockType = 87,
        /// <summary>
        /// CB/Cable/VSD/Motor/--
        /// </summary>
        CBCableVSDMotorLoadBlockType = 88,
        /// <summary>
        /// Fuse/Cable/VSD/Motor/--
        /// </summary>
        FuseCableVSDMotorLoadBlockType = 89,
        /// <summary>
        /// CB/Bts/VSD/Motor/--
        /// </summary>
        CBBtsVSDMotorLoadBlockType = 90,
        /// <summary>
        /// Fuse/Bts/VSD/Motor/--
        /// </summary>
        FuseBtsVSDMotorLoadBlockType = 91,
        /// <summary>
        /// CB/Cable/Capacitor/--
        /// </summary>
        CBCableCapacitorBlockType = 92,
        /// <summary>
        /// CB/Bts/Capacitor/--
        /// </summary>
        CBBtsCapacitorBlockType = 93,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/CB/Bts/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBBtsCBSubstationBlockType = 94,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/CB/Bts/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBBtsFuseSubstationBlockType = 95,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/CB/Cable/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBCableCBSubstationBlockType = 96,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/CB/Cable/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBCableFuseSubstationBlockType = 97,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/Fuse/Bts/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseBtsCBSubstationBlockType = 98,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/Fuse/Bts/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstationBlockType = 99,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/Fuse/Cable/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseCableCBSubstationBlockType = 100,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/Fuse/Cable/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseCableFuseSubstationBlockType = 101,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/CB/Bts/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableCBBtsCBSubstationBlockType = 102,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/CB/Bts/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableCBBtsFuseSubstationBlockType = 103,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/CB/Cable/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType = 104,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/CB/Cable/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableCBCableFuseSubstationBlockType = 105,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/Fuse/Bts/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseBtsCBSubstationBlockType = 106,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/Fuse/Bts/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseBtsFuseSubstationBlockType = 107,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/Fuse/Cable/CB/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseCableCBSubstationBlockType = 108,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/Fuse/Cable/Fuse/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseCableFuseSubstationBlockType = 109,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/CB/Bts/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstationBlockType = 110,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/CB/Cable/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBCableSwitchSubstationBlockType = 111,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/Fuse/Bts/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstationBlockType = 112,
        /// <summary>
        /// MT source CB MvLv Transformer/Bts/Fuse/Cable/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstationBlockType = 113,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/CB/Bts/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableCBBtsSwitchSubstationBlockType = 114,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/CB/Cable/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType = 115,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/Fuse/Bts/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstationBlockType = 116,
        /// <summary>
        /// MT source CB MvLv Transformer/Cable/Fuse/Cable/Switch/Substation
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseCableSwitchSubstationBlockType = 117,
        /// <summary>
        /// Ups
        /// </summary>
        UpsBlockType = 118,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/CB/Source
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType = 119,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/CB/Source
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBSourceBlockType = 120,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/Fuse/Source
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType = 121,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/Fuse/Source
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSourceBlockType = 122,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/CB/Bts/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstationBlockType = 123,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/CB/Bts/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstationBlockType = 124,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/CB/Cable/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstationBlockType = 125,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/CB/Cable/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstationBlockType = 126,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/Fuse/Bts/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstationBlockType = 127,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/Fuse/Bts/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstationBlockType = 128,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/Fuse/Cable/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstationBlockType = 129,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/Fuse/Cable/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstationBlockType = 130,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/CB/Bts/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstationBlockType = 131,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/CB/Bts/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstationBlockType = 132,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/CB/Cable/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstationBlockType = 133,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/CB/Cable/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType = 134,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/Fuse/Bts/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstationBlockType = 135,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/Fuse/Bts/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstationBlockType = 136,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/Fuse/Cable/CB/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstationBlockType = 137,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/Fuse/Cable/Fuse/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstationBlockType = 138,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/CB/Bts/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstationBlockType = 139,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/CB/Cable/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstationBlockType = 140,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/Fuse/Bts/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstationBlockType = 141,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Bts/Fuse/Cable/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstationBlockType = 142,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/CB/Bts/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstationBlockType = 143,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/CB/Cable/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstationBlockType = 144,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/Fuse/Bts/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstationBlockType = 145,
        /// <summary>
        /// MT source MvProtection MvCable MvLv Transformer/Cable/Fuse/Cable/Switch/Substation
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstationBlockType = 146,
        /// <summary>
        /// CB/LVLVTransformer/CB/Cable/Interconnexion
        /// </summary>
        CBLvlvTransformerCBCableInterconnexionBlockType = 147,
        /// <summary>
        /// Fuse/LVLVTransformer/CB/Cable/Interconnexion
        /// </summary>
        FuseLvlvTransformerCBCableInterconnexionBlockType = 148,
        /// <summary>
        /// CB/LVLVTransformer/Fuse/Cable/Interconnexion
        /// </summary>
        CBLvlvTransformerFuseCableInterconnexionBlockType = 149,
        /// <summary>
        /// Fuse/LVLVTransformer/Fuse/Cable/Interconnexion
        /// </summary>
        FuseLvlvTransformerFuseCableInterconnexionBlockType = 150,
        /// <summary>
        /// CB/LVLVTransformer/CB/Bts/Interconnexion
        /// </summary>
        CBLvlvTransformerCBBtsInterconnexionBlockType = 151,
        /// <summary>
        /// Fuse/LVLVTransformer/CB/Bts/Interconnexion
        /// </summary>
        FuseLvlvTransformerCBBtsInterconnexionBlockType = 152,
        /// <summary>
        /// CB/LVLVTransformer/Fuse/Bts/Interconnexion
        /// </summary>
        CBLvlvTransformerFuseBtsInterconnexionBlockType = 153,
        /// <summary>
        /// Fuse/LVLVTransformer/Fuse/Bts/Interconnexion
        /// </summary>
        FuseLvlvTransformerFuseBtsInterconnexionBlockType = 154,
        /// <summary>
        /// BT source/Cable/CB/Cable/CB/Substation
        /// </summary>
        BTSourceCableCBCableCBSubstationBlockType = 155,
        /// <summary>
        /// BT source/Cable/Fuse/Cable/CB/Substation
        /// </summary>
        BTSourceCableFuseCableCBSubstationBlockType = 156,
        /// <summary>
        /// BT source/Cable/Fuse/Cable/Fuse/Substation
        /// </summary>
        BTSourceCableFuseCableFuseSubstationBlockType = 157,
        /// <summary>
        /// BT source/Cable/CB/Cable/Fuse/Substation
        /// </summary>
        BTSourceCableCBCableFuseSubstationBlockType = 158,
        /// <summary>
        /// BT source/Bts/CB/Cable/CB/Substation
        /// </summary>
        BTSourceBtsCBCableCBSubstationBlockType = 159,
        /// <summary>
        /// BT source/Bts/Fuse/Cable/CB/Substation
        /// </summary>
        BTSourceBtsFuseCableCBSubstationBlockType = 160,
        /// <summary>
        /// BT source/Bts/Fuse/Cable/Fuse/Substation
        /// </summary>
        BTSourceBtsFuseCableFuseSubstationBlockType = 161,
        /// <summary>
        /// BT source/Bts/CB/Cable/Fuse/Substation
        /// </summary>
        BTSourceBtsCBCableFuseSubstationBlockType = 162,
        /// <summary>
        /// BT source/Cable/CB/Bts/CB/Substation
        /// </summary>
        BTSourceCableCBBtsCBSubstationBlockType = 163,
        /// <summary>
        /// BT source/Cable/Fuse/Bts/CB/Substation
        /// </summary>
        BTSourceCableFuseBtsCBSubstationBlockType = 164,
        /// <summary>
        /// BT source/Cable/Fuse/Bts/Fuse/Substation
        /// </summary>
        BTSourceCableFuseBtsFuseSubstationBlockType = 165,
        /// <summary>
        /// BT source/Cable/CB/Bts/Fuse/Substation
        /// </summary>
        BTSourceCableCBBtsFuseSubstationBlockType = 166,
        /// <summary>
        /// BT source/Bts/CB/Bts/CB/Substation
        /// </summary>
        BTSourceBtsCBBtsCBSubstationBlockType = 167,
        /// <summary>
        /// BT source/Bts/Fuse/Bts/CB/Substation
        /// </summary>
        BTSourceBtsFuseBtsCBSubstationBlockType = 168,
        /// <summary>
        /// BT source/Bts/Fuse/Bts/Fuse/Substation
        /// </summary>
        BTSourceBtsFuseBtsFuseSubstationBlockType = 169,
        /// <summary>
        /// BT source/Bts/CB/Bts/Fuse/Substation
        /// </summary>
        BTSourceBtsCBBtsFuseSubstationBlockType = 170,
        /// <summary>
        /// BT source/Cable/CB/Cable/Switch/Substation
        /// </summary>
        BTSourceCableCBCableSwitchSubstationBlockType = 171,
        /// <summary>
        /// BT source/Cable/Fuse/Cable/Switch/Substation
        /// </summary>
        BTSourceCableFuseCableSwitchSubstationBlockType = 172,
        /// <summary>
        /// BT source/Bts/CB/Cable/Switch/Substation
        /// </summary>
        BTSourceBtsCBCableSwitchSubstationBlockType = 173,
        /// <summary>
        /// BT source/Bts/Fuse/Cable/Switch/Substation
        /// </summary>
        BTSourceBtsFuseCableSwitchSubstationBlockType = 174,
        /// <summary>
        /// BT source/Cable/CB/Bts/Switch/Substation
        /// </summary>
        BTSourceCableCBBtsSwitchSubstationBlockType = 175,
        /// <summary>
        /// BT source/Cable/Fuse/Bts/Switch/Substation
        /// </summary>
        BTSourceCableFuseBtsSwitchSubstationBlockType = 176,
        /// <summary>
        /// BT source/Bts/CB/Bts/Switch/Substation
        /// </summary>
        BTSourceBtsCBBtsSwitchSubstationBlockType = 177,
        /// <summary>
        /// BT source/Bts/Fuse/Bts/Switch/Substation
        /// </summary>
        BTSourceBtsFuseBtsSwitchSubstationBlockType = 178,
    }
}
