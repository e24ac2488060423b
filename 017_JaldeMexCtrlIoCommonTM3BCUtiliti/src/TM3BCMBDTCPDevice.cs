namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	public class TM3BCMBDTCPDevice : TM3BCDevice
	{
		public TM3BCMBDTCPDevice(string descriptorFilePath)
			: base(descriptorFilePath)
		{

		}

		/// <summary>
		/// By default, each module field is padded to a 2-byte register boundary.
		/// </summary>
		public override byte[] GetConfigurationBuffer()
		{
			return this.GetConfigurationBuffer(Constant.TM3BCMDBTCP.RegisterSize);
		}
	}
}
