namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    using System.Collections.Generic;
    using System;
    using System.ComponentModel;

    /// <summary>Represents a manager of user contexts.</summary>
    public interface IUserContextManager
	{
        /// <summary>Gets a list of IUserContext objects.</summary>
		IList<IUserContext> Contexts { get; }

        /// <summary>Event that is raised anytime the content of the manager changes.</summary>
        event EventHandler<CollectionChangedEventArgs<IUserContext>> Changed;

        /// <summary>Event that is raised when the manager is going to change.</summary>
        event EventHandler<CollectionChangingEventArgs<IUserContext>> Changing;

        /// <summary>Creates a new context.</summary>
		IUserContext CreateContext([Localizable(false)] string id);

        /// <summary>Creates a new context and copies the data of the source into it.</summary>
        IUserContext CreateContext([Localizable(false)] string id, IUserContext context);

		/// <summary>Deletes the context with the specified id.</summary>
		bool Delete([Localizable(false)] string id);

        /// <summary>Moves the context at the source index to the specified target index.</summary>
        bool Move([Localizable(false)] int sourceIndex, int targetIndex);
	}
}
