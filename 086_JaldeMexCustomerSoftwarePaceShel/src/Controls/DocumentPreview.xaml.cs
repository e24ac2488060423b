namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Xps.Packaging;

    /// <summary>
    /// Represents a window that gives the user a preview of a document.
    /// </summary>
    public partial class DocumentPreview
    {     
        #region XPS Commands

        /// <summary>
        /// Print and Save carry Ctrl+P and Ctrl+S gestures, but this window binds only Close, so
        /// their handlers must be bound by whoever uses them.
        /// </summary>
        public static RoutedCommand Print = InitializePrint();
        public static RoutedCommand Save = InitializeSave();

        #endregion

        #region Private Fields

        private FileInfo file;

        private XpsDocument document;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentPreview"/> class.
        /// </summary>
        public DocumentPreview()
        {
            this.InitializeComponent();

            // Observe size changes to provide proper resizing
            this.SizeChanged += this.OnSizeChanged;
            // Maximizing locks resizing; restoring allows it again.
            this.StateChanged += this.ShellWindow_StateChanged;
            this.Closed += this.DocumentPreview_Closed;

            // Add command binding
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, this.CloseExecute));
        }

        #region Properties

        /// <summary>
        /// Gets or sets an XPS document to preview.
        /// </summary>
        /// <value>Reference to the XPS file.</value>
        public FileInfo File
        {
            get
            {
                return this.file;
            }

            set
            {
                // Only a different FileInfo instance reloads; assigning the same instance again
                // does nothing, even if the file has changed on disk.
                if (!ReferenceEquals(this.file, value))
                {
                    this.file = value;
                    // Before the template sets the viewer up, the file is stored but not loaded.
                    if (this.viewer != null)
                    {
                        // Unbind the document first
                        this.viewer.Document = null;
                        this.CloseDocument();

                        if (this.file == null)
                        {
                            // Null clears the preview and leaves the viewer empty.
                            return;
                        }

                        // Refresh the file status - due to caching
                        this.file.Refresh();

                        // Check if file exists
                        if (this.file.Exists)
                        {
                            try
                            {
                                // The XpsDocument is not disposed here because the viewer keeps
                                // reading pages from it.
                                this.document = new XpsDocument(this.file.FullName, FileAccess.Read);
                                this.viewer.Document = this.document.GetFixedDocumentSequence();
                            }
                            catch (FileFormatException)
                            {
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Window Events
        private void DocumentPreview_Closed(object sender, EventArgs e)
        {
            this.CloseDocument();
        }

        private void CloseDocument()
        {
            if (this.document != null)
            {
                this.document.Close();
                this.document = null;
            }
        }

        private void ShellWindow_StateChanged(object sender, EventArgs e)
        {
            // Prevent the window from resizing once it is maximized
            if (this.WindowState == WindowState.Maximized)
            {
                this.ResizeMode = ResizeMode.NoResize;
            }
            else
            {
                this.ResizeMode = ResizeMode.CanResize;
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only adjust the sizes when they're changed
            if (e.HeightChanged && this.ActualHeight < this.MinHeight)
            {
                this.Height = this.MinHeight;
            }

            if (e.WidthChanged && this.ActualWidth < this.MinWidth)
            {
                this.Width = this.MinWidth;
            }
        }

        #endregion

        #region Command Events

        /// <summary>
        /// Closes the preview.
        /// </summary>
        /// <param name="sender">Reference to the object that initiated the event.</param>
        /// <param name="e">Information about the event.</param>
        private void CloseExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Command Initialization

        private static RoutedCommand InitializeSave()
        {
            InputGestureCollection gestures = new InputGestureCollection();
            gestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));

            return new RoutedCommand("Save", typeof(DocumentPreview), gestures);
        }

        private static RoutedCommand InitializePrint()
        {
            InputGestureCollection gestures = new InputGestureCollection();
            gestures.Add(new KeyGesture(Key.P, ModifierKeys.Control));

            return new RoutedCommand("Print", typeof(DocumentPreview), gestures);
        }

        #endregion
    }
}
