using JaldeMex.CtrlIo.CommonDeviceUtilities;
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using JaldeMex.CtrlIo.ModularDeviceUtilities;
using System;
using System.IO;
using System.Text;

namespace JaldeMex.CtrlIo.CommonTM3BCUtilities
{
	/// <summary>
	/// A coupler whose configuration is the concatenation, in bus order, of the buffers of the
	/// modules on its expansion bus.
	/// </summary>
	public abstract class TM3BCDevice : ModularDevice
	{
		protected TM3BCDevice(string descriptorFilePath)
			: base(descriptorFilePath)
		{
			// Add the TM2-3 interface
			ExpansionBus = new CommonInterface
			{
				Id = Guid.NewGuid(),
				Name = "TM2-3"
			};
			this.AddInterface(ExpansionBus);
		}

		public ICommonInterface ExpansionBus { get; private set; }

		public override byte[] GetConfigurationBuffer(ushort alignmentByteCount)
		{
			byte[] output = null;

			using (MemoryStream stream = new MemoryStream())
			{
				using (BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII))
				{
					// [EIP:CCOTF-1267] Add support for TM3 co devices
					foreach (ICommonDevice childDevice in this.ExpansionBus.Devices)
					{
						this.AppendChildDeviceConfigurationBuffer(writer, childDevice, alignmentByteCount);
					}
				}

				output = stream.ToArray();
			}

			return output;
		}

		public virtual void AppendChildDeviceConfigurationBuffer(BinaryWriter writer, ICommonDevice childDevice, ushort alignmentByteCount)
		{
			// Children without the aligned overload fall back to their own default alignment.
			ICommonDevice2 childDevice2 = childDevice as ICommonDevice2;
			if (childDevice2 != null)
			{
				writer.Write(childDevice2.GetConfigurationBuffer(alignmentByteCount));
			}
			else
			{
				writer.Write(childDevice.GetConfigurationBuffer());
			}
		}
	}
}
