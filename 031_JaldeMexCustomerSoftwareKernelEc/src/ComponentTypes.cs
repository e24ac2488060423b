namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
	/// <summary>
	/// Component categories that a KeyType key can be tagged with.
	/// </summary>
	public enum ComponentTypes
	{
		ENC,
		EC,
		CMOI
	}
}
