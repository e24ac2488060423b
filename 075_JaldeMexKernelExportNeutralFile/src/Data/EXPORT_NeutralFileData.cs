namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum IP_ElecOther {
        
        /// <remarks/>
        H = 1,
        
        /// <remarks/>
        M = 2,
        
        /// <remarks/>
        S = 4,
        
        /// <remarks/>
        W = 8,
        
        /// <remarks/>
        E = 16,
        
        /// <remarks/>
        F = 32,
        
        /// <remarks/>
        G = 64,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("H")]
        H1 = 128,
        
        /// <remarks/>
        I = 256,
        
        /// <remarks/>
        J = 512,
        
        /// <remarks/>
        K = 1024,
        
        /// <remarks/>
        L = 2048,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("M")]
        M1 = 4096,
        
        /// <remarks/>
        N = 8192,
        
        /// <remarks/>
        O = 16384,
        
        /// <remarks/>
        P = 32768,
        
        /// <remarks/>
        Q = 65536,
        
        /// <remarks/>
        R = 131072,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("S")]
        S1 = 262144,
        
        /// <remarks/>
        T = 524288,
        
        /// <remarks/>
        U = 1048576,
        
        /// <remarks/>
        V = 2097152,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("W")]
        W1 = 4194304,
        
        /// <remarks/>
        X = 8388608,
        
        /// <remarks/>
        Y = 16777216,
        
        /// <remarks/>
        Z = 33554432,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum IP_ElecSolid {
        
        /// <remarks/>
        X = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3 = 4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4 = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5 = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6 = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7")]
        Item7 = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("8")]
        Item8 = 9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9 = 10,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum IP_ElecLiquid {
        
        /// <remarks/>
        X = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3 = 4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4 = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5 = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6 = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7")]
        Item7 = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("8")]
        Item8 = 9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9 = 10,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum IP_ElecAccessToHazardousParts {
        
        /// <remarks/>
        A = 0,
        
        /// <remarks/>
        B = 1,
        
        /// <remarks/>
        C = 2,
        
        /// <remarks/>
        D = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum IPOther {
        
        /// <remarks/>
        H = 1,
        
        /// <remarks/>
        M = 2,
        
        /// <remarks/>
        S = 4,
        
        /// <remarks/>
        W = 8,
        
        /// <remarks/>
        E = 16,
        
        /// <remarks/>
        F = 32,
        
        /// <remarks/>
        G = 64,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("H")]
        H1 = 128,
        
        /// <remarks/>
        I = 256,
        
        /// <remarks/>
        J = 512,
        
        /// <remarks/>
        K = 1024,
        
        /// <remarks/>
        L = 2048,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("M")]
        M1 = 4096,
        
        /// <remarks/>
        N = 8192,
        
        /// <remarks/>
        O = 16384,
        
        /// <remarks/>
        P = 32768,
        
        /// <remarks/>
        Q = 65536,
        
        /// <remarks/>
        R = 131072,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("S")]
        S1 = 262144,
        
        /// <remarks/>
        T = 524288,
        
        /// <remarks/>
        U = 1048576,
        
        /// <remarks/>
        V = 2097152,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("W")]
        W1 = 4194304,
        
        /// <remarks/>
        X = 8388608,
        
        /// <remarks/>
        Y = 16777216,
        
        /// <remarks/>
        Z = 33554432,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum IPSolid {
        
        /// <remarks/>
        X = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3 = 4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4 = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5 = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6 = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7")]
        Item7 = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("8")]
        Item8 = 9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9 = 10,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum IPLiquid {
        
        /// <remarks/>
        X = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Item0 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2 = 3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3 = 4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4 = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5 = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6 = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("7")]
        Item7 = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("8")]
        Item8 = 9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("9")]
        Item9 = 10,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum IPAccessToHazardousParts {
        
        /// <remarks/>
        A = 0,
        
        /// <remarks/>
        B = 1,
        
        /// <remarks/>
        C = 2,
        
        /// <remarks/>
        D = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum MountingMode {
        
        /// <remarks/>
        @fixed = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("plug-in")]
        plugin = 1,
        
        /// <remarks/>
        drawout = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="MountingMode", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum MountingMode1 {
        
        /// <remarks/>
        @fixed = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("plug-in")]
        plugin = 1,
        
        /// <remarks/>
        drawout = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum LossesType {
        
        /// <remarks/>
        Reduced = 0,
        
        /// <remarks/>
        Normal = 1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum IK {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        Item01 = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        Item02 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        Item03 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        Item04 = 3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        Item05 = 4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        Item06 = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        Item07 = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        Item08 = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        Item09 = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10 = 9,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum InterruptingCurrentRatingCode {
        
        /// <remarks/>
        Unknown = 0,
        
        /// <remarks/>
        N = 1,
        
        /// <remarks/>
        H = 2,
        
        /// <remarks/>
        L = 3,
        
        /// <remarks/>
        N1 = 4,
        
        /// <remarks/>
        H1 = 5,
        
        /// <remarks/>
        L1 = 6,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum IK_Elec {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("01")]
        Item01 = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("02")]
        Item02 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("03")]
        Item03 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("04")]
        Item04 = 3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("05")]
        Item05 = 4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("06")]
        Item06 = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("07")]
        Item07 = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("08")]
        Item08 = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("09")]
        Item09 = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10 = 9,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum PushingType {
        
        /// <remarks/>
        Mushroom = 0,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum ResetType {
        
        /// <remarks/>
        KeyRelease = 0,
        
        /// <remarks/>
        PushPull = 1,
        
        /// <remarks/>
        TurnToRelease = 2,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FuseTechnology", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum FuseTechnology1 {
        
        /// <remarks/>
        Unknown = 0,
        
        /// <remarks/>
        DIN = 1,
        
        /// <remarks/>
        NF = 2,
        
        /// <remarks/>
        UL = 3,
        
        /// <remarks/>
        BS = 4,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="FuseType", Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum FuseType1 {
        
        /// <remarks/>
        Unknown = 0,
        
        /// <remarks/>
        aM = 1,
        
        /// <remarks/>
        gG = 2,
        
        /// <remarks/>
        gM = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum PoleDescriptionType {

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("1P")]
        Item1P = 0,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2P")]
        Item2P = 1,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3P")]
        Item3P = 2,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("4P")]
        Item4P = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum NetworkType {
        
        /// <remarks/>
        AC = 0,
        
        /// <remarks/>
        DC = 1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum PositionType {
        
        /// <remarks/>
        Fixed = 0,
        
        /// <remarks/>
        RightToCenter = 1,
        
        /// <remarks/>
        LeftToCenter = 2,
        
        /// <remarks/>
        RightToLeft = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/electrical-taxonomy")]
    public enum RelayTimeDelayType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("OnDelayRelayWithPower ")]
        OnDelayRelayWithPower = 0,
        
        /// <remarks/>
        IntervalRelayWithControlSignal = 1,
        
        /// <remarks/>
        OffDelayRelayWithControlSignal = 2,
        
        /// <remarks/>
        IntervalRelayWithPower = 3,
        
        /// <remarks/>
        BlinkingRelay = 4,
        
        /// <remarks/>
        MultiFunctionRelay = 5,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum EquipmentRange {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item = 0,
        
        /// <remarks/>
        Blokset = 1,
        
        /// <remarks/>
        Okken = 2,
        
        /// <remarks/>
        Opale = 3,
        
        /// <remarks/>
        Pragma = 4,
        
        /// <remarks/>
        Kaedra = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prisma Plus G")]
        PrismaPlusG = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prisma Plus G IP55")]
        PrismaPlusGIP55 = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prisma Plus P")]
        PrismaPlusP = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prisma Plus PH")]
        PrismaPlusPH = 9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Spacial SFP")]
        SpacialSPF = 10,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prisma Plus P Plug-In")]
        PrismaPlusPPlugIn = 11,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prisma Plus Pack 160")]
        PrismaPlusPack160 = 12,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prisma Plus Pack 250")]
        PrismaPlusPack250 = 13,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum Polarity {
        
        /// <remarks/>
        ThreePhasesNeutral = 0,
        
        /// <remarks/>
        ThreePhases = 1,
        
        /// <remarks/>
        TwoPhases = 2,
        
        /// <remarks/>
        OnePhase = 3,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum OverVoltageRiskCategory {
        
        /// <remarks/>
        Low = 0,
        
        /// <remarks/>
        Medium = 1,
        
        /// <remarks/>
        High = 2,
        
        /// <remarks/>
        Maximum = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum FuseDesignation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item = 0,
        
        /// <remarks/>
        C1251NI = 1,
        
        /// <remarks/>
        C801NI = 2,
        
        /// <remarks/>
        CM1600NI = 3,
        
        /// <remarks/>
        CM2000NI = 4,
        
        /// <remarks/>
        CM2500NI = 5,
        
        /// <remarks/>
        CM3200NI = 6,
        
        /// <remarks/>
        I = 7,
        
        /// <remarks/>
        IC40 = 8,
        
        /// <remarks/>
        ID = 9,
        
        /// <remarks/>
        IDc = 10,
        
        /// <remarks/>
        iID = 11,
        
        /// <remarks/>
        IN1000 = 12,
        
        /// <remarks/>
        IN1600 = 13,
        
        /// <remarks/>
        IN2500 = 14,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("I-NA")]
        INA = 15,
        
        /// <remarks/>
        INS100 = 16,
        
        /// <remarks/>
        INS1000 = 17,
        
        /// <remarks/>
        INS125 = 18,
        
        /// <remarks/>
        INS1250 = 19,
        
        /// <remarks/>
        INS160 = 20,
        
        /// <remarks/>
        INS1600 = 21,
        
        /// <remarks/>
        INS2000 = 22,
        
        /// <remarks/>
        INS250 = 23,
        
        /// <remarks/>
        INS2500 = 24,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("INS250-100")]
        INS250100 = 25,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("INS250-160")]
        INS250160 = 26,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("INS250-200")]
        INS250200 = 27,
        
        /// <remarks/>
        INS320 = 28,
        
        /// <remarks/>
        INS40 = 29,
        
        /// <remarks/>
        INS400 = 30,
        
        /// <remarks/>
        INS500 = 31,
        
        /// <remarks/>
        INS63 = 32,
        
        /// <remarks/>
        INS630 = 33,
        
        /// <remarks/>
        INS630b = 34,
        
        /// <remarks/>
        INS80 = 35,
        
        /// <remarks/>
        INS800 = 36,
        
        /// <remarks/>
        INV100 = 37,
        
        /// <remarks/>
        INV1000 = 38,
        
        /// <remarks/>
        INV1250 = 39,
        
        /// <remarks/>
        INV160 = 40,
        
        /// <remarks/>
        INV1600 = 41,
        
        /// <remarks/>
        INV200 = 42,
        
        /// <remarks/>
        INV2000 = 43,
        
        /// <remarks/>
        INV250 = 44,
        
        /// <remarks/>
        INV2500 = 45,
        
        /// <remarks/>
        INV320 = 46,
        
        /// <remarks/>
        INV400 = 47,
        
        /// <remarks/>
        INV500 = 48,
        
        /// <remarks/>
        INV630 = 49,
        
        /// <remarks/>
        INV630b = 50,
        
        /// <remarks/>
        INV800 = 51,
        
        /// <remarks/>
        ITG40 = 52,
        
        /// <remarks/>
        M08HF = 53,
        
        /// <remarks/>
        M08HI = 54,
        
        /// <remarks/>
        M08NI = 55,
        
        /// <remarks/>
        M10HF = 56,
        
        /// <remarks/>
        M10HI = 57,
        
        /// <remarks/>
        M10NI = 58,
        
        /// <remarks/>
        M12HF = 59,
        
        /// <remarks/>
        M12HI = 60,
        
        /// <remarks/>
        M12NI = 61,
        
        /// <remarks/>
        M16HF = 62,
        
        /// <remarks/>
        M16HI = 63,
        
        /// <remarks/>
        M16NI = 64,
        
        /// <remarks/>
        M20HF = 65,
        
        /// <remarks/>
        M20HI = 66,
        
        /// <remarks/>
        M20NI = 67,
        
        /// <remarks/>
        M25HF = 68,
        
        /// <remarks/>
        M25HI = 69,
        
        /// <remarks/>
        M25NI = 70,
        
        /// <remarks/>
        M32HF = 71,
        
        /// <remarks/>
        M32HI = 72,
        
        /// <remarks/>
        M40HF = 73,
        
        /// <remarks/>
        M40HI = 74,
        
        /// <remarks/>
        M50HF = 75,
        
        /// <remarks/>
        M50HI = 76,
        
        /// <remarks/>
        M63HF = 77,
        
        /// <remarks/>
        M63HI = 78,
        
        /// <remarks/>
        NG125NA = 79,
        
        /// <remarks/>
        NR100NA = 80,
        
        /// <remarks/>
        NR160NA = 81,
        
        /// <remarks/>
        NR250NA = 82,
        
        /// <remarks/>
        NS1000NA = 83,
        
        /// <remarks/>
        NS100NA = 84,
        
        /// <remarks/>
        NS1250NA = 85,
        
        /// <remarks/>
        NS1600bNA = 86,
        
        /// <remarks/>
        NS1600NA = 87,
        
        /// <remarks/>
        NS160NA = 88,
        
        /// <remarks/>
        NS2000NA = 89,
        
        /// <remarks/>
        NS2500NA = 90,
        
        /// <remarks/>
        NS250NA = 91,
        
        /// <remarks/>
        NS3200NA = 92,
        
        /// <remarks/>
        NS400NA = 93,
        
        /// <remarks/>
        NS630bNA = 94,
        
        /// <remarks/>
        NS630NA = 95,
        
        /// <remarks/>
        NS800NA = 96,
        
        /// <remarks/>
        NSA125NA = 97,
        
        /// <remarks/>
        NSA160NA = 98,
        
        /// <remarks/>
        NSX100NA = 99,
        
        /// <remarks/>
        NSX160NA = 100,
        
        /// <remarks/>
        NSX250NA = 101,
        
        /// <remarks/>
        NSX400NA = 102,
        
        /// <remarks/>
        NSX630NA = 103,
        
        /// <remarks/>
        NT06HA = 104,
        
        /// <remarks/>
        NT08HA = 105,
        
        /// <remarks/>
        NT10HA = 106,
        
        /// <remarks/>
        NT12HA = 107,
        
        /// <remarks/>
        NT16HA = 108,
        
        /// <remarks/>
        NW08HA = 109,
        
        /// <remarks/>
        NW08HF = 110,
        
        /// <remarks/>
        NW08NA = 111,
        
        /// <remarks/>
        NW10HA = 112,
        
        /// <remarks/>
        NW10HF = 113,
        
        /// <remarks/>
        NW10NA = 114,
        
        /// <remarks/>
        NW12HA = 115,
        
        /// <remarks/>
        NW12HF = 116,
        
        /// <remarks/>
        NW12NA = 117,
        
        /// <remarks/>
        NW16HA = 118,
        
        /// <remarks/>
        NW16HF = 119,
        
        /// <remarks/>
        NW16NA = 120,
        
        /// <remarks/>
        NW20HA = 121,
        
        /// <remarks/>
        NW20HF = 122,
        
        /// <remarks/>
        NW25HA = 123,
        
        /// <remarks/>
        NW25HF = 124,
        
        /// <remarks/>
        NW32HA = 125,
        
        /// <remarks/>
        NW32HF = 126,
        
        /// <remarks/>
        NW40bHA = 127,
        
        /// <remarks/>
        NW40HA = 128,
        
        /// <remarks/>
        NW40HF = 129,
        
        /// <remarks/>
        NW50HA = 130,
        
        /// <remarks/>
        NW63HA = 131,
        
        /// <remarks/>
        RED = 132,
        
        /// <remarks/>
        REDs = 133,
        
        /// <remarks/>
        REDtest = 134,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum FuseRange {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Acti 9 iID")]
        Acti9iID = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compact C")]
        CompactC = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compact CM")]
        CompactCM = 3,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compact NR")]
        CompactNR = 4,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS100-630")]
        CompactNS100630 = 5,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS630b-3200")]
        CompactNS630b3200 = 6,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compact NSA")]
        CompactNSA = 7,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Compact NSX")]
        CompactNSX = 8,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Interpact IN1000-2500")]
        InterpactIN10002500 = 9,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Interpact INS250_100-630")]
        InterpactINS250_100630 = 10,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Interpact INS40-160")]
        InterpactINS40160 = 11,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Interpact INS630b-2500")]
        InterpactINS630b2500 = 12,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Interpact INV100-630")]
        InterpactINV100630 = 13,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Interpact INV630b-2500")]
        InterpactINV630b2500 = 14,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact M")]
        MasterpactM = 15,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact NT")]
        MasterpactNT = 16,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact NW")]
        MasterpactNW = 17,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 I")]
        Multi9I = 18,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 IC40")]
        Multi9IC40 = 19,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 ID")]
        Multi9ID = 20,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 IDc")]
        Multi9IDc = 21,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 I-NA")]
        Multi9INA = 22,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 ITG40")]
        Multi9ITG40 = 23,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 NG125")]
        Multi9NG125 = 24,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 RED")]
        Multi9RED = 25,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum FuseTechnology {
        
        /// <remarks/>
        BS = 0,
        
        /// <remarks/>
        DIN = 1,
        
        /// <remarks/>
        DIN_DIAZED = 2,
        
        /// <remarks/>
        NFC = 3,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum FuseSize {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("0x38")]
        Item0x38 = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("14x51")]
        Item14x51 = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("22x58")]
        Item22x58 = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("8.5x31.5")]
        Item85x315 = 3,
        
        /// <remarks/>
        A1 = 4,
        
        /// <remarks/>
        A2 = 5,
        
        /// <remarks/>
        A3 = 6,
        
        /// <remarks/>
        A4 = 7,
        
        /// <remarks/>
        B1 = 8,
        
        /// <remarks/>
        B2 = 9,
        
        /// <remarks/>
        B3 = 10,
        
        /// <remarks/>
        B4 = 11,
        
        /// <remarks/>
        C1 = 12,
        
        /// <remarks/>
        C2 = 13,
        
        /// <remarks/>
        C3 = 14,
        
        /// <remarks/>
        D1 = 15,
        
        /// <remarks/>
        DI = 16,
        
        /// <remarks/>
        DII = 17,
        
        /// <remarks/>
        DIII = 18,
        
        /// <remarks/>
        DIV = 19,
        
        /// <remarks/>
        F1 = 20,
        
        /// <remarks/>
        NH0 = 21,
        
        /// <remarks/>
        NH00 = 22,
        
        /// <remarks/>
        NH000 = 23,
        
        /// <remarks/>
        NH1 = 24,
        
        /// <remarks/>
        NH2 = 25,
        
        /// <remarks/>
        NH3 = 26,
        
        /// <remarks/>
        NH4 = 27,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum FuseType {
        
        /// <remarks/>
        aM = 0,
        
        /// <remarks/>
        gG = 1,
        
        /// <remarks/>
        gM = 2,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum ProductManufacturer {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("JaldeMex")]
        JaldeMex = 0,
        
        /// <remarks/>
        Unknown = 1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum ProductRange {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item = 0,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum ProductDesignation {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item = 0,
        
        /// <remarks/>
        CastResin = 1,
        
        /// <remarks/>
        MineralOil = 2,
        
        /// <remarks/>
        AoAk = 3,
        
        /// <remarks/>
        BoAk = 4,
        
        /// <remarks/>
        CoAk = 5,
        
        /// <remarks/>
        DoAk = 6,
        
        /// <remarks/>
        AoBk = 7,
        
        /// <remarks/>
        BoBk = 8,
        
        /// <remarks/>
        CoBk = 9,
        
        /// <remarks/>
        DoBk = 10,
        
        /// <remarks/>
        AoCk = 11,
        
        /// <remarks/>
        BoCk = 12,
        
        /// <remarks/>
        CoCk = 13,
        
        /// <remarks/>
        DoCk = 14,
        
        /// <remarks/>
        HiEf = 15,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum PermissibleTransientOvertorque {

        /// <remarks/>
        Standard = 0,

        /// <remarks/>
        Strong = 1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at")]
    public enum PhoneNumberListPhoneKind {

        /// <remarks/>
        main = 0,
        
        /// <remarks/>
        work = 1,
        
        /// <remarks/>
        home = 2,
        
        /// <remarks/>
        fax = 3,
        
        /// <remarks/>
        mobile = 4,
        
        /// <remarks/>
        other = 5,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at/commercial-taxonomy")]
    public enum ProtectedNeutralSpecific {
        
        /// <remarks/>
        OSN = 0,
        
        /// <remarks/>
        Nr = 1,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-form" +
        "at")]
    public enum PolarityType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Ph+N")]
        PhN = 0,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("2Ph")]
        Item2Ph = 1,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3Ph")]
        Item3Ph = 2,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("3Ph+N")]
        Item3PhN = 3,
    }
}
