namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;

    /// <summary>
    /// Event used to notify when un user drag and drop a workbench component on a hotzone.
    /// </summary>
    public class HotAreaDroppedRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Gets the drop area.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", MessageId = "GetHotDropArea", Justification = "Kept for compatibility")]
        public HotDropArea DropArea { get; private set; }

        /// <summary>
        /// Gets the event transporting the drag event.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", MessageId = "GetDragEvent", Justification = "Kept for compatibility")]
        public DragEventArgs DragEvent { get; private set; }

        /// <summary>
        /// Gets the row index (-1 if none associated).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", MessageId = "GetRowIndex", Justification = "Kept for compatibility")]
        public int SpecificGridRow { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the main grid associated to the hot zone (<see langword="true"/>), or a specific one (<see langword="false"/>).
        /// </summary>
        /// <returns>
        /// A Boolean value.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", MessageId = "IsAssociatedToMainGrid", Justification = "Kept for compatibility")]
        public bool IsMainGrid { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotAreaDroppedRoutedEventArgs"/> class.
        /// </summary>
        /// <param name="routedEvent">The routed event.</param>
        /// <param name="hotDropArea">The drop area.</param>
        /// <param name="dragEventArgs">The drag event.</param>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="isMainGrid">if set to <c>true</c> [is main grid].</param>
        public HotAreaDroppedRoutedEventArgs(RoutedEvent routedEvent, HotDropArea hotDropArea, DragEventArgs dragEventArgs, int rowIndex, bool isMainGrid)
            : base(routedEvent)
        {
            // Values are stored as given, with no checks: the drop area and drag arguments may be
            // null. The private setters make every value fixed once the event is raised.
            this.DropArea = hotDropArea;
            // This keeps the original drag arguments, so handlers can read the dropped data and
            // set the effects on them.
            this.DragEvent = dragEventArgs;
            // Per the property's own doc, -1 means no row. Nothing here ties this value to
            // IsMainGrid.
            this.SpecificGridRow = rowIndex;
            this.IsMainGrid = isMainGrid;
        }
    }
}
