using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using Xunit;

namespace JaldeMex.Tests.Registration
{
    /// <summary>
    /// The key validation notice goes through the proxy that 013 chose for the registration site. The
    /// process-wide default proxy is pointed at a closed port for the test (ProcessEnvironment runs alone).
    /// </summary>
    [Collection("ProcessEnvironment")]
    public class RegistrationValidationRequestProxyTests
    {
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static string ReadSendValidationFlag()
        {
            try
            {
                return RegistrationStorageAccess.ReadValue(RegistrationStorageAccess.SendValidationToServerParameterName);
            }
            catch (Exception)
            {
                return null; // being written
            }
        }

        [Fact]
        public void SendValidationInformation_UsesTheProxyTheManagerChose()
        {
            string directory = Path.Combine(Path.GetTempPath(), "t051p_" + Guid.NewGuid().ToString("N"));
            string site = "http://127.0.0.1:" + FreePort() + "/Registration/";
            IWebProxy previous = WebRequest.DefaultWebProxy;
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(site);
                listener.Start();
                Task<string> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] answer = Encoding.ASCII.GetBytes("SUCCESS");
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                    return context.Request.Url.Query;
                });
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + FreePort() + "/");
                try
                {
                    ActivationService service = new ActivationService("42", 0, "en", "1.0", directory);
                    service.RegistrationService.KeyValidationWebsiteGet = new Uri(site + "KeyValidation.aspx");

                    service.SendValidationInformation(false, "KEY1");

                    // The destination needs no proxy (013 answers null: direct), so the notice reaches the site.
                    Assert.True(received.Wait(10000), "the validation notice did not reach the registration site");
                    Assert.Contains("key=KEY1", received.Result);
                    Assert.Contains("validate=False", received.Result);
                    // The site's SUCCESS clears the flag that would send the notice again.
                    Assert.True(SpinWait.SpinUntil(() => "False" == ReadSendValidationFlag(), 10000));
                }
                finally
                {
                    WebRequest.DefaultWebProxy = previous;
                    if (Directory.Exists(directory))
                        Directory.Delete(directory, true);
                }
            }
        }
    }
}
