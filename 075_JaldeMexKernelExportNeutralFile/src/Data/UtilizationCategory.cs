namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commerci" +
        "al-taxonomy")]
    public enum UtilizationCategory {
        
        /// <remarks/>
        AC1,
        
        /// <remarks/>
        AC2,
        
        /// <remarks/>
        AC3,
        
        /// <remarks/>
        AC4,
    }
}
