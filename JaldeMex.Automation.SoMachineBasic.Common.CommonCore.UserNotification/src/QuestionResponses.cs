using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification
{
    /// <summary>
    /// The answers to a question: one answer, or as the possible answers a set of them (MaskAnswer
    /// keeps those bits), with options such as SetOkByDefault above them.
    /// </summary>
    [Flags]
    public enum QuestionResponses
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        OkCancel = Ok | Cancel,
        YesNo = Yes | No,
        YesNoCancel = Yes | No | Cancel,
        MaskAnswer = 0xFF,
        SetOkByDefault = 0x100
    }
}
