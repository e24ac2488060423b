using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Configuration
{
    /// <summary>
    /// Thrown when a characteristic of a product cannot be resolved; characteristics built in code
    /// always are.
    /// </summary>
    [Serializable]
    public class ConfiguredCharacteristicException : Exception
    {
    }
}
