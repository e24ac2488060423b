using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace NSwagg
{
    /// <summary>
    /// REST client of the gateway: each call sends one request, as JSON, to a path under BaseUrl
    /// and reads the JSON answer. An answer other than 2xx throws HttpRequestException.
    /// </summary>
    [GeneratedCode("NSwag", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class Client
    {
        private static readonly HttpMethod Patch = new HttpMethod("PATCH");

        private readonly HttpClient _httpClient;

        public Client(string baseUrl, HttpClient httpClient)
        {
            BaseUrl = baseUrl;
            _httpClient = httpClient;
        }

        public string BaseUrl { get; set; }

        public Task<DeviceConfigAPI> Device_config_api_getAsync() => SendAsync<DeviceConfigAPI>(HttpMethod.Get, "device/config/api");

        public Task Device_config_api_setAsync(DeviceConfigAPI config) => SendAsync(HttpMethod.Put, "device/config/api", config);

        public Task<DeviceConfigGeneral> Device_config_general_getAsync() => SendAsync<DeviceConfigGeneral>(HttpMethod.Get, "device/config/general");

        public Task Device_config_general_setAsync(DeviceConfigGeneral config) => SendAsync(HttpMethod.Put, "device/config/general", config);

        public Task<DeviceDateTime> Device_datetime_getAsync() => SendAsync<DeviceDateTime>(HttpMethod.Get, "device/datetime");

        public Task<DeviceDateTime> Device_datetime_setAsync(DeviceDateTime settings) => SendAsync<DeviceDateTime>(HttpMethod.Put, "device/datetime", settings);

        public Task Device_hostnameAsync(string hostname) => SendAsync(HttpMethod.Put, "device/hostname", new { hostname });

        public Task Device_user_admin_patchAsync(string new_password, string current_password) => SendAsync(Patch, "device/user/admin", new { new_password, current_password });

        public Task<DeviceInfo> Device_infoAsync() => SendAsync<DeviceInfo>(HttpMethod.Get, "device/info");

        public Task Device_rebootAsync() => SendAsync(HttpMethod.Post, "device/reboot", null);

        public Task Device_firmware_putAsync(FileParameter file)
        {
            var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(file.Data);
            fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/octet-stream");
            content.Add(fileContent, "file", file.FileName);
            return SendAsync<object>(HttpMethod.Put, "device/firmware", content);
        }

        public Task Device_firmware_upgradeAsync() => SendAsync(HttpMethod.Post, "device/firmware/upgrade", null);

        public Task<KnxConnectionSettings> Knx_connection_getAsync() => SendAsync<KnxConnectionSettings>(HttpMethod.Get, "knx/connection");

        public Task Knx_connection_setAsync(KnxConnectionSettings settings) => SendAsync(HttpMethod.Put, "knx/connection", settings);

        public Task Knx_grp_putAsync(KnxGrpObjCreate data, string alias) => SendAsync(HttpMethod.Put, "knx/grp/" + Uri.EscapeDataString(alias), data);

        public Task Knx_grp_postAsync(KnxGrpObjCreate data) => SendAsync(HttpMethod.Post, "knx/grp", data);

        public Task Knx_grp_delAsync(string alias) => SendAsync(HttpMethod.Delete, "knx/grp/" + Uri.EscapeDataString(alias), null);

        public Task<ICollection<KnxGrpObjCreate>> Knx_grps_listAsync(IEnumerable<string> tags = null)
        {
            string query = tags == null ? string.Empty : "?" + string.Join("&", tags.Select(t => "tags=" + Uri.EscapeDataString(t)));
            return SendAsync<ICollection<KnxGrpObjCreate>>(HttpMethod.Get, "knx/grps" + query);
        }

        public Task<ICollection<KnxGrpSimpleResult>> Knx_grps_saveAsync(IEnumerable<KnxGrpObjCreate> objects) => SendAsync<ICollection<KnxGrpSimpleResult>>(HttpMethod.Post, "knx/grps", objects);

        public Task<ICollection<ModbusDevice>> Modbus_devices_listAsync() => SendAsync<ICollection<ModbusDevice>>(HttpMethod.Get, "modbus/devices");

        public Task Modbus_device_postAsync(ModbusDevice device, int id) => SendAsync(HttpMethod.Post, "modbus/device/" + id, device);

        public Task Modbus_device_patchAsync(ModbusDevice device, int id) => SendAsync(Patch, "modbus/device/" + id, device);

        public Task Modbus_device_delAsync(int id) => SendAsync(HttpMethod.Delete, "modbus/device/" + id, null);

        public Task<ICollection<ModbusProfile>> Modbus_profiles_listAsync() => SendAsync<ICollection<ModbusProfile>>(HttpMethod.Get, "modbus/profiles");

        public Task<ModbusRtuSettings> Modbus_rtu_getAsync() => SendAsync<ModbusRtuSettings>(HttpMethod.Get, "modbus/rtu");

        public Task Modbus_rtu_setAsync(ModbusRtuSettings settings) => SendAsync(HttpMethod.Put, "modbus/rtu", settings);

        public Task<NetworkLanSettings> Network_lan_getAsync() => SendAsync<NetworkLanSettings>(HttpMethod.Get, "network/lan");

        public Task Network_lan_setAsync(NetworkLanSettings settings) => SendAsync(HttpMethod.Put, "network/lan", settings);

        public Task<ICollection<Holiday>> Scheduler_holiday_listAsync() => SendAsync<ICollection<Holiday>>(HttpMethod.Get, "scheduler/holidays");

        public Task<ICollection<Scheduler>> Scheduler_listAsync() => SendAsync<ICollection<Scheduler>>(HttpMethod.Get, "schedulers");

        public Task Scheduler_postAsync(Scheduler scheduler) => SendAsync(HttpMethod.Post, "scheduler", scheduler);

        public Task Scheduler_delAsync(int id) => SendAsync(HttpMethod.Delete, "scheduler/" + id, null);

        public Task<ICollection<App>> Apps_getAsync() => SendAsync<ICollection<App>>(HttpMethod.Get, "apps");

        public Task<TouchAppConfig> Apps_touch_config_getAsync() => SendAsync<TouchAppConfig>(HttpMethod.Get, "apps/touch/config");

        public Task Apps_touch_config_putAsync(TouchAppConfig config) => SendAsync(HttpMethod.Put, "apps/touch/config", config);

        public Task<ICollection<Trend>> Trend_listAsync() => SendAsync<ICollection<Trend>>(HttpMethod.Get, "trends");

        public Task<ICollection<User>> User_listAsync() => SendAsync<ICollection<User>>(HttpMethod.Get, "users");

        public Task User_postAsync(User user) => SendAsync(HttpMethod.Post, "user", user);

        public Task<User> User_getAsync(int id) => SendAsync<User>(HttpMethod.Get, "user/" + id);

        public Task User_patchAsync(User user, int id) => SendAsync(Patch, "user/" + id, user);

        public Task User_delAsync(int id) => SendAsync(HttpMethod.Delete, "user/" + id, null);

        public Task<ICollection<VisBuilding>> Visualization_building_listAsync() => SendAsync<ICollection<VisBuilding>>(HttpMethod.Get, "visualization/buildings");

        public Task<ICollection<VisFloor>> Visualization_floor_listAsync() => SendAsync<ICollection<VisFloor>>(HttpMethod.Get, "visualization/floors");

        private Task SendAsync(HttpMethod method, string path, object body) => SendAsync<object>(method, path, body);

        private async Task<T> SendAsync<T>(HttpMethod method, string path, object body = null)
        {
            using (var request = new HttpRequestMessage(method, BaseUrl.TrimEnd('/') + "/" + path))
            {
                if (body is HttpContent content)
                {
                    request.Content = content;
                }
                else if (body != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                }

                request.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));

                using (HttpResponseMessage response = await _httpClient.SendAsync(request).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    string json = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
                }
            }
        }
    }
}
