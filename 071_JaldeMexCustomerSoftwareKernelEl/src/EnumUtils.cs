namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    using System;

    /// <summary>
    /// Helpers for the enumerations read from texts (database columns, property values).
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// Gets the member of <typeparamref name="T"/> named by the text; an unknown name throws.
        /// </summary>
        public static T Parse<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value);
        }
    }
}
