namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Palette block layouts. Each name lists the block's elements in order, from source side to
    /// load side, followed by the block category.
    /// </summary>
    public enum PaletteElementCircuitTypeEnumeration
    {
        #region G1
        MTSourceCBMvlvTransformerCableCBSourceBlockType,
        MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType,
        MTSourceCBMvlvTransformerBtsCBSourceBlockType,
        MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType,
        MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType,
        BusbarDistributionBlockType,

        CBCableCBInterconnexionBlockType,
        CBCableTransmissionBTSInterconnexionBlockType,

        CBCablePassiveLoadBlockType,

        SynchronousGeneratorCableCBSourceBlockType,

        CBCableLightingLoadBlockType,
        CableSocketLoadBlockType,
        CBCableSocketLoadBlockType,
        FuseCableInterconnexionBlockType,
        RisingBTSDistributionBlockType,
        LightingBTSDistributionBlockType,
        DistributionBTSDistributionBlockType,
        CBCableInterconnexionBlockType,
        CBCableSwitchInterconnexionBlockType,
        SwitchInterconnexionBlockType,
        CBInterconnexionBlockType,

        CBCableLvlvTransformerSwitchInterconnexionBlockType,
        CBCableSwitchLvlvTransformerInterconnexionBlockType,
        CBCableLvlvTransformerInterconnexionBlockType,

        CBCableLvlvTransformerCBInterconnexionBlockType,

        BTSourceCableCBSourceBlockType,

        CableLightingLoadBlockType,

        #region G2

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
        UpsBlockType,
        CBLvlvTransformerCBCableInterconnexionBlockType,

        /// <summary>
        /// Substation variants differ in the link type (Cable or Bts) and protection (CB or Fuse)
        /// at each stage.
        /// </summary>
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
        #endregion
        #endregion
    }
}
