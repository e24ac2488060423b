using System;
using System.Collections.Generic;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// Moves the program, the memories and the firmware to and from the controller of a
    /// connection. Each operation gives an ActionResult: the exceptions it caught, and as result
    /// { failed option mask, skipped option mask } (uint, MemoryOptionTypeEnum bits).
    /// </summary>
    public class MemoryManagementController
    {
        private readonly IMemoryManagementView view;
        private readonly ConnectionController connection;

        public MemoryManagementController(IMemoryManagementView view, ConnectionController connection)
        {
            this.view = view;
            this.connection = connection;
        }

        /// <summary>Writes a program image to the controller.</summary>
        public ActionResult Download(byte[] image)
        {
            return Run(MemoryOptionTypeEnum.Program, () => connection.Device.WriteProjectImage(image));
        }

        /// <summary>Reads the controller's program image; an empty controller is an error.</summary>
        public ActionResult Upload(out byte[] image)
        {
            byte[] read = null;
            ActionResult result = Run(MemoryOptionTypeEnum.Program, () =>
            {
                read = connection.Device.ReadProjectImage();
                if (read.Length == 0)
                {
                    throw new InvalidOperationException("No application in the controller");
                }
            });
            image = read;
            return result;
        }

        /// <summary>
        /// Reads the bits firstBit..lastBit and the words firstWord..lastWord (a range starting
        /// below 0 is not read), bits first, in address order.
        /// </summary>
        public ActionResult BackupMemories(int firstBit, int lastBit, int firstWord, int lastWord, out List<Tuple<bool, int, int>> values)
        {
            var read = new List<Tuple<bool, int, int>>();
            ActionResult result = Run(MemoryOptionTypeEnum.Memories, () =>
            {
                CheckRange(firstBit, lastBit, connection.Device.Bits.Length, "%M");
                CheckRange(firstWord, lastWord, connection.Device.Words.Length, "%MW");
                for (int address = firstBit; firstBit >= 0 && address <= lastBit; address++)
                {
                    read.Add(Tuple.Create(false, address, connection.Device.ReadBit(address) ? 1 : 0));
                }
                for (int address = firstWord; firstWord >= 0 && address <= lastWord; address++)
                {
                    read.Add(Tuple.Create(true, address, (int)connection.Device.ReadWord(address)));
                }
            });
            values = read;
            return result;
        }

        /// <summary>
        /// Writes (is word, address, value) memories; a bit takes 0 or 1, a word -32768..65535
        /// (above 32767 as its 16-bit pattern).
        /// </summary>
        public ActionResult RestoreMemories(IEnumerable<Tuple<bool, int, int>> values)
        {
            return Run(MemoryOptionTypeEnum.Memories, () =>
            {
                foreach (Tuple<bool, int, int> value in values)
                {
                    if (value.Item1)
                    {
                        CheckRange(value.Item2, value.Item2, connection.Device.Words.Length, "%MW");
                        if (value.Item3 < short.MinValue || value.Item3 > ushort.MaxValue)
                        {
                            throw new InvalidDataException(string.Format("Value {0} does not fit in %MW{1}", value.Item3, value.Item2));
                        }
                        connection.Device.WriteWord(value.Item2, unchecked((short)value.Item3));
                    }
                    else
                    {
                        CheckRange(value.Item2, value.Item2, connection.Device.Bits.Length, "%M");
                        if (value.Item3 != 0 && value.Item3 != 1)
                        {
                            throw new InvalidDataException(string.Format("Value {0} does not fit in %M{1}", value.Item3, value.Item2));
                        }
                        connection.Device.WriteBit(value.Item2, value.Item3 == 1);
                    }
                }
            });
        }

        /// <summary>
        /// Sends a firmware file to the controller; its version is the file name without
        /// extension. The controller's program is erased by it.
        /// </summary>
        public ActionResult UpdateFirmware(string firmwareFile)
        {
            return Run(MemoryOptionTypeEnum.FirmwareFile, () =>
            {
                if (new FileInfo(firmwareFile).Length == 0)
                {
                    throw new InvalidDataException("Firmware file " + firmwareFile + " is empty");
                }
                connection.Device.WriteFirmware(Path.GetFileNameWithoutExtension(firmwareFile));
            });
        }

        /// <summary>Stops the controller's program.</summary>
        public ActionResult StopController()
        {
            return Run(MemoryOptionTypeEnum.Program, () => connection.Device.IsRunning = false);
        }

        private static void CheckRange(int first, int last, int count, string prefix)
        {
            if (first < 0 && last < 0)
            {
                return;
            }
            if (first < 0 || last < first || last >= count)
            {
                throw new ArgumentOutOfRangeException(prefix, string.Format("Range {0}{1}..{0}{2} is outside {0}0..{0}{3}", prefix, first, last, count - 1));
            }
        }

        private ActionResult Run(MemoryOptionTypeEnum option, Action operation)
        {
            var result = new ActionResult();
            uint failed = 0u;
            try
            {
                if (!connection.IsConnected)
                {
                    throw new InvalidOperationException("Not connected to a controller");
                }
                operation();
            }
            catch (Exception e)
            {
                failed = (uint)option;
                result.ExecutionErrors.Add(e);
                view.Display(e.Message, "Memory management", InformationLevel.Error);
            }
            result.Result = new object[] { failed, 0u };
            return result;
        }
    }
}
