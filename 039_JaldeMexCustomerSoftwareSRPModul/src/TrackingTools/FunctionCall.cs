using System;
using System.Xml.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.TrackingTools
{
    /// <summary>
    /// One logged call: function name, project id and date, serialised as XML attributes.
    /// </summary>
    public class FunctionCall
    {
        [XmlAttribute]
        public string FunctionName
        {
            get;
            set;
        }

        [XmlAttribute]
        public string ProjectId
        {
            get;
            set;
        }

        [XmlAttribute]
        public DateTime Date
        {
            get;
            set;           
        }
    }
}
