using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Represents a task that may contains <see cref="IUserView"/>. 
    /// </summary>
    public class UserTask : IUserTask, IEquatable<IUserTask>, IDisposable
    {
        /// <summary>
        /// The task identifier. 
        /// </summary>
        private readonly string taskId;

        /// <summary>
        /// The views available for the current task. 
        /// </summary>
        private readonly IList<IUserView> availableViews;

        /// <summary>
        /// The layout. 
        /// </summary>
        private UserViewLayout layout;

        /// <summary>
        /// The indicator of writing of the current task. 
        /// </summary>
        private bool isReadOnly;

        /// <summary>
        /// The <see cref="IsDetachable"/> backing field. 
        /// </summary>
        private bool isDetachable;

        /// <summary>
        /// The <see cref="IsDetached"/> backing field. 
        /// </summary>
        private bool isDetached;

        /// <summary>
        /// Represents a value indicating whether this instance is disposed. 
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Occurs when the current layout change. 
        /// </summary>
        public event EventHandler<EventArgs> LayoutChanged;

        /// <summary>
        /// Occurs when the current task state changes. 
        /// </summary>
        public event EventHandler TaskStateChanged;

        /// <summary>
        /// Occurs when the collection changes. 
        /// </summary>
        public event EventHandler<CollectionChangeEventArgs> ViewsCollectionChanged;

        /// <summary>
        /// Gets or sets a value indicating whether the user can detach <see cref="IUserTask"/>. 
        /// </summary>
        /// <value>
        ///     <c>true</c> if the user can detach the task; otherwise, false. 
        /// </value>
        public bool IsDetachable
        {
            get
            {
                return isDetachable;
            }

            set
            {
                isDetachable = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this this task is detached or not. 
        /// </summary>
        /// <value>
        ///     <c>True</c> if the task is detached; otherwise, false. 
        /// </value>
        public bool IsDetached
        {
            get
            {
                return isDetached;
            }

            set
            {
                // TaskStateChanged fires only on an actual change; IsDetachable raises no event.
                if (isDetached != value)
                {
                    isDetached = value;
                    if (TaskStateChanged != null)
                    {
                        TaskStateChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the views. 
        /// </summary>
        /// <value>The views. </value>
        public IList<IUserView> AvailableViews
        {
            get
            {
                return new ReadOnlyCollection<IUserView>(availableViews);
            }
        }

        /// <summary>
        /// Gets or sets the description. 
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets the id. 
        /// </summary>
        /// <value>The id. </value>
        public string Id
        {
            get
            {
                return taskId;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the layout is read only. 
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
        }

        /// <summary>
        /// Gets the layout. 
        /// </summary>
        public IUserLayout<IUserView> Layout
        {
            get
            {
                return layout;
            }
        }

        /// <summary>
        /// Gets or sets the name. 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserTask"/> class. 
        /// </summary>
        /// <param name="id">The id. </param>
        /// <param name="name">The name. </param>
        /// <param name="description">The description. </param>
        /// <param name="views">The views. </param>
        /// <param name="readOnly">if set to <c>true</c> [read only]. </param>
        /// <param name="isDetachable">if set to <c>true</c> [detachable]. </param>
        public UserTask(string id, string name, string description, IEnumerable<IUserView> views, bool readOnly, bool isDetachable)
            : this(id, name, description, views, readOnly)
        {
            this.isDetachable = isDetachable;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserTask"/> class. 
        /// </summary>
        /// <param name="id">The id. </param>
        /// <param name="name">The name. </param>
        /// <param name="description">The description. </param>
        /// <param name="views">The views. </param>
        /// <param name="readOnly">If set to <c>true</c> [read only]. </param>
        /// <exception cref="ArgumentNullException">
        /// id is null.
        /// Or
        /// views is null.
        /// </exception>
        /// <exception cref="ArgumentException">A view is associated twice. </exception>
        public UserTask(string id, string name, string description, IEnumerable<IUserView> views, bool readOnly)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            if (views == null)
            {
                throw new ArgumentNullException("views");
            }

            // Duplicates are detected by Id ignoring case, so "Main" and "main" are rejected
            // together. Contains, GetView and Equals compare Ids case-sensitively instead.
            IDictionary<string, IUserView> viewsDictionary = new Dictionary<string, IUserView>(StringComparer.OrdinalIgnoreCase);

            foreach (IUserView view in views)
            {
                if (viewsDictionary.ContainsKey(view.Id))
                {
                    throw new ArgumentException(ExceptionResource.TwiceSameView, "views");
                }

                viewsDictionary.Add(view.Id, view);
            }

            taskId = id;

            // Name falls back to the Id and Description to the resolved Name, so this order
            // matters. Example: id "t1" with a null name and an empty description yields Name and
            // Description both "t1".
            Name = Id;
            if (!string.IsNullOrEmpty(name))
            {
                Name = name;
            }

            Description = Name;
            if (!string.IsNullOrEmpty(description))
            {
                Description = description;
            }

            isReadOnly = readOnly;
            // The task keeps its own copy of views. The layout receives the read-only wrapper and
            // copies it again, so the layout's available list is fixed from here on. The layout
            // starts with an empty displayed list, so every view begins Hidden.
            availableViews = new List<IUserView>(views);
            layout = new UserViewLayout(AvailableViews, new List<IUserView>());

            if (ViewsCollectionChanged != null)
            {
                ViewsCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, views));
            }
        }

        /// <summary>
        /// Changes the current task. 
        /// </summary>
        /// <param name="modification">The modification. </param>
        /// <exception cref="ArgumentNullException">modification is null. </exception>        
        public void Change(IUserModification<IUserView> modification)
        {
            if (modification == null)
            {
                throw new ArgumentNullException("modification");
            }

            // The read-only check runs before any field is touched, so a rejected change leaves
            // the task as it was.
            if (IsReadOnly)
            {
                throw new NotSupportedException();
            }

            // Name and Description are taken as given, without the constructor's fallback to the
            // Id.
            Name = modification.Name;
            Description = modification.Description;

            // The list is rebuilt only from items marked available, so views not listed in the
            // modification drop out here. The layout keeps their entries, because layout.Change
            // only touches listed items. No duplicate check is made, unlike in the constructor.
            availableViews.Clear();
            foreach (var itemStatus in modification.ItemsStatus)
            {
                if (itemStatus.IsAvailable)
                {
                    availableViews.Add(itemStatus.Item);
                }
            }
            
            // The task's view list and the layout are both updated before either event is raised,
            // so handlers see the finished change.
            layout.Change(modification);

            if (LayoutChanged != null)
            {
                LayoutChanged(this, new EventArgs());
            }

            if (ViewsCollectionChanged != null)
            {
                ViewsCollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, availableViews));
            }
        }

        /// <summary>
        /// Returns the view corresponding to the specified key identifier. 
        /// </summary>
        /// <param name="viewId">The view identifier. </param>
        /// <returns>The specified <see cref="IUserView"/>. </returns>
        public IUserView GetView(string viewId)
        {
            // Returns null when no view matches, and a null viewId throws from Contains. If
            // several views share the Id, the first one wins.
            if (Contains(viewId))
            {
                return AvailableViews.First(view => string.Equals(viewId, view.Id, StringComparison.Ordinal));
            }

            return null;
        }

        /// <summary>
        /// Tells whether the current task contains the view corresponding to the specified 
        /// key identifier. 
        /// </summary>
        /// <param name="id">A view identifier. </param>
        /// <returns>true if a view is found; otherwise false. </returns>
        /// <exception cref="ArgumentNullException">id is null. </exception>
        public bool Contains(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            // Ids must match exactly, including case.
            return AvailableViews.Count(view => string.Equals(view.Id, id, StringComparison.Ordinal)) > 0;
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization. It passes
        /// false so the event fields are left alone.
        /// </summary>
        ~UserTask()
        {
            // Finalizer calls Dispose(false)
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources. 
        /// </summary>
        /// <param name="disposing">True if managed and unmanaged resources. </param>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    // Detach from events
                    LayoutChanged = null;
                    ViewsCollectionChanged = null;
                    TaskStateChanged = null;
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        /// <summary>
        /// Releases all resources of the current <see cref="UserTask"/> object. 
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) clears the LayoutChanged, ViewsCollectionChanged and TaskStateChanged
            // subscribers, and the disposed flag makes repeated calls a no-op.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Tells whether a IUserTask is equal to the current user task. 
        /// </summary>
        /// <param name="other">An user view. </param>
        /// <returns>True if both user tasks are equal; otherwise false. </returns>
        public bool Equals(IUserTask other)
        {
            if (other == null)
            {
                return false;
            }

            // Identity is the Id alone, compared case-sensitively; name, description and views are
            // ignored.
            return Id == other.Id;
        }
    }
}
