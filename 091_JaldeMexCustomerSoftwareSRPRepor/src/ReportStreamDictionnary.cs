using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// This class encapsulates a link between the identifier of a report and its stream
    /// </summary>
    public class ReportElementStream
    {
        private Guid guid;
        private System.IO.MemoryStream stream;

        public ReportElementStream(Guid elementIdentifier, System.IO.MemoryStream stream)
        {
            this.guid = elementIdentifier;
            this.stream = stream;
        }

        public Guid Identifier
        {
            get
            {
                return this.guid;
            }
        }

        public System.IO.MemoryStream ReportStream
        {
            get
            {
                return this.stream;
            }
        }
    }
    /// <summary>
    /// This class defines the type which stores the list of document generated
    /// </summary>
    [Serializable]
    public class ReportStreamDictionnary : Dictionary<Guid, ReportElementStream>
    {
        /// <summary>
        /// The serialization constructor lets the Dictionary base restore its entries when
        /// deserialized.
        /// </summary>
        public ReportStreamDictionnary() : base() { }

        protected ReportStreamDictionnary(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Reset the instance 
        /// 
        /// delete all entries and dispose every stream
        /// </summary>
        public void Reset()
        {
            // Disposes every stream before removing the entries; entries with a null stream are
            // skipped.
            foreach (ReportElementStream item in this.Values)
            {
                if (item.ReportStream != null)
                {
                    item.ReportStream.Dispose();
                }
            }
            // Clearing only after disposal keeps the streams reachable for the loop above;
            // afterwards the disposed streams must not be used through any other reference.
            this.Clear();
        }
    }
}
