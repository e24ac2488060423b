/// <summary>
/// Class providing a deserialization binder.
/// </summary>
public sealed class TypeWhitelistBinder : System.Runtime.Serialization.SerializationBinder
{
    private static TypeWhitelistBinder instance;

    /// <summary>
    /// Constructor.
    /// </summary>
    public TypeWhitelistBinder()
        : base()
    {
    }

    /// <summary>
    /// Binds to type.
    /// </summary>
    /// <param name="assemblyName">Name of the assembly.</param>
    /// <param name="typeName">Name of the type.</param>
    /// <returns>Null.</returns>
    public override System.Type BindToType(string assemblyName, string typeName)
    {
        // Logged before the check, so rejected type names also appear in the debug log.
        JaldeMex.SoftwareUpdate.Global.Log.Debug(StringCache.GetString81() + typeName + StringCache.GetString82() + assemblyName);

        // A type passes if its name starts with one of the listed prefixes or equals one of the
        // listed names. Ordinal comparison means case and culture never widen a match.
        if (!typeName.StartsWith(StringCache.GetString83(), System.StringComparison.Ordinal)
         && !typeName.StartsWith(StringCache.GetString84(), System.StringComparison.Ordinal)
         && !typeName.Equals(StringCache.GetString85(), System.StringComparison.Ordinal)
         && !typeName.Equals(StringCache.GetString86(), System.StringComparison.Ordinal)
         && !typeName.StartsWith(StringCache.GetString87(), System.StringComparison.Ordinal)
         && !typeName.StartsWith(StringCache.GetString88(), System.StringComparison.Ordinal)
         && !typeName.StartsWith(StringCache.GetString89(), System.StringComparison.Ordinal))
        {
            JaldeMex.SoftwareUpdate.Global.Log.Error(StringCache.GetString90() + typeName.ToString());
            JaldeMex.SoftwareUpdate.Global.Log.Error(StringCache.GetString91() + assemblyName.ToString());
            // The exception leaves the deserializer, so the whole stream is rejected, not just
            // this object.
            throw new System.ArgumentException(StringCache.GetString92() + typeName.ToString());
        }

        // If this returns null, then the default binding is used.
        return null;
    }

    /// <summary>
    /// Gets the one and only instantiation of this class.
    /// </summary>
    /// <returns>The one and only instantiation of this class.</returns>
    public static TypeWhitelistBinder GetInstance()
    {
        // Created on first call; later calls return the same instance.
        if (instance == null)
        {
            instance = new TypeWhitelistBinder();
        }

        return instance;
    }
}
