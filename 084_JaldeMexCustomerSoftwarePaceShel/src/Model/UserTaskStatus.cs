using System;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Represents a status property of an <see cref="IUserTask"/>.
    /// </summary>
    public sealed class UserTaskStatus: IUserStatus<IUserTask>
    {
        #region Read-only fields

        /// <summary>
        /// The wrapped task. It is never null, because the constructor rejects null.
        /// </summary>
        private readonly IUserTask task;

        #endregion
        #region Events

        /// <summary>
        /// Raised only when IsAvailable actually changes value. The sender is this status object.
        /// </summary>
        public event EventHandler<EventArgs> AvailabilityChanged;
        /// <summary>
        /// Raised only when IsDetachable actually changes value. The sender is this status object.
        /// </summary>
        public event EventHandler<EventArgs> DetachabilityChanged;

        #endregion
        #region Private fields

        private bool isAvailable;
        private bool isDetachable;

        #endregion
        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether the task is <b>currently</b> available or not in the UI.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                return isAvailable;
            }

            set
            {
                // Assigning the current value does nothing, so listeners never receive duplicate
                // notifications.
                if (isAvailable != value)
                {
                    isAvailable = value;

                    if (AvailabilityChanged != null)
                    {
                        AvailabilityChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the task is <b>currently</b> detachable or not in the UI.
        /// </summary>
        public bool IsDetachable
        {
            get
            {
                return isDetachable;
            }

            set
            {
                if (isDetachable != value)
                {
                    isDetachable = value;

                    if (DetachabilityChanged != null)
                    {
                        DetachabilityChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        #endregion

        #region IUserStatus<T> Members

        public IUserTask Item
        {
            get
            {
                return task;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UserTaskStatus"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="isAvailable">if set to <c>true</c> the task is available by default.</param>
        public UserTaskStatus(IUserTask task, bool isAvailable)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            this.task = task;
            // The backing fields are set directly, so constructing the object raises neither event
            // for the initial values.
            this.isAvailable = isAvailable;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="UserTaskStatus"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="isAvailable">if set to <c>true</c> the task is available by default.</param>
        /// <param name="isDetachable">if set to <c>true</c> the task is detachable by default.</param>
        public UserTaskStatus(IUserTask task, bool isAvailable, bool isDetachable)
            :this(task, isAvailable)
        {
            // The two-argument constructor leaves isDetachable false.
            this.isDetachable = isDetachable;
        }
    }
}
