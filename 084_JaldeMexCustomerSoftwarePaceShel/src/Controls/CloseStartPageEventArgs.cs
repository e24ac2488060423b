using System.Windows;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// This event asks the parent control to close the associated <i>Start Page</i>.
    /// </summary>
    public class CloseStartPageEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// This property, if not <c>null</c>, contains the name of the file the user wants to open. 
        /// Defaut value is <c>null</c>. 
        /// </summary>
        public string RequestedFileName
        {
            // Set only by the file-name constructor; it stays null when the event carries an
            // objective.
            get;
            private set; // read-only value for external classes
        }

        /// <summary>
        /// This property, if not <c>null</c>, contains the an user objective object.
        /// Defaut value is <c>null</c>. 
        /// </summary>
        public IUserObjective UserObjective
        {
            // Set only by the objective constructor; it stays null when the event carries a file
            // name.
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseStartPageEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="fileName">Name of the file associated with this event.</param>
        public CloseStartPageEventArgs(RoutedEvent routedEvent, string fileName)
            : base(routedEvent)
        {
            // The file name is not validated, so a null argument leaves both properties null.
            this.RequestedFileName = fileName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseStartPageEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="userObjective">The user objective that will be opened after closing.</param>
        public CloseStartPageEventArgs(RoutedEvent routedEvent, IUserObjective userObjective)
            : base(routedEvent)
        {
            // The objective is not checked for null.
            this.UserObjective = userObjective;
        }
    }
}
