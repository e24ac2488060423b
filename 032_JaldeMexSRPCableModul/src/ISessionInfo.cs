namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// This interface represents the session info present in SRP.
    /// </summary>
    public interface ISessionInfo : IDatabaseInfo
    {
        /// <summary>
        /// Gets or sets the regulation area used for the calculation.
        /// </summary>
       string RegulationArea{ get; set;}    
    
        /// <summary>
        /// Gets or sets the culture info used in the calculation.
        /// </summary>
        string CultureInfoString { set; get; }
    }
}
