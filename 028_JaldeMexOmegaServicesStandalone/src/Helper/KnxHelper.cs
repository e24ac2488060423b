using Welsaria.Omega.Core.Design;

namespace JaldeMex.Omega.Services.Standalone.Helper
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.Threading.Tasks;
    using NLog;
    using Welsaria.Omega.Core.Configuration.Ets;
    using Falcon = Knx.Falcon.Sdk;
    using PropertyType = Welsaria.Omega.Core.Configuration.Ets.PropertyType;

    /// <summary>
    ///     Represents a class of method helper
    /// </summary>
    public class KnxHelper : IKnxHelper
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Area and line range over 0–15 and the device number over 0–255, as in "15.15.255".
        /// </summary>
        public const int KnxMaxArea = 15;
        public const int KnxMaxLine = 15;
        public const int KnxMaxIa = 255;
        public const int KnxMinIa = 0;
        public const int KnxSerialNumberLength = 12;

        /// <summary>
        /// Accepts exactly "area.line.device". For example, "1.1.255" is valid, while "16.1.1" and
        /// "1.1" are not. UInt16.TryParse rejects negatives, so the KnxMinIa test always holds. It
        /// also tolerates surrounding whitespace in each part.
        /// </summary>
        public bool IsValidIndividualAddress(string ia)
        {
            if (string.IsNullOrEmpty(ia))
            {
                return false;
            }
            string[] split = ia.Split('.');
            if (split.Length != 3)
            {
                return false;
            }

            ushort zone, line;

            if (!(UInt16.TryParse(split[0], out zone) && UInt16.TryParse(split[1], out line) && UInt16.TryParse(split[2], out UInt16 address))){
                return false;
            }
            return zone <= KnxMaxArea && line <= KnxMaxLine &&  address <= KnxMaxIa && address>=KnxMinIa;

        }

        /// <summary>
        /// Accepts exactly "area.line" within the same limits. For example, "15.15" is valid and
        /// "1.1.1" is not.
        /// </summary>
        public bool IsValidLineAddress(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            string[] split = str.Split('.');
            if (split.Length != 2)
            {
                return false;
            }

            ushort zone,

                line;

            if (!(UInt16.TryParse(split[0], out zone) && UInt16.TryParse(split[1], out line)))
            {
                return false;
            }

            return zone <= KnxMaxArea && line <= KnxMaxLine;
        }

        /// <summary>
        ///     Read maskversion of an device.
        /// </summary>
        /// <param name="address">Individual address of device.</param>
        /// <param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param>
        /// <returns>MaskVersion</returns>
        public async Task<ushort> PingAndGetMaskAsync(
            string address,
            IEtsRuntimeNetwork etsNetwork = null
            )
        {
            // With no network given, the ETS project is cleared and a default runtime network is
            // created. This same pattern is repeated in every public method below.
            if (etsNetwork == null)
            {
                EtsServiceFactory.SetEtsProject(null);
                etsNetwork = EtsRuntimeNetworkFactory.Create();
            }

            var ia = address.StringToIa();
            try
            {
                if (await etsNetwork.PingAsync(ia))
                {
                    return await etsNetwork.ReadMaskVersionAsync(ia);
                }
            }
            catch (Exception e)
            {
                logger.Error("PingAndGetMaskAsync : "+e);
                throw;
            }

            // 0 means the device did not answer the ping. Passing 0 as the mask to the methods
            // below makes them read the mask themselves.
            return 0x0000;
        }


        /// <summary>
        ///     Read current programming mode of an device.
        /// </summary>
        /// <param name="address">Individual address of device.</param>
        /// <param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param>
        /// <returns><see cref="ProgrammingMode"/> Current programming mode of this device.</returns>
        public async Task<ProgrammingMode> GetProgrammingMode(
            string address, 
            ushort mask = 0x0000, 
            IEtsRuntimeNetwork etsNetwork = null
            )
        {
            if (etsNetwork == null)
            {
                EtsServiceFactory.SetEtsProject(null);
                etsNetwork = EtsRuntimeNetworkFactory.Create();
            }

            var ia = address.StringToIa();

            // A mask of 0 means "not supplied", so one extra bus request reads it. This read sits
            // outside the try, so its failures are not logged here.
            if (mask == 0x0000)
            {
                mask = await etsNetwork.ReadMaskVersionAsync(ia);
            }

            // Memory-mapped devices hold programming mode in bit 0 of memory byte 0x0060. The
            // others hold it in property 0x36 of the object found by ReadObjectIndex.
            if (GetIsMemoryMappedMask(mask))
            {
                try
                {
                    var data = await MemoryReadProgrammingMode(ia, etsNetwork);
                    return ByteToProgrammingMode(data[0]);

                }
                catch (Exception e)
                {
                    logger.Error("GetProgrammingMode : "+e);
                    throw;

                }
            }
            else
            {
                try
                {
                    var data = await PropertyReadProgrammingMode(ia, etsNetwork);
                    return ByteArrayToProgrammingMode(data);
                }
                catch (Exception e)
                {
                    logger.Error("GetProgrammingMode : "+e);
                    throw;

                }
            }
        }

        /// <summary>
        /// Makes the same memory-or-property choice through a Falcon device. The property read here
        /// uses object 0 directly, with no object index lookup.
        /// </summary>
        public ProgrammingMode GetFalconProgrammingMode(Falcon.Device device)
        {
            var mask = device.MaskVersion;

            if (GetIsMemoryMappedMask(mask))
            {
                try
                {
                    var data = device.ReadMemory(0x0060, 1);
                    return ByteToProgrammingMode(data[0]);

                }
                catch (Exception e)
                {
                    logger.Error("GetFalconProgrammingMode : "+e);
                    throw;

                }
            }
            else
            {
                try
                {
                    // 54 is the same property number as 0x36 in PropertyReadProgrammingMode.
                    var data = device.ReadProperty(0, 54, Knx.Bus.Common.PropertyDataType.BitSet8, 1, 1);
                    
                    return ByteArrayToProgrammingMode(data);
                }
                catch (Exception e)
                {
                    logger.Error("GetFalconProgrammingMode : "+e);
                    throw;

                }
            }
        }

        /// <summary>
        ///     Update programming mode of device.
        /// </summary>
        /// <param name="address">Individual address of device.</param>
        /// <param name="mode">Programming mode to apply on device.</param>
        /// <param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param>
        /// <returns><see cref="byte"/> Previous data to load programming mode.</returns>
        public async Task<int> SetProgrammingMode(
            string address,
            ProgrammingMode mode,
            ushort mask = 0x0000,
            IEtsRuntimeNetwork etsNetwork = null,
            int previousValue = -1
            )
        {
            // The returned int is the byte now held by the device, or the unchanged previous byte
            // when it was already in the requested mode. Passing it back as previousValue on the
            // next call skips a read; -1 means unknown.
            if (etsNetwork == null)
            {
                EtsServiceFactory.SetEtsProject(null);
                etsNetwork = EtsRuntimeNetworkFactory.Create();
            }

            var ia = address.StringToIa();

            if (mask == 0x0000)
            {
                mask = await etsNetwork.ReadMaskVersionAsync(ia);
            }
            if (GetIsMemoryMappedMask(mask ))
            {
                try
                {
                    return await SetMemoryProgrammingMode(address, mode, etsNetwork, previousValue);
                }
                catch (Exception e)
                {
                    logger.Error("SetProgrammingMode : "+e);
                    throw;

                }
            }
            else
            {
                try
                {
                    return await SetPropertyProgrammingMode(address, mode, etsNetwork, previousValue);
                }
                catch (Exception e)
                {
                    logger.Error("SetProgrammingMode : "+e);
                    throw;

                }
            }
        }


        /// <summary>
        ///     Read current serial number of a device.
        /// </summary>
        /// <param name="address">Individual address of device.</param>
        /// <param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param>
        /// <returns><see cref="byte"/> Serial of the current device.</returns>
        public async Task<byte[]> GetSerialNumber(
            string address,
            IEtsRuntimeNetwork etsNetwork = null)
        {
            if (etsNetwork == null)
            {
                EtsServiceFactory.SetEtsProject(null);
                etsNetwork = EtsRuntimeNetworkFactory.Create();
            }

            var ia = address.StringToIa();

            try
            {
                return await PropertyReadSerialNumber(ia, etsNetwork);
            }
            catch (Exception e)
            {
                logger.Error("GetProgrammingMode : "+e);
                throw;

            }
        }

        public byte[] GetFalconSerialNumber(Falcon.Device device)
        {
            try
            {
                // 11 is the same property number as 0x0B in PropertyReadSerialNumber.
                return device.ReadProperty(0, 11, Knx.Bus.Common.PropertyDataType.Generic06, 1, 1);
            }
            catch (Exception e)
            {
                logger.Error("GetFalconSerialNumber : "+e);
                throw;

            }
        }

        /// <summary>
        ///     Update programming mode of device.
        /// </summary>
        /// <param name="address">Individual address of device.</param>
        /// <param name="mode">Programming mode to apply on device.</param>
        /// <param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param>
        /// <param name="previousValue"> Previous value of this sequence to load (GetProgrammingMode).</param>
        /// <returns><see cref="byte"/> Previous data to load programming mode.</returns>
        private async Task<int> SetPropertyProgrammingMode(
            string address, 
            ProgrammingMode mode,
            IEtsRuntimeNetwork etsNetwork = null,
            int previousValue = -1            
            )
        {
            if (etsNetwork == null)
            {
                EtsServiceFactory.SetEtsProject(null);
                etsNetwork = EtsRuntimeNetworkFactory.Create();
            }

            var ia = address.StringToIa();

            if (previousValue == -1)
            {
                var data = await PropertyReadProgrammingMode(ia, etsNetwork);
                previousValue = data[0];
            }

            // No write is made when bit 0 already matches the requested mode; the byte that was
            // read comes back unchanged.
            if (ByteToProgrammingMode(previousValue) == mode)
            {
                return previousValue;
            }

            // The property path writes a plain 0x00 or 0x01, so any other bits in the property are
            // not carried over.
            var dataToSend = mode == ProgrammingMode.On ? new byte[] { 0x01 } : new byte[] { 0x00 };

            await PropertyWriteProgrammingMode(ia, etsNetwork, dataToSend);
            return dataToSend[0];
        }

        /// <summary>
        ///     Update programming mode of device.
        /// </summary>
        /// <param name="address">Individual address of device.</param>
        /// <param name="mode">Programming mode to apply on device.</param>
        /// <param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param>
        /// <param name="previousValue"> Previous value of this sequence to load (GetProgrammingMode).</param>
        /// <returns><see cref="byte"/> Previous data to load programming mode.</returns>
        private async Task<int> SetMemoryProgrammingMode(
            string address,
            ProgrammingMode mode,
            IEtsRuntimeNetwork etsNetwork = null,
            int previousValue = -1
        )
        {
            if (etsNetwork == null)
            {
                EtsServiceFactory.SetEtsProject(null);
                etsNetwork = EtsRuntimeNetworkFactory.Create();
            }

            var ia = address.StringToIa();

            if (previousValue == -1)
            {
                var data = await MemoryReadProgrammingMode(ia, etsNetwork);
                previousValue = data[0];
            }
            if (ByteToProgrammingMode(previousValue) == mode)
            {
                return previousValue;
            }

            // Reaching this point means bit 0 differs from the requested mode. InverseMode flips
            // bit 0, keeps bits 1–6 and recomputes bit 7.
            var dataToSend = InverseMode(previousValue);

            await MemoryWriteProgrammingMode(ia, etsNetwork, dataToSend);
            return dataToSend[0];
        }

        ///<summary>
        ///     Read current programming mode of a device.
        /// <param name="ia">Individual address of device.</param>
        ///<param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param> 
        /// </summary>
        /// <returns><see cref="ProgrammingMode"/> Current programming mode of this device.</returns>
        private async Task<byte[]> MemoryReadProgrammingMode(int ia, IEtsRuntimeNetwork etsNetwork)
        {
            return await etsNetwork.ReadMemoryAsync(ia, 0x0060, 1);
        }

        private async Task MemoryWriteProgrammingMode(int ia, IEtsRuntimeNetwork etsNetwork, byte[] data)
        {
            await etsNetwork.WriteMemoryAsync(ia, 0x0060, data);

        }


        /// <summary>
        ///     Read current programming mode of a device.
        /// <param name="ia">Individual address of device.</param>
        ///<param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param> 
        /// </summary>
        /// <returns><see cref="ProgrammingMode"/> Current programming mode of this device.</returns>
        private async Task<byte[]> PropertyReadProgrammingMode(int ia, IEtsRuntimeNetwork etsNetwork)
        {
            // The object index is looked up first. Property 0x36 is then read as one element
            // starting at index 1.
            var objectIndex = await etsNetwork.ReadObjectIndex(ia, 0000, 0x00);

            return await etsNetwork.ReadPropertyAsync(ia, objectIndex, 0x36, PropertyType.BitSet8, 0x01, 0x01);
        }

        ///<summary>
        ///     Update programming mode of device.
        /// <param name="ia">Individual address of device.</param>
        ///<param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param>
        ///<param name="data">Data to apply on device.</param>  
        /// </summary>
        private async Task PropertyWriteProgrammingMode(int ia, IEtsRuntimeNetwork etsNetwork, byte[] data)
        {
            var objectIndex = await etsNetwork.ReadObjectIndex(ia, 0000, 0x00);
            await etsNetwork.WritePropertyAsync(ia, objectIndex, 0x36, PropertyType.BitSet8, 0x01, 0x01, data);
        }

        ///<summary>
        ///     Read serial number of a device.
        /// <param name="ia">Individual address of device.</param>
        ///<param name="etsNetwork">EtsNetwork to open (Fixture or not fixture runtime network).</param> 
        /// </summary>
        /// <returns>Serial number of this device.</returns>
        private async Task<byte[]> PropertyReadSerialNumber(int ia, IEtsRuntimeNetwork etsNetwork)
        {
            var objectIndex = await etsNetwork.ReadObjectIndex(ia, 0000, 0x00);

            return await etsNetwork.ReadPropertyAsync(ia, objectIndex, 0x0B, PropertyType.Generic22Octets, 0x01, 0x01);
        }

        /// <summary>
        /// Only mask 0x07B0 is treated as property-based. Every other value, including unknown
        /// masks and 0, counts as memory mapped.
        /// </summary>
        public bool GetIsMemoryMappedMask(ushort mask)
        {
            switch (mask)
                {
                    case 0x0010:
                    case 0x0011:
                    case 0x0012: 
                    case 0x0013:
                    case 0x0020:
                    case 0x0021:
                    case 0x0025:
                    case 0x0700:
                    case 0x0701:
                    case 0x0705:  
                        return true;
                    case 0x07B0:
                        return false;
                    default:
                        return true;
                }
        }

        /// <summary>
        /// Looks only at the last byte, and requires it to be exactly 0x01. For example, {0x81}
        /// gives Off here, while ByteToProgrammingMode(0x81) gives On because it tests bit 0 alone.
        /// </summary>
        public ProgrammingMode ByteArrayToProgrammingMode(byte[] ba)
        {
            if (ba == null || ba.Length == 0)
            {
                return ProgrammingMode.Off;
            }
            else if (ba[ba.Length - 1] != 0x01)
            {
                return ProgrammingMode.Off;
            }

            return ProgrammingMode.On;
        }


        /// <summary>
        ///     Convert data to the specified programming mode.
        /// </summary>
        /// <param name="data">Data to convert.</param>
        /// <returns><see cref="ProgrammingMode"/> Programming mode of the data.</returns> 
        private ProgrammingMode ByteToProgrammingMode(int data)
        {           
            // Only bit 0 counts: 0x81 is On and 0x80 is Off.
            bool bit = ((data >> 0) & 1) != 0;

            if (!bit)
            {
                return ProgrammingMode.Off;
            }

            return ProgrammingMode.On;
        }


        /// <summary>
        /// Examples: 0x80 becomes 0x81, 0x01 becomes 0x00, and 0x02 becomes 0x03. Bit 7 ends up 1
        /// exactly when bits 0–6 hold an odd number of ones; its previous value is overwritten.
        /// </summary>
        public byte[] InverseMode(int mode)
        {
            // compute the inverse of bit 0 (in a 0/1 value)
            int bit0On = ((mode & (1 << 0)) == 0) ? 1 : 0;

            // set bit 0 according to bit0On, keeping the value of other bits
            mode ^= (-bit0On ^ mode) & (1 << 0);

            var data = new[] { (byte)mode}.Reverse().ToArray();

            // we want to have an odd parity bit
            var odd = new BitArray(data);
            var i = 0;
            // Bit 7 is left out of the count because it is the bit being computed.
            for (var bitCount = 0; bitCount < 7; bitCount++)
            {
                if (odd[bitCount]) i++;
            }

            odd[7] = i % 2 == 1;

            odd.CopyTo(data, 0);

            return data;
        }
    }
}
