namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	/// <summary>
	/// Adds only an assembly count setting. Its buffer uses the base default.
	/// </summary>
	public class TM3BCEIPDevice : TM3BCDevice
	{
		public TM3BCEIPDevice(string descriptorFilePath) 
			: base(descriptorFilePath)
		{

		}

		public uint MaximumAssemblyCount { get; set; }
	}
}
