/*
 * Forwards Modbus calls to the generated Client after an Info log entry. The calls list devices
 * and profiles, create, patch and delete a device by numeric id, and read or write the RTU
 * settings. No method checks its arguments or changes the result; each returns the client's task
 * as it is.
 */
using NSwagg;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around Modbus commands
    /// </summary>
    public class ModbusApi
    {
        private readonly Client _client;

        public ModbusApi(Client client)
        {
            _client = client;
        }


        public Task<ICollection<ModbusDevice>> ModbusDevicesListAsync()
        {
            logger.Info($"ModbusApi.ModbusDevicesListAsync()");

            return _client.Modbus_devices_listAsync();
        }


        /// <summary>
        /// Post and patch below take the same device and id pair. Only the id is logged, not the
        /// device contents.
        /// </summary>
        public Task ModbusDevicePostAsync(ModbusDevice device, int id)
        {
            logger.Info($"ModbusApi.ModbusDevicePostAsync(device, id = {id})");

            return _client.Modbus_device_postAsync(device, id);
        }


        public Task ModbusDevicePatchAsync(ModbusDevice device, int id)
        {
            logger.Info($"ModbusApi.ModbusDevicePatchAsync(device, id = {id})");

            return _client.Modbus_device_patchAsync(device, id);
        }


        /// <summary>
        /// The id goes into the log line, so each deletion can be traced to a device id.
        /// </summary>
        public Task ModbusDeviceDelAsync(int id)
        {
            logger.Info($"ModbusApi.ModbusDeviceDelAsync(id = {id})");

            return _client.Modbus_device_delAsync(id);
        }


        public Task<ICollection<ModbusProfile>> ModbusProfilesListAsync()
        {
            logger.Info($"ModbusApi.ModbusProfilesListAsync()");

            return _client.Modbus_profiles_listAsync();
        }


        public Task<ModbusRtuSettings> ModbusRtuGetAsync()
        {
            logger.Info($"ModbusApi.ModbusRtuGetAsync()");

            return _client.Modbus_rtu_getAsync();
        }


        /// <summary>
        /// The settings object is passed through untouched and is not logged.
        /// </summary>
        public Task ModbusRtuSetAsync(ModbusRtuSettings settings)
        {
            logger.Info($"ModbusApi.ModbusRtuSetAsync(settings)");

            return _client.Modbus_rtu_setAsync(settings);
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
