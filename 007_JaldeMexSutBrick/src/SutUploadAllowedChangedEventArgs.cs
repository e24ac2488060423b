/*
 * Event data holding a single upload-allowed flag, set by the constructor and read-only
 * afterwards.
 */
using System;
using JaldeMex.SutBrick;

namespace JaldeMex.SutBrick
{
    public class SutUploadAllowedChangedEventArgs : EventArgs
    {
        public SutUploadAllowedChangedEventArgs(bool uploadAllowed)
        {
            this.UploadAllowed = uploadAllowed;
        }

        public bool UploadAllowed
        {
            get;
            private set;
        }
    }
}
