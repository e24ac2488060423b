/*
 * Drives a docking manager from a user layout and keeps the two in step. When a layout is
 * assigned, each available view is wrapped in a container element control, placed and sized from
 * the layout or from a saved XML dock state, and added to the manager. That work waits until the
 * manager has fired Loaded. Afterwards, layout state changes are pushed into the manager by
 * closing or activating views. Drags and resizes flow the other way: the manager's dock state is
 * serialised and its sizes, sides and indexes are read back into the layout. Maximising saves the
 * dock state to a stream and closes the other views, and restoring reloads it; hosted Windows
 * Forms containers are hidden during splitter drags, floating and loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Syncfusion.Windows.Tools.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;
using JaldeMex.CustomerSoftware.Pace.Shell.Tools.ViewModel;
using System.Xml.Linq;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.Container.ViewModel
{
    public class ContainerControlViewModel : ViewModelBase, IDisposable
    {
        #region Events

        /// <summary>
        /// Occurs when on view state changed.
        /// </summary>
        public event EventHandler<ElementStateChangedEventArgs> ElementStateChanged;

        #endregion

        #region Fields

        /// <summary>
        /// The manager whose Children hold the container controls; every show, hide, save and load
        /// of dock state goes through it.
        /// </summary>
        private readonly DockingManager dockingManager;
        /// <summary>
        /// Maps each layout view to the control wrapping it. A view whose UserView assignment threw
        /// gets no entry, and the map is emptied only when a new layout is rebuilt.
        /// </summary>
        private readonly Dictionary<IUserView, ContainerElementViewControl> viewControlsDictionary;
        private bool isMaximized;
        private bool isDetached;
        /// <summary>
        /// True between WindowDragStart and WindowDragEnd; while set, ContainerSizeChanged does not
        /// dock floating windows back.
        /// </summary>
        private bool isDragging;
        /// <summary>
        /// Control reported as the drag source at drag start, or null when the source was not a
        /// container control; cleared at drag end.
        /// </summary>
        private ContainerElementViewControl draggedControl;
        private ICommand maximizeMinimizeCommand;
        private ICommand hideCommand;
        private UserViewLayout userLayout;
        /// <summary>
        /// Dock state saved just before a view is maximized; it is reloaded and set back to null
        /// when that view is restored or hidden.
        /// </summary>
        private Stream maximizeState;
        /// <summary>
        /// Raised when a new layout is assigned, so the next synchronisation pushes the layout's
        /// sizes into every control once and then clears it.
        /// </summary>
        private bool mustSetSizes;
        /// <summary>
        /// Set by the manager's Loaded event; a layout assigned before then is only flagged through
        /// mustRefreshLayout and built later.
        /// </summary>
        private bool dockingManagerLoaded;
        private bool mustRefreshLayout;
        #endregion

        #region Public Properties

        /// <summary>
        /// Same rule as the hide command: true only when more than one displayed view is not
        /// hidden, and false with no layout.
        /// </summary>
        public bool CanHideCommand
        {
            get
            {
                return this.HideCommandCanExecute(null);
            }
        }


        /// <summary>
        /// Gets or sets the user layout.
        /// This user layout contains all the user layout associated with the
        /// task chosen by the user.
        /// </summary>
        /// <value>The user layout.</value>
        public IUserLayout<IUserView> UserLayout
        {
            get
            {
                return this.userLayout;
            }

            set
            {
                // Reference comparison only. Just a UserViewLayout instance is accepted; null or
                // any other IUserLayout implementation takes the else branch, which tears the
                // current layout down.
                if (userLayout != value)
                {
                    // Unhooks the previous layout first so its state changes and saves no longer
                    // reach this instance.
                    if (this.userLayout != null)
                    {
                        this.userLayout.StateChanged -= this.OnUserLayoutStateChanged;
                        this.userLayout.Saving -=new EventHandler<EventArgs>(UserLayoutSaving);
                    }

                    if (value != null && value is UserViewLayout)
                    {
                        this.userLayout = (UserViewLayout)value;
                        this.userLayout.StateChanged += this.OnUserLayoutStateChanged;
                        this.userLayout.Saving += new EventHandler<EventArgs>(UserLayoutSaving);
                        this.mustSetSizes = true;                           
                        // Builds the views now if the manager is loaded; otherwise
                        // DockingManagerLoaded performs the rebuild.
                        if (dockingManagerLoaded == true)
                        {
                            this.OnUserLayoutChanged(true);
                        }
                        else
                        {
                            mustRefreshLayout = true;
                        }
                    }
                    else
                    {
                        // Teardown: the manager is emptied, each module is detached from its
                        // control before that control is disposed, and the layout becomes null.
                        if (this.userLayout != null)
                        {
                            this.ClearViews();

                            foreach (IUserView userView in this.userLayout.AvailableItems)
                            {
                                if (this.viewControlsDictionary.ContainsKey(userView))
                                {
                                    var viewControl = this.viewControlsDictionary[userView];
                                    var grid = viewControl.Content as Grid;
                                    if (grid != null)
                                        grid.Children.Remove(userView.Module);
                                    viewControl.Dispose();
                                }
                            }

                            this.userLayout = null;
                        }
                    }
                }
            }
        }

        #region WinformsFIX
        /// <summary>
        /// Runs before the layout saves, docking any floating view back so no view is saved in a
        /// floating state.
        /// </summary>
        private void UserLayoutSaving(object sender, EventArgs e)
        {
            this.RemoveFloatWindows();
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is maximized.
        /// </summary>
        /// <value><c>true</c> if this instance is maximized; otherwise, <c>false</c>.</value>
        public bool IsMaximized
        {
            get
            {
                return this.isMaximized;
            }

            set
            {
                // Notification is raised on every set, even when the value is unchanged.
                this.isMaximized = value;
                this.OnPropertyChanged("IsMaximized");   
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is detached.
        /// </summary>
        /// <value><c>true</c> if this instance is detached; otherwise, <c>false</c>.</value>
        public bool IsDetached
        {
            get
            {
                return this.isDetached;
            }

            set
            {
                this.isDetached = value;
                this.OnPropertyChanged("IsDetached");   
            }
        }
        
        /// <summary>
        /// Gets the hide command.
        /// </summary>
        /// <value>The hide command.</value>
        public ICommand HideCommand
        {
            get
            {
                // Created once on first access; its can-execute check is HideCommandCanExecute, so
                // it is disabled while only one view remains shown.
                return this.hideCommand ?? (this.hideCommand = new RelayCommand<object>(
                    this.HideCommandExecute,
                    this.HideCommandCanExecute));
            }
        }

 
        /// <summary>
        /// Gets the maximize minimize command.
        /// </summary>
        /// <value>The maximize minimize command.</value>
        public ICommand MaximizeMinimizeCommand
        {
            get
            {
                // Created once; no can-execute delegate is passed.
                return this.maximizeMinimizeCommand ?? (this.maximizeMinimizeCommand = new RelayCommand<object>(
                    this.MaximizeMinimizeCommandExecute));
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ContainerControlViewModel"/> class.
        /// </summary>
        /// <param name="dockManager">The docking manager.</param>
        /// <exception cref="ArgumentNullException"><c>dockManager</c> is <c>null</c></exception>
        public ContainerControlViewModel(DockingManager dockManager)
        {
            // The manager is required because every handler and layout operation below works on
            // it.
            if (dockManager == null)
            {
                throw new ArgumentNullException("dockManager");
            }

            this.dockingManagerLoaded = false;
            this.mustRefreshLayout = false;
            this.dockingManager = dockManager;
            // Loaded releases a deferred layout build, and dock-state changes and drags feed the
            // Windows Forms hiding and layout synchronisation.
            this.dockingManager.Loaded += this.DockingManagerLoaded;
            this.dockingManager.DockStateChanging += this.DockingManagerDockStateChanging;
            this.dockingManager.WindowDragEnd += this.DockingManagerWindowDragEnd;
            this.dockingManager.WindowDragStart += this.DockingManagerWindowDragStart;
            // Class handlers are registered per type, so they fire for every Splitter in the
            // application, not only those inside this manager.
            EventManager.RegisterClassHandler(typeof(Splitter), Splitter.MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnSplitterMouseDown));
            EventManager.RegisterClassHandler(typeof(Splitter), Splitter.MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnSplitterMouseUp));
            this.viewControlsDictionary = new Dictionary<IUserView, ContainerElementViewControl>();
        }

        /// <summary>
        /// Dockings the manager window drag start.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void DockingManagerWindowDragStart(object sender, RoutedEventArgs e)
        {
            // Marks a drag in progress and records the dragged control, which stays null if the
            // source is not a container control.
            this.isDragging = true;

            this.draggedControl = e.OriginalSource as ContainerElementViewControl;
        }
        /// <summary>
        /// Handles the Loaded event of the DockingManager control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void DockingManagerLoaded(object sender, RoutedEventArgs e)
        {
            // Runs a build that was deferred because a layout arrived before the manager loaded,
            // then clears the request.
            dockingManagerLoaded = true;
            if (mustRefreshLayout == true)
            {
                OnUserLayoutChanged(true);
            }
            mustRefreshLayout = false;
        }

        private void OnSplitterMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Windows Forms content is hidden while a splitter is pressed and brought back when
            // the button is released.
            this.HideWinforms();
        }

        private void OnSplitterMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.RestoreWinforms();
        }

        void DockingManagerDockStateChanging(FrameworkElement sender, DockStateChangingEventArgs e)
        {
            // Hides hosted forms when a window is about to float and restores them when it docks;
            // other target states change nothing.
            if (e == null)
            {
                return;
            }

            if (e.TargetState == DockState.Float)
            {
                this.HideWinforms();
            }
            else if (e.TargetState == DockState.Dock)
            {
                this.RestoreWinforms();
            }
      }

        /// <summary>
        /// Dockings the manager window drag end.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void DockingManagerWindowDragEnd(object sender, RoutedEventArgs e)
        {
            // A control dropped as floating is forced back to docked. A control dropped docked,
            // outside maximized mode, has its new size and side written into the layout. Floating
            // windows are then removed and the drag reference cleared.
            this.isDragging = false;

            var element = this.draggedControl;
            if (element != null)
            {
                var state = DockingManager.GetState(element);
                if (state == DockState.Float)
                {
                    DockingManager.SetState(element, DockState.Dock);
                }
                else if (state == DockState.Dock && !this.IsMaximized)
                {
                    this.SynchronizeCurrentUserLayout(element);
                }
            }
            
            this.RemoveFloatWindows();

            this.draggedControl = null;
        }

        public void RestoreWinforms()
        {
            // Searches the manager's whole visual tree, so every hosted forms container is
            // affected, not only those of one view.
            var winformsChildren = TreeHelper.FindVisualChildren<WindowsFormsContainer>(dockingManager);
            winformsChildren.ForEach(winformsContainer => winformsContainer.Restore());
        }

        public void HideWinforms()
        {
            var winformsChildren = TreeHelper.FindVisualChildren<WindowsFormsContainer>(dockingManager);
            winformsChildren.ForEach(winformsContainer => winformsContainer.Hide());
        }

        private void HideView(IUserView view)
        {
            // Closes the view's control through the manager; the view must have an entry in the
            // control map.
            this.dockingManager.ExecuteClose(this.viewControlsDictionary[view]);
        }

        private void ShowView(IUserView view)
        {
            // Activation is by view Id, which matches the Name given to each control when it was
            // built.
            this.dockingManager.ActivateWindow(view.Id);
        }

        /// <summary>
        /// Called when on user layout state changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="JaldeMex.CustomerSoftware.Pace.Shell.Model.ItemStateChangedEventArgs&lt;JaldeMex.CustomerSoftware.Pace.Shell.Model.IUserView&gt;"/> instance containing the event data.
        /// </param>
        private void OnUserLayoutStateChanged(
            object sender, ItemStateChangedEventArgs<IUserView> e)
        {
            // Hidden closes the view's control and any other state activates it. IsMaximized is
            // then recomputed and the change is forwarded to ElementStateChanged subscribers, with
            // a wait cursor shown meanwhile.
            SECursor.OverrideCursor = Cursors.Wait;
            var state = this.userLayout.GetState(e.Item);
            if (state == ItemState.Hidden)
            {
                this.HideView(e.Item);
            }
            else
            {
                this.ShowView(e.Item);
            }

            // For example, with three available views of which one is Maximized, IsMaximized
            // becomes true; with none it becomes false.
            this.IsMaximized = this.userLayout.AvailableItems.Any(
                view => this.userLayout.GetState(view) == ItemState.Maximized);

            if (this.ElementStateChanged != null)
            {
                this.ElementStateChanged(this, new ElementStateChangedEventArgs(e.Item, e.OldState, e.NewState));
            }
            SECursor.OverrideCursor = null;
        }

        /// <summary>
        /// Required to call this method any time user layout is modified.
        /// </summary>
        private void OnUserLayoutChanged(bool isNewUserLayout)
        {
            // The manager is always emptied. For a new layout, the old controls are also unhooked,
            // disposed and dropped, so every view gets a fresh control.
            this.ClearViews();

            if (isNewUserLayout)
            {
                foreach (ContainerElementViewControl viewControl in this.viewControlsDictionary.Values)
                {
                    viewControl.SizeChanged -= this.ContainerSizeChanged;
                    viewControl.Dispose();
                }

                this.viewControlsDictionary.Clear();
            }

            IUserView maximizedView = null;
            foreach (IUserView userView in this.userLayout.AvailableItems)
            {
                bool exceptionCatched = false;
                // Only views without a control get one. If assigning the view throws
                // InvalidOperationException, a warning is shown and that view is skipped for the
                // rest of this pass.
                if (!this.viewControlsDictionary.ContainsKey(userView))
                {
                    var viewControl = new ContainerElementViewControl();
                    try
                    {
                        viewControl.UserView = userView;
                    }
                    catch (InvalidOperationException e)
                    {
                        MessageDialogBox.ShowDialog("Task selection error", "The selected task contains the view '" + userView.ViewName +
                            "' which is already displayed in a detached window.", DialogIcon.Warning, DialogButtons.Ok);
                        exceptionCatched = true;
                    }
                    if (!exceptionCatched)
                    {
                        this.viewControlsDictionary.Add(userView, viewControl);

                        // Naming the control after the view Id lets ActivateWindow and relative
                        // targets, which are view Ids, find it.
                        viewControl.CommandTarget = userView.Module;
                        viewControl.Name = userView.Id;

                        // Without a saved stream, the header and caption abilities are set here;
                        // with one, LoadDockingManagerState restores them afterwards.
                        if (this.userLayout.StreamLayout == null)
                        {
                            DockingManager.SetHeader(viewControl, userView.Id);
                            DockingManager.SetCanMaximize(viewControl, false);
                            DockingManager.SetCanMinimize(viewControl, false);
                            DockingManager.SetCanClose(viewControl, true);
                        }

                        if (!userView.HasHeader)
                        {
                            DockingManager.SetNoHeader(viewControl, true);
                        }

                        DockingManager.SetDockAbility(viewControl, DockAbility.All);
                    }
                }
                // Positions and sizes are computed from the layout only when there is no saved
                // stream to restore them.
                if (this.userLayout.StreamLayout == null && this.viewControlsDictionary.ContainsKey(userView))
                {
                    this.SetDynamicsValue(userView);
                }

                // If several views are Maximized, the last one in AvailableItems order is kept.
                if (!exceptionCatched && this.userLayout.GetState(userView) == ItemState.Maximized)
                {
                    maximizedView = userView;
                }
            }

            // Normal mode starts from views with no RelativeSource, and AddViewsToDockingManager
            // then adds the views docked to them level by level. In maximized mode only the
            // maximized view's control is added.
            if (maximizedView == null)
            {
                this.AddViewsToDockingManager(
                    this.userLayout.AvailableItems.Where(
                    item => string.IsNullOrEmpty(this.userLayout.GetPosition(item).RelativeSource)));
            }
            else
            {
                var viewControl = this.viewControlsDictionary[maximizedView];
                if (viewControl != null)
                {
                    if (!viewControl.IsMaximized)
                    {
                        viewControl.IsMaximized = true;
                    }

                    this.AddViewToDockingManager(viewControl);
                }
            }
            // The saved dock state is loaded after the controls are in the manager, so it applies
            // to existing children.
            if (this.userLayout.StreamLayout != null)
            {
                this.LoadDockingManagerState();
            }

            // SizeChanged is attached only for a new layout and only after building, pairing with
            // the detach at the top. Floating windows are then docked back.
            if (isNewUserLayout)
            {
                foreach (ContainerElementViewControl viewControl in this.viewControlsDictionary.Values)
                {
                    viewControl.SizeChanged += this.ContainerSizeChanged;
                }

                this.RemoveFloatWindows();
            }
        }

        /// <summary>
        /// Adds a view to the docking manager.
        /// </summary>
        /// <param name="element">The element to add.</param>
        private void AddViewToDockingManager(FrameworkElement element)
        {
            //When refreshing the layout, if views are added too quickly and if the winforms controls are visible, the 
            //graphical performance are slow. To avoid this,  as winforms controls must be hidden, we hide them as soon as they are loaded
            element.Loaded += this.element_Loaded;
            // Waiting until the dispatcher reaches Loaded priority lets each element finish
            // loading, and hide its forms, before the next one is added.
            this.dockingManager.Children.Add(element);
            DispatcherHelper.WaitForPriority(DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Handles the Loaded event of the element control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void element_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides only the forms containers inside the loaded element, then unsubscribes so this
            // runs once per add.
            FrameworkElement element = sender as FrameworkElement;

            #region WinformsFIX
            var winformsChildren = TreeHelper.FindVisualChildren<WindowsFormsContainer>(element);
            winformsChildren.ForEach(winformsContainer => winformsContainer.Hide());
            #endregion

            element.Loaded -= this.element_Loaded;
        }

        /// <summary>
        /// Adds the views to docking manager.
        /// It checks if the views must be displayed and checks its children.
        /// </summary>
        /// <param name="views">The views.</param>
        private void AddViewsToDockingManager(IEnumerable<IUserView> views)
        {
            // Adds one level at a time. Views are added in descending Index order, and hidden ones
            // are closed right after being added. Views whose RelativeSource equals an added
            // view's Id are collected for the next call. For example, with A as a root, B relative
            // to A and C relative to B, the three calls add A, then B, then C, so each target is
            // in the manager before the views docked to it.
            List<IUserView> views2 = new List<IUserView>();
            foreach (IUserView view in views.OrderByDescending(item => this.userLayout.GetPosition(item).Index))
            {
                if (view != null && this.viewControlsDictionary.ContainsKey(view))
                {
                    var viewControl = this.viewControlsDictionary[view];

                    // The control's bindings resolve against the view itself.
                    viewControl.DataContext = view;

                    this.AddViewToDockingManager(viewControl);

                    if (this.userLayout.GetState(view) == ItemState.Hidden)
                    {
                        this.dockingManager.ExecuteClose(viewControl);
                    }

                    views2.AddRange(this.userLayout.AvailableItems.Where(item => this.userLayout.GetPosition(item).RelativeSource == view.Id));
                }
            }
            // Recursion stops once a level has no dependent views.
            if (views2.Count() > 0)
            {
                this.AddViewsToDockingManager(views2);
            }
        }
        /// <summary>
        /// Sets the width, height and side values of a element to add.
        /// </summary>
        /// <param name="userView">The UserView must be added.</param>
        private void SetDynamicsValue(IUserView userView)
        {
            // The layout's DockType is mapped to a DockSide. A view with a RelativeSource is
            // targeted at that view and uses the same side relative to it; sizes and then the dock
            // index follow.
            var viewControl = this.viewControlsDictionary[userView];
            DockSide dockSide;

            ItemPosition itemPosition = this.userLayout.GetPosition(userView);
            dockSide = GetDockSideAccordingDockTypeValue(itemPosition.DockType);
            DockingManager.SetSideInDockedMode(viewControl, dockSide);

            ItemPosition actualItemPosition = this.userLayout.GetPosition(userView);
            if (!string.IsNullOrEmpty(actualItemPosition.RelativeSource))
            {
                DockingManager.SetTargetNameInDockedMode(viewControl, this.userLayout.GetPosition(userView).RelativeSource);
                DockingManager.SetSideRelativetoContainer(viewControl, dockSide);
            }

            SetAllSizesInDockingManager(userView, viewControl);

            DockingManager.SetIndexInDockMode(viewControl, this.userLayout.GetPosition(userView).Index);
        }

        private void SetAllSizesInDockingManager(IUserView userView, ContainerElementViewControl viewControl)
        {
            // Hidden views keep whatever sizes their controls already have.
            if(this.userLayout.GetState(userView) == ItemState.Hidden)
            {
                return;
            }

            var size = this.userLayout.GetSize(userView);

            viewControl.SetValue(DockingManager.DesiredWidthInDockedModeProperty, size.Width);
            viewControl.SetValue(DockingManager.DesiredHeightInDockedModeProperty, size.Height);

            var containerSize = this.userLayout.GetContainerSize(userView);
            // A container size that is empty or has a zero width or height is replaced. For a
            // relative view, the size of the first available view whose Id equals the
            // RelativeSource is used; otherwise the view's own size. For example, a 0×300
            // container size falls back this way.
            if (containerSize == Size.Empty || containerSize.Width == 0 || containerSize.Height == 0)
            {
                if (!string.IsNullOrEmpty(this.userLayout.GetPosition(userView).RelativeSource))
                {
                    var relativeElement = this.userLayout.AvailableItems.Where(
                                            v => v.Id == this.userLayout.GetPosition(userView).RelativeSource).FirstOrDefault();

                    DockingManager.SetDockedElementsContainerDesiredSize(viewControl, this.userLayout.GetSize(relativeElement));
                }
                else
                {
                    DockingManager.SetDockedElementsContainerDesiredSize(viewControl, this.userLayout.GetSize(userView));
                }
            }
            else
            {
                DockingManager.SetDockedElementsContainerDesiredSize(viewControl, containerSize);
            }
        }

        /// <summary>
        /// Handles the SizeChanged event of the Container control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.SizeChangedEventArgs"/> instance containing the event data.</param>
        private void ContainerSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // When not maximized, the new sizes are written into the layout without touching dock
            // sides. Floating windows are docked back unless a drag is under way.
            var container = sender as ContainerElementViewControl;
            
            if (!this.IsMaximized)
            {
                this.SynchronizeCurrentUserLayout(container, false);
            }

            if (!this.isDragging)
            {
                this.RemoveFloatWindows();
            }
        }

        private void SaveDockingManagerState()
        {
            // Replaces the layout's stream with a fresh UTF-8 XML dock state and leaves it
            // positioned at the end; LoadDockingManagerState rewinds it before reading.
            this.userLayout.StreamLayout = new MemoryStream();
            XmlTextWriter xmlWriter = new XmlTextWriter(this.userLayout.StreamLayout, System.Text.Encoding.UTF8);
            this.dockingManager.SaveDockState(xmlWriter);
            xmlWriter.Flush();
        }

        private void LoadDockingManagerState()
        {
            // Hooks LayoutUpdated before loading so the first layout pass afterwards reapplies the
            // hidden and docked states; the handler then removes itself.
            this.dockingManager.LayoutUpdated += this.OnDockingManagerLayoutUpdated;
            this.userLayout.StreamLayout.Position = 0;
            XmlTextReader xmlReader = new XmlTextReader(this.userLayout.StreamLayout);
            // No external resources are resolved while the saved XML is read.
            xmlReader.XmlResolver = null;
            this.dockingManager.LoadDockState(xmlReader);
        }

        private void OnDockingManagerLayoutUpdated(object sender, EventArgs e)
        {
            foreach (IUserView userView in this.userLayout.AvailableItems)
            {
                var itemState = this.userLayout.GetState(userView);
                // Hidden views are closed and Docked views activated; Maximized and other states
                // are left as the loaded state placed them.
                if (itemState == ItemState.Hidden)
                {
                    this.HideView(userView);
                }
                else if (itemState == ItemState.Docked)
                {
                    this.ShowView(userView);
                }
            }
            this.dockingManager.LayoutUpdated -= this.OnDockingManagerLayoutUpdated;
        }

        private void RemoveFloatWindows()
        {
            // Works only while the left button is up, so a window still being dragged is left
            // alone. Each displayed floating view is closed, set docked on the left side and added
            // again.
            if (Mouse.LeftButton == MouseButtonState.Released)
            {
                foreach (IUserView userView in this.userLayout.DisplayedItems)
                {
                    var state = DockingManager.GetState(this.viewControlsDictionary[userView]);
                    if (state == DockState.Float)
                    {
                        this.dockingManager.ExecuteClose(this.viewControlsDictionary[userView]);
                        DockingManager.SetState(this.viewControlsDictionary[userView], DockState.Dock);
                        DockingManager.SetSideInDockedMode(this.viewControlsDictionary[userView], DockSide.Left);
                        this.AddViewToDockingManager(this.viewControlsDictionary[userView]);
                    }
                }
            }
        }

        private void SynchronizeCurrentUserLayout(ContainerElementViewControl containerControl, bool synchronizeDockSide = true)
        {
            // Round-trips the manager's dock state through a temporary stream and reads it back as
            // a list of DockingParams. This depends on the saved XML having that type's serialised
            // form.
            Stream tmpStream = new MemoryStream();
            XmlWriter tmpWriter = XmlWriter.Create(tmpStream);
            
            this.dockingManager.SaveDockState(tmpWriter);
            tmpWriter.Flush();
            tmpStream.Position = 0;
            XmlReader tmpReader = XmlReader.Create(tmpStream);
            XmlSerializer serializer = new XmlSerializer(typeof(List<DockingParams>));
            List<DockingParams> dockingParams = (List<DockingParams>)serializer.Deserialize(tmpReader);
            tmpWriter.Close();
            tmpReader.Close();
            tmpStream.Close();

            if (dockingParams == null)
            {
                return;
            }

            // Each entry is matched to an available view whose Id equals its Name, with the last
            // match winning. Hidden views keep their stored values.
            foreach (var param in dockingParams)
            {
                IUserView matchingUserView = null;
                foreach (var p in this.userLayout.AvailableItems)
                {
                    if (p.Id == param.Name)
                    {
                        matchingUserView  = p;
                    }
                }
                if (matchingUserView != null)
                {
                    if (this.userLayout.GetState(matchingUserView) != ItemState.Hidden)
                    {
                        this.userLayout.SetContainerSize(matchingUserView, param.ContainerSize);
                        this.userLayout.SetSize(matchingUserView, new Size(param.DesiredWidthInDockedMode, param.DesiredHeightInDockedMode), false);

                        // The side is taken from SideDocked when the entry has no target, and from
                        // SideRelativetoContainer when it is docked to another view.
                        if (synchronizeDockSide)
                        {
                            var newDockType = GetDockTypeAccordingDockSideValue(
                                string.IsNullOrEmpty(param.TargetDocked) ? param.SideDocked : param.SideRelativetoContainer);
                            this.userLayout.SetPosition(matchingUserView, new ItemPosition(newDockType, param.TargetDocked, param.IndexInDockMode));
                        }
                    }
                }
            }

            // Once after a new layout, the layout's sizes are pushed back into every control, then
            // the flag is cleared.
            if (this.mustSetSizes)
            {
                foreach (IUserView userView1 in this.userLayout.AvailableItems)
                {
                    SetAllSizesInDockingManager(userView1, this.viewControlsDictionary[userView1]);
                }
                mustSetSizes = false;
            }

            // The synchronised manager state becomes the layout's saved stream.
            this.SaveDockingManagerState();
        }

        /// <summary>
        /// Unmapped sides, such as Tabbed or None, become DockType.None.
        /// </summary>
        private static DockType GetDockTypeAccordingDockSideValue(DockSide value)
        {
            switch (value)
            {
                case DockSide.Left:
                    return DockType.Left;
                case DockSide.Top:
                    return DockType.Top;
                case DockSide.Right:
                    return DockType.Right;
                case DockSide.Bottom:
                    return DockType.Bottom;
                default:
                    return DockType.None;
            }
        }

        /// <summary>
        /// Inverse of the mapping above; an unmapped DockType gives DockSide.None.
        /// </summary>
        private static DockSide GetDockSideAccordingDockTypeValue(DockType value)
        {
            switch (value)
            {
                case DockType.Left:
                    return DockSide.Left;
                case DockType.Top:
                    return DockSide.Top;
                case DockType.Right:
                    return DockSide.Right;
                case DockType.Bottom:
                    return DockSide.Bottom;
                default:
                    return DockSide.None;
            }
        }

        public void ClearViews()
        {
            // Removes every control from the manager and resets its state; the control map and the
            // layout are left as they are.
            this.dockingManager.Children.Clear();
            this.dockingManager.ResetState();
        }

        /// <summary>
        /// Hides the view shown in the given element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void HideCommandExecute(object sender)
        {
            // The view is matched among displayed items by ordinal comparison of Ids.
            var element = sender as ContainerElementViewControl;
            if (element != null)
            {
                IUserView userView =
                    this.userLayout.DisplayedItems.FirstOrDefault(
                        v => string.Equals(v.Id, element.UserView.Id, StringComparison.Ordinal));
                if (userView != null)
                {
                    // A maximized panel first has the state saved at maximize reloaded and
                    // the flag cleared, so the other panels are back before this one hides.
                    if (element.IsMaximized)
                    {
                        if (this.maximizeState != null)
                        {
                            this.maximizeState.Position = 0;
                            XmlTextReader xmlReader = new XmlTextReader(this.maximizeState);
                            this.dockingManager.LoadDockState(xmlReader);
                            xmlReader.Close();
                            this.maximizeState = null;
                        }
                        element.IsMaximized = false;
                    }

                    // Only the layout state is set here; this method does not close the control
                    // directly.
                    this.userLayout.SetState(userView, ItemState.Hidden);
                }
            }
        }

        private bool HideCommandCanExecute(object sender)
        {
            if (this.userLayout == null)
            {
                return false;
            }
            // Counts displayed views that are not hidden. For example, three displayed views with
            // two hidden give 1, so hiding is refused.
            int viewCount = this.userLayout.DisplayedItems.Count(userView => this.userLayout.GetState(userView) != ItemState.Hidden);
            return viewCount > 1;
        }

        /// <summary>
        /// Executes maximize minimize.
        /// </summary>
        /// <param name="sender">The sender.</param>
        private void MaximizeMinimizeCommandExecute(object sender)
        {
            // The command parameter is either a DataResource wrapping the control in
            // BindingTarget, or the control itself.
            DataResource resource = sender as DataResource;
            ContainerElementViewControl element;
            if(resource != null)
            {
                element = resource.BindingTarget as ContainerElementViewControl;
            }
            else
            {
                element = sender as ContainerElementViewControl;
            }
            
            if (element != null)
            {
                var view = this.userLayout.DisplayedItems.FirstOrDefault(v => string.Equals(v.Id, element.UserView.Id, StringComparison.Ordinal));

                if (view != null)
                {
                    bool maximize = !element.IsMaximized;

                    if (maximize)
                    {
                        #region Migration WpfDock (OpenDockBackup 3.5)
                        // Before maximizing, the current dock state is kept so the restore can
                        // reload it exactly.
                        this.maximizeState = new MemoryStream();
                        XmlTextWriter xmlWriter = new XmlTextWriter(this.maximizeState, System.Text.Encoding.UTF8);
                        this.dockingManager.SaveDockState(xmlWriter);
                        xmlWriter.Flush();
                        #endregion

                        #region WinformsFIX
                        foreach (IUserView inView in this.userLayout.DisplayedItems)
                        {
                            // Relative views are detached from their targets and given the next
                            // side in rotation, so closing their targets below does not leave them
                            // dependent.
                            if (!string.IsNullOrEmpty(this.userLayout.GetPosition(inView).RelativeSource))
                            {
                                ContainerElementViewControl inContainerControl = this.viewControlsDictionary[inView];
                                DockingManager.SetTargetNameInDockedMode(inContainerControl, "");
                                DockingManager.SetSideInDockedMode(inContainerControl, GetDifferentDockSide(DockingManager.GetSideRelativetoContainer(inContainerControl)));
                            }
                        }
                        #endregion

                        foreach (IUserView viewToHide in this.userLayout.DisplayedItems)
                        {
                            #region Migration WpfDock (previous fix)
                            // The control is found by walking up from the view's module; views
                            // whose module sits in no container control are not closed.
                            ContainerElementViewControl dockedElement = TreeHelper.FindVisualAncestor<ContainerElementViewControl>(viewToHide.Module);
                            if ((viewToHide != view) && (dockedElement != null))
                            {
                                this.dockingManager.ExecuteClose(dockedElement);
                            }
                            #endregion 
                        }
                    }

                    // Toggled only after the other views are closed. The layout state then
                    // follows: Maximized, or Docked on restore.
                    element.IsMaximized = !element.IsMaximized;

                    this.userLayout.SetState(view, element.IsMaximized ? ItemState.Maximized : ItemState.Docked);

                    #region Migration WpfDock (OpenDockBackup 3.5)
                    // On restore, the state saved at maximize is reloaded and discarded; if none
                    // was saved, the manager keeps its current state.
                    if (!maximize)
                    {
                        if (this.maximizeState != null)
                        {
                            this.maximizeState.Position = 0;
                            XmlTextReader xmlReader = new XmlTextReader(this.maximizeState);
                            this.dockingManager.LoadDockState(xmlReader);
                            xmlReader.Close();
                            this.maximizeState = null;
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Rotates a side one step: Left to Top, Top to Right, Right to Bottom, Bottom to Left; any
        /// other side gives None.
        /// </summary>
        private static DockSide GetDifferentDockSide(DockSide dockSide)
        {
            switch (dockSide)
            {
                case DockSide.Left:
                    return DockSide.Top;
                case DockSide.Top:
                    return DockSide.Right;
                case DockSide.Right:
                    return DockSide.Bottom;
                case DockSide.Bottom:
                    return DockSide.Left;
                default:
                    return DockSide.None;
            }
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// The finalizer and the public Dispose both route to Dispose(bool), whose body is empty;
        /// the public Dispose also calls GC.SuppressFinalize, so this finalizer then does not run.
        /// </summary>
        ~ContainerControlViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        public void Dispose()
        {
            // Dispose of all resources
            Dispose(true);
            // Take the instance out of the finalization queue of the GC since all resources have already been cleaned up
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
