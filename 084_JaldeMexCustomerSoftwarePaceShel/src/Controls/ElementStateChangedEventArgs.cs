using System;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Carries a view whose state changed in the container, with its old and new state.
    /// </summary>
    public class ElementStateChangedEventArgs : EventArgs
    {
        public ElementStateChangedEventArgs(IUserView view, ItemState oldState, ItemState newState)
        {
            View = view;
            OldState = oldState;
            NewState = newState;
        }

        public IUserView View { get; private set; }
        public ItemState OldState { get; private set; }
        public ItemState NewState { get; private set; }
    }
}
