namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Represents the possible componants orientation
    /// </summary>
    public enum OrientationTypes
    {
        /// <summary>
        /// Vertical orientation
        /// </summary>
        Vertical = 0,

        /// <summary>
        /// Left Horizontal orientation
        /// </summary>
        HorizontalLeft = 1,

        /// <summary>
        /// Right Horizontal orientation
        /// </summary>
        HorizontalRight = 2,

        Horizontal = 3
    }
}
