using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public enum SwitchRange {
        Acti9iID,
        Acti9iSW,
        CompactC,
        CompactCM,
        CompactINS250_100630,
        CompactNG160,
        CompactNR,
        CompactNS100630,
        CompactNS630b3200,
        CompactNSA,
        CompactNSX,
        InterpactIN10002500,
        InterpactINS250_100630,
        InterpactINS40160,
        InterpactINS630b2500,
        InterpactINV100630,
        InterpactINV630b2500,
        MasterpactM,
        MasterpactNT,
        MasterpactNW,
        Multi9I,
        Multi9IC40,
        Multi9ID,
        Multi9IDc,
        Multi9INA,
        Multi9ITG40,
        Multi9NG125,
        Multi9RED
    }
}
