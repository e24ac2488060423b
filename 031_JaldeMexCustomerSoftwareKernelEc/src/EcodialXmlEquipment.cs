using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Equipment read from an XML element. Its properties are keyed by Code, and its circuit comes
    /// from the IDCIRCUITS and NOMCIRCUITS properties.
    /// </summary>
    public class EcodialXmlEquipment : EcodialXmlBase
    {
        private EcodialXmlEquipmentTypes ecodialXmlEquipmentType;

        private Dictionary<string, EcodialXmlElectricalProperty> ecodialXmlElectricalProperties;

        private bool isFake;
        private bool isUpsMutualize;

        private string circuitId;
        private string circuitName;

        public EcodialXmlEquipment(IXPathNavigable xmlData) : this(xmlData, false) { }

        protected EcodialXmlEquipment(IXPathNavigable xmlData, bool isFake) : base(xmlData)
        {
            this.ecodialXmlElectricalProperties = new Dictionary<string, EcodialXmlElectricalProperty>();
            this.isFake = isFake;

            XmlNode node = xmlData as XmlNode;
            if (node != null)
            {
                Id = node.Attributes["ComponentId"].Value;
                ecodialXmlEquipmentType = (EcodialXmlEquipmentTypes)Enum.Parse(typeof(EcodialXmlEquipmentTypes), node.Attributes["Type"].Value);

                // Only the first property with a given Code is kept; each later duplicate adds an
                // import message and is dropped.
                foreach(XmlNode propertyNode in node.SelectNodes("Property"))
                {
                    var ecodialXmlElectricalProperty = new EcodialXmlElectricalProperty(propertyNode);
                    if(!this.EcodialXmlElectricalProperties.ContainsKey(ecodialXmlElectricalProperty.Code))
                        this.EcodialXmlElectricalProperties.Add(ecodialXmlElectricalProperty.Code, ecodialXmlElectricalProperty);
                    else
                        ImportMessages.Add(new LocalizedMessage("EcodialXmlImport.Information.XmlEquipementBadFormat.DuplicatedProperty",
                        Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(this.Id), new StringParameter(ecodialXmlElectricalProperty.Code)));
                }

                // An element without IDCIRCUITS or NOMCIRCUITS throws KeyNotFoundException here.
                circuitId =  EcodialXmlElectricalProperties["IDCIRCUITS"].Value;
                circuitName = EcodialXmlElectricalProperties["NOMCIRCUITS"].Value;
            }
        }
        
        public EcodialXmlEquipmentTypes EcodialXmlEquipmentType
        {
            get { return ecodialXmlEquipmentType; }
            set { ecodialXmlEquipmentType = value; }
        }

        public bool IsUpsMutualize
        {
            get { return isUpsMutualize; }
            set { isUpsMutualize = value; }
        }

        public void ChangeEcodialXmlEquipmentType(EcodialXmlEquipmentTypes ecodialXmlEquipmentType)
        {
            this.ecodialXmlEquipmentType = ecodialXmlEquipmentType;
        }
        
        /// <summary>
        /// Used to detect connections between circuits; for example, circuit 3 named "Main" gives
        /// "3_Main".
        /// </summary>
        public string CircuitIdAndName
        {
            get { return CircuitId + "_" + CircuitName; }
        }

        public string CircuitId
        {
            get { return circuitId; }
            set { circuitId = value; }
        }

        public string CircuitName 
        {
            get { return circuitName; }
            protected set { circuitName = value; }
        }

        public bool IsNoProtectionApplicable { get; set; }

        public bool IsFake { get { return isFake; } }

        protected Dictionary<string, EcodialXmlElectricalProperty> EcodialXmlElectricalProperties
        {
            get { return ecodialXmlElectricalProperties; }
        }

        public virtual EcodialXmlElectricalProperty GetPropertyFromCode(string code)
        {
            if (EcodialXmlElectricalProperties.ContainsKey(code))
                return EcodialXmlElectricalProperties[code];
            else
                return null;
        }
    }



    /// <summary>
    /// Equipment created in code instead of read from XML. IsFake is true and Name is "NA".
    /// </summary>
    public class FakeEcodialXmlEquipment : EcodialXmlEquipment
    {
        public FakeEcodialXmlEquipment(string id, string circuitId, string circuitName, EcodialXmlEquipmentTypes ecodialXmlEquipmentType) : base(null, true)
        {
            Id = id;
            CircuitName = circuitName;
            CircuitId = circuitId;
            EcodialXmlEquipmentType = ecodialXmlEquipmentType;
        }

        /// <summary>
        /// When the code is already present, the existing property is kept and the new one is
        /// ignored.
        /// </summary>
        public void AddXmlElectricalProperty(string code, EcodialXmlElectricalProperty ecodialXmlElectricalProperty)
        {
            if (!EcodialXmlElectricalProperties.ContainsKey(code))
                EcodialXmlElectricalProperties.Add(code, ecodialXmlElectricalProperty);
        }

        public override EcodialXmlElectricalProperty GetPropertyFromCode(string code)
        {
            if (EcodialXmlElectricalProperties.ContainsKey(code))
                return EcodialXmlElectricalProperties[code];
            else
                return null;
        }
    }
}
