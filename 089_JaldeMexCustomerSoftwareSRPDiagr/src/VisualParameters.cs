namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Used for UpsBlock
    /// </summary>
    public enum VisualUpsTypes
    {
        /// <summary>
        /// Mutualized is first, so it is 0 and the default for an unset UPS.
        /// </summary>
        Mutualized, NotMutualized,
        HasNoUpstreamFeed,
        HasUpstreamFeed
    }

    /// <summary>
    /// Used for UpsBlock
    /// </summary>
    public enum VisualTransfoUpsTypes
    {
        /// <summary>
        /// NoTransformer is 0 and the default.
        /// </summary>
        NoTransformer, WithTransformer,
        WithDoubleWinding,
        WithSingleWinding
    }

    /// <summary>
    /// Used for MTSourceCBMvlvTransformer
    /// </summary>
    public enum VisualLVLVTransformerTypes
    {
        /// <summary>
        /// TwoWindings is 0 and the default, and AutoTransformer is 1.
        /// </summary>
        TwoWindings,
        AutoTransformer,
        withCoupledCoil
    }
}
