namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// Values mix implicit and explicit numbering. An implicit member is one more than the member
    /// above it, so placing a new member in this list can make a number repeat.
    /// </summary>
    public enum ComplexeComponentType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        UnknownBlockType = 0,

        /// <summary>
        /// LVSwitchboardComplexeComponent is 1, and the source and distribution members count on
        /// from there to DistributionBTSDistributionBlockType at 9.
        /// </summary>
        LVSwitchboardComplexeComponent,

        #region Complexe component
        MTSourceCBMvlvTransformerCableCBSourceBlockType,
        MTSourceCBMvlvTransformerBtsCBSourceBlockType,
        BTSourceCableCBSourceBlockType,
        BTSourceBtsCBSourceBlockType,
        SynchronousGeneratorCableCBSourceBlockType,
        SynchronousGeneratorBtsCBSourceBlockType,
        BusbarDistributionBlockType,
        DistributionBTSDistributionBlockType,
        /// <summary>
        /// This is pinned to 37. The next member is reset to 10, so the implicit run from 10 to 32
        /// sits below it and does not collide.
        /// </summary>
        RisingBTSDistributionBlockType = 37,
        /// <summary>
        /// The reset to 10 begins a run that reaches BtsLightingLoadBlockType at 32. Two names
        /// share line 560: CBBtsSocketLoadBlockType is 20 and CableSocketLoadBlockType is 21.
        /// </summary>
        CBCableCBInterconnexionBlockType = 10,
        CBBtsCBInterconnexionBlockType,
        CBCableBtsInterconnexionBlockType,
        CBCablePassiveLoadBlockType,
        CBBtsPassiveLoadBlockType,
        CBCableLightingLoadBlockType,
        CBBtsLightingLoadBlockType,
        CBCableLvlvTransformerInterconnexionBlockType,
        CBBtsLvlvTransformerInterconnexionBlockType,
        CBCableSocketLoadBlockType,
        CBBtsSocketLoadBlockType, CableSocketLoadBlockType,
        BtsSocketLoadBlockType,
        CBCableSwitchLvlvTransformerInterconnexionBlockType,
        CBBtsSwitchLvlvTransformerInterconnexionBlockType,
        CBCableLvlvTransformerSwitchInterconnexionBlockType,
        CBBtsLvlvTransformerSwitchInterconnexionBlockType,
        CBCableInterconnexionBlockType,
        CBBtsInterconnexionBlockType,
        SwitchInterconnexionBlockType,
        CBInterconnexionBlockType,
        CableLightingLoadBlockType,
        BtsLightingLoadBlockType,
        /// <summary>
        /// This jumps to 38 and 39. The following line then steps back to 33 to fill the range 33
        /// to 36 that lies between 32 and 37.
        /// </summary>
        FuseCableSwitchInterconnexionBlockType = 38,
        FuseBtsSwitchInterconnexionBlockType,
        /// <summary>
        /// CBCableSwitchInterconnexionBlockType is 33, and the members that follow are 34, 35 and
        /// 36. With these, every value from 0 to 41 is used exactly once.
        /// </summary>
        CBCableSwitchInterconnexionBlockType = 33,
        CBBtsSwitchInterconnexionBlockType,
        CBCableLvlvTransformerCBInterconnexionBlockType,
        CBBtsLvlvTransformerCBInterconnexionBlockType,
        /// <summary>
        /// 40 and 41 end the low block. Motor is 41, and it shares no value with ComponentType in
        /// any way the language enforces, since the two are separate enums.
        /// </summary>
        LightingBTSDistributionBlockType = 40,
        Motor = 41,

        //Fuse model for components
        FuseCablePassiveLoadBlockType=101,
        FuseBtsPassiveLoadBlockType,
        MTSourceCBMvlvTransformerCableFuseSourceBlockType=105,
        /// <summary>
        /// This is 110, and the members count up from it: FuseCableLightingLoadBlockType is 112 and
        /// MTSourceCBMvlvTransformerBtsFuseSourceBlockType is 122.
        /// </summary>
        SynchronousGeneratorCableFuseSourceBlockType=110,
        SynchronousGeneratorBtsFuseSourceBlockType,
        FuseCableLightingLoadBlockType,
        FuseBtsLightingLoadBlockType,
        FuseCableLvlvTransformerSwitchInterconnexionBlockType,
        FuseBtsLvlvTransformerSwitchInterconnexionBlockType,
        FuseCableSwitchLvlvTransformerInterconnexionBlockType,
        FuseBtsSwitchLvlvTransformerInterconnexionBlockType,
        FuseCableLvlvTransformerInterconnexionBlockType,
        FuseBtsLvlvTransformerInterconnexionBlockType,
        FuseCableLvlvTransformerFuseInterconnexionBlockType,
        FuseBtsLvlvTransformerFuseInterconnexionBlockType,
        MTSourceCBMvlvTransformerBtsFuseSourceBlockType,
        /// <summary>
        /// This is reset to 125. The gaps 123, 124, 129, 130, 132, 135, 137 and 138 stay unused.
        /// </summary>
        FuseCableSocketLoadBlockType=125,
        FuseBtsSocketLoadBlockType,
        FuseCableBtsInterconnexionBlockType,
        FuseBtsInterconnexionBlockType,
        BTSourceBtsFuseSourceBlockType=131,
        BTSourceCableFuseSourceBlockType=133,
        FuseCableInterconnexionBlockType,
        /// <summary>
        /// This is 136, and the next line jumps to 139. The run from there is unbroken:
        /// CBCouplerBlockType is 149 and CBBtsCapacitorBlockType is 162.
        /// </summary>
        FuseInterconnexionBlockType=136,
        FuseCableFuseInterconnexionBlockType=139,
        FuseBtsFuseInterconnexionBlockType,
        CBCableFuseInterconnexionBlockType,
        CBBtsFuseInterconnexionBlockType,
        FuseCableCBInterconnexionBlockType,
        FuseBtsCBInterconnexionBlockType,
        FuseCableLvlvTransformerCBInterconnexionBlockType,
        FuseBtsLvlvTransformerCBInterconnexionBlockType,
        CBCableLvlvTransformerFuseInterconnexionBlockType,
        CBBtsLvlvTransformerFuseInterconnexionBlockType,
        CBCouplerBlockType,
        CBCableCBCouplerBlockType,
        SwitchCouplerBlockType,
        CBBtsCBCouplerBlockType,
        CBCableMotorLoadBlockType,       
        FuseCableMotorLoadBlockType,
        CBBtsMotorLoadBlockType,  
        FuseBtsMotorLoadBlockType,
        CBCableVSDMotorLoadBlockType,        
        FuseCableVSDMotorLoadBlockType,
        CBBtsVSDMotorLoadBlockType,        
        FuseBtsVSDMotorLoadBlockType,
        CBCableCapacitorBlockType,
        CBBtsCapacitorBlockType,
        /// <summary>
        /// The substation members are all implicit, starting at 163. The MTSourceCB group ends at
        /// 186 and the MTSourceMVProtection group runs from 187 to 214.
        /// </summary>
        MTSourceCBMvlvTransformerBtsCBBtsCBSubstationBlockType,
        MTSourceCBMvlvTransformerBtsCBBtsFuseSubstationBlockType,
        MTSourceCBMvlvTransformerBtsCBCableCBSubstationBlockType,
        MTSourceCBMvlvTransformerBtsCBCableFuseSubstationBlockType,
        MTSourceCBMvlvTransformerBtsFuseBtsCBSubstationBlockType,
        MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstationBlockType,
        MTSourceCBMvlvTransformerBtsFuseCableCBSubstationBlockType,
        MTSourceCBMvlvTransformerBtsFuseCableFuseSubstationBlockType,
        MTSourceCBMvlvTransformerCableCBBtsCBSubstationBlockType,
        MTSourceCBMvlvTransformerCableCBBtsFuseSubstationBlockType,
        MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType,
        MTSourceCBMvlvTransformerCableCBCableFuseSubstationBlockType,
        MTSourceCBMvlvTransformerCableFuseBtsCBSubstationBlockType,
        MTSourceCBMvlvTransformerCableFuseBtsFuseSubstationBlockType,
        MTSourceCBMvlvTransformerCableFuseCableCBSubstationBlockType,
        MTSourceCBMvlvTransformerCableFuseCableFuseSubstationBlockType,
        MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstationBlockType,
        MTSourceCBMvlvTransformerBtsCBCableSwitchSubstationBlockType,
        MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstationBlockType,
        MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstationBlockType,
        MTSourceCBMvlvTransformerCableCBBtsSwitchSubstationBlockType,
        MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType,
        MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstationBlockType,
        MTSourceCBMvlvTransformerCableFuseCableSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBSourceBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSourceBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstationBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstationBlockType,
        /// <summary>
        /// UpsBlockType is 215, so adding or removing any member above it without an explicit value
        /// changes this number and every one after it.
        /// </summary>
        UpsBlockType,
        /// <summary>
        /// The LvlvTransformer interconnexion members run from 216 to 223 and the BTSource
        /// substations from 224 to 247. FuseSurgeArresterBlockType ends the list at 249.
        /// </summary>
        CBLvlvTransformerCBCableInterconnexionBlockType,
        FuseLvlvTransformerCBCableInterconnexionBlockType,
        CBLvlvTransformerFuseCableInterconnexionBlockType,
        FuseLvlvTransformerFuseCableInterconnexionBlockType,
        CBLvlvTransformerCBBtsInterconnexionBlockType,
        FuseLvlvTransformerCBBtsInterconnexionBlockType,
        CBLvlvTransformerFuseBtsInterconnexionBlockType,
        FuseLvlvTransformerFuseBtsInterconnexionBlockType,
        BTSourceCableCBCableCBSubstationBlockType,
        BTSourceCableFuseCableCBSubstationBlockType,
        BTSourceCableFuseCableFuseSubstationBlockType,
        BTSourceCableCBCableFuseSubstationBlockType,
        BTSourceBtsCBCableCBSubstationBlockType,
        BTSourceBtsFuseCableCBSubstationBlockType,
        BTSourceBtsFuseCableFuseSubstationBlockType,
        BTSourceBtsCBCableFuseSubstationBlockType,
        BTSourceCableCBBtsCBSubstationBlockType,
        BTSourceCableFuseBtsCBSubstationBlockType,
        BTSourceCableFuseBtsFuseSubstationBlockType,
        BTSourceCableCBBtsFuseSubstationBlockType,
        BTSourceBtsCBBtsCBSubstationBlockType,
        BTSourceBtsFuseBtsCBSubstationBlockType,
        BTSourceBtsFuseBtsFuseSubstationBlockType,
        BTSourceBtsCBBtsFuseSubstationBlockType,
        BTSourceCableCBCableSwitchSubstationBlockType,
        BTSourceCableFuseCableSwitchSubstationBlockType,
        BTSourceBtsCBCableSwitchSubstationBlockType,
        BTSourceBtsFuseCableSwitchSubstationBlockType,
        BTSourceCableCBBtsSwitchSubstationBlockType,
        BTSourceCableFuseBtsSwitchSubstationBlockType,
        BTSourceBtsCBBtsSwitchSubstationBlockType,
        BTSourceBtsFuseBtsSwitchSubstationBlockType,
        CBSurgeArresterBlockType,
        FuseSurgeArresterBlockType,
        #endregion Complexe component
    }
}
