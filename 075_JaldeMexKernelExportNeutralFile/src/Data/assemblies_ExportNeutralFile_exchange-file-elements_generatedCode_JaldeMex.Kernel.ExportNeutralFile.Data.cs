namespace JaldeMex.Kernel.ExportNeutralFile.Data {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum CircuitBreakerDesignation {
        
        C1001H,
        
        C1001L,
        
        C1001N,
        
        C101H,
        
        C101L,
        
        C101N,
        
        C120H,
        
        C120N,
        
        C1251H,
        
        C1251N,
        
        C161H,
        
        C161L,
        
        C161N,
        
        C250H,
        
        C250L,
        
        C250N,
        
        C400H,
        
        C400L,
        
        C400N,
        
        C401H,
        
        C401L,
        
        C401N,
        
        C40a,
        
        [System.Xml.Serialization.XmlEnumAttribute("C40a Vigi")]
        C40aVigi,
        
        C40N,
        
        [System.Xml.Serialization.XmlEnumAttribute("C40N Vigi")]
        C40NVigi,
        
        C60a,
        
        C60H,
        
        C60L,
        
        C60LMA,
        
        C60N,
        
        C630H,
        
        C630L,
        
        C630N,
        
        C801H,
        
        C801L,
        
        C801N,
        
        CM1250H,
        
        CM1250N,
        
        CM1600H,
        
        CM1600N,
        
        CM2000H,
        
        CM2000N,
        
        CM2500H,
        
        CM2500N,
        
        CM3200H,
        
        CM3200N,
        
        DPN,
        
        [System.Xml.Serialization.XmlEnumAttribute("DPN Vigi")]
        DPNVigi,
        
        [System.Xml.Serialization.XmlEnumAttribute("DPN Vigi c")]
        DPNVigic,
        
        [System.Xml.Serialization.XmlEnumAttribute("DPN.N")]
        DPNN,
        
        [System.Xml.Serialization.XmlEnumAttribute("DPN.N Vigi")]
        DPNNVigi,
        
        DPNa,
        
        [System.Xml.Serialization.XmlEnumAttribute("DPNa Vigi")]
        DPNaVigi,
        
        DT40,
        
        [System.Xml.Serialization.XmlEnumAttribute("DT40 Vigi")]
        DT40Vigi,
        
        DT40N,
        
        DT60H,
        
        DT60N,
        
        EZC100B,
        
        EZC100F,
        
        EZC100H,
        
        EZC100N,
        
        EZC250F,
        
        EZC250H,
        
        EZC250N,
        
        EZC400H,
        
        EZC400N,
        
        EZCV250H,
        
        EZCV250N,
        
        GK3EF,
        
        GV2L,
        
        GV2LE,
        
        GV2ME,
        
        GV2P,
        
        GV2RT,
        
        GV3L,
        
        GV3ME,
        
        GV3P,
        
        GV7RE,
        
        GV7RS,
        
        iC60H,
        
        iC60L,
        
        iC60LMA,
        
        iC60N,
        
        iDPN,
        
        [System.Xml.Serialization.XmlEnumAttribute("iDPN Vigi")]
        iDPNVigi,
        
        [System.Xml.Serialization.XmlEnumAttribute("iDPN.N")]
        iDPNN,
        
        iK60N,
        
        [System.Xml.Serialization.XmlEnumAttribute("Integral 63")]
        Integral63,
        
        LUB12,
        
        LUB32,
        
        M08H1,
        
        M08H2,
        
        M08L1,
        
        M08N1,
        
        M10H1,
        
        M10H2,
        
        M10L1,
        
        M10N1,
        
        M12H1,
        
        M12H2,
        
        M12L1,
        
        M12N1,
        
        M16H1,
        
        M16H2,
        
        M16L1,
        
        M16N1,
        
        M20H1,
        
        M20H2,
        
        M20L1,
        
        M20N1,
        
        M25H1,
        
        M25H2,
        
        M25L1,
        
        M25N1,
        
        M32H1,
        
        M32H2,
        
        M40H1,
        
        M40H2,
        
        M50H1,
        
        M50H2,
        
        M63H1,
        
        M63H2,
        
        NB250N,
        
        NB400N,
        
        NB600N,
        
        NG125a,
        
        NG125H,
        
        NG125L,
        
        NG125LMA,
        
        NG125N,
        
        NG160E,
        
        NG160H,
        
        NG160N,
        
        NR100F,
        
        NR160F,
        
        NR250F,
        
        NS1000H,
        
        NS1000L,
        
        NS1000N,
        
        NS100H,
        
        NS100L,
        
        NS100N,
        
        NS100SX,
        
        NS1250H,
        
        NS1250N,
        
        NS125E,
        
        NS1600bH,
        
        NS1600bN,
        
        NS1600H,
        
        NS1600N,
        
        NS160H,
        
        NS160L,
        
        NS160N,
        
        NS160SX,
        
        NS2000H,
        
        NS2000N,
        
        NS2500H,
        
        NS2500N,
        
        NS250H,
        
        NS250L,
        
        NS250N,
        
        NS250SX,
        
        NS3200H,
        
        NS3200N,
        
        NS400H,
        
        NS400L,
        
        NS400N,
        
        NS630bH,
        
        NS630bL,
        
        NS630bN,
        
        NS630H,
        
        NS630L,
        
        NS630N,
        
        NS800H,
        
        NS800L,
        
        NS800N,
        
        NS80H,
        
        NSA160N,
        
        NSX100B,
        
        NSX100F,
        
        NSX100H,
        
        NSX100L,
        
        NSX100N,
        
        NSX100S,
        
        NSX160B,
        
        NSX160F,
        
        NSX160H,
        
        NSX160L,
        
        NSX160N,
        
        NSX160S,
        
        NSX250B,
        
        NSX250F,
        
        NSX250H,
        
        NSX250L,
        
        NSX250N,
        
        NSX250S,
        
        NSX400F,
        
        NSX400H,
        
        NSX400L,
        
        NSX400N,
        
        NSX400S,
        
        NSX630F,
        
        NSX630H,
        
        NSX630L,
        
        NSX630N,
        
        NSX630S,
        
        NT06H1,
        
        NT06H2,
        
        NT06L1,
        
        NT08H1,
        
        NT08H2,
        
        NT08L1,
        
        NT10H1,
        
        NT10H2,
        
        NT10L1,
        
        NT12H1,
        
        NT12H2,
        
        NT16H1,
        
        NT16H2,
        
        NW08H1,
        
        NW08H2,
        
        NW08H2a,
        
        NW08L1,
        
        NW08N1,
        
        NW10H1,
        
        NW10H2,
        
        NW10H2a,
        
        NW10L1,
        
        NW10N1,
        
        NW12H1,
        
        NW12H2,
        
        NW12H2a,
        
        NW12L1,
        
        NW12N1,
        
        NW16H1,
        
        NW16H2,
        
        NW16H2a,
        
        NW16L1,
        
        NW16N1,
        
        NW20H1,
        
        NW20H2,
        
        NW20H2a,
        
        NW20H3,
        
        NW20L1,
        
        NW20N1,
        
        NW25H1,
        
        NW25H2,
        
        NW25H2a,
        
        NW25H3,
        
        NW32H1,
        
        NW32H2,
        
        NW32H2a,
        
        NW32H3,
        
        NW40bH1,
        
        NW40bH2,
        
        NW40H1,
        
        NW40H2,
        
        NW40H2a,
        
        NW40H3,
        
        NW50H1,
        
        NW50H2,
        
        NW63H1,
        
        NW63H2,
        
        P25M,
        
        [System.Xml.Serialization.XmlEnumAttribute("Reflex iC60H")]
        ReflexiC60H,
        
        [System.Xml.Serialization.XmlEnumAttribute("Reflex iC60N")]
        ReflexiC60N,
        
        [System.Xml.Serialization.XmlEnumAttribute("Reflex XC40")]
        ReflexXC40,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 06H1")]
        MTZ106H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 06H2")]
        MTZ106H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 06H3")]
        MTZ106H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 06L1")]
        MTZ106L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 08H1")]
        MTZ108H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 08H2")]
        MTZ108H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 08H3")]
        MTZ108H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 08L1")]
        MTZ108L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 10H1")]
        MTZ110H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 10H2")]
        MTZ110H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 10H3")]
        MTZ110H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 10L1")]
        MTZ110L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 12H1")]
        MTZ112H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 12H2")]
        MTZ112H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 12H3")]
        MTZ112H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 16H1")]
        MTZ116H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 16H2")]
        MTZ116H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ1 16H3")]
        MTZ116H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 08N1")]
        MTZ208N1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 08H1")]
        MTZ208H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 08H2")]
        MTZ208H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 08L1")]
        MTZ208L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 10N1")]
        MTZ210N1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 10H1")]
        MTZ210H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 10H2")]
        MTZ210H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 10L1")]
        MTZ210L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 12N1")]
        MTZ212N1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 12H1")]
        MTZ212H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 12H2")]
        MTZ212H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 12L1")]
        MTZ212L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 16N1")]
        MTZ216N1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 16H1")]
        MTZ216H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 16H2")]
        MTZ216H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 16L1")]
        MTZ216L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 20N1")]
        MTZ220N1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 20H1")]
        MTZ220H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 20H2")]
        MTZ220H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 20L1")]
        MTZ220L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 25H1")]
        MTZ225H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 25H2")]
        MTZ225H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 25L1")]
        MTZ225L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 20H3")]
        MTZ220H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 25H3")]
        MTZ225H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 32H3")]
        MTZ232H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 40H3")]
        MTZ240H3,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 32H1")]
        MTZ232H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 32H2")]
        MTZ232H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 32L1")]
        MTZ232L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 40H1")]
        MTZ240H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 40H2")]
        MTZ240H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ2 40L1")]
        MTZ240L1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ3 40H1")]
        MTZ340H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ3 40H2")]
        MTZ340H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ3 50H1")]
        MTZ350H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ3 50H2")]
        MTZ350H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ3 63H1")]
        MTZ363H1,
        
        [System.Xml.Serialization.XmlEnumAttribute("MTZ3 63H2")]
        MTZ363H2,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm63E")]
        NSXm63E,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm63B")]
        NSXm63B,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm63F")]
        NSXm63F,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm63N")]
        NSXm63N,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm63H")]
        NSXm63H,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm160B")]
        NSXm160B,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm160E")]
        NSXm160E,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm160F")]
        NSXm160F,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm160H")]
        NSXm160H,
        
        [System.Xml.Serialization.XmlEnumAttribute("NSXm160N")]
        NSXm160N,
        
        [System.Xml.Serialization.XmlEnumAttribute("iC40")]
        iC40,
        
        [System.Xml.Serialization.XmlEnumAttribute("iC40F")]
        iC40F,
        
        [System.Xml.Serialization.XmlEnumAttribute("iC40N")]
        iC40N,
        
        [System.Xml.Serialization.XmlEnumAttribute("iC40H")]
        iC40H,
        
        [System.Xml.Serialization.XmlEnumAttribute("iCV40")]
        iCV40,
        
        [System.Xml.Serialization.XmlEnumAttribute("iCV40N")]
        iCV40N,
        
        [System.Xml.Serialization.XmlEnumAttribute("iCV40H")]
        iCV40H,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum CircuitBreakerRange {
        
        [System.Xml.Serialization.XmlEnumAttribute("Acti9 iC60")]
        Acti9iC60,
        
        [System.Xml.Serialization.XmlEnumAttribute("Acti9 iK60")]
        Acti9iK60,
        
        [System.Xml.Serialization.XmlEnumAttribute("Acti9 Reflex iC60")]
        Acti9ReflexiC60,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact C")]
        CompactC,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact CM")]
        CompactCM,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NB")]
        CompactNB,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NR")]
        CompactNR,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NG160")]
        CompactNG160,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS100-630")]
        CompactNS100630,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS100-630 BCH")]
        CompactNS100630BCH,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS125")]
        CompactNS125,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS630b-3200")]
        CompactNS630b3200,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS630b-3200 BCH")]
        CompactNS630b3200BCH,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NS80")]
        CompactNS80,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NSA")]
        CompactNSA,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NSX")]
        CompactNSX,
        
        GV,
        
        Integral,
        
        Easypact,
        
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact M")]
        MasterpactM,
        
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact NT")]
        MasterpactNT,
        
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact NW")]
        MasterpactNW,
        
        [System.Xml.Serialization.XmlEnumAttribute("Model U")]
        ModelU,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 C120")]
        Multi9C120,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 C40")]
        Multi9C40,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 C40a")]
        Multi9C40a,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 C60")]
        Multi9C60,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 C60a")]
        Multi9C60a,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 DPN")]
        Multi9DPN,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 DPNa")]
        Multi9DPNa,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 DT40")]
        Multi9DT40,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 DT60")]
        Multi9DT60,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 NG125")]
        Multi9NG125,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 NG125a")]
        Multi9NG125a,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 P25M")]
        Multi9P25M,
        
        [System.Xml.Serialization.XmlEnumAttribute("Multi 9 Reflex XC40")]
        Multi9ReflexXC40,
        
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact MTZ1")]
        MasterpactMTZ1,
        
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact MTZ2")]
        MasterpactMTZ2,
        
        [System.Xml.Serialization.XmlEnumAttribute("Masterpact MTZ3")]
        MasterpactMTZ3,
        
        [System.Xml.Serialization.XmlEnumAttribute("Compact NSXm")]
        CompactNSXm,
        
        [System.Xml.Serialization.XmlEnumAttribute("Acti9 iC40")]
        Acti9iC40,
        
        [System.Xml.Serialization.XmlEnumAttribute("Acti9 iCV40")]
        Acti9iCV40,
        
        [System.Xml.Serialization.XmlEnumAttribute("Acti9 P25M")]
        Acti9P25M,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum ConductorCore {
        
        Copper,
        
        Aluminium,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public enum ConductorCore_Elec {
        
        Copper,
        
        Aluminium,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public enum ConductorType {
        
        SingleConductor,
        
        MultiConductor,
        
        Isolated,
        
        Unknown,
        
        SeparatedPE,
        
        IncludedPE,
        
        MultiConductorAndSingleConductorForPE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public enum ConnectionOrientation {
        
        A_to_B,
        
        B_to_A,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum ConnectivityType {
        
        None,
        
        BMS,
        
        Cloud,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public enum ContactComposition {
        
        NormallyOpen,
        
        NormallyClose,
        
        OpenClose,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum ContactorDesignation {
        
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
        
        LC1BL,
        
        LC1BM,
        
        LC1BP,
        
        LC1BR,
        
        LC1D09,
        
        LC1D115,
        
        LC1D12,
        
        LC1D150,
        
        LC1D18,
        
        LC1D25,
        
        LC1D32,
        
        LC1D38,
        
        LC1D40,
        
        LC1D40A,
        
        LC1D50,
        
        LC1D50A,
        
        LC1D65,
        
        LC1D65A,
        
        LC1D80,
        
        LC1D95,
        
        LC1F115,
        
        LC1F150,
        
        LC1F185,
        
        LC1F225,
        
        LC1F265,
        
        LC1F330,
        
        LC1F400,
        
        LC1F500,
        
        LC1F630,
        
        LC1F780,
        
        LC1F800,
        
        LC1K06,
        
        LC1K09,
        
        LC1K12,
        
        LC1K16,
        
        LC2BL,
        
        LC2BM,
        
        LC2BP,
        
        LC2BR,
        
        LC2D09,
        
        LC2D115,
        
        LC2D12,
        
        LC2D150,
        
        LC2D18,
        
        LC2D25,
        
        LC2D32,
        
        LC2D38,
        
        LC2D40,
        
        LC2D40A,
        
        LC2D50,
        
        LC2D50A,
        
        LC2D65,
        
        LC2D65A,
        
        LC2D80,
        
        LC2D95,
        
        LC2F115,
        
        LC2F150,
        
        LC2F185,
        
        LC2F225,
        
        LC2F265,
        
        LC2F330,
        
        LC2F400,
        
        LC2F500,
        
        LC2F630,
        
        LC2F780,
        
        LC2F800,
        
        LC2K06,
        
        LC2K09,
        
        LC2K12,
        
        LC2K16,
        
        LC3D09,
        
        LC3D115,
        
        LC3D12,
        
        LC3D150,
        
        LC3D18,
        
        LC3D32,
        
        LC3D40,
        
        LC3D50,
        
        LC3D80,
        
        LC3F115,
        
        LC3F150,
        
        LC3F185,
        
        LC3F225,
        
        LC3F265,
        
        LC3F330,
        
        LC3F400,
        
        LC3F500,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum ControlType {
        
        PushButton,
        
        RotaryHandle,
        
        MotorMechanism,
        
        Toggle,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/electrica" +
        "l-taxonomy")]
    public enum CurrentTransformerAccuracyClass {
        
        [System.Xml.Serialization.XmlEnumAttribute("Class 0.5")]
        Class05,
        
        [System.Xml.Serialization.XmlEnumAttribute("Class 1")]
        Class1,
        
        [System.Xml.Serialization.XmlEnumAttribute("Class 3")]
        Class3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum DisconnectorImplementation {
        
        Integrated,
        
        Separated,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial" +
        "-taxonomy")]
    public enum EarthLeakageClass {
        
        A,
        
        AC,
        
        B,
        
        A_si,
        
        A_siE,
        
        AG,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format")]
    public enum EarthingSystem {
        
        IT,
        
        TT,
        
        [System.Xml.Serialization.XmlEnumAttribute("TN-C")]
        TNC,
        
        [System.Xml.Serialization.XmlEnumAttribute("TN-S")]
        TNS,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-" +
        "format/electrical-taxonomy")]
    public enum ElectricalFunction_ConverterType {
        
        [System.Xml.Serialization.XmlEnumAttribute("Transformer MV/LV")]
        TransformerMVLV,
        
        [System.Xml.Serialization.XmlEnumAttribute("Transformer LV/LV")]
        TransformerLVLV,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-" +
        "format/electrical-taxonomy")]
    public enum ElectricalFunction_DistributionType {
        
        Wire,
        
        Busbar,
        
        CombBusbar,
        
        TerminalGroup,
        
        DistributionBusbarTrunkingSystem,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-" +
        "format/electrical-taxonomy")]
    public enum ElectricalFunction_ReceiverType {
        
        Lighting,
        
        Socket,
        
        Passive,
        
        Motor,
        
        LightingBusbarTrunkingSystem,
        
        SocketBusbarTrunkingSystem,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-" +
        "format/electrical-taxonomy")]
    public enum ElectricalFunction_SourceType {
        
        Generator,
        
        UninterruptedPowerSupply,
        
        [System.Xml.Serialization.XmlEnumAttribute("MV source")]
        MVsource,
        
        [System.Xml.Serialization.XmlEnumAttribute("LV source")]
        LVsource,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.jaldemex.com/electrical-distribution/exchange-" +
        "format/electrical-taxonomy")]
    public enum ElectricalFunction_TransmissionType {
        
        Cable,
        
        TransmissionBusbarTrunkingSystem,
    }
}
