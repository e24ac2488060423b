namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// One line of a converter's technical log: "CODE;argument;argument...". The first letter of the
    /// code gives the type (E error, W warning, I information).
    /// </summary>
    public class ToXmlStepLogMessage
    {
        public ToXmlStepLogMessage(string line)
        {
            string[] fields = line.Split(';');
            this.Code = fields[0].Trim();
            this.Arguments = new Collection<string>(fields.Skip(1).Where(e => e.Length > 0).ToList());
            switch (this.Code.Length == 0 ? ' ' : char.ToUpperInvariant(this.Code[0]))
            {
                case 'E':
                    this.MessageType = LogMessageType.Error;
                    break;
                case 'W':
                    this.MessageType = LogMessageType.Warning;
                    break;
                case 'I':
                    this.MessageType = LogMessageType.Information;
                    break;
                default:
                    this.MessageType = LogMessageType.Unknown;
                    break;
            }
        }

        public string Code { get; private set; }

        public Collection<string> Arguments { get; private set; }

        public LogMessageType MessageType { get; private set; }
    }
}
