namespace JaldeMex.Tests.NSwaggClient
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading.Tasks;
    using global::NSwagg;
    using global::NSwagg.Api;
    using Newtonsoft.Json.Linq;
    using Xunit;

    /// <summary>
    /// A gateway on 127.0.0.1 that answers one request with a given status and body and keeps what
    /// it was sent.
    /// </summary>
    internal sealed class NSwaggGateway : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Task serving;

        public NSwaggGateway(string answer, int status = 200)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/api/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            serving = Task.Run(async () =>
            {
                HttpListenerContext context = await listener.GetContextAsync();
                Method = context.Request.HttpMethod;
                Path = context.Request.Url.PathAndQuery;
                Body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.StatusCode = status;
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            });
            Client = new Client(BaseUrl, new HttpClient());
        }

        public string BaseUrl { get; }

        public Client Client { get; }

        public string Method { get; private set; }

        public string Path { get; private set; }

        public string Body { get; private set; }

        public void Dispose()
        {
            serving.Wait(5000);
            listener.Stop();
        }
    }

    public class NSwaggApiTests
    {
        [Fact]
        public async Task NSwaggDeviceDatetimeGetReadsTheGatewayEnumNames()
        {
            using (var gateway = new NSwaggGateway("{\"timezone\":\"Africa/Addis Ababa\",\"firstday\":\"mon\"}"))
            {
                DeviceDateTime dateTime = await new DeviceApi(gateway.Client).DeviceDatetimeGetAsync();

                Assert.Equal("GET /api/device/datetime", gateway.Method + " " + gateway.Path);
                Assert.Equal(DeviceDateTimeTimezone.Africa_Addis_Ababa, dateTime.Timezone);
                Assert.Equal(DeviceDateTimeFirstday.Mon, dateTime.Firstday);
            }
        }

        [Fact]
        public async Task NSwaggDeviceConfigGeneralSetWritesTheGatewayEnumNames()
        {
            using (var gateway = new NSwaggGateway(string.Empty))
            {
                await new DeviceApi(gateway.Client).DeviceConfigGeneralSetAsync(new DeviceConfigGeneral { Language = DeviceConfigGeneralLanguage.German, Logpolicy = DeviceConfigGeneralLogpolicy.Drop });

                Assert.Equal("PUT", gateway.Method);
                Assert.Equal("{\"language\":\"german\",\"logpolicy\":\"drop\"}", gateway.Body);
            }
        }

        [Fact]
        public async Task NSwaggDeviceUserAdminPatchKeepsEachPasswordInItsField()
        {
            using (var gateway = new NSwaggGateway(string.Empty))
            {
                await new DeviceApi(gateway.Client).DeviceUserAdminPatch("old", "new");

                JObject body = JObject.Parse(gateway.Body);
                Assert.Equal("PATCH", gateway.Method);
                Assert.Equal("old", (string)body["current_password"]);
                Assert.Equal("new", (string)body["new_password"]);
            }
        }

        [Fact]
        public async Task NSwaggDeviceFirmwarePutSendsTheBareFileName()
        {
            using (var gateway = new NSwaggGateway(string.Empty))
            {
                await new DeviceApi(gateway.Client).DeviceFirmwarePutAsync(Encoding.ASCII.GetBytes("FIRMWARE"), "/fw/image.bin");

                Assert.Equal("PUT /api/device/firmware", gateway.Method + " " + gateway.Path);
                Assert.Contains("filename=image.bin", gateway.Body);
                Assert.DoesNotContain("/fw/", gateway.Body);
                Assert.Contains("FIRMWARE", gateway.Body);
            }
        }

        [Fact]
        public async Task NSwaggKnxGrpsListAsksForTheManagedTagOnly()
        {
            using (var gateway = new NSwaggGateway("[{\"alias\":\"light\",\"address\":\"1/1/1\"}]"))
            {
                ICollection<KnxGrpObjCreate> objects = await new KnxApi(gateway.Client).KnxGrpsListAsync();

                Assert.Equal("/api/knx/grps?tags=managed_by_econfigure", gateway.Path);
                Assert.Equal("1/1/1", objects.Single().Address);
            }
        }

        [Fact]
        public async Task NSwaggModbusDevicePatchPutsTheIdInThePath()
        {
            using (var gateway = new NSwaggGateway(string.Empty))
            {
                await new ModbusApi(gateway.Client).ModbusDevicePatchAsync(new ModbusDevice { Name = "meter", Profile = "p1" }, 7);

                Assert.Equal("PATCH /api/modbus/device/7", gateway.Method + " " + gateway.Path);
                Assert.Equal("p1", (string)JObject.Parse(gateway.Body)["profile"]);
            }
        }

        [Fact]
        public async Task NSwaggUserGetAsksForTheIdAndFailsOnAnErrorStatus()
        {
            using (var gateway = new NSwaggGateway("{\"id\":5,\"name\":\"admin\"}"))
            {
                User user = await new UsersApi(gateway.Client).UserGetAsync(5);

                Assert.Equal("GET /api/user/5", gateway.Method + " " + gateway.Path);
                Assert.Equal("admin", user.Name);
            }

            using (var gateway = new NSwaggGateway("{}", 404))
            {
                await Assert.ThrowsAsync<HttpRequestException>(() => new UsersApi(gateway.Client).UserGetAsync(6));
            }
        }
    }
}
