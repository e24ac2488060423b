using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Known list of implemented use cases.
    /// </summary>
    public enum KernelUseCaseTypeEnumeration
    {
        /// <summary>The unknown use case.</summary>
        Unknown,

        // Electrical Network Use Cases List
        #region Electrical Network Use Cases

        /// <summary>UseCaseCreateElectricalNetwork.</summary>
        UseCaseCreateElectricalNetwork,
        /// <summary>UseCaseElectricalNetworkDuplicateExploitationMode.</summary>
        UseCaseElectricalNetworkDuplicateExploitationMode,
        /// <summary>UseCaseElectricalNetworkRemoveExploitationMode.</summary>
        UseCaseElectricalNetworkRemoveExploitationMode,
        /// <summary>UseCaseElectricalNetworkAddFunctionalBlock.</summary>
        UseCaseElectricalNetworkAddFunctionalBlock,
        /// <summary>UseCaseElectricalNetworkRemoveFunctionalBlock.</summary>
        UseCaseElectricalNetworkRemoveFunctionalBlock,
        /// <summary>UseCaseElectricalNetworkConnectComponents.</summary>
        UseCaseElectricalNetworkConnectComponents,
        /// <summary>UseCaseElectricalNetworkMultipleConnectComponents.</summary>
        UseCaseElectricalNetworkMultipleConnectComponents,
        /// <summary>UseCaseElectricalNetworkDisconnectComponents.</summary>
        UseCaseElectricalNetworkDisconnectComponents,
        /// <summary>The use case copy</summary>
        UseCaseCopy,
        /// <summary>The use case paste</summary>
        UseCasePaste,
        /// <summary>The usecase open project</summary>
        UseCaseOpenProject,
        /// <summary>The usecase import ecodial XML file</summary>
        UseCaseImportEcodialXmlFile,
        /// <summary>The usecase Import intelligent device XML file</summary>
        UseCaseImportIdXmlFile,
        /// <summary>The usecase new project</summary>
        UseCaseNewProject,
        /// <summary>The use case save project</summary>
        UseCaseSaveProject,

        #endregion

        // Properties value Setting
        #region Use Case Change Propertie

        /// <summary>UseCaseChangePropertyCable.</summary>
        UseCaseChangePropertyCable,
        /// <summary>UseCaseChangePropertyMVCable.</summary>
        UseCaseChangePropertyMVCable,
        /// <summary>UseCaseChangePropertyElectricalDistribution.</summary>
        UseCaseChangePropertyElectricalDistribution,
        /// <summary>UseCaseChangePropertyVariableSpeedDrive.</summary>
        UseCaseChangePropertyVariableSpeedDrive,
        /// <summary>UseCaseChangePropertyPowerTransformer.</summary>
        UseCaseChangePropertyPowerTransformer,
        /// <summary>UseCaseChangePropertyHVNetworkFeeder.</summary>
        UseCaseChangePropertyHVNetworkFeeder,
        /// <summary>UseCaseChangePropertyPassiveLoad.</summary>
        UseCaseChangePropertyPassiveLoad,
        /// <summary>UseCaseChangePropertyAbstractLoad.</summary>
        UseCaseChangePropertyAbstractLoad,
        /// <summary>UseCaseChangePropertyCircuitBreaker.</summary>
        UseCaseChangePropertyCircuitBreaker,
        /// <summary>UseCaseChangePropertyMVSwitchgear.</summary>
        UseCaseChangePropertyMVSwitchgear,
        /// <summary>UseCaseChangePropertyMVProtection.</summary>
        UseCaseChangePropertyMVProtection,
        /// <summary>UseCaseChangePropertyBusbar.</summary>
        UseCaseChangePropertyBusbar,
        /// <summary>UseCaseChangePropertySwitch.</summary>
        UseCaseChangePropertySwitch,
        /// <summary>UseCaseChangePropertyFuseCombinationUnit.</summary>
        UseCaseChangePropertyFuseCombinationUnit,
        /// <summary>UseCaseChangePropertyLocked.</summary>
        UseCaseChangePropertyLocked,
        /// <summary>UseCaseChangePropertyAutomaticallyLocked.</summary>
        UseCaseChangePropertyAutomaticallyLocked,
        /// <summary>UseCaseChoicePowerTransformer.</summary>
        UseCaseChoicePowerTransformer,
        /// <summary>UseCaseChangePropertyFunctionalBlock.</summary>
        UseCaseChangePropertyFunctionalBlock,
        /// <summary>UseCaseChangeNamePropertyNetworkItem.</summary>
        UseCaseChangeNamePropertyNetworkItem,
        /// <summary>UseCaseChangePropertyLVSwitchboard.</summary>
        UseCaseChangePropertyLVSwitchboard,
        /// <summary>UseCaseChangeNetworkSystemEarthingArrangement.</summary>
        UseCaseChangeNetworkSystemEarthingArrangement,
        /// <summary>UseCaseChangePropertyNetLVSwitchboard.</summary>
        UseCaseChangePropertyNetLVSwitchboard,
        /// <summary>UseCaseChangePropertyCableMethodOfInstallation.</summary>
        UseCaseChangePropertyCableMethodOfInstallation,
        /// <summary>UseCaseChangePropertyExploitationMode.</summary>
        UseCaseChangePropertyExploitationMode,
        /// <summary>The use case change property synchronous generator</summary>
        UseCaseChangePropertySynchronousGenerator,
        /// <summary>The use case change existing motor starter & protection</summary>
        UseCaseChangePropertyMotorStarterChoiceController,
        /// <summary>The use case choice synchronous generator</summary>
        UseCaseChoiceSynchronousGenerator,

        #endregion

        // Managing Project Calculations
        #region Managing Project Calculations

        /// <summary>UseCaseCalculateNetwork.</summary>
        UseCaseCalculateNetwork,
        /// <summary>UseCaseVerifySelectivity.</summary>
        UseCaseVerifySelectivity,
        /// <summary>UseCaseVerifyRcdSelectivity</summary>
        UseCaseVerifyRcdSelectivity,
        /// <summary>UseCaseInitSizingSimulation.</summary>
        UseCaseInitSizingSimulation,
        /// <summary>UseCaseCreateManualChoiceController.</summary>
        UseCaseCreateManualChoiceController,

        /// <summary>UseCaseCreateRcdManualChoiceController.</summary>
        UseCaseCreateRcdManualChoiceController,
        /// <summary>UseCaseCreateMotorStarterManualChoiceController.</summary>
        UseCaseCreateMotorStarterManualChoiceController,
        /// <summary>UseCaseSetMotorStarterManualChoiceController.</summary>
        UseCaseSetMotorStarterManualChoiceController,
        /// <summary>UseCaseSetManualChoiceController.</summary>
        UseCaseSetManualChoiceController,
        /// <summary>UsecaseChangePropertyCascadingProtectionForTerminalLoad.</summary>
        UsecaseChangePropertyCascadingProtectionForTerminalLoad,
        /// <summary>The calculation lighting use case.</summary>
        UseCaseChangePropertyLighting,
        /// <summary>UseCaseChangePropertyCurveSettings.</summary>
        UseCaseChangePropertyCurveSettings,
        /// <summary>UseCaseChangePropertyRcdCurveSettings.</summary>
        UseCaseChangePropertyRcdCurveSettings,
        /// <summary>UseCaseChangePropertyMagneticSettings.</summary>
        UseCaseChangePropertyMagneticSettings,
        /// <summary>UseCaseChangePropertyInstantaneousSettings.</summary>
        UseCaseChangePropertyInstantaneousSettings,
        /// <summary>The calculation RCD use case.</summary>
        UseCaseRcdCreateManualChoiceController,
        /// <summary>UseCaseSetRcdManualChoiceController.</summary>
        UseCaseSetRcdManualChoiceController,
        /// <summary>UseCaseChangePropertyLVPowerTransformer.</summary>
        UseCaseChangePropertyLVPowerTransformer,
        /// <summary>UseCaseChoiceLVPowerTransformer.</summary>
        UseCaseChoiceLVPowerTransformer,

        /// <summary>
        /// Entries from here on have no summary; the enum values are numbered by position, so
        /// inserting or reordering members changes the value of every member that follows.
        /// </summary>
        UseCaseChoiceUps,

        /// <summary>
        /// Adding a new use case at the end of its region still shifts later regions, so code that
        /// stores or compares these values as numbers must be checked when members move.
        /// </summary>
        UseCaseChangePropertySocket,

        /// <summary>
        /// Wiring system and busway link, lighting and distribution property changes follow, in
        /// this declared order.
        /// </summary>
        UseCaseChangeWiringSystem,
        UseCaseChangePropertyBtsLink,
        UseCaseChangePropertyBtsLighting,
        UseCaseChangePropertyBtsDistribution,
        UseCaseChangePropertyAsynchronousMotor,
        UseCaseChangePropertyLVNetworkFeeder,
        UseCaseChoiceLVNetworkFeeder,
        /// <summary>
        /// Switching a functional block is grouped with the property changes but listed as its own
        /// use case.
        /// </summary>
        UseCaseSwitchFunctionalBlock,

        /// <summary>The use case choice capacitor</summary>
        UseCaseChoiceCapacitor,
        /// <summary>The use case change property capacitor</summary>
        UseCaseChangePropertyCapacitor,
        /// <summary>The use case change property connection</summary>
        UseCaseChangePropertyConnection,
        /// <summary>
        /// Uninterruptible power supply property change, separate from UseCaseChoiceUps above.
        /// </summary>
        UseCaseChangePropertyUps,
        /// <summary>
        /// Export use cases are kept inside the calculations region, so they take values between
        /// the capacitor entries and the protection region.
        /// </summary>
        UseCaseExportNeutralFile,
        UseCaseExportELVFile,

        #endregion

        #region Use Case Protection
        /// <summary>The use case change property surge arrester</summary>
        UseCaseChangePropertySurgeArrester,
        #endregion

        #region Use Case Import XLS
        /// <summary>
        /// Last member, so it holds the highest value; new use cases appended after it do not
        /// renumber existing ones.
        /// </summary>
        UseCaseImportExcel,
        #endregion

        /// <summary>No enumeration: the launch holds a use case instance instead.</summary>
        None,
    }
}
