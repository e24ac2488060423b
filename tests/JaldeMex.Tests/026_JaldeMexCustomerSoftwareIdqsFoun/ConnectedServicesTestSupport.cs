namespace JaldeMex.Tests.ConnectedServices
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Xml;
    using JaldeMex.CustomerSoftware.LANVELIN.XmlToEacConverterWrapper;

    /// <summary>
    /// Helpers of the connected-services back-end tests: settings of a back end set in memory, the
    /// XML-to-EAC wrapper put in its stub mode, and a one-mail SMTP server on 127.0.0.1.
    /// </summary>
    internal static class ConnectedServicesTestSupport
    {
        public static void SetSetting(Assembly backEnd, string name, object value)
        {
            Type settingsType = Array.Find(backEnd.GetTypes(), t => t.FullName.EndsWith(".Properties.Settings", StringComparison.Ordinal));
            ((SettingsBase)settingsType.GetProperty("Default").GetValue(null))[name] = value;
        }

        /// <summary>Sets the wrapper's StubMode and gives back the shipped config text to restore.</summary>
        public static string SetWrapperStubMode()
        {
            string configPath = typeof(Wrapper).Assembly.Location + ".config";
            string shipped = File.ReadAllText(configPath);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(shipped);
            doc.SelectSingleNode("/configuration/applicationSettings/*/setting[@name='StubMode']/value").InnerText = "True";
            doc.Save(configPath);
            return shipped;
        }

        public static void RestoreWrapperConfig(string shipped)
        {
            File.WriteAllText(typeof(Wrapper).Assembly.Location + ".config", shipped);
        }

        public static string WriteScript(string path, string body)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\n" + body);
            File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            return path;
        }

        /// <summary>Accepts one mail on 127.0.0.1; the task gives the decoded message text.</summary>
        public static Task<string> ReceiveOneMail(out int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
                using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    StringBuilder data = new StringBuilder();
                    writer.WriteLine("220 localhost");
                    string line;
                    bool inData = false;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (inData)
                        {
                            if (line == ".")
                            {
                                inData = false;
                                writer.WriteLine("250 OK");
                            }
                            else
                            {
                                data.Append(line).Append('\n');
                            }
                        }
                        else if (line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                        {
                            inData = true;
                            writer.WriteLine("354 Go ahead");
                        }
                        else if (line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                        {
                            writer.WriteLine("221 Bye");
                            break;
                        }
                        else
                        {
                            writer.WriteLine("250 OK");
                        }
                    }

                    listener.Stop();
                    return Decode(data.ToString());
                }
            });
        }

        private static string Decode(string mail)
        {
            int bodyStart = mail.IndexOf("\n\n", StringComparison.Ordinal);
            string headers = mail.Substring(0, bodyStart);
            string body = mail.Substring(bodyStart + 2);
            if (headers.Contains("Content-Transfer-Encoding: base64"))
            {
                body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", string.Empty)));
            }
            else if (headers.Contains("Content-Transfer-Encoding: quoted-printable"))
            {
                body = Regex.Replace(body.Replace("=\n", string.Empty), "(=[0-9A-F]{2})+", m => Encoding.UTF8.GetString(Array.ConvertAll(m.Value.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries), h => Convert.ToByte(h, 16))));
            }

            return headers + "\n\n" + body;
        }
    }
}
