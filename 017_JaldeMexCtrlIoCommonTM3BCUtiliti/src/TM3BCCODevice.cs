namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
    /// <summary>
    /// By default, each child module's fields are aligned to the message payload size of 4 bytes.
    /// </summary>
    public class TM3BCCODevice : TM3BCDevice
    {
		public TM3BCCODevice(string descriptorFilePath) 
			: base(descriptorFilePath)
		{

		}

        public override byte[] GetConfigurationBuffer()
        {
            return GetConfigurationBuffer(Constant.TM3BCCO.MessagePayloadSize);
        }
    }
}
