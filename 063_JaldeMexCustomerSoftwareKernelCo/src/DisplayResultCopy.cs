namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;

    /// <summary>
    /// The kept properties of a displayed result and of its per-mode results.
    /// </summary>
    public class DisplayResultCopy : ElectricalPropertyOwnerCopy
    {
        private readonly List<ExploitationModeDisplayResultCopy> exploitationDisplayResultsCopy = new List<ExploitationModeDisplayResultCopy>();

        public DisplayResultCopy(DisplayResult displayResult)
            : base(displayResult)
        {
            if (displayResult.ExploitationDisplayResultDictionaryProperty != null)
            {
                foreach (KeyValuePair<Guid, ExploitationModeDisplayResult> exploitationDisplayResult in displayResult.ExploitationDisplayResultDictionaryProperty)
                {
                    // Results with no operating-mode part (transformer, drive, contactor ...) hold null entries.
                    if (exploitationDisplayResult.Value != null)
                        this.exploitationDisplayResultsCopy.Add(new ExploitationModeDisplayResultCopy(exploitationDisplayResult.Key, exploitationDisplayResult.Value));
                }
            }
        }

        public List<ExploitationModeDisplayResultCopy> ExploitationDisplayResultsCopy
        {
            get { return this.exploitationDisplayResultsCopy; }
        }
    }

    /// <summary>
    /// The kept properties of a displayed result in one operating mode.
    /// </summary>
    public class ExploitationModeDisplayResultCopy : ElectricalPropertyOwnerCopy
    {
        public ExploitationModeDisplayResultCopy(Guid exploitationModeId, ExploitationModeDisplayResult exploitationModeDisplayResult)
            : base(exploitationModeDisplayResult)
        {
            this.ExploitationModeDisplayResultCopyExploitationModeIdCopyGuid = exploitationModeId;
        }

        public Guid ExploitationModeDisplayResultCopyExploitationModeIdCopyGuid { get; private set; }
    }
}
