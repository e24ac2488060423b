namespace JaldeMex.Omega.Zigbee.Helpers
{
    public static class Hybrid
    {
        /// <summary>
        /// Display name of a device model. No table of product names is known here, so the model
        /// code itself is shown.
        /// </summary>
        public static string HybridModelToHybridName(string model)
        {
            return model;
        }
    }
}
