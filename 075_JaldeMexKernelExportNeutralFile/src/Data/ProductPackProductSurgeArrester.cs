using System.Xml.Serialization;
namespace JaldeMex.Kernel.ExportNeutralFile.Data
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.jaldemex.com/electrical-distribution/exchange-format/commercial-taxonomy")]
    public class ProductPackProductSurgeArrester {
        public CommercialProduct_SurgeArrester SurgeArrester { get; set; }
        public CommercialProduct_TripUnit TripUnit { get; set; }
        public CommercialProduct_MotorMechanism MotorMechanism { get; set; }
        public CommercialProduct_CircuitBreaker CircuitBreaker { get; set; }
        public CommercialProduct_ResidualCurrentDevice ResidualCurrentDevice { get; set; }
    }
}
