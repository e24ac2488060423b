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
        SocketOutletsRingFinal = 262
    }
}
