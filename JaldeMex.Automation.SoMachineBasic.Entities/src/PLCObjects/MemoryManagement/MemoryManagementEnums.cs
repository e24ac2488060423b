using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    /// <summary>
    /// What a memory-management operation does.
    /// </summary>
    public enum MemoryActionTypeEnum
    {
        Download,
        Upload,
        BackupMemories,
        RestoreMemories,
        UpdateFirmware
    }

    /// <summary>
    /// What an operation acts on, as bits of an option mask.
    /// </summary>
    [Flags]
    public enum MemoryOptionTypeEnum : uint
    {
        FirmwareFile = 0x1,
        Program = 0x2,
        Memories = 0x4,
        Log = 0x8,
        CpPostConfig = 0x10
    }

    /// <summary>
    /// Where the files of an operation are: on the PC (a file) or on the controller's SD card.
    /// </summary>
    public enum LocationFileTypeEnum
    {
        FileLocation,
        SdCardLocation
    }
}
