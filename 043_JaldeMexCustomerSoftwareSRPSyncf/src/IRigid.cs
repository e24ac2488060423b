namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Rigid interface
    /// </summary>
    internal interface IRigid
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is rigid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is rigid; otherwise, <c>false</c>.
        /// </value>
        bool IsRigid { get; set; }

        /// <summary>
        /// Gets the component not rigidable component (link), if this component was not rigid.
        /// </summary>
        /// <value>
        /// The not rigid component (link).
        /// </value>
        SRPComponent NotRigidComponent { get; }
    }
}
