using System;
using System.Linq;

namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	/// <summary>
	/// SetBit and GetBit number bits in opposite directions, so they are not inverses of each
	/// other.
	/// </summary>
	public static class ByteArrayExtensions
	{
		public static byte[] SetBit(this byte[] bytes, uint bitNumber, bool state)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}

			// Bit 0 is in the last byte. With 2 bytes, bit 9 sits in byte 0, bit 1. A bit past the
			// end makes the unsigned subtraction wrap around, and the range check catches that.
			uint byteNumber = ((uint)bytes.Length) - (bitNumber / 8) - 1;
			if (byteNumber >= bytes.Length)
			{
				throw new ArgumentOutOfRangeException("bitNumber");
			}

			uint bitIndexInByte = bitNumber % 8;
			byte flag = (byte)(1 << (int)bitIndexInByte);

			bytes[byteNumber] = (byte)(state ? (bytes[byteNumber] | flag) : (bytes[byteNumber] & ~flag));

			return bytes;
		}

		public static bool GetBit(this byte[] bytes, uint index)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}

			// Bit 0 is in the first byte, the reverse of SetBit.
			uint byteNumber = index / 8;
			if (byteNumber >= bytes.Length)
			{
				throw new ArgumentOutOfRangeException("index");
			}

			uint bitIndexInByte = index % 8;
			return (bytes[byteNumber] & (1 << (int)bitIndexInByte)) != 0;
		}

		/// <summary>
		/// Pads with zeros up to a multiple of the alignment, so 5 bytes aligned on 4 become 8.
		/// When no padding is needed, the same array is returned rather than a copy.
		/// </summary>
		public static byte[] Align(this byte[] bytes, ushort alignmentByteCount)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}

			// If alignmentByteCount is 0 or 1, there is nothing to align, just return bytes.
			if (alignmentByteCount <= 1)
			{
				return bytes;
			}

			int remainder = bytes.Length % alignmentByteCount;

			return (remainder != 0) ? bytes.Concat(new byte[alignmentByteCount - remainder]).ToArray() : bytes;
		}
	}
}
