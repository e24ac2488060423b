namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// Values travel as numbers; append new ones at the end to keep existing values.
    /// </summary>
    public enum OperationType
    {
        None,
        OpenProject,
        CreateProject,
        SaveProjects,
        SaveProject,
        SaveProjectAs,
        CloseProject,
        CloseAllProjects,
        ChangeDeviceType,
        ShowDevice,
        GetDeviceType,
        GetProjectState,
        ProjectClosedNotification,
        ProjectDirtyNotification
    }
}
