// Stand-in for System.Messaging's MessageQueue (MSMQ is not served): a local queue kept on disk.
// A path such as ".\Private$\Name" is the folder <root>/Private$/Name, where <root> is the
// MSMQ_STANDIN_ROOT environment variable, else "msmq" under the temporary folder. Each sent
// message is one file; Receive takes the oldest one and removes it.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace System.Messaging
{
    public class MessageQueue : IDisposable
    {
        private static long sequence;

        private readonly string folder;

        public MessageQueue(string path)
        {
            if (!Exists(path))
            {
                throw new MessageQueueException("The queue does not exist: " + path);
            }

            this.folder = FolderOf(path);
        }

        public IMessageFormatter Formatter { get; set; }

        public static bool Exists(string path)
        {
            return Directory.Exists(FolderOf(path));
        }

        public static MessageQueue Create(string path)
        {
            if (Exists(path))
            {
                throw new MessageQueueException("The queue already exists: " + path);
            }

            Directory.CreateDirectory(FolderOf(path));
            return new MessageQueue(path);
        }

        public void Send(object obj)
        {
            Message message = new Message(obj, this.Formatter ?? new XmlMessageFormatter());
            string name = string.Format("{0:D20}_{1:D10}_{2}", DateTime.UtcNow.Ticks, Interlocked.Increment(ref sequence), Guid.NewGuid().ToString("N"));
            string temporary = System.IO.Path.Combine(this.folder, name + ".tmp");
            using (FileStream file = File.Create(temporary))
            {
                message.Formatter.Write(message, file);
            }

            File.Move(temporary, System.IO.Path.Combine(this.folder, name + ".msg"));
        }

        public Message Receive()
        {
            return this.Receive(TimeSpan.MaxValue);
        }

        /// <summary>
        /// Takes the oldest message, waiting for one up to the timeout; throws MessageQueueException on timeout.
        /// </summary>
        public Message Receive(TimeSpan timeout)
        {
            DateTime end = timeout == TimeSpan.MaxValue ? DateTime.MaxValue : DateTime.UtcNow + timeout;
            while (true)
            {
                foreach (string file in Directory.GetFiles(this.folder, "*.msg").OrderBy(e => e, StringComparer.Ordinal))
                {
                    string claimed = file + "." + Guid.NewGuid().ToString("N");
                    try
                    {
                        File.Move(file, claimed);
                    }
                    catch (IOException)
                    {
                        continue;
                    }

                    Message message = new Message { Formatter = this.Formatter ?? new XmlMessageFormatter() };
                    message.BodyStream = new MemoryStream(File.ReadAllBytes(claimed));
                    File.Delete(claimed);
                    return message;
                }

                if (DateTime.UtcNow >= end)
                {
                    throw new MessageQueueException("Timeout for the requested operation has expired.");
                }

                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
        }

        private static string FolderOf(string path)
        {
            string root = Environment.GetEnvironmentVariable("MSMQ_STANDIN_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "msmq");
            }

            string[] parts = path.Split('\\').Where(e => e.Length > 0 && e != ".").ToArray();
            return System.IO.Path.Combine(new[] { root }.Concat(parts).ToArray());
        }
    }
}
