namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Enumeration of the functional block types
    /// </summary>
    public enum FunctionalBlockTypeEnumeration
    {
        /// <summary>
        /// Enumeration value used if the type of the functional block is unknown
        /// </summary>
        UnknownBlockType = 0,
        /// <summary>
        /// Enumeration value of the CBCableLoad functional block
        /// </summary>
        CBCablePassiveLoadBlockType = 1,
        /// <summary>
        /// Enumeration value of the CBBtsLoad functional block
        /// </summary>
        CBBtsPassiveLoadBlockType = 2,
        /// <summary>
        /// Enumeration value of the Busbar functional block
        /// </summary>
        BusbarDistributionBlockType = 3,
        /// <summary>
        /// Enumeration value of the DistributionBTS functional block
        /// </summary>        
        DistributionBTSDistributionBlockType = 4,
        /// <summary>
        /// Deprecated. MTSourceMVProtectionMVCableMvlvTransformerCBSource should be used instead. Keep for result migration from 3.x and 4.0
        /// </summary>
        MTSourceCBMvlvTransformerCableCBSourceBlockType = 5,
        /// <summary>
        /// Enumeration value of the CBCableSwitch functional block
        /// </summary>
        CBCableSwitchInterconnexionBlockType = 6,
        /// <summary>
        /// Enumeration value of the CBBtsSwitch functional block
        /// </summary>
        CBBtsSwitchInterconnexionBlockType = 7,
        /// <summary>
        /// Enumeration value of the FuseCableSwitch functional block
        /// </summary>
        FuseCableSwitchInterconnexionBlockType = 8,
        /// <summary>
        /// Enumeration value of the FuseBtsSwitch functional block
        /// </summary>        
        FuseBtsSwitchInterconnexionBlockType = 9,
        /// <summary>
        /// Enumeration value of the SynchronousGenerator functional block
        /// </summary>
        SynchronousGeneratorCableCBSourceBlockType = 10,
        /// <summary>
        /// Enumeration value of the SynchronousGeneratorBTS functional block
        /// </summary>
        SynchronousGeneratorBtsCBSourceBlockType = 11,
        /// <summary>
        /// Enumeration value of the CBCableLighting functional block
        /// </summary>
        CBCableLightingLoadBlockType = 12,
        /// <summary>
        /// Enumeration value of the CBBtsLighting functional block
        /// </summary>
        CBBtsLightingLoadBlockType = 13,
        /// <summary>
        /// Enumeration value of the CBCableLvlvTransformerSwitch functional block
        /// </summary>
        CBCableLvlvTransformerSwitchInterconnexionBlockType = 14,
        /// <summary>
        /// Enumeration value of the CBBtsLvlvTransformerSwitch functional block
        /// </summary>
        CBBtsLvlvTransformerSwitchInterconnexionBlockType = 15,
        /// <summary>
        /// Enumeration value of the CBCableSwitchLvlvTransformer functional block
        /// </summary>
        CBCableSwitchLvlvTransformerInterconnexionBlockType = 16,
        /// <summary>
        /// Enumeration value of the CBBtsSwitchLvlvTransformer functional block
        /// </summary>
        CBBtsSwitchLvlvTransformerInterconnexionBlockType = 17,
        /// <summary>
        /// Enumeration value of the CBCableLvlvTransformer functional block
        /// </summary>
        CBCableLvlvTransformerInterconnexionBlockType = 18,
        /// <summary>
        /// Enumeration value of the CBBtsLvlvTransformer functional block
        /// </summary>
        CBBtsLvlvTransformerInterconnexionBlockType = 19,
        /// <summary>
        /// Enumeration value of the CBCableCBLvlvTransformer functional block
        /// </summary>        
        CBCableLvlvTransformerCBInterconnexionBlockType = 20,
        /// <summary>
        /// Enumeration value of the CBBtsCBLvlvTransformer functional block
        /// </summary>
        CBBtsLvlvTransformerCBInterconnexionBlockType = 21,
        /// <summary>
        /// Deprecated. MTSourceMVProtectionMVCableMvlvTransformerCBSource should be used instead. Keep for result migration from 3.x and 4.0
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBSourceBlockType = 22,
        /// <summary>
        /// Enumeration value of the CableSocketLoad functional block
        /// </summary>
        CableSocketLoadBlockType = 23,
        /// <summary>
        /// Enumeration value of the BtsSocketLoad functional block
        /// </summary>        
        BtsSocketLoadBlockType = 24,
        /// <summary>
        /// Enumeration value of the CBCableSocketLoad functional block
        /// </summary>
        CBCableSocketLoadBlockType = 25,
        /// <summary>
        /// Enumeration value of the CBBtsSocketLoad functional block
        /// </summary>
        CBBtsSocketLoadBlockType = 26,
        /// <summary>
        /// Enumeration value of the CBCableBtsInterconnexion functional block
        /// </summary>
        CBCableBtsInterconnexionBlockType = 27,
        /// <summary>
        /// Enumeration value of the CBBtsInterconnexion functional block
        /// </summary>
        CBBtsInterconnexionBlockType = 28,
        RisingBTSDistributionBlockType = 29,
        /// <summary>
        /// A second distribution type alongside Busbar (3), DistributionBTS (4) and RisingBTS (29).
        /// Like them it names no breaker or fuse, so it has no +100 fuse twin, and 130 is left
        /// unused. This block type is distinct from the lighting loads at 12, 13, 37, 38, 112 and
        /// 113.
        /// </summary>
        LightingBTSDistributionBlockType = 30,
        /// <summary>
        /// Enumeration value of the BTSourceBTSCBSource functional block
        /// </summary>
        BTSourceBtsCBSourceBlockType = 31,
        /// <summary>
        /// The name stands without the BlockType suffix that other members carry, and it must stay
        /// as written. Because the name is part of the enum's text form, renaming it would change
        /// any value stored as text. Its number 32 is just as fixed. It has no fuse twin at 132. It
        /// is a separate value from the CB and fuse motor load types at 153 to 160, and code that
        /// tests for motor blocks has to list each of these values that it means to handle.
        /// </summary>
        Motor = 32,
        /// <summary>
        /// Enumeration value of the BTSourceCableCBSource functional block
        /// </summary>
        BTSourceCableCBSourceBlockType = 33,
        /// <summary>
        /// Enumeration value of the CBCableInterconnexion functional block
        /// </summary>
        CBCableInterconnexionBlockType = 34,
        /// <summary>
        /// Enumeration value of the SwitchInterconnexion functional block
        /// </summary>
        SwitchInterconnexionBlockType = 35,
        /// <summary>
        /// Enumeration value of the CBInterconnexionBlockType functional block
        /// </summary>
        CBInterconnexionBlockType = 36,
        /// <summary>
        /// Enumeration value of the CableLighting functional block
        /// </summary>
        CableLightingLoadBlockType = 37,
        /// <summary>
        /// Enumeration value of the BtsLighting functional block
        /// </summary>
        BtsLightingLoadBlockType = 38,
        /// <summary>
        /// Enumeration value of the CBCableCBInterconnexionBlockType functional block
        /// </summary>
        CBCableCBInterconnexionBlockType = 39,
        /// <summary>
        /// Enumeration value of the CBBtsCBInterconnexion functional block
        /// </summary>
        CBBtsCBInterconnexionBlockType = 40,
        /// <summary>
        /// Enumeration value of the FuseCablePassiveLoadBlockType functional block
        /// </summary>
        FuseCablePassiveLoadBlockType = 101,
        /// <summary>
        /// Enumeration value of the FuseBtsPassiveLoadBlockType functional block
        /// </summary>
        FuseBtsPassiveLoadBlockType = 102,
        /// <summary>
        /// Deprecated. MTSourceMVProtectionMVCableMvlvTransformerCBSource should be used instead. Keep for result migration from 3.x and 4.0
        /// </summary>        
        MTSourceCBMvlvTransformerCableFuseSourceBlockType = 105,
        /// <summary>
        /// Enumeration value of the SynchronousGeneratorCableFuseSource functional block
        /// </summary>        
        SynchronousGeneratorCableFuseSourceBlockType = 110,
        /// <summary>
        /// Enumeration value of the SynchronousGeneratorBtsFuseSource functional block
        /// </summary>        
        SynchronousGeneratorBtsFuseSourceBlockType = 111,
        /// <summary>
        /// Enumeration value of the FuseCableLightingLoad functional block
        /// </summary>        
        FuseCableLightingLoadBlockType = 112,
        /// <summary>
        /// Enumeration value of the FuseBtsLightingLoad functional block
        /// </summary>        
        FuseBtsLightingLoadBlockType = 113,
        /// <summary>
        /// Enumeration value of the FuseCableLvlvTransformerSwitchInterconnexion functional block
        /// </summary>        
        FuseCableLvlvTransformerSwitchInterconnexionBlockType = 114,
        /// <summary>
        /// Enumeration value of the FuseBtsLvlvTransformerSwitchInterconnexion functional block
        /// </summary>        
        FuseBtsLvlvTransformerSwitchInterconnexionBlockType = 115,
        /// <summary>
        /// Enumeration value of the FuseCableSwitchLvlvTransformerInterconnexion functional block
        /// </summary>        
        FuseCableSwitchLvlvTransformerInterconnexionBlockType = 116,
        /// <summary>
        /// Enumeration value of the FuseBtsSwitchLvlvTransformerInterconnexion functional block
        /// </summary>        
        FuseBtsSwitchLvlvTransformerInterconnexionBlockType = 117,
        /// <summary>
        /// Enumeration value of the FuseCableLvlvTransformerInterconnexion functional block
        /// </summary>        
        FuseCableLvlvTransformerInterconnexionBlockType = 118,
        /// <summary>
        /// Enumeration value of the FuseBtsLvlvTransformerInterconnexion functional block
        /// </summary>        
        FuseBtsLvlvTransformerInterconnexionBlockType = 119,
        /// <summary>
        /// Enumeration value of the FuseCableLvlvTransformerFuseInterconnexion functional block
        /// </summary>
        FuseCableLvlvTransformerFuseInterconnexionBlockType = 120,
        /// <summary>
        /// Enumeration value of the FuseBtsLvlvTransformerFuseInterconnexion functional block
        /// </summary>        
        FuseBtsLvlvTransformerFuseInterconnexionBlockType = 121,
        /// <summary>
        /// Deprecated. MTSourceMVProtectionMVCableMvlvTransformerCBSource should be used instead. Keep for result migration from 4.0
        /// </summary>        
        MTSourceCBMvlvTransformerBtsFuseSourceBlockType = 122,
        /// <summary>
        /// Enumeration value of the FuseCableSocketLoad functional block
        /// </summary>
        FuseCableSocketLoadBlockType = 125,
        /// <summary>
        /// Enumeration value of the FuseBtsSocketLoad functional block
        /// </summary>
        FuseBtsSocketLoadBlockType = 126,
        /// <summary>
        /// Enumeration value of the FuseCableBtsInterconnexion functional block
        /// </summary>
        FuseCableBtsInterconnexionBlockType = 127,
        /// <summary>
        /// Enumeration value of the FuseBtsInterconnexion functional block
        /// </summary>        
        FuseBtsInterconnexionBlockType = 128,
        /// <summary>
        /// Enumeration value of the BTSourceBtsFuseSource functional block
        /// </summary>
        BTSourceBtsFuseSourceBlockType = 131,
        /// <summary>
        /// Enumeration value of the BTSourceCableFuseSource functional block
        /// </summary>
        BTSourceCableFuseSourceBlockType = 133,
        /// <summary>
        /// Enumeration value of the FuseCableInterconnexion functional block
        /// </summary>
        FuseCableInterconnexionBlockType = 134,
        /// <summary>
        /// Enumeration value of the FuseInterconnexion functional block
        /// </summary>
        FuseInterconnexionBlockType = 136,
        /// <summary>
        /// Enumeration value of the FuseCableFuseInterconnexion functional block
        /// </summary>
        FuseCableFuseInterconnexionBlockType = 139,
        /// <summary>
        /// Enumeration value of the FuseBtsFuseInterconnexion functional block
        /// </summary>        
        FuseBtsFuseInterconnexionBlockType = 140,
        /// <summary>
        /// Enumeration value of the CBCableFuseInterconnexion functional block
        /// </summary>
        CBCableFuseInterconnexionBlockType = 141,
        /// <summary>
        /// Enumeration value of the CBBtsFuseInterconnexion functional block
        /// </summary>        
        CBBtsFuseInterconnexionBlockType = 142,
        /// <summary>
        /// Enumeration value of the FuseCableCBInterconnexion functional block
        /// </summary>
        FuseCableCBInterconnexionBlockType = 143,
        /// <summary>
        /// Enumeration value of the FuseBtsCBInterconnexion functional block
        /// </summary>        
        FuseBtsCBInterconnexionBlockType = 144,
        /// <summary>
        /// Enumeration value of the FuseCableLvlvTransformerCBInterconnexion functional block
        /// </summary>
        FuseCableLvlvTransformerCBInterconnexionBlockType = 145,
        /// <summary>
        /// Enumeration value of the FuseBtsLvlvTransformerCBInterconnexion functional block
        /// </summary>        
        FuseBtsLvlvTransformerCBInterconnexionBlockType = 146,
        /// <summary>
        /// Enumeration value of the CBCableLvlvTransformerFuseInterconnexion functional block
        /// </summary>
        CBCableLvlvTransformerFuseInterconnexionBlockType = 147,
        /// <summary>
        /// Enumeration value of the CBBtsLvlvTransformerFuseInterconnexion functional block
        /// </summary>        
        CBBtsLvlvTransformerFuseInterconnexionBlockType = 148,
        /// <summary>
        /// Enumeration value of the CBCoupler functional block
        /// </summary>        
        CBCouplerBlockType = 149,
        /// <summary>
        /// Enumeration value of the CBCableCBCoupler functional block
        /// </summary>
        CBCableCBCouplerBlockType = 150,
        /// <summary>
        /// Enumeration value of the SwitchCoupler functional block
        /// </summary>
        SwitchCouplerBlockType = 151,
        /// <summary>
        /// Enumeration value of the CBBtsCBCoupler functional block
        /// </summary>        
        CBBtsCBCouplerBlockType = 152,
        /// <summary>
        /// Enumeration value of the CBCableMotorLoad functional block
        /// </summary>        
        CBCableMotorLoadBlockType = 153,
        /// <summary>
        /// Enumeration value of the FuseCableMotorLoad functional block
        /// </summary>
        FuseCableMotorLoadBlockType = 154,
        /// <summary>
        /// Enumeration value of the CBBtsMotorLoad functional block
        /// </summary>
        CBBtsMotorLoadBlockType = 155,
        /// <summary>
        /// Enumeration value of the FuseBtsMotorLoa functional block
        /// </summary>
        FuseBtsMotorLoadBlockType = 156,
        /// <summary>
        /// Enumeration value of the CBCableVSDMotorLoad functional block
        /// </summary>
        CBCableVSDMotorLoadBlockType = 157,
        /// <summary>
        /// Enumeration value of the FuseCableVSDMotorLoad functional block
        /// </summary>
        FuseCableVSDMotorLoadBlockType = 158,
        /// <summary>
        /// Enumeration value of the CBBtsVSDMotorLoad functional block
        /// </summary>        
        CBBtsVSDMotorLoadBlockType = 159,
        /// <summary>
        /// Enumeration value of the FuseBtsVSDMotorLoad functional block
        /// </summary>
        FuseBtsVSDMotorLoadBlockType = 160,
        /// <summary>
        /// Enumeration value of the CBCableCapacitor functional block
        /// </summary>
        CBCableCapacitorBlockType = 161,
        /// <summary>
        /// Enumeration value of the CBBtsCapacitor functional block
        /// </summary>        
        CBBtsCapacitorBlockType = 162,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsCBBtsCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBBtsCBSubstationBlockType = 163,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsCBBtsFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBBtsFuseSubstationBlockType = 164,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsCBCableCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBCableCBSubstationBlockType = 165,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsCBCableFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBCableFuseSubstationBlockType = 166,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsFuseBtsCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseBtsCBSubstationBlockType = 167,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstationBlockType = 168,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsFuseCableCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseCableCBSubstationBlockType = 169,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsFuseCableFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseCableFuseSubstationBlockType = 170,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableCBBtsCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableCBBtsCBSubstationBlockType = 171,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableCBBtsFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableCBBtsFuseSubstationBlockType = 172,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableCBCableCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType = 173,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableCBCableFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableCBCableFuseSubstationBlockType = 174,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableFuseBtsCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseBtsCBSubstationBlockType = 175,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableFuseBtsFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseBtsFuseSubstationBlockType = 176,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableFuseCableCBSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseCableCBSubstationBlockType = 177,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableFuseCableFuseSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseCableFuseSubstationBlockType = 178,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstationBlockType = 179,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsCBCableSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBCableSwitchSubstationBlockType = 180,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstationBlockType = 181,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstationBlockType = 182,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableCBBtsSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableCBBtsSwitchSubstationBlockType = 183,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableCBCableSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType = 184,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstationBlockType = 185,
        /// <summary>
        /// Enumeration value of the MTSourceCBMvlvTransformerCableFuseCableSwitchSubstation functional block
        /// </summary>
        MTSourceCBMvlvTransformerCableFuseCableSwitchSubstationBlockType = 186,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCBSource functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType = 187,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsCBSource functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBSourceBlockType = 188,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableFuseSource functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType = 189,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSource functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSourceBlockType = 190,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstationBlockType = 191,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstationBlockType = 192,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstationBlockType = 193,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstationBlockType = 194,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstationBlockType = 195,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstationBlockType = 196,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstationBlockType = 197,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstationBlockType = 198,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstationBlockType = 199,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstationBlockType = 200,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstationBlockType = 201,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType = 202,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstationBlockType = 203,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstationBlockType = 204,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstationBlockType = 205,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstationBlockType = 206,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstationBlockType = 207,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstationBlockType = 208,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstationBlockType = 209,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstationBlockType = 210,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstationBlockType = 211,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstationBlockType = 212,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstationBlockType = 213,
        /// <summary>
        /// Enumeration value of the MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstation functional block
        /// </summary>
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstationBlockType = 214,
        /// <summary>
        /// Enumeration value of the Ups functional block
        /// </summary>
        UpsBlockType = 215,        
        /// <summary>
        /// Enumeration value of the CBLvlvTransformer CBCable functional block
        /// </summary>
        CBLvlvTransformerCBCableInterconnexionBlockType = 216,
        /// <summary>
        /// Enumeration value of the FuseLvlvTransformer CBCable functional block
        /// </summary>
        FuseLvlvTransformerCBCableInterconnexionBlockType = 217,
        /// <summary>
        /// Enumeration value of the CBLvlvTransformer FuseCable functional block
        /// </summary>
        CBLvlvTransformerFuseCableInterconnexionBlockType = 218,
        /// <summary>
        /// Enumeration value of the FuseLvlvTransformer FuseCable functional block
        /// </summary>
        FuseLvlvTransformerFuseCableInterconnexionBlockType = 219,
        /// <summary>
        /// Enumeration value of the CBLvlvTransformer CBBts functional block
        /// </summary>
        CBLvlvTransformerCBBtsInterconnexionBlockType = 220,
        /// <summary>
        /// Enumeration value of the FuseLvlvTransformer CBBts functional block
        /// </summary>
        FuseLvlvTransformerCBBtsInterconnexionBlockType = 221,
        /// <summary>
        /// Enumeration value of the CBLvlvTransformer FuseBts functional block
        /// </summary>
        CBLvlvTransformerFuseBtsInterconnexionBlockType = 222,
        /// <summary>
        /// Enumeration value of the FuseLvlvTransformer FuseBts functional block
        /// </summary>
        FuseLvlvTransformerFuseBtsInterconnexionBlockType = 223,
        /// <summary>
        /// Enumeration value of the BTSourceCableCBCableCBSubstationBlockType functional block
        /// </summary>
        BTSourceCableCBCableCBSubstationBlockType = 224,
        /// <summary>
        /// Enumeration value of the BTSourceCableFuseCableCBSubstationBlockType functional block
        /// </summary>
        BTSourceCableFuseCableCBSubstationBlockType = 225,
        /// <summary>
        /// Enumeration value of the BTSourceCableFuseCableFuseSubstationBlockType functional block
        /// </summary>
        BTSourceCableFuseCableFuseSubstationBlockType = 226,
        /// <summary>
        /// Enumeration value of the BTSourceCableCBCableFuseSubstationBlockType functional block
        /// </summary>
        BTSourceCableCBCableFuseSubstationBlockType = 227,
        /// <summary>
        /// Enumeration value of the BTSourceBtsCBCableCBSubstationBlockType functional block
        /// </summary>
        BTSourceBtsCBCableCBSubstationBlockType = 228,
        /// <summary>
        /// Enumeration value of the BTSourceBtsFuseCableCBSubstationBlockType functional block
        /// </summary>
        BTSourceBtsFuseCableCBSubstationBlockType = 229,
        /// <summary>
        /// Enumeration value of the BTSourceBtsFuseCableFuseSubstationBlockType functional block
        /// </summary>
        BTSourceBtsFuseCableFuseSubstationBlockType = 230,
        /// <summary>
        /// Enumeration value of the BTSourceBtsCBCableFuseSubstationBlockType functional block
        /// </summary>
        BTSourceBtsCBCableFuseSubstationBlockType = 231,
        /// <summary>
        /// Enumeration value of the BTSourceCableCBBtsCBSubstationBlockType functional block
        /// </summary>
        BTSourceCableCBBtsCBSubstationBlockType = 232,
        /// <summary>
        /// Enumeration value of the BTSourceCableFuseBtsCBSubstationBlockType functional block
        /// </summary>
        BTSourceCableFuseBtsCBSubstationBlockType = 233,
        /// <summary>
        /// Enumeration value of the BTSourceCableFuseBtsFuseSubstationBlockType functional block
        /// </summary>
        BTSourceCableFuseBtsFuseSubstationBlockType = 234,
        /// <summary>
        /// Enumeration value of the BTSourceCableCBBtsFuseSubstationBlockType functional block
        /// </summary>
        BTSourceCableCBBtsFuseSubstationBlockType = 235,
        /// <summary>
        /// Enumeration value of the BTSourceBtsCBBtsCBSubstationBlockType functional block
        /// </summary>
        BTSourceBtsCBBtsCBSubstationBlockType = 236,
        /// <summary>
        /// Enumeration value of the BTSourceBtsFuseBtsCBSubstationBlockType functional block
        /// </summary>
        BTSourceBtsFuseBtsCBSubstationBlockType = 237,
        /// <summary>
        /// Enumeration value of the BTSourceBtsFuseBtsFuseSubstationBlockType functional block
        /// </summary>
        BTSourceBtsFuseBtsFuseSubstationBlockType = 238,
        /// <summary>
        /// Enumeration value of the BTSourceBtsCBBtsFuseSubstationBlockType functional block
        /// </summary>
        BTSourceBtsCBBtsFuseSubstationBlockType = 239,
        /// <summary>
        /// Enumeration value of the BTSourceCableCBCableSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceCableCBCableSwitchSubstationBlockType = 240,
        /// <summary>
        /// Enumeration value of the BTSourceCableFuseCableSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceCableFuseCableSwitchSubstationBlockType = 241,
        /// <summary>
        /// Enumeration value of the BTSourceBtsCBCableSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceBtsCBCableSwitchSubstationBlockType = 242,
        /// <summary>
        /// Enumeration value of the BTSourceBtsFuseCableSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceBtsFuseCableSwitchSubstationBlockType = 243,
        /// <summary>
        /// Enumeration value of the BTSourceCableCBBtsSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceCableCBBtsSwitchSubstationBlockType = 244,
        /// <summary>
        /// Enumeration value of the BTSourceCableFuseBtsSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceCableFuseBtsSwitchSubstationBlockType = 245,
        /// <summary>
        /// Enumeration value of the BTSourceBtsCBBtsSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceBtsCBBtsSwitchSubstationBlockType = 246,
        /// <summary>
        /// Enumeration value of the BTSourceBtsFuseBtsSwitchSubstationBlockType functional block
        /// </summary>
        BTSourceBtsFuseBtsSwitchSubstationBlockType = 247,
        /// <summary>
        /// Enumeration value of the CBSurgeArresterBlockType functional block
        /// </summary>
        CBSurgeArresterBlockType = 248,
        /// <summary>
        /// Enumeration value of the FuseSurgeArresterBlockType functional block
        /// </summary>
        FuseSurgeArresterBlockType = 249,
        BranchConnectionPoint = 250,
        BranchConnectionPointCore = 251,
        BranchConnectionPointDistribution = 252,
        BranchConnectionPointPlug = 253,
        BlockType_Interconnection = 254,
        Busbar = 255,
        EmergencyLightingFixture = 256,
        LVCapacitor = 257,
        LVMotors = 258,
        LightingManager = 259,
        OtherBlocks = 260,
        OtherSocket = 261,
        SocketOutletsRingFinal = 262,
        MVGlobalSwitchGears = 263,
        FctBlockLVCircuitBreaker = 264,
        TransformerPrimaryMotorFeeders = 265,
        TransformerSecondaryMotorFeeders = 266,
        TransformerPrimaryDynamicCompensationFeeders = 267,
        TransformerSecondaryDynamicCompensationFeeders = 268,
        DOWNSTREAM_RD,
        RESIDUAL_CURRENT,
        OutputFeeder,
        OutputMotorFeeder,
        InputFeeder,
        InputMotorFeeder,
        LightingLoad,
        SocketLoad,
        IndividualMotorLoad,
        CollectiveMotorLoad,
        OtherLoad,
        LightingLoadGroup,
        SocketLoadGroup,
        IndividualMotorLoadGroup,
        CollectiveMotorLoadGroup,
        OtherLoadGroup,
        LightingCircuit,
        SocketCircuit,
        IndividualMotorCircuit,
        CollectiveMotorCircuit,
        OtherCircuit,
        SocketLoadForBtsDistribution,
        LightingLoadForBtsDistribution,
        OtherLoadForBtsDistribution,
        Autotransformer = 293,
        BTSDistribution = 294,
        BusIsolationTransformer = 295,
        BusbarDER = 296,
        BusbarPowerSupplyUnit = 297,
        BusbarSynchronizedSource = 298,
        BusbarToClosingSwitchConnection = 299,
        BusbarTransferSwitch = 300,
        BusbarTransferSwitchSource = 301,
        Busbar_IS = 302,
        CableBusDC = 303,
        CableLoad = 304,
        Capacitor_CB_Busway = 305,
        Capacitor_CB_Cable = 306,
        ChoiceIsolator = 307,
        CouplerBlock = 308,
        Coupler_CB_Busway_CB = 309,
        Coupler_CB_Cable = 310,
        Coupler_CB_Cable_CB = 311,
        Coupler_Disconnector_Cable = 312,
        Custom = 313,
        Direct = 314,
        DirectLoad = 315,
        DirectLoadSS = 316,
        DistributionBlock = 317,
        DistributionBlockDistribution = 318,
        DistributionBlockInterconnection = 319,
        DistributionBlockMosDistribution = 320,
        Distribution_Busway = 321,
        Distribution_Cable = 322,
        Distribution_Source = 323,
        Distribution_Transformer = 324,
        DownstreamSystems = 325,
        EVTransformer = 326,
        EqElectricalNetwork = 327,
        FV2ACB = 328,
        FV2DwgSymbol = 329,
        FV2Transformer = 330,
        FX3ACB = 331,
        FX3BarBusAC = 332,
        FX3BarBusAdvancedAC = 333,
        FX3BarBusAdvancedDC = 334,
        FX3BarBusDC = 335,
        FX3BarBusTransfo2TappingsAC = 336,
        FX3BarBusTransfo2TappingsDC = 337,
        FX3BarBusTransfoAC = 338,
        FX3BarBusTransfoDC = 339,
        FX3BusBar = 340,
        FX3BusCoupling = 341,
        FX3CableBusAC = 342,
        FX3CableBusAdvancedAC = 343,
        FX3CableBusAdvancedDC = 344,
        FX3CableBusTransfo2TappingsAC = 345,
        FX3CableBusTransfo2TappingsDC = 346,
        FX3CableBusTransfoAC = 347,
        FX3CableBusTransfoDC = 348,
        FX3CableRacksAndGuides = 349,
        FX3CableReceiving = 350,
        FX3CableReceivingAdvanced = 351,
        FX3CableReceivingAdvancedDC = 352,
        FX3CableReceivingDC = 353,
        FX3CableTrench = 354,
        FX3CableTrenchExtLeft = 355,
        FX3CableTrenchExtRight = 356,
        FX3CircuitBreakerEnclosure = 357,
        FX3CircuitBreakerEnclosureNoSer = 358,
        FX3CurrentLimitingFuse = 359,
        FX3CurrentLimitingFuseDC = 360,
        FX3DB = 361,
        FX3DwgSymbol = 362,
        FX3ELV = 363,
        FX3ELVDC = 364,
        FX3FEP = 365,
        FX3FPB = 366,
        FX3FPP = 367,
        FX3FVDCB = 368,
        FX3FVDCBCustomer = 369,
        FX3FVDCBCustomer_Ex3 = 370,
        FX3FVDCB_Advanced = 371,
        FX3FVDCB_AdvancedCustomer = 372,
        FX3FVDCB_AdvancedCustomer_Ex3 = 373,
        FX3FVDCB_Advanced_Ex3 = 374,
        FX3FVDCB_Ex3 = 375,
        FX3Generator = 376,
        FX3GenericLoad = 377,
        FX3GenericLoadDC = 378,
        FX3GenericSource = 379,
        FX3GenericSourceDC = 380,
        FX3Inverter = 381,
        FX3Load = 382,
        FX3LoadDc = 383,
        FX3LugConnector = 384,
        FX3MCCBBox = 385,
        FX3MCCBBoxCustomer_AC = 386,
        FX3MCCBBoxCustomer_AC_ACB = 387,
        FX3MCCBBoxCustomer_AC_MCCB = 388,
        FX3MCCBBoxCustomer_Advanced = 389,
        FX3MCCBBoxCustomer_Advanced_AC_ACB = 390,
        FX3MCCBBoxCustomer_Advanced_AC_ACB_Ex3 = 391,
        FX3MCCBBoxCustomer_Advanced_AC_MCCB = 392,
        FX3MCCBBoxCustomer_Advanced_AC_MCCB_Ex3 = 393,
        FX3MCCBBoxCustomer_Advanced_DC_ACB = 394,
        FX3MCCBBoxCustomer_Advanced_DC_ACB_Ex3 = 395,
        FX3MCCBBoxCustomer_Advanced_DC_MCCB = 396,
        FX3MCCBBoxCustomer_Advanced_DC_MCCB_Ex3 = 397,
        FX3MCCBBoxCustomer_DC = 398,
        FX3MCCBBoxCustomer_DC_ACB = 399,
        FX3MCCBBoxCustomer_DC_MCCB = 400,
        FX3MCCBBoxEBTCustomer_Advanced_AC_ACB = 401,
        FX3MCCBBoxEBTCustomer_Advanced_AC_ACB_Ex3 = 402,
        FX3MCCBBoxEBTCustomer_Advanced_AC_MCCB = 403,
        FX3MCCBBoxEBTCustomer_Advanced_AC_MCCB_Ex3 = 404,
        FX3MCCBBoxEBTCustomer_Advanced_DC_ACB = 405,
        FX3MCCBBoxEBTCustomer_Advanced_DC_ACB_Ex3 = 406,
        FX3MCCBBoxEBTCustomer_Advanced_DC_MCCB = 407,
        FX3MCCBBoxEBTCustomer_Advanced_DC_MCCB_Ex3 = 408,
        FX3MCCBBoxEBT_Advanced_AC_ACB = 409,
        FX3MCCBBoxEBT_Advanced_AC_ACB_Ex3 = 410,
        FX3MCCBBoxEBT_Advanced_AC_MCCB = 411,
        FX3MCCBBoxEBT_Advanced_AC_MCCB_Ex3 = 412,
        FX3MCCBBoxEBT_Advanced_DC_ACB = 413,
        FX3MCCBBoxEBT_Advanced_DC_ACB_Ex3 = 414,
        FX3MCCBBoxEBT_Advanced_DC_MCCB = 415,
        FX3MCCBBoxEBT_Advanced_DC_MCCB_Ex3 = 416,
        FX3MCCBBox_AC = 417,
        FX3MCCBBox_AC_ACB = 418,
        FX3MCCBBox_AC_Ex3 = 419,
        FX3MCCBBox_AC_MCCB = 420,
        FX3MCCBBox_Advanced = 421,
        FX3MCCBBox_Advanced_AC_ACB = 422,
        FX3MCCBBox_Advanced_AC_ACB_Ex3 = 423,
        FX3MCCBBox_Advanced_AC_MCCB = 424,
        FX3MCCBBox_Advanced_AC_MCCB_Ex3 = 425,
        FX3MCCBBox_Advanced_DC_ACB = 426,
        FX3MCCBBox_Advanced_DC_ACB_Ex3 = 427,
        FX3MCCBBox_Advanced_DC_MCCB = 428,
        FX3MCCBBox_Advanced_DC_MCCB_Ex3 = 429,
        FX3MCCBBox_DC = 430,
        FX3MCCBBox_DC_ACB = 431,
        FX3MCCBBox_DC_Ex3 = 432,
        FX3MCCBBox_DC_MCCB = 433,
        FX3MCCBDisconnection = 434,
        FX3MagnelisContactor = 435,
        FX3Motor = 436,
        FX3RES = 437,
        FX3RESDC = 438,
        FX3RealComponentAC = 439,
        FX3RealComponentDC = 440,
        FX3Rectifier = 441,
        FX3Redresseur = 442,
        FX3RemovableBusway = 443,
        FX3SocketCanalisation = 444,
        FX3Source = 445,
        FX3SourceDC = 446,
        FX3SupplyCable = 447,
        FX3SupplyCableDC = 448,
        FX3TFPanelCustomer_AC = 449,
        FX3TFPanelCustomer_AC_Ex3 = 450,
        FX3TFPanelCustomer_AdvancedAC_ACB = 451,
        FX3TFPanelCustomer_AdvancedAC_ACB_Ex3 = 452,
        FX3TFPanelCustomer_AdvancedAC_MCCB = 453,
        FX3TFPanelCustomer_AdvancedAC_MCCB_Ex3 = 454,
        FX3TFPanelCustomer_AdvancedDC_ACB = 455,
        FX3TFPanelCustomer_AdvancedDC_ACB_Ex3 = 456,
        FX3TFPanelCustomer_AdvancedDC_MCCB = 457,
        FX3TFPanelCustomer_AdvancedDC_MCCB_Ex3 = 458,
        FX3TFPanelCustomer_DC = 459,
        FX3TFPanelCustomer_DC_Ex3 = 460,
        FX3TFPanelEBTCustomer_AdvancedAC_ACB = 461,
        FX3TFPanelEBTCustomer_AdvancedAC_ACB_Ex3 = 462,
        FX3TFPanelEBTCustomer_AdvancedAC_MCCB = 463,
        FX3TFPanelEBTCustomer_AdvancedAC_MCCB_Ex3 = 464,
        FX3TFPanelEBTCustomer_AdvancedDC_ACB = 465,
        FX3TFPanelEBTCustomer_AdvancedDC_ACB_Ex3 = 466,
        FX3TFPanelEBTCustomer_AdvancedDC_MCCB = 467,
        FX3TFPanelEBTCustomer_AdvancedDC_MCCB_Ex3 = 468,
        FX3TFPanelEBT_AdvancedAC_ACB = 469,
        FX3TFPanelEBT_AdvancedAC_ACB_Ex3 = 470,
        FX3TFPanelEBT_AdvancedAC_MCCB = 471,
        FX3TFPanelEBT_AdvancedAC_MCCB_Ex3 = 472,
        FX3TFPanelEBT_AdvancedDC_ACB = 473,
        FX3TFPanelEBT_AdvancedDC_ACB_Ex3 = 474,
        FX3TFPanelEBT_AdvancedDC_MCCB = 475,
        FX3TFPanelEBT_AdvancedDC_MCCB_Ex3 = 476,
        FX3TFPanel_AC = 477,
        FX3TFPanel_AC_Ex3 = 478,
        FX3TFPanel_AdvancedAC_ACB = 479,
        FX3TFPanel_AdvancedAC_ACB_Ex3 = 480,
        FX3TFPanel_AdvancedAC_MCCB = 481,
        FX3TFPanel_AdvancedAC_MCCB_Ex3 = 482,
        FX3TFPanel_AdvancedDC_ACB = 483,
        FX3TFPanel_AdvancedDC_ACB_Ex3 = 484,
        FX3TFPanel_AdvancedDC_MCCB = 485,
        FX3TFPanel_AdvancedDC_MCCB_Ex3 = 486,
        FX3TFPanel_DC = 487,
        FX3TFPanel_DC_Ex3 = 488,
        FX3TransformerAC = 489,
        FX3TransformerDC = 490,
        FX3VTBoard = 491,
        FX3VTBoardTG24 = 492,
        FX3VTBoardTP48 = 493,
        FXCircuitBreakerEnclosure = 494,
        FXCircuitBreakerEnclosureEx3 = 495,
        IndependantRemoteIndicator = 496,
        IndependentReceptacleObject = 497,
        Interconnect = 498,
        Interconnect2 = 499,
        InterconnectionBlock = 500,
        Interconnection_CB_Busway_CB = 501,
        Interconnection_CB_Busway_Disconnector = 502,
        Interconnection_CB_Busway_Fuse = 503,
        Interconnection_CB_Busway_LoadBreakSwitch = 504,
        Interconnection_CB_Cable_Busway = 505,
        Interconnection_CB_Cable_CB = 506,
        Interconnection_CB_Cable_Disconnector = 507,
        Interconnection_CB_Cable_Fuse = 508,
        Interconnection_CB_Cable_LoadBreakSwitch = 509,
        Interconnection_Direct = 510,
        Interconnection_Fuse_Busway_CB = 511,
        Interconnection_Fuse_Busway_Disconnector = 512,
        Interconnection_Fuse_Busway_Fuse = 513,
        Interconnection_Fuse_Busway_LoadBreakSwitch = 514,
        Interconnection_Fuse_Cable_Busway = 515,
        Interconnection_Fuse_Cable_CB = 516,
        Interconnection_Fuse_Cable_Disconnector = 517,
        Interconnection_Fuse_Cable_Fuse = 518,
        Interconnection_Fuse_Cable_LoadBreakSwitch = 519,
        Interconnection_Junction = 520,
        Interconnection_Link = 521,
        InternalReceptacleObject = 522,
        InternalReceptacleObjectSS = 523,
        Load = 524,
        LoadSS = 525,
        Load_Generic_CB_Busway = 526,
        Load_Generic_CB_Cable = 527,
        Load_Generic_Fuse_Busway = 528,
        Load_Generic_Fuse_Cable = 529,
        Load_Generic_Unprotected_Busway = 530,
        Load_Generic_Unprotected_Cable = 531,
        Load_Lighting_CB_Busway = 532,
        Load_Lighting_CB_Cable = 533,
        Load_Lighting_Fuse_Busway = 534,
        Load_Lighting_Fuse_Cable = 535,
        Load_Socket_CB_Busway = 536,
        Load_Socket_CB_Cable = 537,
        Load_Socket_Fuse_Busway = 538,
        Load_Socket_Fuse_Cable = 539,
        Load_Socket_Unprotected_Busway = 540,
        Load_Socket_Unprotected_Cable = 541,
        LvTransformerChangeover_CB_Busway = 542,
        LvTransformerChangeover_CB_Cable = 543,
        LvTransformerChangeover_Fuse_Busway = 544,
        LvTransformerChangeover_Fuse_Cable = 545,
        LvTransformerDisconnector_CB_Busway = 546,
        LvTransformerDisconnector_CB_Cable = 547,
        LvTransformerDisconnector_Fuse_Busway = 548,
        LvTransformerDisconnector_Fuse_Cable = 549,
        LvTransformerDouble_CB_Busway_Fuse = 550,
        LvTransformerDouble_CB_Cable_Fuse = 551,
        LvTransformerDouble_Fuse_Busway_Fuse = 552,
        LvTransformerDouble_Fuse_Cable_Fuse = 553,
        LvTransformerForUps_CB_Busway_CB = 554,
        LvTransformerForUps_CB_Busway_Fuse = 555,
        LvTransformerForUps_CB_Cable_CB = 556,
        LvTransformerForUps_CB_Cable_Fuse = 557,
        LvTransformerForUps_Fuse_Busway_CB = 558,
        LvTransformerForUps_Fuse_Busway_Fuse = 559,
        LvTransformerForUps_Fuse_Cable_CB = 560,
        LvTransformerForUps_Fuse_Cable_Fuse = 561,
        LvTransformerLoadBreakSwitch_CB_Busway = 562,
        LvTransformerLoadBreakSwitch_CB_Cable = 563,
        LvTransformerLoadBreakSwitch_Fuse_Busway = 564,
        LvTransformerLoadBreakSwitch_Fuse_Cable = 565,
        LvTransformer_CB_Busway = 566,
        LvTransformer_CB_Cable = 567,
        LvTransformer_Fuse_Busway = 568,
        LvTransformer_Fuse_Cable = 569,
        MainLVPlate = 570,
        MainLVSwitchboard = 571,
        MotorLoadDirectOnLine_CB_Busway = 572,
        MotorLoadDirectOnLine_CB_Cable = 573,
        MotorLoadDirectOnLine_Fuse_Busway = 574,
        MotorLoadDirectOnLine_Fuse_Cable = 575,
        MotorLoadWithStarterSolidStateWithLoadFeeder = 576,
        MotorLoadWithStarterSolidStateWithLoadFeederWithPowerFactorCorrectionBank = 577,
        MotorLoadWithStarterSolidStateWithoutLoadFeeder = 578,
        MotorLoadWithStarterSolidStateWithoutLoadFeederWithPowerFactorCorrectionBank = 579,
        MotorLoadWithVariableSpeedDriveWithLoadFeeder = 580,
        MotorLoadWithVariableSpeedDriveWithLoadFeederWithPowerFactorCorrectionBank = 581,
        MotorLoadWithVariableSpeedDriveWithoutLoadFeeder = 582,
        MotorLoadWithVariableSpeedDriveWithoutLoadFeederWithPowerFactorCorrectionBank = 583,
        MotorLoad_CB_Busway = 584,
        MotorLoad_CB_Cable = 585,
        MotorLoad_Fuse_Busway = 586,
        MotorLoad_Fuse_Cable = 587,
        MotorSS = 588,
        PowerTransformer = 589,
        PublicDistribution = 590,
        RemoteControlledObjectSS = 591,
        RemoteIndicator = 592,
        RemoteIndicatorSS = 593,
        SaveSourceBlock = 594,
        Source_Generator_Busway_CB = 595,
        Source_Generator_Busway_Fuse = 596,
        Source_Generator_Cable_CB = 597,
        Source_Generator_Cable_Fuse = 598,
        Source_LvUtility_Busway_CB = 599,
        Source_LvUtility_Busway_Fuse = 600,
        Source_LvUtility_Cable_CB = 601,
        Source_LvUtility_Cable_Fuse = 602,
        Source_UtilityBreaker_Busway_CB = 603,
        Source_UtilityBreaker_Busway_Fuse = 604,
        Source_UtilityBreaker_Cable_CB = 605,
        Source_UtilityBreaker_Cable_Fuse = 606,
        Source_UtilityFuse_Busway_CB = 607,
        Source_UtilityFuse_Busway_Fuse = 608,
        Source_UtilityFuse_Cable_CB = 609,
        Source_UtilityFuse_Cable_Fuse = 610,
        Substation_Generator_Busway_CB_Busway_CB = 611,
        Substation_Generator_Busway_CB_Busway_Fuse = 612,
        Substation_Generator_Busway_CB_Busway_Switch = 613,
        Substation_Generator_Busway_CB_Cable_CB = 614,
        Substation_Generator_Busway_CB_Cable_Fuse = 615,
        Substation_Generator_Busway_CB_Cable_Switch = 616,
        Substation_Generator_Busway_Fuse_Busway_CB = 617,
        Substation_Generator_Busway_Fuse_Busway_Fuse = 618,
        Substation_Generator_Busway_Fuse_Busway_Switch = 619,
        Substation_Generator_Busway_Fuse_Cable_CB = 620,
        Substation_Generator_Busway_Fuse_Cable_Fuse = 621,
        Substation_Generator_Busway_Fuse_Cable_Switch = 622,
        Substation_Generator_Cable_CB_Busway_CB = 623,
        Substation_Generator_Cable_CB_Busway_Fuse = 624,
        Substation_Generator_Cable_CB_Busway_Switch = 625,
        Substation_Generator_Cable_CB_Cable_CB = 626,
        Substation_Generator_Cable_CB_Cable_Fuse = 627,
        Substation_Generator_Cable_CB_Cable_Switch = 628,
        Substation_Generator_Cable_Fuse_Busway_CB = 629,
        Substation_Generator_Cable_Fuse_Busway_Fuse = 630,
        Substation_Generator_Cable_Fuse_Busway_Switch = 631,
        Substation_Generator_Cable_Fuse_Cable_CB = 632,
        Substation_Generator_Cable_Fuse_Cable_Fuse = 633,
        Substation_Generator_Cable_Fuse_Cable_Switch = 634,
        Substation_UtilityBreaker_Busway_CB_Busway_CB = 635,
        Substation_UtilityBreaker_Busway_CB_Busway_Fuse = 636,
        Substation_UtilityBreaker_Busway_CB_Busway_Switch = 637,
        Substation_UtilityBreaker_Busway_CB_Cable_CB = 638,
        Substation_UtilityBreaker_Busway_CB_Cable_Fuse = 639,
        Substation_UtilityBreaker_Busway_CB_Cable_Switch = 640,
        Substation_UtilityBreaker_Busway_Fuse_Busway_CB = 641,
        Substation_UtilityBreaker_Busway_Fuse_Busway_Fuse = 642,
        Substation_UtilityBreaker_Busway_Fuse_Busway_Switch = 643,
        Substation_UtilityBreaker_Busway_Fuse_Cable_CB = 644,
        Substation_UtilityBreaker_Busway_Fuse_Cable_Fuse = 645,
        Substation_UtilityBreaker_Busway_Fuse_Cable_Switch = 646,
        Substation_UtilityBreaker_Cable_CB_Busway_CB = 647,
        Substation_UtilityBreaker_Cable_CB_Busway_Fuse = 648,
        Substation_UtilityBreaker_Cable_CB_Busway_Switch = 649,
        Substation_UtilityBreaker_Cable_CB_Cable_CB = 650,
        Substation_UtilityBreaker_Cable_CB_Cable_Fuse = 651,
        Substation_UtilityBreaker_Cable_CB_Cable_Switch = 652,
        Substation_UtilityBreaker_Cable_Fuse_Busway_CB = 653,
        Substation_UtilityBreaker_Cable_Fuse_Busway_Fuse = 654,
        Substation_UtilityBreaker_Cable_Fuse_Busway_Switch = 655,
        Substation_UtilityBreaker_Cable_Fuse_Cable_CB = 656,
        Substation_UtilityBreaker_Cable_Fuse_Cable_Fuse = 657,
        Substation_UtilityBreaker_Cable_Fuse_Cable_Switch = 658,
        Substation_UtilityFuse_Busway_CB_Busway_CB = 659,
        Substation_UtilityFuse_Busway_CB_Busway_Fuse = 660,
        Substation_UtilityFuse_Busway_CB_Busway_Switch = 661,
        Substation_UtilityFuse_Busway_CB_Cable_CB = 662,
        Substation_UtilityFuse_Busway_CB_Cable_Fuse = 663,
        Substation_UtilityFuse_Busway_CB_Cable_Switch = 664,
        Substation_UtilityFuse_Busway_Fuse_Busway_CB = 665,
        Substation_UtilityFuse_Busway_Fuse_Busway_Fuse = 666,
        Substation_UtilityFuse_Busway_Fuse_Busway_Switch = 667,
        Substation_UtilityFuse_Busway_Fuse_Cable_CB = 668,
        Substation_UtilityFuse_Busway_Fuse_Cable_Fuse = 669,
        Substation_UtilityFuse_Busway_Fuse_Cable_Switch = 670,
        Substation_UtilityFuse_Cable_CB_Busway_CB = 671,
        Substation_UtilityFuse_Cable_CB_Busway_Fuse = 672,
        Substation_UtilityFuse_Cable_CB_Busway_Switch = 673,
        Substation_UtilityFuse_Cable_CB_Cable_CB = 674,
        Substation_UtilityFuse_Cable_CB_Cable_Fuse = 675,
        Substation_UtilityFuse_Cable_CB_Cable_Switch = 676,
        Substation_UtilityFuse_Cable_Fuse_Busway_CB = 677,
        Substation_UtilityFuse_Cable_Fuse_Busway_Fuse = 678,
        Substation_UtilityFuse_Cable_Fuse_Busway_Switch = 679,
        Substation_UtilityFuse_Cable_Fuse_Cable_CB = 680,
        Substation_UtilityFuse_Cable_Fuse_Cable_Fuse = 681,
        Substation_UtilityFuse_Cable_Fuse_Cable_Switch = 682,
        SurgeArrester = 683,
        SurgeArrester_CB = 684,
        SurgeArrester_Fuse = 685,
        TGBT = 686,
        Transformer = 687,
        UPS = 688,
        UPStream = 689,
        UpsBlock = 690,
        Way = 691,
        FunctionalBlockIncoming,
        FunctionalBlockOutgoing,
        FunctionalBlockCouplingLink,
        GeneratorFunctionalBlockIncoming,
        MotorStarterCableType,
        LightingCableInterconnexionBlockType,
        LightingCableType,
        CableCableInterconnexionBlockType,
        MvlvTransformerSwitchgearBlockType,
        BlockTypeDistribution,
        BlockTypeDivideBlock,
        BlockTypeLoadGroup,
        Cable,
        CbCableCbCoupler,
        Coupler,
        Coupling,
        Ehpi,

        /// <summary>Named by the working screens (039).</summary>
        AutomatismBlock = 692,

        /// <summary>Named by the working screens (039).</summary>
        ControlledEquipmentComposite = 693,

        /// <summary>Named by the working screens (039).</summary>
        DirectBreakerBlockComposite = 694,

        /// <summary>Named by the working screens (039).</summary>
        Sinewave = 695
    }
}
