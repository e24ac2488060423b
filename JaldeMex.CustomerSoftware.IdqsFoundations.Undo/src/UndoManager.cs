using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Undo
{
    /// <summary>
    /// Keeps the changes that can be undone, at most MaxDepth of them.
    /// </summary>
    public interface IUndoManager
    {
        int MaxDepth { get; set; }
    }

    /// <summary>
    /// The undo manager of the application.
    /// </summary>
    public class UndoManager : IUndoManager
    {
        public int MaxDepth { get; set; }
    }
}
