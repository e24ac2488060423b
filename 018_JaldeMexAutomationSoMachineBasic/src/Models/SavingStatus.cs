namespace JaldeMex.Automation.SoMachineBasic.Communication.SoMachineWcfContracts.Models
{
    /// <summary>
    /// Unsaved is the default (0); Unknown is not counted as finished by SaveExecutedForAll.
    /// </summary>
    public enum SavingStatus
    {
        Unsaved,
        Saving,
        Saved,
        CannotSave,
        Unknown
    }
}
