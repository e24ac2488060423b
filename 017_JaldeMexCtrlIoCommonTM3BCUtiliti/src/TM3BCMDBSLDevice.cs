namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	public class TM3BCMDBSLDevice : TM3BCDevice
	{
		public TM3BCMDBSLDevice(string descriptorFilePath) 
			: base(descriptorFilePath)
		{
		}

		/// <summary>
		/// Uses the same 2-byte register alignment as the TCP variant.
		/// </summary>
		public override byte[] GetConfigurationBuffer()
		{
			return GetConfigurationBuffer(Constant.TM3BCMDBTCP.RegisterSize);
		}
	}
}
