using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement.Exception;
using Xunit;

namespace JaldeMex.Tests.ProxyManagement
{
    public class ProxyManagementProxyManagerTests
    {
        /// <summary>
        /// A one-shot HTTP proxy on the loopback that answers every request with the given status
        /// and records the request line it got.
        /// </summary>
        private sealed class ProxyManagementFakeProxy
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public string RequestLine;
            public Uri Address;

            public ProxyManagementFakeProxy(int status)
            {
                listener.Start();
                Address = new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
                Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        StringBuilder head = new StringBuilder();
                        byte[] buffer = new byte[4096];
                        while (!head.ToString().Contains("\r\n\r\n"))
                        {
                            int n = stream.Read(buffer, 0, buffer.Length);
                            if (n == 0) break;
                            head.Append(Encoding.ASCII.GetString(buffer, 0, n));
                        }
                        RequestLine = head.ToString().Split("\r\n")[0];
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " X\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(answer, 0, answer.Length);
                    }
                    listener.Stop();
                });
            }
        }

        [ServiceContract]
        public interface IProxyManagementPing
        {
            [OperationContract]
            string Ping();
        }

        private sealed class ProxyManagementPingClient : ClientBase<IProxyManagementPing>
        {
            public ProxyManagementPingClient(Uri address) : base(new BasicHttpBinding(), new EndpointAddress(address)) { }

            public string Ping() { return Channel.Ping(); }
        }

        /// <summary>
        /// An HTTP proxy on the loopback that asks for Basic credentials: it lets the probe through,
        /// answers 407 to a call without a Proxy-Authorization header, and answers a call with one
        /// with a SOAP reply holding "pong".
        /// </summary>
        private sealed class ProxyManagementAuthenticatingProxy
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public string Authorization;
            public Uri Address;

            public ProxyManagementAuthenticatingProxy()
            {
                listener.Start();
                Address = new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
                Task.Run(() =>
                {
                    while (Authorization == null)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StringBuilder head = new StringBuilder();
                            byte[] buffer = new byte[4096];
                            while (!head.ToString().Contains("\r\n\r\n"))
                            {
                                int n = stream.Read(buffer, 0, buffer.Length);
                                if (n == 0) break;
                                head.Append(Encoding.ASCII.GetString(buffer, 0, n));
                            }
                            string request = head.ToString();
                            string body = "";
                            string answer = "HTTP/1.1 407 X\r\nProxy-Authenticate: Basic realm=\"p\"\r\n";
                            if (request.StartsWith("OPTIONS"))
                            {
                                answer = "HTTP/1.1 200 OK\r\n";
                            }
                            else if (request.Contains("Proxy-Authorization: "))
                            {
                                Authorization = request.Split("Proxy-Authorization: ")[1].Split("\r\n")[0];
                                body = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><PingResponse xmlns=\"http://tempuri.org/\"><PingResult>pong</PingResult></PingResponse></s:Body></s:Envelope>";
                                answer = "HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\n";
                            }
                            byte[] bytes = Encoding.ASCII.GetBytes(answer + "Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                    listener.Stop();
                });
            }
        }

        private static StrategyParameters Specific(Uri host, string user)
        {
            ProxyAccessDescriptor access = new ProxyAccessDescriptor();
            access.Host = host;
            access.SetCredentials(new NetworkCredential(user, "secret"));
            StrategyParameters parameters = new StrategyParameters();
            parameters.Verbose = VerboseLevel.Silent;
            parameters.CustomSettings = new ProxySettings { Method = ProxyMethod.SpecificProxy, ManualProxyParameters = access };
            return parameters;
        }

        [Fact]
        public void ConfigureProxy_SpecificProxy_ProbesThroughProxyAndSplitsDomain()
        {
            ProxyManagementFakeProxy proxy = new ProxyManagementFakeProxy(200);
            WebRequest request = WebRequest.Create("http://destination.invalid/page");

            ProxyManager.ConfigureProxy(request, Specific(proxy.Address, "CORP\\jdoe"));

            WebProxy configured = Assert.IsType<WebProxy>(request.Proxy);
            Assert.Equal(proxy.Address, configured.Address);
            NetworkCredential sent = (NetworkCredential)configured.Credentials;
            Assert.Equal("jdoe", sent.UserName);
            Assert.Equal("CORP", sent.Domain);
            Assert.StartsWith("OPTIONS http://destination.invalid/page", proxy.RequestLine);
        }

        [Fact]
        public void ConfigureProxy_WcfClient_CallsThroughTheProxyWithItsCredentials()
        {
            ProxyManagementAuthenticatingProxy proxy = new ProxyManagementAuthenticatingProxy();
            ProxyManagementPingClient client = new ProxyManagementPingClient(new Uri("http://destination.invalid/ping"));

            ProxyManager.ConfigureProxy(client, Specific(proxy.Address, "jdoe"));

            Assert.Equal("pong", client.Ping());
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("jdoe:secret")), proxy.Authorization);
        }

        [Fact]
        public void ConfigureProxy_ProxyAnswers407_ThrowsWrongCredentials()
        {
            ProxyManagementFakeProxy proxy = new ProxyManagementFakeProxy(407);

            Assert.Throws<WrongCredentialsException>(() =>
                ProxyManager.ConfigureProxy(new Uri("http://destination.invalid/"), Specific(proxy.Address, "user@corp")));
        }

        [Fact]
        public void ConfigureProxy_ProxyOtherStatus_IsStillWorking()
        {
            ProxyManagementFakeProxy proxy = new ProxyManagementFakeProxy(404);

            WebProxy configured = ProxyManager.ConfigureProxy(new Uri("http://destination.invalid/"), Specific(proxy.Address, "user@corp"));

            Assert.Equal("corp", ((NetworkCredential)configured.Credentials).Domain);
        }

        [Fact]
        public void ConfigureProxy_UnreachableOrMissingProxy_ThrowsWrongProxy()
        {
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            Uri address = new Uri("http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/");
            closed.Stop();

            Assert.Throws<WrongProxyException>(() =>
                ProxyManager.ConfigureProxy(new Uri("http://destination.invalid/"), Specific(address, "u")));

            StrategyParameters noHost = Specific(address, "u");
            noHost.CustomSettings.ManualProxyParameters = null;
            Assert.Throws<WrongProxyException>(() => ProxyManager.ConfigureProxy(new Uri("http://destination.invalid/"), noHost));
        }

        [Fact]
        public void ConfigureProxy_NoProxy_ReturnsNull()
        {
            StrategyParameters parameters = new StrategyParameters();
            parameters.CustomSettings = new ProxySettings { Method = ProxyMethod.NoProxy };

            Assert.Null(ProxyManager.ConfigureProxy(new Uri("http://destination.invalid/"), parameters));
        }

        [Fact]
        public void ShareProxySettings_ThenGetShared_ReturnsSameMethod()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Proxy\Settings\Subfolder", "ProxySettings.txt");
            byte[] saved = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try
            {
                ProxyManager.ShareProxySettings(new ProxySettings { Method = ProxyMethod.NoProxy });
                Assert.Equal(ProxyMethod.NoProxy, ProxyManager.GetSharedProxySettings().Method);

                ProxyManager.ShareProxySettings(new ProxySettings { Method = ProxyMethod.Environment });
                ProxySettings read = ProxyManager.GetSharedProxySettings();
                Assert.Equal(ProxyMethod.Environment, read.Method);
                Assert.Null(read.ManualProxyParameters);
            }
            finally
            {
                if (saved != null) File.WriteAllBytes(file, saved); else File.Delete(file);
            }
        }
    }
}
