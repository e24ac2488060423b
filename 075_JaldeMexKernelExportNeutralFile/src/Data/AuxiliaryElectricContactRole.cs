using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.jaldemex.com/electrical-distribution/exchange-format/electrical-taxonomy")]
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
	public enum AuxiliaryElectricContactRole
	{
		OF,
		SD,
		SDE,
		SDV,
		PF,
		CH,
		CE,
		CD,
		CT,
		EF,
		CAF,
		CAO,
		CAM,
	}
}
