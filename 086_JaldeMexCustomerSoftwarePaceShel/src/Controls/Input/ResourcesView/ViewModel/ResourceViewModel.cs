namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input.ResourcesView.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Windows.Input;

    using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;

    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Properties;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    /// Lists one attached resource and opens it with the program the system associates with its
    /// path.
    /// </summary>
    public class ResourceViewModel : ViewModelBase
    {
        private readonly string path;
        private readonly string name;
        private readonly string extension;
        private readonly string description;

        private bool disposed;
        private ICommand openCommand;

        /// <summary>
        /// Gets the name of the resource.
        /// </summary>
        public string Name
        {
            // Shows the name with its type suffix, for example "Report (pdf)" for a resource of
            // type "application/pdf".
            get { return string.Format(CultureInfo.CurrentUICulture, "{0} ({1})", this.name, this.extension); }
        }

        /// <summary>
        /// Gets the resource description.
        /// </summary>
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// Gets the full URI path of the resource.
        /// </summary>
        public string Path
        {
            get { return this.path; }
        }

        /// <summary>
        /// Gets the command that executes <see cref="OpenCommandExecute"/>.
        /// </summary>
        public ICommand OpenCommand
        {
            get
            {
                // Once disposed, no command is created, so callers can get null here.
                if (this.openCommand == null && !this.disposed)
                {
                    this.openCommand = new RelayCommand(this.OpenCommandExecute, this.OpenCommandCanExecute);
                }

                return this.openCommand;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceViewModel"/> class.
        /// </summary>
        /// <param name="resource">Instance of IExternalResource.</param>
        /// <param name="name">Resource name.</param>
        /// <param name="description">Resource description.</param>
        public ResourceViewModel(IExternalResource resource, string name, string description)
        {
            if (resource == null)
            {
                throw new ArgumentNullException("resource");
            }

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (description == null)
            {
                throw new ArgumentNullException("description");
            }

            this.name = name;
            // An empty description falls back to the name; null is rejected above instead.
            this.description = string.IsNullOrEmpty(description) ? name : description;

            // Local resources use the file system path so File.Exists can enable the command;
            // remote ones keep their URI text, for which File.Exists is false, so the command
            // stays disabled.
            this.path = resource.IsLocal ? resource.GetFile().FullName : resource.GetUri().ToString();
            this.extension = resource.Type;

            // A MIME-like type such as "text/plain" keeps only the part after the slash; any other
            // shape, including more than one slash, keeps the whole type as the extension.
            var typeParts = resource.Type.Split('/');
            if (typeParts.Length == 2)
            {
                this.extension = typeParts[1];
            }
        }

        /// <summary>
        /// Launches an appropriate system process and opens the resource.
        /// </summary>
        private void OpenCommandExecute()
        {
            try
            {
                var processInfo = new ProcessStartInfo(this.path)
                                      {
                                          // Maximize in order for the user to see the entire document.
                                          WindowStyle = ProcessWindowStyle.Maximized,
                                          UseShellExecute = true
                                      };
                // The path goes to the shell, so the outcome depends on which program is
                // registered for the file type.
                Process.Start(processInfo);
            }
            catch (InvalidOperationException e)
            {
                // Failures are shown to the user instead of propagating, so the command never
                // throws for these two exception types.
                MessageDialogBox.ShowDialog(
                    ExceptionResource.ExceptionTitle, 
                    ExceptionResource.DocumentOpeningException, 
                    e.Message, 
                    DialogIcon.Information, 
                    DialogButtons.Ok);
            }
            catch (Win32Exception e)
            {
                // Win32Exception covers the case where no program is associated with the file or
                // the file cannot be started.
                MessageDialogBox.ShowDialog(
                    ExceptionResource.ExceptionTitle,
                    ExceptionResource.DocumentOpeningException,
                    e.Message,
                    DialogIcon.Information,
                    DialogButtons.Ok);
            }
        }

        /// <summary>
        /// Determines if the OpenCommand can be executed.
        /// </summary>
        /// <returns>The value of True when execution is allowed.</returns>
        private bool OpenCommandCanExecute()
        {
            // Checked each time the command re-queries, so a file deleted after listing disables
            // the command.
            return File.Exists(this.path);
        }
    }
}
