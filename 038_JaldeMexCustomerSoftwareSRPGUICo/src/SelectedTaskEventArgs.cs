using System;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller {
    /// <summary>
    /// Carries the user task that was selected; Task may be set after construction.
    /// </summary>
    public class SelectedTaskEventArgs : EventArgs {
        public IUserTask Task { get; set; }
    }
}
