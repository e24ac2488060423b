namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>Use for group address format</summary>
    public enum GroupAddressSchemeEnum
    {
        /// <summary>
        /// Unknown is -1, so default(GroupAddressSchemeEnum), which is 0, is Incremental rather
        /// than Unknown.
        /// </summary>
        Unknown = -1,
        Incremental = 0,
        Structured = 1,
    }
}
