namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{
    /// <summary>
    /// Shared punctuation of messages.
    /// </summary>
    public static class LocalizationResources
    {
        /// <summary>Put between a text and its reason: ": ".</summary>
        public static string Colon
        {
            get { return ": "; }
        }
    }
}
