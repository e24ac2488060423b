namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Identifies each user action handled by the controller: project, diagram, module, print and
    /// export use cases.
    /// </summary>
    public enum GuiUseCaseType
    {
        UseCaseNewProject,
        UseCaseOpenProject,
        UseCaseSaveProject,
        UseCaseCloseApp,
        UseCaseCalculateSolution,
        UseCaseVerifySelectivity,
        DiagramUseCaseMove,
        DiagramUseCaseResize,
        DiagramUseCaseDelete,
        DiagramUseCaseSelect,
        DiagramUseCaseCopy,
        DiagramUseCasePaste,
        DiagramUseCaseLayout,
        DiagramUseCaseChangeVisibleCableSate,
        UseCaseChangePropertyProjectSLT,
        UseCaseChangeCurrentExploitationMode,
        RDAUseCaseGridModule,
        RDAUseCaseTreeModule,
        RDAUseCaseSolutionModule,
        RDAUseCaseShowAlarmModule,
        RDAUseCaseHideAlarmModule,
        UseCasePrint,
        UseCaseExportRapsodie,
        UseCaseExportDxf,
        UseCaseModifySettings,
        UseCaseExportNeutralFile,
        UseCaseGlobalLock,
        NewProject,
        OpenProject,
        ProjectSaving,
        CloseApp,
        ModifySettings,
        ExportRapsodie,
        ExportDxf,
        ExportNeutralFile,
        PrintSchematic,
    }
}
