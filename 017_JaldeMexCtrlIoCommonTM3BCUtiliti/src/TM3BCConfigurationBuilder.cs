using JaldeMex.CtrlIo.CommonDeviceUtilities;
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using System;
using System.IO;
using System.Linq;

namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	/// <summary>
	/// Receives the header plus payload and must return exactly the footer size in bytes.
	/// </summary>
	public delegate byte[] ProvideChecksumDelegate(byte[] contentBytes);

	/// <summary>
	/// Splits device payloads into blocks. Each block is laid out as format byte, fieldbus timeout,
	/// device count, payload padded to an even length, and then the checksum.
	/// </summary>
	public class TM3BCConfigurationBuilder : DeviceConfigurationBuilder
	{
		private readonly ProvideChecksumDelegate _provideChecksumDelegate;
		private ushort _alignmentByteCount;
		private uint _fieldbusTimeOut;

		public TM3BCConfigurationBuilder(uint fieldbusTimeOut, int maximumBlockSize, ProvideChecksumDelegate provideChecksumDelegate, ushort alignmentByteCount = 1)
			: base(maximumBlockSize, Constant.ConfigurationBlockHeaderSize, Constant.ConfigurationBlockFooterSize, false, true)
		{
			if (provideChecksumDelegate == null)
			{
				throw new ArgumentNullException("provideChecksumDelegate");
			}

			// The parameter is unsigned, so this check only rejects 0.
			if (alignmentByteCount <= 0)
			{
				throw new ArgumentOutOfRangeException("alignmentByteCount");
			}

			_provideChecksumDelegate = provideChecksumDelegate;
			_alignmentByteCount = alignmentByteCount;
			_fieldbusTimeOut = fieldbusTimeOut;
		}

		protected override byte[] WrapBlockPayload(byte[] payloadBytes, uint currentDeviceCount)
		{
			if (payloadBytes == null)
			{
				throw new ArgumentNullException("payloadBytes");
			}

			byte[] byteStream;

			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream))
				{
					// Aligntement on 16 bits
					if ((payloadBytes.Length % 2) != 0)
					{
						// Odd payloads are padded with 0xFF, not zero, to reach 16-bit alignment.
						payloadBytes = payloadBytes.Concat(new byte[] { 0xFF }).ToArray();
					}

					writer.WriteAligned((byte)1, _alignmentByteCount);
					writer.WriteAligned(_fieldbusTimeOut, _alignmentByteCount);
					// The device count is cast to a byte, so values above 255 wrap around.
					writer.WriteAligned((byte)currentDeviceCount, _alignmentByteCount);
					writer.Write(payloadBytes);
				}

				byteStream = stream.ToArray();
				{
					// The checksum covers everything written above, and the header is included in
					// it.
					byte[] bytesForChecksum = _provideChecksumDelegate(byteStream);
					if ((bytesForChecksum == null) || (bytesForChecksum.Length != Constant.ConfigurationBlockFooterSize))
					{
						throw new InvalidOperationException("Invalid checksum or wrong size provided, 2 bytes expected.");
					}

					byteStream = byteStream.Concat(bytesForChecksum).ToArray();
				}
			}

			return byteStream;
		}

		protected override byte[] GetDevicePayload(ICommonDevice device)
		{
			if (device == null)
			{
				throw new ArgumentNullException("device");
			}

			ICommonDevice2 common2Device = device as ICommonDevice2;
			if (common2Device == null)
			{
				throw new ArgumentException("Invalid type specified", "device");
			}

			// Devices must implement ICommonDevice2, so that the builder's alignment is applied to
			// them.
			return common2Device.GetConfigurationBuffer(_alignmentByteCount);
		}
	}
}
