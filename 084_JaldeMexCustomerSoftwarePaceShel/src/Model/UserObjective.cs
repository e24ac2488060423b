namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Pace.Shell.Properties;

    /// <summary>
    /// A mutable objective.
    /// </summary>
    public class UserObjective : IUserObjective
    {
        /// <summary>
        /// The objective identifier.
        /// </summary>
        private readonly string objectiveId;

        /// <summary>
        /// Available tasks.
        /// </summary>
        private readonly IList<IUserTask> availableTasks;

        /// <summary>
        /// The layout.
        /// </summary>
        private readonly UserObjectiveLayout layout;

        /// <summary>
        /// Notifies when the content of the layout of this objective has been changed.
        /// </summary>
        public event EventHandler<EventArgs> LayoutChanged;

        /// <summary>
        /// Notifies when an item of the Tasks collection has changed.
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> TasksCollectionChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserObjective"/> class.
        /// </summary>
        /// <param name="id">The objective; Assumed to be immutable.</param>
        /// <param name="name">The objective name.</param>
        /// <param name="description">The objective description.</param>
        /// <param name="defaultTask">The default task that shall be selected by default.</param>
        /// <param name="tasks">Entities.</param>
        /// <param name="isReadOnly">A value indicating if the objective is read-only (when <see langword="true" />) or read-write (<see langword="false" />).</param>
        /// <exception cref="System.ArgumentNullException">
        /// The entities list is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// The default task is not in the list of known tasks.
        /// </exception>
        public UserObjective(
            string id,
            string name,
            string description,
            IUserTask defaultTask,
            IList<IUserTask> tasks,
            bool isReadOnly)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            if (defaultTask == null)
            {
                throw new ArgumentNullException("defaultTask");
            }

            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }

            // Ids are compared ignoring case, so "A" and "a" are rejected as duplicates. A null
            // task throws NullReferenceException, and a null Id throws ArgumentNullException. The
            // dictionary serves only this check and is not kept.
            IDictionary<string, IUserTask> indexedTasks = new Dictionary<string, IUserTask>(StringComparer.OrdinalIgnoreCase);
            foreach (IUserTask task in tasks)
            {
                if (indexedTasks.ContainsKey(task.Id))
                {
                    throw new ArgumentException(ExceptionResource.TwiceSameTask, "tasks");
                }

                indexedTasks.Add(task.Id, task);
            }

            // Uses the list's own equality, not Id matching. An empty list always fails here, so
            // at least one task is required.
            if (!tasks.Contains(defaultTask))
            {
                throw new ArgumentException(ExceptionResource.DefaultTaskNotAvailable);
            }

            this.objectiveId = id;
            this.Name = name;
            this.Description = description;
            this.DefaultTask = defaultTask;
            this.IsReadOnly = isReadOnly;
            // The List constructor copies the entries, so later changes to the caller's list do
            // not affect the objective.
            this.availableTasks = new List<IUserTask>(tasks);
            // The layout receives the internal task list and an empty second list.
            this.layout = new UserObjectiveLayout(this.availableTasks, new List<IUserTask>());

            if (this.TasksCollectionChanged != null)
            {
                this.TasksCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, this.availableTasks));
            }
        }

        /// <summary>
        /// Changes the objective based on a modification descriptor.
        /// </summary>
        /// <param name="modification">The modification descriptor.</param>
        /// <exception cref="System.NotSupportedException">
        /// The objective is read only.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// The modification instance is <see langword="null" />.
        /// </exception>
        public void Change(IUserModification<IUserTask> modification)
        {
            if (modification == null)
            {
                throw new ArgumentNullException("modification");
            }

            // The null check comes first, so a null modification throws ArgumentNullException even
            // on a read-only objective.
            if (this.IsReadOnly)
            {
                throw new NotSupportedException();
            }

            // Name and Description are overwritten as given, null included.
            this.Name = modification.Name;
            this.Description = modification.Description;
            // The same list instance is cleared and refilled. Tasks whose status is unavailable
            // are dropped, the order follows ItemsStatus, and duplicates are not checked here.
            this.availableTasks.Clear();

            foreach (IUserStatus<IUserTask> status in modification.ItemsStatus)
            {
                if (status.IsAvailable)
                {
                    this.availableTasks.Add(status.Item);
                }
            }

            // The layout is updated before either event is raised, so handlers see both the new
            // tasks and the new layout.
            this.layout.Change(modification);

            if (this.LayoutChanged != null)
            {
                this.LayoutChanged(this, new EventArgs());
            }

            if (this.TasksCollectionChanged != null)
            {
                this.TasksCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, this.availableTasks));
            }
        }

        /// <summary>
        /// Tells if the objective contains a task of a given identifier.
        /// </summary>
        /// <param name="id">The identifier of the task.</param>
        /// <returns><see langword="true" /> if the objective contains the task; <see langword="false" /> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// The identifier is a <see langword="null" /> value.
        /// </exception>
        public bool Contains(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            // Matching here is case-sensitive (ordinal). Count walks the whole list even after a
            // match.
            return this.AvailableTasks.Count(task => string.Equals(task.Id, id, StringComparison.Ordinal)) > 0;
        }

        /// <summary>
        /// Removes a task from the objective.
        /// </summary>
        /// <param name="id">The task identifier.</param>
        /// <exception cref="System.ArgumentException">
        /// The task does not exist in the objective.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// The task identifier is a <see langword="null" /> value.
        /// </exception>
        /// <exception cref="System.NotSupportedException">
        /// The objective is read only.
        /// </exception>
        public void Remove(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            // The null id check runs before the read-only check, as in Change.
            if (this.IsReadOnly)
            {
                throw new NotSupportedException(ExceptionResource.ReadonlyObjective);
            }

            if (this.AvailableTasks != null)
            {
                // An unknown id throws rather than being ignored.
                if (!this.Contains(id))
                {
                    throw new ArgumentException(ExceptionResource.UnknownTaskId, "id");
                }

                // The Contains guard above ensures First finds a match. When ids repeat, the first
                // one wins.
                var task = this.AvailableTasks.First(x => string.Equals(x.Id, id, StringComparison.Ordinal));

                if (task != null)
                {
                    // The task is removed from the internal list, and the event carries the
                    // removed task with the Remove action.
                    this.availableTasks.Remove(task);

                    if (this.TasksCollectionChanged != null)
                    {
                        this.TasksCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, task));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the available tasks.
        /// </summary>
        /// <value>The available tasks.</value>
        /// <remarks>C# developers must be able to iterate on tasks displayed in an objective.</remarks>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "More convenient in a WPF context.")]
        public IList<IUserTask> AvailableTasks
        {
            get
            {
                // Each call wraps the live list in a new read-only collection. Callers cannot add
                // or remove, but they see later changes. Two calls never return the same instance.
                return new ReadOnlyCollection<IUserTask>(this.availableTasks);
            }
        }

        /// <summary>
        /// Gets or sets the default task.
        /// </summary>
        /// <value>The default task.</value>
        public IUserTask DefaultTask
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the description of the objective.
        /// </summary>
        /// <value>The description.</value>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Null values are permitted.")]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <value>The id.</value>
        public string Id
        {
            get
            {
                return this.objectiveId;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the layout.
        /// </summary>
        /// <value>The objective layout.</value>
        public IUserObjectiveLayout Layout
        {
            get
            {
                return this.layout;
            }
        }

        /// <summary>
        /// Gets the task for a given identifier.
        /// </summary>
        /// <param name="taskId">Task identifier.</param>
        /// <returns>A task.</returns>
        public IUserTask GetTask(string taskId)
        {
            // A null taskId throws through Contains. An id that is not found returns null.
            return this.Contains(taskId) ? this.AvailableTasks.First(task => string.Equals(taskId, task.Id, StringComparison.Ordinal)) : null;
        }

        /// <summary>
        /// Gets or sets the objective name.
        /// </summary>
        /// <value>The objective name.</value>
        public string Name
        {
            get;
            set;
        }
    }
}
