using System;
using System.Windows;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Model
{
    /// <summary>
    /// Represents the views displayed into tasks. 
    /// </summary>
    public class UserView : ViewModelBase, IUserView, IEquatable<IUserView>
    {
        #region Attributes
        private readonly string viewId;
        private readonly string viewName;
        private readonly string viewDescription;
        private readonly UIElement containedModule;
        private readonly bool allowClose;
        private readonly bool hasHeader;

        private UIElement toolBar;

        private bool isDetached;
        private bool isDetachable;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserView"/> class.
        /// </summary>
        /// <param name="id">The unique identifier of the view.</param>
        /// <param name="name">view display name.</param>
        /// <param name="description">The description.</param>
        /// <param name="view">The view.</param>
        public UserView(string id, string name, string description, UIElement view, bool hasHeader)
        {
            // Name and description may be null or empty, but the identifier and module are
            // required.
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            viewId = id;
            containedModule = view;
            // The name falls back to the identifier when none is given.
            viewName = this.Id;

            if (!string.IsNullOrEmpty(name))
            {
                viewName = name;
            }

            // The description falls back to the resolved name, so it is the identifier when both
            // name and description are missing.
            viewDescription = this.ViewName;

            if (!string.IsNullOrEmpty(description))
            {
                viewDescription = description;
            }
            
            this.hasHeader = hasHeader;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserView"/> class.
        /// </summary>
        /// <param name="name">view display name.</param>
        /// <param name="description">The description.</param>
        /// <param name="view">The view.</param>
        /// <param name="allowClose">if set to <c>true</c> [allow close].</param>
        public UserView(string id, string name, string description, UIElement view, bool allowClose, bool hasHeader)
            : this(id, name, description, view, hasHeader)
        {
            // The chained constructor already set hasHeader; it is set again here with the same
            // value.
            this.allowClose = allowClose;
            this.hasHeader = hasHeader;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserView"/> class.
        /// </summary>
        /// <param name="name">view display name.</param>
        /// <param name="description">The description.</param>
        /// <param name="view">The view.</param>
        /// <param name="toolBar">The tool bar.</param>
        public UserView(string id, string name, string description, UIElement view, UIElement toolBar, bool hasHeader)
            : this(id, name, description, view, false, hasHeader)
        {
            if (toolBar == null)
            {
                throw new ArgumentNullException("toolBar");
            }

            this.toolBar = toolBar;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserView"/> class.
        /// </summary>
        /// <param name="name">view display name.</param>
        /// <param name="description">The description.</param>
        /// <param name="view">The view.</param>
        /// <param name="allowClose">if set to <c>true</c> [allow close].</param>
        /// <param name="toolBar">The tool bar.</param>
        public UserView(string id, string name, string description, UIElement view,
                        UIElement toolBar, bool allowClose, bool hasHeader)
            : this(id, name, description, view, allowClose, hasHeader)
        {
            if (toolBar == null)
            {
                throw new ArgumentNullException("toolBar");
            }

            this.toolBar = toolBar;
        } 
        #endregion

        #region Events
        public event EventHandler IsDetachedChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the view description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return viewDescription; }
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id
        {
            get { return viewId; }
        }

        /// <summary>
        /// Gets the contained module.
        /// </summary>
        /// <value>The module.</value>
        public UIElement Module
        {
            get { return containedModule; }
        }

        /// <summary>
        /// Gets the name of the view.
        /// </summary>
        /// <value>The name of the view.</value>
        public string ViewName
        {
            get { return viewName; }
        }

        /// <summary>
        /// Gets a value indicating whether the user can close it.
        /// </summary>
        /// <value><c>true</c> if [allow close]; otherwise, <c>false</c>.</value>
        public bool AllowClose
        {
            get { return allowClose; }
        }

        /// <summary>
        /// To know if the view is detached or not.
        /// </summary>
        public bool IsDetached
        {
            get { return isDetached; }
            set
            {
                // Only a real change raises the event and the property notification, so setting
                // the same value twice is silent.
                if (isDetached != value)
                {
                    isDetached = value;

                    if (IsDetachedChanged != null)
                    {
                        IsDetachedChanged(this, EventArgs.Empty);
                    }

                    OnPropertyChanged("IsDetached");
                }
            }
        }

        /// <summary>
        /// To know if the view is detachable or not.
        /// </summary>
        public bool IsDetachable
        {
            get { return isDetachable; }
            set
            {
                // Unlike IsDetached, this raises the notification even when the value does not
                // change.
                isDetachable = value;
                OnPropertyChanged("IsDetachable");
            }
        }

        public bool HasHeader
        {
            get { return hasHeader; }
        }

        public UIElement ToolBar
        {
            get { return toolBar; }
            set { toolBar = value; }
        }

        #endregion

        #region IEquatable<IUserView> Members

        /// <summary>
        /// Indicates wether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">The other view.</param>
        /// <returns><c>true</c> if both views have the same identifier; otherwise, <c>false</c>.</returns>
        public bool Equals(IUserView other)
        {
            if (other == null)
            {
                return false;
            }

            // Other.Id being null throws here.
            return Id.Equals(other.Id, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
