using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// A directed link between two equipments: the output side is upstream and the input side is
    /// downstream.
    /// </summary>
    public class EcodialXmlEquipementConnection : EcodialXmlBase
    {
        private EcodialXmlEquipment inputEcodialXmlEquipment;
        private EcodialXmlEquipment outputEcodialXmlEquipment;

        private bool interCircuitConnection;
        private bool couplingConnection;

        /// <summary>
        /// Built without XML, so Name is "NA" and both connection flags are false.
        /// </summary>
        public EcodialXmlEquipementConnection(string id, EcodialXmlEquipment inputEquipment, EcodialXmlEquipment outputEquipment) : base(null)
        {
            Id = id;
            inputEcodialXmlEquipment = inputEquipment;
            outputEcodialXmlEquipment = outputEquipment;
        }

        public EcodialXmlEquipementConnection(IXPathNavigable xmlData, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipments)
            : base(xmlData)
        {
            XmlNode node = xmlData as XmlNode;
            if (node != null)
            {

                string connectorPinType1 = node.Attributes["PinType1"].Value;
                string connectorPinType2 = node.Attributes["PinType2"].Value;



                // The Id is always "output_input", whichever component comes first in the XML; the
                // pin types decide which side is which.
                if ((connectorPinType1 == "E" || connectorPinType1 == "Ch" || connectorPinType1 == "B") && connectorPinType2 == "S")
                {
                    Id = node.Attributes["IdComponent2"].Value + "_" + node.Attributes["IdComponent1"].Value;
                    // Both component ids must already be in the dictionary, otherwise
                    // KeyNotFoundException is thrown.
                    inputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent1"].Value];
                    outputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent2"].Value];
                }
                else if (connectorPinType1 == "S" && connectorPinType2 == "E")
                {
                    Id = node.Attributes["IdComponent1"].Value + "_" + node.Attributes["IdComponent2"].Value;
                    inputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent2"].Value];
                    outputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent1"].Value];
                }
                else if (connectorPinType1 == "C" && connectorPinType2 == "C")
                {
                    Id = node.Attributes["IdComponent1"].Value + "_" + node.Attributes["IdComponent2"].Value;
                    // For a coupling, component 1 is treated as output and component 2 as input.
                    couplingConnection = true;
                    inputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent2"].Value];
                    outputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent1"].Value];
                }
                else if (connectorPinType1 == "S" && connectorPinType2 == "Ch")
                {
                    Id = node.Attributes["IdComponent1"].Value + "_" + node.Attributes["IdComponent2"].Value;
                    inputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent2"].Value];
                    outputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent1"].Value];
                }
                else if (connectorPinType1 == "S" && connectorPinType2 == "B")
                {
                    Id = node.Attributes["IdComponent1"].Value + "_" + node.Attributes["IdComponent2"].Value;
                    inputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent2"].Value];
                    outputEcodialXmlEquipment = ecodialXmlEquipments[node.Attributes["IdComponent1"].Value];
                }

                // A pin-type pair not listed above leaves both ends null, so this comparison
                // throws.
                if (inputEcodialXmlEquipment.CircuitIdAndName != outputEcodialXmlEquipment.CircuitIdAndName)
                    interCircuitConnection = true;
            }
        }

        public EcodialXmlEquipment InputEcodialXmlEquipment
        {
            get { return inputEcodialXmlEquipment; }
        }

        public EcodialXmlEquipment OutputEcodialXmlEquipment
        {
            get { return outputEcodialXmlEquipment; }
            internal set { outputEcodialXmlEquipment = value; }
        }

        public bool InterCircuitConnection
        {
            get { return interCircuitConnection; }
        }

        public bool CouplingConnection
        {
            get { return couplingConnection; }
        }

        /// <summary>
        /// A shallow copy with the two ends swapped. The "+" separator keeps its Id apart from the
        /// "_" Id of a connection read from XML.
        /// </summary>
        public EcodialXmlEquipementConnection ReverseConnection()
        {
            EcodialXmlEquipementConnection ecodialXmlConnection = (EcodialXmlEquipementConnection)this.MemberwiseClone();
            ecodialXmlConnection.outputEcodialXmlEquipment = inputEcodialXmlEquipment;
            ecodialXmlConnection.inputEcodialXmlEquipment = outputEcodialXmlEquipment;
            ecodialXmlConnection.Id = ecodialXmlConnection.outputEcodialXmlEquipment.Id + "+" + ecodialXmlConnection.inputEcodialXmlEquipment.Id;
            return ecodialXmlConnection;
        }
    }
}
