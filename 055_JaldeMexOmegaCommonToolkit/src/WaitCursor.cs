using System;
using System.Windows;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// Shows the wait cursor until disposed; may be created on a worker thread.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor previous;

        public WaitCursor()
        {
            previous = Application.Current.Dispatcher.Invoke(() =>
            {
                var cursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                return cursor;
            });
        }

        public void Dispose()
        {
            Application.Current.Dispatcher.Invoke(() => Mouse.OverrideCursor = previous);
        }
    }
}
