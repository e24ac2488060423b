namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commerci" +
        "al-taxonomy")]
    public enum UpsDesignation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 3500 10 kVA")]
        Galaxy350010kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 3000 15 kVA")]
        Galaxy300015kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 3500 20 kVA")]
        Galaxy350020kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 3500 30 kVA")]
        Galaxy350030kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 3500 40 kVA")]
        Galaxy350040kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500 20 kVA")]
        Galaxy550020kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500 30 kVA")]
        Galaxy550030kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500 40 kVA")]
        Galaxy550040kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500 60 kVA")]
        Galaxy550060kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500 80 kVA")]
        Galaxy550080kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500 100 kVA")]
        Galaxy5500100kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 5500 120 kVA")]
        Galaxy5500120kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 7000 160 kVA")]
        Galaxy7000160kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 7000 200 kVA")]
        Galaxy7000200kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 7000 250 kVA")]
        Galaxy7000250kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 7000 300 kVA")]
        Galaxy7000300kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 7000 400 kVA")]
        Galaxy7000400kVA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Galaxy 7000 500 kVA")]
        Galaxy7000500kVA,
    }
}
