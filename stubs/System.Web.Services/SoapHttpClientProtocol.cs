// Stand-in for the .NET Framework XML web services client (System.Web.Services): a SOAP client
// that posts document/literal wrapped calls over HTTP and reads the single result back.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace System.Web.Services.Protocols
{
    public class SoapHttpClientProtocol : Component
    {
        private const string Soap11Namespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string Soap12Namespace = "http://www.w3.org/2003/05/soap-envelope";
        private readonly Dictionary<object, CancellationTokenSource> pending = new Dictionary<object, CancellationTokenSource>();

        public string Url { get; set; }

        public SoapProtocolVersion SoapVersion { get; set; }

        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Calls the web method named <paramref name="methodName"/> of this proxy class with the
        /// given arguments and returns its result as the only element of the array.
        /// </summary>
        protected object[] Invoke(string methodName, object[] parameters)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
            SoapDocumentMethodAttribute soap = (SoapDocumentMethodAttribute)Attribute.GetCustomAttribute(method, typeof(SoapDocumentMethodAttribute));
            bool soap12 = SoapVersion == SoapProtocolVersion.Soap12;
            string envelopeNamespace = soap12 ? Soap12Namespace : Soap11Namespace;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            if (Proxy != null)
            {
                request.Proxy = Proxy;
            }
            if (soap12)
            {
                request.ContentType = "application/soap+xml; charset=utf-8; action=\"" + soap.Action + "\"";
            }
            else
            {
                request.ContentType = "text/xml; charset=utf-8";
                request.Headers["SOAPAction"] = "\"" + soap.Action + "\"";
            }

            using (Stream stream = request.GetRequestStream())
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", envelopeNamespace);
                writer.WriteStartElement("soap", "Body", envelopeNamespace);
                writer.WriteStartElement(methodName, soap.RequestNamespace);
                ParameterInfo[] infos = method.GetParameters();
                for (int i = 0; i < infos.Length; i++)
                {
                    writer.WriteStartElement(infos[i].Name, soap.RequestNamespace);
                    WriteValue(writer, parameters[i]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            XmlDocument response = new XmlDocument();
            try
            {
                using (WebResponse webResponse = request.GetResponse())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    response.Load(stream);
                }
            }
            catch (WebException exception)
            {
                HttpWebResponse errorResponse = exception.Response as HttpWebResponse;
                if (errorResponse == null || errorResponse.StatusCode != HttpStatusCode.InternalServerError)
                {
                    throw;
                }
                using (Stream stream = errorResponse.GetResponseStream())
                {
                    response.Load(stream);
                }
            }

            XmlNamespaceManager names = new XmlNamespaceManager(response.NameTable);
            names.AddNamespace("soap", envelopeNamespace);
            XmlElement fault = (XmlElement)response.SelectSingleNode("/soap:Envelope/soap:Body/soap:Fault", names);
            if (fault != null)
            {
                throw new SoapException(fault.InnerText);
            }

            XmlElement body = (XmlElement)response.SelectSingleNode("/soap:Envelope/soap:Body", names);
            XmlElement wrapper = FirstElement(body);
            XmlElement result = wrapper == null ? null : FirstElement(wrapper);
            if (method.ReturnType == typeof(void))
            {
                return new object[0];
            }
            return new object[] { ReadValue(result, method.ReturnType) };
        }

        protected IAsyncResult BeginInvoke(string methodName, object[] parameters, AsyncCallback callback, object asyncState)
        {
            Task<object[]> task = Task.Factory.StartNew(state => Invoke(methodName, parameters), asyncState);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        protected object[] EndInvoke(IAsyncResult asyncResult)
        {
            return ((Task<object[]>)asyncResult).GetAwaiter().GetResult();
        }

        protected void InvokeAsync(string methodName, object[] parameters, SendOrPostCallback callback, object userState)
        {
            CancellationTokenSource cancellation = new CancellationTokenSource();
            if (userState != null)
            {
                lock (pending)
                {
                    pending[userState] = cancellation;
                }
            }
            AsyncOperation operation = AsyncOperationManager.CreateOperation(userState);
            Task.Run(() =>
            {
                object[] results = null;
                Exception error = null;
                try
                {
                    results = Invoke(methodName, parameters);
                }
                catch (Exception exception)
                {
                    error = exception;
                }
                if (userState != null)
                {
                    lock (pending)
                    {
                        pending.Remove(userState);
                    }
                }
                operation.PostOperationCompleted(callback, new InvokeCompletedEventArgs(results, error, cancellation.IsCancellationRequested, userState));
            });
        }

        /// <summary>Marks the call started with <paramref name="userState"/> as cancelled.</summary>
        public void CancelAsync(object userState)
        {
            lock (pending)
            {
                CancellationTokenSource cancellation;
                if (userState != null && pending.TryGetValue(userState, out cancellation))
                {
                    cancellation.Cancel();
                }
            }
        }

        private static XmlElement FirstElement(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement)
                {
                    return (XmlElement)child;
                }
            }
            return null;
        }

        private static void WriteValue(XmlWriter writer, object value)
        {
            if (value == null)
            {
                return;
            }
            if (value is byte[])
            {
                byte[] bytes = (byte[])value;
                writer.WriteBase64(bytes, 0, bytes.Length);
            }
            else if (value is bool)
            {
                writer.WriteString(XmlConvert.ToString((bool)value));
            }
            else
            {
                writer.WriteString(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        private static object ReadValue(XmlElement element, Type type)
        {
            if (element == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(byte[]))
            {
                return Convert.FromBase64String(element.InnerText);
            }
            if (type == typeof(bool))
            {
                return XmlConvert.ToBoolean(element.InnerText);
            }
            return Convert.ChangeType(element.InnerText, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
