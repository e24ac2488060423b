using System;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    #region Error popup message

    /// <summary>
    /// The event that occurs ErrorPopupMessageEvent
    /// </summary>
    public class ErrorPopupMessageEvent : CompositePresentationEvent<ErrorPopupMessageEventArgs>
    {
    }

    /// <summary>
    /// The event that occurs ErrorPopupMessageEventArgs
    /// </summary>
    public class ErrorPopupMessageEventArgs
    {
        #region Public Porperties
        /// <summary>
        /// The dialog info
        /// </summary>
        [CLSCompliant(false)]
        public IDialogInformation DialogInformation { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorPopupMessageEventArgs" /> class
        /// </summary>
        ///
        /// <param name="dialogInformation">
        /// The dialog info
        /// </param>
        [CLSCompliant(false)]
        public ErrorPopupMessageEventArgs(IDialogInformation dialogInformation)
        {
            // Stored as given, with no null check. Prism passes this same instance to every
            // subscriber, so a change to DialogInformation made by one subscriber is seen by those
            // called after it.
            DialogInformation = dialogInformation;
        }
        #endregion
    }
    #endregion

}
