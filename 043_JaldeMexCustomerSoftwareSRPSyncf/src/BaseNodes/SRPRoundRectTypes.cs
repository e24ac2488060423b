namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// SRPRoundRect types
    /// </summary>
    public enum SRPRoundRectTypes
    {
        /// <summary>
        /// AnnotationBackground
        /// </summary>
        AnnotationBackground,

        /// <summary>
        /// TextLineAnnotationBackground
        /// </summary>
        TextLineAnnotationBackground
    }
}
