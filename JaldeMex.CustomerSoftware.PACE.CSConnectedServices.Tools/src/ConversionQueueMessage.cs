namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;

    /// <summary>
    /// Message of a back end's queue: either a conversion request, or a list of files to delete.
    /// </summary>
    public abstract class ConversionQueueMessage
    {
        public bool IsDeletionMessage { get; protected set; }

        public Collection<string> FilesToDeleteList { get; private set; }

        public Guid ConversionProcessGuid { get; protected set; }

        public string UserEmail { get; protected set; }

        public string TargetedCulture { get; protected set; }

        /// <summary>
        /// Deletes the files and folders that a deletion message lists.
        /// </summary>
        public void DeleteListedFiles()
        {
            foreach (string path in this.FilesToDeleteList)
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                else if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
        }

        protected void Initialize(Collection<string> filesPathsToDelete)
        {
            this.IsDeletionMessage = true;
            this.FilesToDeleteList = filesPathsToDelete;
        }
    }
}
