namespace JaldeMex.Omega.Services.Standalone.Helper
{
    using System.Threading.Tasks;
    using Welsaria.Omega.Core.Configuration.Ets;
    using Welsaria.Omega.Core.Design;
    using Falcon = Knx.Falcon.Sdk;

    /// <summary>
    /// KNX address validation and device programming-mode and serial-number access.
    /// </summary>
    public interface IKnxHelper
    {
        bool IsValidIndividualAddress(string ia);
        bool IsValidLineAddress(string str);
        Task<ushort> PingAndGetMaskAsync(string address, IEtsRuntimeNetwork etsNetwork = null);
        Task<ProgrammingMode> GetProgrammingMode(string address, ushort mask = 0x0000, IEtsRuntimeNetwork etsNetwork = null);
        ProgrammingMode GetFalconProgrammingMode(Falcon.Device device);
        Task<int> SetProgrammingMode(string address, ProgrammingMode mode, ushort mask = 0x0000, IEtsRuntimeNetwork etsNetwork = null, int previousValue = -1);
        Task<byte[]> GetSerialNumber(string address, IEtsRuntimeNetwork etsNetwork = null);
        byte[] GetFalconSerialNumber(Falcon.Device device);
        bool GetIsMemoryMappedMask(ushort mask);
        ProgrammingMode ByteArrayToProgrammingMode(byte[] ba);
        byte[] InverseMode(int mode);
    }
}
