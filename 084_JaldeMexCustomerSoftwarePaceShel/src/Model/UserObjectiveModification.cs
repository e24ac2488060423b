/*
 * Holds one edit of an objective: a fixed id and status list, plus an editable name and
 * description. Setting either text property marks a modification in progress. Commit or Abort
 * notifies subscribers and then clears that flag. Dispose detaches every Committed and Aborted
 * subscriber, so later Commit or Abort calls notify no one. UserObjectiveLayout.Change reads
 * ItemsStatus to update task availability.
 */
using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    public class UserObjectiveModification : IUserModification<IUserTask>, IDisposable
    {
        #region Private VariablesViews

        private readonly string objectiveId;
        /// <summary>
        /// This is the caller's list reference, so later changes to that list appear through
        /// ItemsStatus.
        /// </summary>
        private readonly IList<IUserStatus<IUserTask>> statuses;

        private string name;
        private string description;
        private bool modificationInProgress;
        private bool disposed;

        #endregion

        #region Constructor

        /// <summary>
        /// id and status must not be null, while name and description may be. Values given here do
        /// not set modificationInProgress.
        /// </summary>
        public UserObjectiveModification(string id, string name, string description, IList<IUserStatus<IUserTask>> status)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            if (status == null)
            {
                throw new ArgumentNullException("status");
            }

            this.objectiveId = id;
            this.name = name;
            this.description = description;
            this.statuses = status;
        }

        #endregion

        #region IUserModification<Model.IUserTask> Members

        public event EventHandler<EventArgs> Aborted;

        public event EventHandler<EventArgs> Committed;

        public string Id
        {
            get
            {
                return this.objectiveId;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                // Any assignment, even of the current value, sets the flag.
                this.modificationInProgress = true;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
                this.modificationInProgress = true;
            }
        }

        public bool ModificationInProgress
        {
            get
            {
                return this.modificationInProgress;
            }
        }

        public IList<IUserStatus<IUserTask>> ItemsStatus
        {
            get
            {
                return this.statuses;
            }
        }

        /// <summary>
        /// Handlers run before the flag is cleared, so inside Aborted ModificationInProgress still
        /// reads true.
        /// </summary>
        public void Abort()
        {
            if (this.Aborted != null)
            {
                this.Aborted(this, new EventArgs());
            }

            this.modificationInProgress = false;
        }

        /// <summary>
        /// As with Abort, Committed handlers still see ModificationInProgress as true.
        /// </summary>
        public void Commit()
        {
            if (this.Committed != null)
            {
                this.Committed(this, new EventArgs());
            }

            this.modificationInProgress = false;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            // Cleanup is finished, so the finalizer no longer needs to run.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path passes false and only sets the flag. The disposed flag turns repeated
        /// calls into no-ops.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Free other state (managed objects).
                    this.Aborted = null;
                    this.Committed = null;
                }

                this.disposed = true;
            }
        }

        ~UserObjectiveModification()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
