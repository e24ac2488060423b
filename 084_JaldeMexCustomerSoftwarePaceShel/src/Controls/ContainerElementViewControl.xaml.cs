namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  using JaldeMex.CustomerSoftware.Pace.Shell.Model;
  using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls;
  using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;

  /// <summary>
  /// Implements the shell's container control, i.e. any control located inside the container.
  /// </summary>
  public sealed partial class ContainerElementViewControl : UserControl, ICommandSource, IDisposable
  {
    private bool hideOnLoaded;

    private object lastClicked;

    private readonly Window dropWindow;

    /// <summary>
    /// Shared by all instances; set when a drag starts from a container title.
    /// </summary>
    public static bool IsDragging;

    public static readonly RoutedCommand DetachViewCommand = new RoutedCommand("DetachViewCommand", typeof(ContainerElementViewControl));

    public static readonly RoutedCommand AttachViewCommand = new RoutedCommand("AttachViewCommand", typeof(ContainerElementViewControl));

    public static readonly DependencyProperty HighlightedProperty =
      DependencyProperty.Register("Highlighted", typeof(bool), typeof(ContainerElementViewControl), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty IsMaximizedProperty =
      DependencyProperty.Register("IsMaximized", typeof(bool), typeof(ContainerElementViewControl), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty ScrollBarVisibilityProperty =
      DependencyProperty.Register(
      "ScrollBarVisibility",
      typeof(ScrollBarVisibility),
      typeof(ContainerElementViewControl),
      new FrameworkPropertyMetadata(ScrollBarVisibility.Disabled));

    public static readonly DependencyProperty UserViewProperty =
      DependencyProperty.Register("UserView", typeof(IUserView), typeof(ContainerElementViewControl), new UIPropertyMetadata(null, OnUserViewChanged));

    public static readonly DependencyProperty DragDropEnabledProperty =
      DependencyProperty.Register("DragDropEnabled", typeof(bool), typeof(ContainerElementViewControl), new FrameworkPropertyMetadata(true));

    public static readonly DependencyProperty CommandProperty =
      DependencyProperty.Register("Command", typeof(ICommand), typeof(ContainerElementViewControl), new PropertyMetadata(null));

    public static readonly DependencyProperty CommandParameterProperty =
      DependencyProperty.Register("CommandParameter", typeof(object), typeof(ContainerElementViewControl), new PropertyMetadata(null));

    public static readonly DependencyProperty CommandTargetProperty =
      DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(ContainerElementViewControl), new PropertyMetadata(null));

    /// <summary>
    /// Initializes static members of the <see cref="ContainerElementViewControl"/> class.
    /// </summary>
    static ContainerElementViewControl()
    {
      // Class handlers run for every instance, ahead of its instance handlers.
      EventManager.RegisterClassHandler(typeof(ContainerElementViewControl), DragDrop.DragEnterEvent, new RoutedEventHandler(OnDrag));
      EventManager.RegisterClassHandler(typeof(ContainerElementViewControl), DragDrop.DragLeaveEvent, new RoutedEventHandler(OnDrag));
      EventManager.RegisterClassHandler(typeof(ContainerElementViewControl), DragDrop.DragOverEvent, new RoutedEventHandler(OnDrag));
    }

    /// <summary>
    /// Drag events are marked handled unless a container drag is under way, so other drags stop at
    /// this control.
    /// </summary>
    private static void OnDrag(object sender, RoutedEventArgs e)
    {
      e.Handled = !IsDragging;
    }

    public ContainerElementViewControl()
    {
      this.InitializeComponent();
      // Any drop in the main window clears lastClicked, so another drag needs a fresh press on the
      // title.
      this.dropWindow = Application.Current.MainWindow;
      DragDrop.AddPreviewDropHandler(this.dropWindow, DropEvent);
      this.Loaded += this.OnLoaded;
    }
    
    public bool HideOnLoaded
    {
      get
      {
        return hideOnLoaded;
      }
      
      set
      {
        hideOnLoaded = value;
      }
    }

    #region Properties

    public bool Highlighted
    {
      get
      {
        return (bool)this.GetValue(HighlightedProperty);
      }

      set
      {
        this.SetValue(HighlightedProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets a boolean which indicates that the container is maximized.
    /// </summary>
    public bool IsMaximized
    {
      get
      {
        return (bool)this.GetValue(IsMaximizedProperty);
      }

      set
      {
        this.SetValue(IsMaximizedProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the scroll bar visibility value behavior.
    /// </summary>
    public ScrollBarVisibility ScrollBarVisibility
    {
      get
      {
        return (ScrollBarVisibility)this.GetValue(ScrollBarVisibilityProperty);
      }

      set
      {
        this.SetValue(ScrollBarVisibilityProperty, value);
      }
    }

    /// <summary>
    /// Gets or sets the view presented within self presenter.
    /// </summary>
    public IUserView UserView
    {
      get
      {
        return (IUserView)this.GetValue(UserViewProperty);
      }

      set
      {
        this.SetValue(UserViewProperty, value);
      }
    }

    public bool DragDropEnabled
    {
      get
      {
        return (bool)this.GetValue(DragDropEnabledProperty);
      }

      set
      {
        this.SetValue(DragDropEnabledProperty, value);
      }
    }

    /// <summary>
    /// The old view's module is removed only if still attached, since a detached module is not in
    /// this host; the detach handler moves to the new view.
    /// </summary>
    private static void OnUserViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as ContainerElementViewControl;

      if (control == null)
        return;

      if (e.OldValue != null)
      {
        var oldValue = e.OldValue as IUserView;
        if (oldValue != null)
        {
          // We remove module only if view is still attached to the container
          // This allows to keep some possibly heavy views in the loop (such as WPF 3D views), but still removed from the container
          if (!oldValue.IsDetached)
          {
           control.RemoveModule();
          }
          oldValue.IsDetachedChanged -= control.OnViewIsDetachedChanged;
        }
      }

      if (e.NewValue != null)
      {
        var newValue = e.NewValue as IUserView;
        if (newValue != null)
        {
          // We keep the module in the container only if view is attached
          // This allows to keep some possibly heavy views in the loop (such as WPF 3D views), but still removed from the container
          if (!newValue.IsDetached)
          {
            control.AddModule();
          }
          newValue.IsDetachedChanged += control.OnViewIsDetachedChanged;
        }
      }
    }

    void OnViewIsDetachedChanged(object sender, EventArgs e)
    {
      // Follows the view's detach state: attaching puts the module back into the host, detaching
      // empties it.
      if (!UserView.IsDetached)
      {
        AddModule();
      }
      else
      {
        RemoveModule();
      }
    }

    public ICommand Command
    {
      get
      {
        return (ICommand)this.GetValue(CommandProperty);
      }

      set
      {
        this.SetValue(CommandProperty, value);
      }
    }

    public object CommandParameter
    {
      get
      {
        return this.GetValue(CommandParameterProperty);
      }

      set
      {
        this.SetValue(CommandParameterProperty, value);
      }
    }

    public IInputElement CommandTarget
    {
      get
      {
        return (IInputElement)this.GetValue(CommandTargetProperty);
      }

      set
      {
        this.SetValue(CommandTargetProperty, value);
      }
    }

    #endregion

    // Helper to add the module to the view's content
    private void AddModule()
    {
      // The module must not sit in another parent here, since a panel rejects an element that
      // already has one.
      this.contentHost.Children.Add(this.UserView.Module);
    }

    // Helper to remove the module from the view's content
    private void RemoveModule()
    {
      // The host only ever holds the module, so clearing it removes just that.
      this.contentHost.Children.Clear();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // Windows Forms hosts are hidden once; the handler is then removed so later Loaded events
      // leave them alone.
      if (IsLoaded && this.HideOnLoaded)
      {
        var winFormsControl = TreeHelper.FindVisualChildren<WindowsFormsContainer>(this);
        winFormsControl.ForEach(winformsContainer => winformsContainer.Hide());
        this.Loaded -= this.OnLoaded;
      }
    }

    private void DropEvent(object sender, DragEventArgs e)
    {
      lastClicked = null;
    }
    /// <summary>
    /// Only a left-button press on the title arms a drag; any other press disarms it.
    /// </summary>
    private void OnTitleMouseDown(object sender, MouseButtonEventArgs e)
    {
      lastClicked = e.LeftButton == MouseButtonState.Pressed ? sender : null;
    }

    private void OnTitleMouseMove(object sender, MouseEventArgs e)
    {
      if (!this.DragDropEnabled)
        return;

      // Forwarded so the control's own mouse-move handling still runs for title moves.
      this.OnMouseMove(e);

      if (e.LeftButton != MouseButtonState.Pressed || lastClicked == null)
        return;

      // Set before the command runs, so drag events raised by it reach the containers.
      IsDragging = true;

      if (this.Command != null)
      {
        // A routed command gets the control itself as parameter and CommandTarget as target; any
        // other command gets CommandParameter.
        var command = this.Command as RoutedCommand;
        if (command != null)
        {
          command.Execute(this, this.CommandTarget);
        }
        else
        {
          this.Command.Execute(this.CommandParameter);
        }
      }
    }

    #region Dispose

    /// <summary>
    /// This class is not expected to be inherited, consequently we don't expose
    /// a protected Dispose method.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Finalizes an instance of the <see cref="ContainerElementViewControl"/> class.
    /// </summary>
    ~ContainerElementViewControl()
    {
      this.Dispose(false);
    }

    /// <summary>
    /// Dispose managed and unmanaged resources.
    /// It will remove the module from the container.
    /// We have to delegate this responsibility here otherwise this 
    /// task will be handled after the Dispose of the ModulesManager and so an exception
    /// coming from the ModuleManager.
    /// </summary>
    /// <param name="disposing">Indicate if the Dispose is called explicitly rather than by the finalizer.</param>
    private void Dispose(bool disposing)
    {
      // Free managed resources
      if (disposing)
      {
        // The finalizer path touches no UI element; the module is only removed on an explicit
        // Dispose.
        if (this.UserView != null)
        {
          this.RemoveModule();
          this.UserView.IsDetachedChanged -= OnViewIsDetachedChanged;
        }

        DragDrop.RemovePreviewDropHandler(this.dropWindow, DropEvent);
      }
    }
    #endregion
  }
}
