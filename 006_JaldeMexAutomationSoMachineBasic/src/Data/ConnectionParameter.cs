using System;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.TransfertTool.Data
{
    /// <summary>
    /// Connection parameter for download and upload
    /// </summary>
    public class ConnectionParameter
    {
        /// <summary>
        /// Shared state inherited by the serial, Ethernet and USB connection types. Every member is
        /// a plain settable field with no validation or defaults.
        /// </summary>
        private ProjectDescriptor project;
        /// <summary>
        /// This is stored as a delegate field rather than an event, so assigning it replaces any
        /// handler set before.
        /// </summary>
        private EventHandler<ProgressChangeEventArgs> progressChanged;
        private AsyncCallback callback;
        private object userState;

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        /// <value>The project.</value>
        public ProjectDescriptor Project
        {
            get { return project; }
            set { project = value; }
        }

        /// <summary>
        /// Gets or sets the progress changed.
        /// </summary>
        /// <value>
        /// The progress changed.
        /// </value>
        public EventHandler<ProgressChangeEventArgs> ProgressChanged
        {
            get { return progressChanged; }
            set { progressChanged = value; }
        }

        /// <summary>
        /// Gets or sets the callback.
        /// </summary>
        /// <value>The callback.</value>
        public AsyncCallback Callback
        {
            get { return callback; }
            set { callback = value; }
        }

        /// <summary>
        /// Gets or sets the user state.
        /// </summary>
        /// <value>The user state.</value>
        public object UserState
        {
            get { return userState; }
            set { userState = value; }
        }
    }
}
