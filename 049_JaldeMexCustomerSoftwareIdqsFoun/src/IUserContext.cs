namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>Represents a user's saved context.</summary>
    public interface IUserContext : IDisposable, INotifyPropertyChanged
	{
        /// <summary>Gets the id of the context.</summary>
        string Id { get; }

        /// <summary>Gets a flag indicating whether or not this context is read only.</summary>
        bool IsReadOnly { get; }

        /// <summary>Gets/sets a flag indicating whether or not this is the default user context.</summary>
        bool IsDefault { get; set; }

        /// <summary>Gets a list of IUserInfo objects referencing the user's saved context.</summary>
		IList<IUserInfo> Content { get; }

        /// <summary>Gets/sets the name of the context.</summary>
        string Name { get; set; }

        /// <summary>Event that is raised anytime a change occurs within a user info item contained within the Content collection.</summary>
        event EventHandler<EventArgs> Changed;

        /// <summary>Event that is raised when an IUserInfo object within the Content collection is added/removed.</summary>
        event EventHandler<UserInfoEventArgs> ContentChanged;

        /// <summary>Event that is raised when either the Content or the contained IUSerInfo objects indicate that its collection-like structure is going to change.</summary>
        event EventHandler<CollectionChangedEventArgs<IUserInfo>> CollectionChanged;

        /// <summary>Event that is raised when either the Content or the contained IUSerInfo objects indicate that its collection-like structure is changing.</summary>
        event EventHandler<CollectionChangingEventArgs<IUserInfo>> CollectionChanging;

        /// <summary>Gets a list of user info objects based on the specified type.</summary>
		IList<IUserInfo> GetUserInfo(Type infoType);

        /// <summary>Gets a list of user info objects based on the specified generic type argument.</summary>
        IList<T> GetUserInfo<T>();

        /// <summary>Adds the specified user info to the list of contents.</summary>
		void AddUserInfo(IUserInfo info);

        /// <summary>Removes all user info objects matching the specified type.</summary>
		bool RemoveAllUserInfo(Type infoType);

        /// <summary>Removes the specified user info object from the content list.</summary>
        bool RemoveUserInfo(IUserInfo info);

        /// <summary>Saves the user context to the an underlying data store.</summary>
        void Save();

        /// <summary>Compares the internal version of the context to its peer in the underlying data store, and updates
        /// the manager and the internal version of the context if the peer's version number a higher value.</summary>
        void Synchronize();

        /// <summary>Deletes the stored version of the current context and re-initializes its properties.</summary>
        void Reset();
	}
}
