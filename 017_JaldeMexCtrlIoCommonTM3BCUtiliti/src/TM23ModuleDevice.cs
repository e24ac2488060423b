using JaldeMex.CtrlIo.ModularDeviceUtilities;
using JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	public enum TM23ModuleVersion : byte
	{
		TM2 = 0x00, TM3 = 0x01
	}

	/// <summary>
	/// An expansion module whose configuration record is built from its 21-byte definition, its
	/// channels and its flags.
	/// </summary>
	public class TM23ModuleDevice : ModuleDevice
	{
		public TM23ModuleDevice(string descriptorFilePath)
			: base(descriptorFilePath)
		{

		}

		public byte SlotIndex { get; set; }

		public bool IsOptional { get; set; }

		public bool IsFirstAfterExpander { get; set; }

		public byte[] KPIDefinitionBytes { get; set; }

		public byte FirmwareMinimalVersion { get; set; }

		public byte[] KPIConfigurationBytes { get; set; }

		public bool AreStatusEnabled { get; set; }

		public byte IdentificationCode
		{
			// Unlike the other accessors, this skips the definition check, so a null or short
			// definition fails here with the runtime's own exception.
			get { return KPIDefinitionBytes[Constant.KampaiIdentificationCodeByteOffset]; }
		}

		public byte ImplicitReadSize
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiImplicitReadSizeByteOffset];
			}
		}

		public byte ImplicitWriteSize
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiImplicitWriteSizeByteOffset];
			}
		}

		public sbyte ImplicitInputOffset
		{
			get
			{
				AssertKPIDefinition();
				return (sbyte)KPIDefinitionBytes[Constant.KampaiImplicitInputOffsetByteOffset];
			}
		}

		public sbyte ImplicitOutputOffset
		{
			get
			{
				AssertKPIDefinition();
				return (sbyte)KPIDefinitionBytes[Constant.KampaiImplicitOutputOffsetByteOffset];
			}
		}

		public byte ImplicitReadAddress
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiImplicitReadAddressByteOffset];
			}
		}

		public byte ImplicitWriteAddress
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiImplicitWriteAddressByteOffset];
			}
		}

		public byte ImplicitReadSize2
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiImplicitReadSize2ByteOffset];
			}
		}

		public byte ImplicitWriteSize2
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiImplicitWriteSize2ByteOffset];
			}
		}

		public bool StatusInImplicit
		{
			get
			{
				AssertKPIDefinition();
				byte[] bytes = new byte[] { KPIDefinitionBytes[Constant.KampaiStatusInImplicitByteOffset] };
				return BitConverter.ToBoolean(bytes, 0);
			}
		}

		public byte StatusSize
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiStatusSizeByteOffset];
			}
		}

		public byte StatusAddress
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiStatusAddressByteOffset];
			}
		}

		public byte SpecialConfigurationSize
		{
			get
			{
				AssertKPIDefinition();
				return KPIDefinitionBytes[Constant.KampaiSpecialModuleConfigurationSizeByteOffset];
			}
		}

		public TM23ModuleVersion Version
		{
			get
			{
				// Bit 7 of the identification code selects TM3 and bit 6 selects Logic. Both
				// Version and SignalType depend on it.
				return ((IdentificationCode & 0x80) == 0) ? TM23ModuleVersion.TM2 : TM23ModuleVersion.TM3;
			}
		}

		public SignalType SignalType
		{
			get
			{
				return ((IdentificationCode & 0x40) == 0) ? SignalType.Analog : SignalType.Logic;
			}
		}

		/// <summary>
		/// The field order below is the wire layout and must not change: slot, definition, output
		/// size, input plus status size, status size, special config length and bytes, fallback
		/// length and bytes, firmware version, status flags.
		/// </summary>
		public override byte[] GetConfigurationBuffer(ushort alignmentByteCount)
		{
			byte[] output = null;

			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII))
				{
					byte[] allBytes = new byte[0];

					// With no output channels, the fallback section is left empty and its length
					// is written as 0.
					if (this.OutputChannels.Any()) // This if will prevents crash by generating an empty fallback byte array.
					{
						byte[] enableBytes = null;
						byte[] fallbackBytes = new byte[0];

						if (this.SignalType == SignalType.Logic)
						{
							// A Logic module gets a single enable byte. An Analog module gets one
							// enable byte and one fallback byte per unit of output size, for
							// example a total size of 3 gives 3 bytes each.
							enableBytes = new byte[1];
						}
						else
						{
							long logicChannelCount = this.OutputChannels.Sum(outputChannel => outputChannel.Size);
							enableBytes = new byte[logicChannelCount];
							fallbackBytes = new byte[logicChannelCount];
						}

						for (int i = 0; i < enableBytes.Length; i++)
						{
							// Every enable bit starts set. Only outputs that have a fallback
							// configuration overwrite their bit.
							enableBytes[i] = 0xff;
						}

						uint logicByteIndex = 0;
						foreach (IModuleChannel outputChannel in this.OutputChannels)
						{
							foreach (IModuleOutputFallbackConfiguration outputConfiguration in outputChannel.Configurations.OfType<IModuleOutputFallbackConfiguration>())
							{
								// SetBit counts from the last byte, so for a Logic module with
								// more than 8 fallback entries the index runs past the single byte
								// and throws.
								enableBytes.SetBit(logicByteIndex, outputConfiguration.IsFixedValue);
								if (this.SignalType == SignalType.Logic)
								{
									if (((byte)this.Version == (byte)TM23ModuleVersion.TM2) && (outputConfiguration.FixedValueBytes.Length == 1))
									{
										// [FEAT:DQ-TM3] Expansion bus - Fallback - Handle TM2 bit fallback management
										fallbackBytes = fallbackBytes.Concat(new byte[] { outputConfiguration.FixedValueBytes[0], 0x00 }).ToArray();
									}
									else
									{
										fallbackBytes = fallbackBytes.Concat(outputConfiguration.FixedValueBytes).ToArray();
									}
								}
								else
								{
									// This fallback array was sized to match the enable array, so
									// the same bit index is valid here.
									fallbackBytes.SetBit(logicByteIndex, Convert.ToBoolean(outputConfiguration.FixedValueBytes[0]));
								}

								logicByteIndex++;
							}
						}

						if (fallbackBytes.Length == 0)
						{
							if (this.Version != TM23ModuleVersion.TM3)
							{
								throw new InvalidOperationException("Internal unknown error - No fallback configuration created for TM2 output module " + this.Name + ".");
							}

							// A TM3 output module with no fallback configurations gets 2 zero
							// bytes per output channel.
							fallbackBytes = new byte[this.OutputChannels.Count() * 2];
						}

						if (this.SignalType == SignalType.Analog)
						{
							// Analog arrays are reversed because SetBit fills them from the last
							// byte. The reversal puts bit 0 into the first byte before padding.
							allBytes = enableBytes.Reverse().ToArray().Align(alignmentByteCount).Concat(fallbackBytes.Reverse().ToArray().Align(alignmentByteCount)).ToArray();
						}
						else
						{
							allBytes = enableBytes.Align(alignmentByteCount).Concat(fallbackBytes.Align(alignmentByteCount)).ToArray();
						}
					}

					byte statusByte = 0x00;
					if (this.IsOptional)
					{
						statusByte |= (1 << 0);
					}

					if (this.IsFirstAfterExpander)
					{
						statusByte |= (1 << 1);
					}

					writer.WriteAligned(this.SlotIndex, alignmentByteCount);
					writer.WriteAligned(this.KPIDefinitionBytes, alignmentByteCount);
					// Each size is cast to a byte, so a total above 255 wraps around silently.
					writer.WriteAligned((byte)this.OutputChannels.Sum(outputChannel => outputChannel.Size), alignmentByteCount);
					writer.WriteAligned((byte)(this.InputChannels.Sum(inputChannel => inputChannel.Size) + this.StatusChannels.Sum(statusChannel => statusChannel.Size)), alignmentByteCount);
					// [INT:DQ-23578]TM3BC RRDT Card does not include more than one read configuration item in the parameter message
					if (this.AreStatusEnabled)
					{
						// Activate status if asked
						writer.WriteAligned((byte)this.StatusChannels.Sum(statusChannel => statusChannel.Size), alignmentByteCount);
					}
					else
					{
						// If not asked, say there is no status
						writer.WriteAligned((byte)0, alignmentByteCount);
					}

					// [TBC:DQ-TM3] Expansion bus - Configuration - Handled special KPI config
					writer.WriteAligned(this.KPIConfigurationBytes != null && this.SpecialConfigurationSize > 0 ? (ushort)this.KPIConfigurationBytes.Length : (ushort)0, alignmentByteCount);
					if (this.KPIConfigurationBytes != null && this.SpecialConfigurationSize > 0)
					{
						writer.WriteAligned(this.KPIConfigurationBytes, alignmentByteCount);
					}
					// The length is written before padding is applied. The content itself is
					// already aligned, so it is written unpadded.
					writer.WriteAligned((byte)allBytes.Length, alignmentByteCount);
					if (allBytes.Length > 0)
					{
						writer.Write(allBytes);
					}
					writer.WriteAligned(this.FirmwareMinimalVersion, alignmentByteCount);
					writer.WriteAligned(statusByte, alignmentByteCount);
				}

				output = stream.ToArray();
			}

			return output;
		}

		public override byte[] GetConfigurationBuffer()
		{
			const ushort c_defaultAlignmentByteCount = 1;
			return GetConfigurationBuffer(c_defaultAlignmentByteCount);
		}

		/// <summary>
		/// A definition must be exactly 21 bytes before any field offset is read.
		/// </summary>
		private void AssertKPIDefinition()
		{
			if ((this.KPIDefinitionBytes == null) || (this.KPIDefinitionBytes.Length != Constant.KampaiDefinitionSize))
			{
				throw new InvalidOperationException("Invalid Kampai definition.");
			}
		}
	}
}
