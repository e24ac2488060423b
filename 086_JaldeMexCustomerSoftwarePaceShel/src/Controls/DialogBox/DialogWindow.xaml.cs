namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
   using System.Windows;
   using System.Windows.Input;
   using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.ViewModel;
   using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
   using UIAuto = System.Windows.Automation;

   /// <summary>
   ///    Interaction logic for DialogWindow.xaml
   /// </summary>
   public sealed partial class DialogWindow : Window
   {
      #region Private Property
      private readonly DialogWindowViewModel viewModel;
      private DialogButtonResult result;
      #endregion

      #region Public Method
      public DialogButtonResult Result
      {
         get
         {
            return this.result;
         }
      }
      #endregion

      #region Constructor
      /// <summary>
      /// Initializes a new instance of the <see cref="DialogWindow" /> class.
      /// A standard dialog window.
      /// </summary>
      /// <param name="dialogInformation">dialogInformation settings.</param>
      public DialogWindow(IDialogInformation dialogInformation)
         : this(null, dialogInformation)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="DialogWindow" /> class.
      /// A standard dialog window.
      /// </summary>
      /// <param name="owner">dialog box's owner.</param>
      /// <param name="dialogInformation">dialogInformation settings.</param>
      public DialogWindow(Window owner, IDialogInformation dialogInformation)
         : base()
      {
         this.InitializeComponent();
         if (null != owner)
         {
            this.Owner = owner;
         }

         this.viewModel = new DialogWindowViewModel(dialogInformation);
         // Result is copied before Close so it can still be read after the window has closed. The
         // key and load handlers are detached first, so a later Escape cannot run the close
         // command again.
         this.viewModel.RequestClose += (s, e) =>
                                        {
                                           this.result = this.viewModel.DialogResult;
                                           this.KeyDown -= this.OnKeyDown;
                                           this.Loaded -= this.OnLoaded;
                                           this.Close();
                                        };
         this.DataContext = this.viewModel;
         this.PART_ContentHost.DataContext = this.viewModel;

         // Register Events
         this.KeyDown += this.OnKeyDown;
         this.Loaded += this.OnLoaded;
      }
      #endregion

      #region Events Handling
      /// <summary>
      /// Imposta il focus sul primo bottone.
      /// </summary>
      /// <param name="sender">The sender</param>
      /// <param name="e">The event arguments</param>
      private void OnLoaded(object sender, RoutedEventArgs e)
      {
         // Only one button area gets focus. When the Vista area is visible, the normal area is not
         // considered, even if it is also visible.
         if (Visibility.Visible == this.viewModel.VistaButtonAreaVisibility)
         {
            // Imposta il focus sul primo bottone vista
            if (this.PART_VistaButtons.Items != null && this.PART_VistaButtons.Items.Count > 0)
            {
               // The item container is not itself the button, so the first Button inside it is
               // searched for. If none is found, focus stays where it was.
               DependencyObject firstChild = this.PART_VistaButtons.ItemContainerGenerator.ContainerFromIndex(0);
               System.Windows.Controls.Button firstButton = TreeHelper.FindVisualChild<System.Windows.Controls.Button>(firstChild);
               if (null != firstButton)
               {
                  firstButton.Focus();
               }
            }
         }
         else if (Visibility.Visible == this.viewModel.NormalButtonAreaVisibility)
         {
            // Imposta il focus sul primo bottone normale
            if (this.PART_NormalButtons.Items != null && this.PART_NormalButtons.Items.Count > 0)
            {
               DependencyObject firstChild = this.PART_NormalButtons.ItemContainerGenerator.ContainerFromIndex(0);
               System.Windows.Controls.Button firstButton = TreeHelper.FindVisualChild<System.Windows.Controls.Button>(firstChild);
               if (null != firstButton)
               {
                  firstButton.Focus();
               }
            }
         }

         // drag window by header 
         this.PART_WindowHeader.MouseLeftButtonDown += (d, ad) =>
         {
            // DragMove is valid only while the left mouse button is pressed, which this event
            // ensures.
            this.DragMove();
         };
      }

      /// <summary>
      /// Defines the RoutedEventHandler delegate. The delegate that is used to handle the keydown event of the content edit.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The e.</param>
      private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
      {
         // Escape is ignored when the dialog is not closable. Otherwise it runs the view model's
         // close command, which in turn raises the close request handled in the constructor.
         if (e.Key == System.Windows.Input.Key.Escape && this.viewModel != null && this.viewModel.IsClosable)
         {
            this.viewModel.CloseCommand.Execute(null);
         }
      }
      #endregion
   }
}
