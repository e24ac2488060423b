/*
 * Wraps WPF's Mouse.OverrideCursor: it replaces the standard wait cursor with an animated cursor
 * loaded from the assembly's resources. In modes other than OnlyIdle, it keeps a stack of earlier
 * cursors so that clearing the override brings back the previous one. Setting a cursor saves the
 * current override and then applies the new one, while setting null restores or clears it. Every
 * write to Mouse.OverrideCursor runs on the application's dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input
{
    /// <summary>
    /// Provides a mean of customizing mouse cursor when ShellToolKit is used.
    /// </summary>
    /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\Input\SECursor()</admtemplate>
    public static class SECursor
    {
        #region Members
        /// <summary>
        /// Maps standard cursors to the cursors shown in their place; the static constructor
        /// registers the Wait cursor here.
        /// </summary>
        private static readonly Dictionary<Cursor,Cursor> AvailableCursors = new Dictionary<Cursor,Cursor>();
        /// <summary>
        /// Holds the override cursors that were in effect before each push; pushes and pops lock on
        /// it.
        /// </summary>
        private static readonly Stack<Cursor> Stack = new Stack<Cursor>();
        #endregion

        static SECursor()
        {
            AvailableCursors.Add(System.Windows.Input.Cursors.Wait, new Cursor(
                Application.GetResourceStream(new Uri("/JaldeMex.ShellToolKit;component/Cursors/Wait.ani", UriKind.RelativeOrAbsolute)).Stream));
        }
        #region Properties

        private static CursorMode mode = CursorMode.OnlyIdle;

        /// <summary>
        /// Gets or sets the cursor mode.
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\Input\SECursor.Mode</admtemplate>
        public static CursorMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                // Saved cursors are discarded so that a later reset cannot restore a cursor saved
                // under the previous mode.
                Stack.Clear();
            }
        }

        /// <summary>
        /// Gets or sets the mouse override cursor. If it is not one of our own available cursor, tries to use the Mouse.OverrideCursor instead
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\Input\SECursor.OverrideCursor</admtemplate>
        public static Cursor OverrideCursor
        {
            get { return Mouse.OverrideCursor; }
            set
            {
                if (value == null)
                {
                    if (Mode == CursorMode.OnlyStack)
                    {
                        ResetCursor();
                    }
                    else if (Application.Current != null && Application.Current.Dispatcher != null)
                    {
                        // Outside OnlyStack mode, the reset is queued on the dispatcher at Loaded
                        // priority instead of running at once; with no application or dispatcher,
                        // nothing is reset.
                        Application.Current.Dispatcher.BeginInvoke((Action)ResetCursor, DispatcherPriority.Loaded);
                    }
                }
                else
                {
                    value = GetCursor(value);
                    if (Mode != CursorMode.OnlyIdle)
                    {
                        lock (Stack)
                        {
                            // Trace: starting from null, setting Wait pushes null, and setting
                            // Hand pushes the animated wait cursor. Two null assignments then pop
                            // back to the wait cursor and finally to null.
                            Stack.Push(Mouse.OverrideCursor);
                        }
                    }
                    SetMouseOverrideCursorUIThread(value);
                }
            }
        }
        #endregion

        #region Methods
        private static Cursor GetCursor(Cursor cursor)
        {
            return AvailableCursors.ContainsKey(cursor) ? AvailableCursors[cursor] : cursor;
        }

        /// <summary>
        /// Resets the override cursor.
        /// </summary>
        private static void ResetCursor()
        {
            if (Mode != CursorMode.OnlyIdle)
            {
                Cursor previous;
                lock (Stack)
                {
                    // An empty stack yields null, which clears the override.
                    previous = Stack.Count > 0 ? Stack.Pop() : null;
                }
                SetMouseOverrideCursorUIThread(previous);
            }
            else
            {
                SetMouseOverrideCursorUIThread(null);
            }
        }

        private static void SetMouseOverrideCursorUIThread(Cursor cursor)
        {
            if (Application.Current != null)
            {
                // Off the UI thread, Invoke blocks the caller until the cursor is set; without an
                // Application, no cursor is set.
                if (Application.Current.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
                {
                    SetMouseOverrideCursor(cursor);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(new Action<Cursor>(SetMouseOverrideCursor), cursor);
                }
            }
        }

        private static void SetMouseOverrideCursor(Cursor cursor)
        {
            Mouse.OverrideCursor = cursor;
        }
        #endregion
    }
}
