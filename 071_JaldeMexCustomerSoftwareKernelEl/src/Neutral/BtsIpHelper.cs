namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Helper class for IP / IK BTS
    /// </summary>
    public static class BtsIpHelper
    {
        /// <summary>
        /// Is the given value an standard IP value
        /// </summary>
        /// <param name="ipValue">IP Value to check</param>
        /// <returns>True if standard, otherwise False</returns>
        public static bool IsIpStandart(int ipValue)
        {
            // The three IP bands cover every integer: below 43, 43 to 53, and 54 and up. The
            // rating is compared as one number, so IP44 is passed as 44.
            return ipValue < 43;
        }

        /// <summary>
        /// Is the given value an enhanced IP value
        /// </summary>
        /// <param name="ipValue">IP value to check</param>
        /// <returns>True if enhanced, otherwise False</returns>
        public static bool IsIpEnhanced(int ipValue)
        {
            return ipValue >= 43 && ipValue < 54;
        }

        /// <summary>
        /// Is the given value an reinforced IP value
        /// </summary>
        /// <param name="ipValue">IP value to check</param>
        /// <returns>True if Reinforced, otherwise False</returns>
        public static bool IsIpReinforced(int ipValue)
        {
            return ipValue >= 54;
        }

        /// <summary>
        /// Is the given value an standard IK value
        /// </summary>
        /// <param name="ikValue">IK value to check</param>
        /// <returns>True if standard, otherwise False</returns>
        public static bool IsIkStandart(int ikValue)
        {
            // The IK bands likewise cover every integer: up to 7, exactly 8, and above 8.
            return ikValue <= 7;
        }

        /// <summary>
        /// Is the given value an enhanced IK value
        /// </summary>
        /// <param name="ikValue">IK value to check</param>
        /// <returns>True if enhanced, otherwise False</returns>
        public static bool IsIkEnhanced(int ikValue)
        {
            return ikValue == 8;
        }

        /// <summary>
        /// Is the given value an reinforced IK value
        /// </summary>
        /// <param name="ikValue">IK value to check</param>
        /// <returns>True if reinforced, otherwise False</returns>
        public static bool IsIkReinforced(int ikValue)
        {
            return ikValue > 8;
        }

        /// <summary>
        /// Is the given value an outdoor IP value
        /// </summary>
        /// <param name="ipValue">IP value to check</param>
        /// <returns>True if outdoor IP value, otherwise False</returns>
        public static bool IsIpOutDoor(int ipValue)
        {
            // Only 68 counts as outdoor. It also falls in the reinforced band, so the two checks
            // are not exclusive.
            return ipValue == 68;
        }
    }
}
