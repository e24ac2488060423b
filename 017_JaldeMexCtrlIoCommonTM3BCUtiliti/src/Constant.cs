namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	/// <summary>
	/// Offsets and sizes for the configuration format. The KPI offsets duplicate the literal
	/// indexes used by TM23ModuleDevice, so any change must be made in both places.
	/// </summary>
	public static class Constant
	{
		/// <summary>
		/// Identifies the version of the configuration format. 
		/// </summary>
		public const byte ConfigurationFormatVersion = 1;

		/// <summary>
		/// Size of a KPI definition (base on M258 Extension modules).
		/// </summary>
		public const int KampaiDefinitionSize = 21;

		/// <summary>
		/// Byte position of the algorithm to use to identify the KPI on bus.
		/// </summary>
		public const int KampaiIdentificationCodeByteOffset = 1;

		/// <summary>
		/// Byte position of the implicit read size of the M258 KPI.
		/// </summary>
		public const int KampaiImplicitReadSizeByteOffset = 5;

		/// <summary>
		/// Byte position of the implicit read address of the M258 KPI data.
		/// </summary>
		public const int KampaiImplicitReadAddressByteOffset = 6;

		/// <summary>
		/// Byte position of the offset to read the modules implicit inputs in the implicit Modbus transmission.
		/// </summary>
		public const int KampaiImplicitInputOffsetByteOffset = 7;

		/// <summary>
		/// Byte position of the implicit write size of the M258 KPI.
		/// </summary>
		public const int KampaiImplicitWriteSizeByteOffset = 8;

		/// <summary>
		/// Byte position of the implicit write address of the M258 KPI data.
		/// </summary>
		public const int KampaiImplicitWriteAddressByteOffset = 9;

		/// <summary>
		/// Byte position of the offset to write the modules implicit outputs in the implicit Modbus transmission.
		/// </summary>
		public const int KampaiImplicitOutputOffsetByteOffset = 10;

		/// <summary>
		/// Byte position of the second implicit read size of the M258 KPI.
		/// </summary>
		public const int KampaiImplicitReadSize2ByteOffset = 11;

		/// <summary>
		/// Byte position of the second implicit write size of the M258 KPI.
		/// </summary>
		public const int KampaiImplicitWriteSize2ByteOffset = 12;

		/// <summary>
		/// Byte position of the flag for the presence of the channel fault registers in the M258 KPI data.
		/// </summary>
		public const int KampaiStatusInImplicitByteOffset = 13;

		/// <summary>
		/// Byte position of the channel fault registers length of the M258 KPI.
		/// </summary>
		public const int KampaiStatusSizeByteOffset = 15;

		/// <summary>
		/// Byte position of the channel fault register address of the M258 KPI data.
		/// </summary>
		public const int KampaiStatusAddressByteOffset = 16;

		/// <summary>
		/// Byte position of the special module configuration register size of the M258 KPI data.
		/// </summary>
		public const int KampaiSpecialModuleConfigurationSizeByteOffset = 18;

		/// <summary>
		/// Cumulated size of device syntax blocks that MUST begin the block.
		/// </summary>
		public const int ConfigurationBlockHeaderSize = 2;

		/// <summary>
		/// Size of CRC that must be at end of block (This is common to M258 devices).
		/// </summary>
		public const int ConfigurationBlockFooterSize = 2;


		/// <summary>
		/// These sizes serve as alignment byte counts when couplers build their default buffers.
		/// </summary>
		public static class TM3BCCO
		{
			public const ushort MessagePayloadSize = 4;
		}

		public static class TM3BCMDBTCP
		{
			public const ushort RegisterSize = 2;
		}
	}
}
