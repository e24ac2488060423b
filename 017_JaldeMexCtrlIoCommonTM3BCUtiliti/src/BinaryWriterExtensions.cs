using System;
using System.IO;

namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	/// <summary>
	/// Helpers that write a value and then zero-pad it up to a multiple of the alignment, so every
	/// field starts on an aligned boundary.
	/// </summary>
	public static class BinaryWriterExtensions
	{
		public static void WriteAligned(this BinaryWriter writer, byte[] bytes, ushort alignmentByteCount)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}

			byte[] alignedBytes = ByteArrayExtensions.Align(bytes, alignmentByteCount);
			writer.Write(alignedBytes);
		}

		public static void WriteAligned(this BinaryWriter writer, byte value, ushort alignmentByteCount)
		{
			byte[] bytes = new byte[] { value };

			writer.WriteAligned(bytes, alignmentByteCount);
		}

		public static void WriteAligned(this BinaryWriter writer, bool value, ushort alignmentByteCount)
		{
			// BitConverter writes a bool as a single byte, 1 or 0.
			byte[] bytes = BitConverter.GetBytes(value);

			writer.WriteAligned(bytes, alignmentByteCount);
		}

		public static void WriteAligned(this BinaryWriter writer, ushort value, ushort alignmentByteCount)
		{
			// BitConverter uses machine byte order, little-endian on the usual platforms; 0x1234
			// becomes 34 12.
			byte[] bytes = BitConverter.GetBytes(value);

			writer.WriteAligned(bytes, alignmentByteCount);
		}

		public static void WriteAligned(this BinaryWriter writer, uint value, ushort alignmentByteCount)
		{
			byte[] bytes = BitConverter.GetBytes(value);

			writer.WriteAligned(bytes, alignmentByteCount);
		}
	}
}
