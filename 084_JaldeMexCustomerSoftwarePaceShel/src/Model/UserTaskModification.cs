using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Add Modification apabilities to the UserTask class
    /// </summary>
    public class UserTaskModification : IUserModification<IUserView>, IDisposable
    {
        #region Private fields

        /// <summary>
        /// Task unique Id
        /// </summary>
        private readonly string taskId;

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Constructor of the class
        /// </summary>
        /// <param name="taskId">the user Task Id</param>
        /// <param name="taskName">the user Task name</param>
        /// <param name="taskDescription">the user Task description</param>
        /// <param name="status">the user Task statuses List</param>
        /// <exception cref="ArgumentNullException">we don't want to have null object in a constructor</exception>
        public UserTaskModification(string taskId, string taskName, string taskDescription, IList<IUserStatus<IUserView>> status)
        {
            // Id and status list are required. Name and description may be null and are kept as
            // given.
            if (taskId == null) throw new ArgumentNullException("taskId");
            if (status == null) throw new ArgumentNullException("status");
            // Setting the fields directly, not through the properties, keeps
            // ModificationInProgress false until Name or Description is set.
            this.taskId   = taskId;
            name           = taskName;
            description    = taskDescription;
            statuses       = status;
        }

        /// <summary>
        /// public interface IDisposable implementation
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed only after the managed cleanup has run.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the event subscribers of the <see cref="UserTaskModification"/> class.
        /// </summary>
        /// <param name="disposing">true if called from Dispose</param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops.
            if (!disposed)
            {
                // If we're calling Dispose (disposing is true) then we want to 
                // dispose all dependent managed objects that implement IDisposable.
                // Otherwise we're being called from the finalizer.
                if (disposing)
                {
                    // Dropping every subscriber stops this object from holding them. After this,
                    // Abort and Commit still reset the flag but notify nobody.
                    Aborted = null;
                    Committed = null;
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="UserTaskModification" /> class
        /// </summary>
        /// <remarks>
        /// If a finalizer is present, objects with finalizers are not collected in a single garbage collection.
        /// Instead, the garbage collector marks them as ready to be finalized, and then a future collection thread
        /// calls their finalizers and removes them from the F-reachable queue.
        /// The next time the garbage collector runs, the memory for these objects is reclaimed.
        /// </remarks>
        ~UserTaskModification()
        {
            // On the finalizer path only the flag is set, because other managed objects may
            // already be finalized.
            Dispose(false);
        }

        #endregion

        #region Public events

        /// <summary>
        /// Occurs when modification is cancelled (cancel)
        /// </summary>
        public event EventHandler<EventArgs> Aborted;

        /// <summary>
        /// Occurs when modification is finished (OK)
        /// </summary>
        public event EventHandler<EventArgs> Committed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets IUserTask Id
        /// </summary>
        public string Id
        {
            get
            {
                return this.taskId;
            }
        }

        /// <summary>
        /// task name accessor (get/set) from private member (_name)
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name               = value;
                  // Any assignment, even of the same value, marks the modification as in progress.
                  modificationInProgress = true;
            }
        }

        /// <summary>
        /// checklist description accessor (get/set accessor) from private member (_description)
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
                modificationInProgress = true;
            }
        }

        /// <summary>
        /// Gets if modification is in progress
        /// </summary>
        public bool ModificationInProgress
        {
            get 
            { 
                return modificationInProgress; 
            }
        }

        /// <summary>
        /// Gets IUserTask statuses list
        /// </summary>
        public IList<IUserStatus<IUserView>> ItemsStatus
        {
            get
            {
                // Returns the list passed to the constructor, not a copy, so changes through it
                // are seen by every holder.
                return this.statuses;
            }
        }

        #endregion

        #region Procedures

        /// <summary>
        /// Abort the modifications on a IUserTask
        /// </summary>
        public void Abort()
        {
            // Handlers run before the flag is cleared, so they still see ModificationInProgress as
            // true. A throwing handler leaves it set.
            if (Aborted != null)
                Aborted(this, new EventArgs());
            modificationInProgress = false;
        }

        /// <summary>
        /// Commit the modification
        /// </summary>
        public void Commit()
        {
            // Same order as Abort: Committed handlers see the in-progress state, and an exception
            // from one of them leaves it set.
            if (Committed != null)
                Committed(this, new EventArgs());
            modificationInProgress = false;
        }

        #endregion

        #region Private fields

        private string name;
        private string description;
        private bool modificationInProgress;
        private readonly IList<IUserStatus<IUserView>> statuses;

        private bool disposed;

        #endregion
    }
}
