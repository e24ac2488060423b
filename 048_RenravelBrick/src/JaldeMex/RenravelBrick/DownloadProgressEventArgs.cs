/*
 * Carries one progress report: the download stage, the current and total size, and any exception.
 * Code outside the assembly can only read these values.
 */
using System;

namespace JaldeMex.RenravelBrick
{
    using FlxDotNetClient;

    public class DownloadProgressEventArgs : EventArgs
    {
        private DownloadStage _stage;
        private long _currentSize;
        private long _totalSize;
        private Exception _exc;

        internal DownloadProgressEventArgs(DownloadStage stage,
                                           long currentSize,
                                           long totalSize,
                                           Exception exc)
        {
            SetStage(stage);
            SetCurrentSize(currentSize);
            SetTotalSize(totalSize);
            SetExc(exc);
        }

        public DownloadStage Stage
        {
            get
            {
                return _stage;
            }
        }

        /// <summary>
        /// Stage, CurrentSize and TotalSize can be changed inside the assembly after construction,
        /// so one instance may be updated between reports.
        /// </summary>
        internal void SetStage(DownloadStage value)
        {
            _stage = value;
        }


        public long CurrentSize
        {
            get
            {
                return _currentSize;
            }
        }

        internal void SetCurrentSize(long value)
        {
            _currentSize = value;
        }

        public long TotalSize
        {
            get
            {
                return _totalSize;
            }
        }

        internal void SetTotalSize(long value)
        {
            _totalSize = value;
        }

        public Exception Exc
        {
            get
            {
                return _exc;
            }
        }

        /// <summary>
        /// Private, so the exception is fixed at construction. Pass null when the report carries no
        /// error.
        /// </summary>
        private void SetExc(Exception value)
        {
            _exc = value;
        }
    }
}
