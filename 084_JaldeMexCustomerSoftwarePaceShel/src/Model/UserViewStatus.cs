namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// A implementation of <see cref="IUserStatus{T}"/> interface that notifies changes by using by using the .NET standard event <see cref="AvailabilityChanged"/>.
    /// </summary>
    public sealed class UserViewStatus : IUserStatus<IUserView>
    {
        /// <summary>
        /// The attribute holding the object.
        /// </summary>
        private bool isAvailable;

        /// <summary>
        /// A boolean indicating if this view can be detached
        /// </summary>
        private bool isDetachable;

        /// <summary>
        /// The value holding the object.
        /// </summary>
        private readonly IUserView item;

        /// <summary>
        /// Occurs when the UI property that impacts the composition is changed.
        /// </summary>
        public event EventHandler<EventArgs> AvailabilityChanged;

        /// <summary>
        /// Occurs when the UI property that impacts the composition is changed.
        /// </summary>
        public event EventHandler<EventArgs> DetachabilityChanged;

        /// <summary>
        /// Gets or sets a boolean indicating if this view can be dragged outside Shell, render, with or without Dockable component
        /// </summary>
        /// <value>A Boolean; <see langword="true"/> when the view can be dragged outside Shell, <see langword="false"/> otherwise.</value>
        public bool IsDetachable
        {
            get
            {
                return this.isDetachable;
            }

            set
            {
                // The event is raised only when the value actually changes. Assigning the current
                // value again is a no-op.
                if (this.isDetachable != value)
                {
                    this.isDetachable = value;

                    if (this.DetachabilityChanged != null)
                    {
                        this.DetachabilityChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="Item"/> is available (and shall be displayed or not).
        /// </summary>
        /// <value>A Boolean; <see langword="true"/> when available, <see langword="false"/> otherwise.</value>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", MessageId = "GetIsAvailable", Justification = "Already exists in implemented interface.")]
        public bool IsAvailable
        {
            get
            {
                return this.isAvailable;
            }

            set
            {
                // As with IsDetachable, AvailabilityChanged fires only on a real change, never on
                // repeated assignment.
                if (this.isAvailable != value)
                {
                    this.isAvailable = value;

                    if (this.AvailabilityChanged != null)
                    {
                        this.AvailabilityChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the item for whick the object status supplies informations.
        /// </summary>
        /// <returns>
        /// An item object.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", MessageId = "GetItem", Justification = "Already exists in implemented interface.")]
        public IUserView Item
        {
            get
            {
                return this.item;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserViewStatus"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="available">Are the view available to be displayed or not</param>
        public UserViewStatus(IUserView view, bool available)
        {
            // A null view is rejected, so Item is never null for the life of the status.
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            this.item = view;
            // Fields are set directly, so no event is raised for the initial values. This
            // constructor leaves isDetachable at false.
            this.isAvailable = available;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserViewStatus"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="available">Are the view available to be displayed or not</param>
        /// <param name="isDetachable">Is the view can be dragged outside the Shell</param>
        public UserViewStatus(IUserView view, bool available, bool isDetachable)
            : this(view, available)
        {
            // Runs after the chained constructor has validated the view. The field is set
            // directly, so DetachabilityChanged is not raised.
            this.isDetachable = isDetachable;
        }
    }
}
