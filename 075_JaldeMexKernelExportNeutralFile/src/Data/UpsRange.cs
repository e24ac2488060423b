namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commerci" +
        "al-taxonomy")]
    public enum UpsRange {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 3500")]
        Galaxy3500,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500")]
        Galaxy5500,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 7000")]
        Galaxy7000,
    }
}
