/*
 * Wraps the generated Client for device calls: configuration, date and time, hostname, admin
 * password, info, reboot and firmware. Each method writes one Info entry through the static NLog
 * logger and then forwards to the matching Client method. Most methods return the client's task
 * without awaiting it, so the entry marks when a request starts, not whether it succeeded. The
 * firmware upload overloads wrap their input in a stream and await the upload. Installing is a
 * separate call with no arguments, and nothing here ties it to an earlier upload.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using NSwagg;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around device commands
    /// </summary>
    public class DeviceApi
    {
        /// <summary>
        /// Set once in the constructor and shared by every method. There is no null check, so a
        /// null client fails only on the first call.
        /// </summary>
        private readonly Client _client;

        public DeviceApi(Client client)
        {
            _client = client;
        }

        public Task<DeviceConfigAPI> DeviceConfigApiGetAsync()
        {
            logger.Info($"DeviceApi.DeviceConfigApiGetAsync()");

            return _client.Device_config_api_getAsync();
        }


        public Task DeviceConfigApiSetAsync(DeviceConfigAPI config)
        {
            logger.Info($"DeviceApi.DeviceConfigApiSetAsync(config)");

            return _client.Device_config_api_setAsync(config);
        }


        public Task<DeviceConfigGeneral> DeviceConfigGeneralGetAsync()
        {
            logger.Info($"DeviceApi.DeviceConfigGeneralGetAsync()");

            return _client.Device_config_general_getAsync();
        }


        public Task DeviceConfigGeneralSetAsync(DeviceConfigGeneral config)
        {
            logger.Info($"DeviceApi.DeviceConfigGeneralSetAsync(config)");

            return _client.Device_config_general_setAsync(config);
        }


        public Task<DeviceDateTime> DeviceDatetimeGetAsync()
        {
            logger.Info($"DeviceApi.DeviceDatetimeGetAsync()");

            return _client.Device_datetime_getAsync();
        }


        public Task<DeviceDateTime> DeviceDatetimeSetAsync(DeviceDateTime settings)
        {
            logger.Info($"DeviceApi.DeviceDatetimeSetAsync(settings)");

            return _client.Device_datetime_setAsync(settings);
        }


        public Task DeviceHostnameAsync(string hostname)
        {
            logger.Info($"DeviceApi.DeviceHostnameAsync(hostname = \"{hostname}\")");

            return _client.Device_hostnameAsync(hostname);
        }


        public Task DeviceUserAdminPatch(string currentPassword, string newPassword)
        {
            // Both passwords are logged as asterisks, while the hostname above is logged verbatim.
            logger.Info($"DeviceApi.DeviceUserAdminPatch(currentPassword = \"***\", newPassword = \"***\")");
            // The client gets the new password first and the current one second, the reverse of
            // this method's parameter order. Keep this mapping when either signature changes.
            return _client.Device_user_admin_patchAsync(newPassword, currentPassword);
        }


        public Task<DeviceInfo> DeviceInfoAsync()
        {
            logger.Info($"DeviceApi.DeviceInfoAsync()");

            return _client.Device_infoAsync();
        }


        public Task DeviceRebootAsync()
        {
            logger.Info($"DeviceApi.DeviceRebootAsync()");

            return _client.Device_rebootAsync();
        }


        /// <summary>
        /// Upload Firmware Image on the device for Update.
        /// actual work is performed in Device_firmware_upgradeAsync().
        /// </summary>
        /// <param name="fileData">Byte buffer holding the firmware update file</param>
        /// <param name="fileName">Filename to use for transferring the firmware update</param>
        public async Task DeviceFirmwarePutAsync(byte[] fileData, string fileName)
        {
            // Reading fileData.Length makes a null buffer throw here, before any request is sent.
            logger.Info($"DeviceApi.DeviceFirmwarePutAsync(fileData.Length = {fileData.Length}, fileName = \"{fileName}\")");

            // The MemoryStream reads over the caller's array and is disposed only after the
            // awaited upload. Returning the task without awaiting it would close the stream too
            // early.
            using (var memory = new MemoryStream(fileData))
            {
                // Path.GetFileName drops any directory part, so "fw/image.bin" is sent as
                // "image.bin".
                var file = new FileParameter(memory, Path.GetFileName(fileName));
                await _client.Device_firmware_putAsync(file);
            }
        }

        /// <summary>
        /// Upload Firmware Image on the device for Update.
        /// actual work is performed in Device_firmware_upgradeAsync().
        /// </summary>
        /// <param name="fileName">absolute path to a local binary to transfer</param>
        public async Task DeviceFirmwarePutAsync(string fileName)
        {
            logger.Info($"DeviceApi.DeviceFirmwarePutAsync(fileName = \"{fileName}\")");

            // File.OpenRead throws for a missing or unreadable path before any request is made.
            // The file stays open until the upload completes.
            using (var fileStream = System.IO.File.OpenRead(fileName))
            {
                var file = new FileParameter(fileStream, Path.GetFileName(fileName));
                await _client.Device_firmware_putAsync(file);
            }
        }

        /// <summary>
        /// Triggers the installation of a given firmware
        /// </summary>
        public async Task DeviceFirmwareUpgrade()
        {
            logger.Info($"DeviceApi.DeviceFirmwareUpgrade()");
            // Passes no image or name, so which firmware gets installed is up to the device, not
            // this call.
            await _client.Device_firmware_upgradeAsync();
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
