// Stand-in for System.Messaging's Message (MSMQ is not served): a body and the formatter that reads and writes it.
using System.IO;

namespace System.Messaging
{
    public class Message
    {
        private object body;

        public Message()
        {
        }

        public Message(object body, IMessageFormatter formatter)
        {
            this.body = body;
            this.Formatter = formatter;
        }

        public IMessageFormatter Formatter { get; set; }

        public Stream BodyStream { get; set; }

        public object Body
        {
            get
            {
                if (this.body == null && this.BodyStream != null)
                {
                    this.body = this.Formatter.Read(this);
                }

                return this.body;
            }

            set
            {
                this.body = value;
            }
        }
    }
}
