namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    using System;

    /// <summary>Event arguments naming the IUserInfo object that was added to or removed from a context.</summary>
    public class UserInfoEventArgs : EventArgs
    {
        /// <summary>Creates the arguments for the specified user info.</summary>
        public UserInfoEventArgs(IUserInfo userInfo)
        {
            UserInfo = userInfo;
        }

        /// <summary>Gets the user info that was added or removed.</summary>
        public IUserInfo UserInfo { get; private set; }
    }
}
