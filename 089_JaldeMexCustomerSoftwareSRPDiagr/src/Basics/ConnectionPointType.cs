using System.Linq;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    /// <summary>
    /// This class defines a type to qualify the connection points of a visual object.s
    /// </summary>
    public enum ConnectionPointType
    {
        /// <summary>
        /// The connection point on the left.
        /// </summary>
        Input,

        /// <summary>
        /// The connection point on the right.
        /// </summary>
        Output,

        /// <summary>
        /// The connection point red.
        /// </summary>
        Coupling, 

		/// <summary>
		/// The spare clamp (from a Ups) connection point.
		/// </summary>
		DirectUpsInput,
		Cible,
		BusbarCollectorPoiont,
		FeederCollectorPoiont
    };
}
