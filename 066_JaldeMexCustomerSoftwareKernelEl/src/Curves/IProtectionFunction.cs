using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Interface describing a protection function
    /// </summary>
    public interface IProtectionFunction
    {
        /// <summary>
        /// Gets or Sets the tripping function type.
        /// </summary>
        ProtectionFunctionType Type { get; set; }

        /// <summary>
        /// Gets or Sets the tripping curve.
        /// </summary>
        ITrippingCurve TrippingCurve { get; set; }

        /// <summary>
        /// Gets or Sets the protection object which owns the current tripping function.
        /// </summary>
        IProtect IProtect { get; set; }

        /// <summary>
        /// Gets or Sets the rating.
        /// </summary>
        double Rating { get; set; }

        /// <summary>
        /// Gets the todays calculated I1 Factor.
        /// </summary>
        double I1Factor { get; }

        /// <summary>
        /// Gets the todays calculated I2 Factor.
        /// </summary>
        double I2Factor { get; }
        

        /// <summary>
        /// Deserialization callback
        /// </summary>
        /// <param name="sender">the sender</param>
        void OnDeserialization(object sender);

        /// <summary>
        /// Subscribes to the event handlers
        /// </summary>
        void Subscribe();

        /// <summary>
        ///  Called when ther tripping function is deserialized
        /// </summary>
        void Initialize();
        

        /// <summary>
        /// Value of the tripping I1 parameter
        /// </summary>
        double I1Value { get; }

        /// <summary>
        /// Min Value of the tripping I1 parameter
        /// </summary>
        double I1MinValue { get; }
        
        /// <summary>
        /// Max Value of the tripping I1 parameter
        /// </summary>
        double I1MaxValue { get; }
        
        /// <summary>
        /// Value of the tripping I2 parameter
        /// </summary>
        double I2Value { get; }

        /// <summary>
        /// Min Value of the tripping I2 parameter
        /// </summary>
        double I2MinValue { get; }
        
        /// <summary>
        /// Max Value of the tripping I2 parameter
        /// </summary>
        double I2MaxValue { get; }
        
        /// <summary>
        /// Value of the tripping I3 parameter
        /// </summary>
        double I3Value { get; }

        /// <summary>
        /// Min Value of the tripping I3 parameter
        /// </summary>
        double I3MinValue { get; }
        
        /// <summary>
        /// Max Value of the tripping I3 parameter
        /// </summary>
        double I3MaxValue { get; }
        
        /// <summary>
        /// Value of the tripping T1 parameter
        /// </summary>
        double T1Value { get; }

        /// <summary>
        /// Value of the tripping T2 parameter
        /// </summary>
        double T2Value { get; }

        /// <summary>
        /// Value of the tripping T3 parameter
        /// </summary>
        double T3Value { get; }
    }
}
