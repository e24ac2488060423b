using System;
using JaldeMex.SutContracts;

namespace JaldeMex.SutBrick
{
    /// <summary>
    /// The connection of the brick to the usage-tracking service.
    /// </summary>
    public static class SutConnect
    {
        private static bool uploadAllowed;

        /// <summary>
        /// The service channel that queue items are sent through.
        /// </summary>
        public static ISutService Proxy { get; set; }

        /// <summary>
        /// Raised when UploadAllowed changes.
        /// </summary>
        public static event EventHandler<SutUploadAllowedChangedEventArgs> UploadAllowedChanged;

        /// <summary>
        /// Whether usage data may be uploaded.
        /// </summary>
        public static bool UploadAllowed
        {
            get
            {
                return uploadAllowed;
            }

            set
            {
                if (uploadAllowed != value)
                {
                    uploadAllowed = value;
                    EventHandler<SutUploadAllowedChangedEventArgs> handler = UploadAllowedChanged;
                    if (handler != null)
                    {
                        handler(null, new SutUploadAllowedChangedEventArgs(value));
                    }
                }
            }
        }
    }
}
