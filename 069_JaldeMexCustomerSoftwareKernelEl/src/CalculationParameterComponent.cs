using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation settings held per component: manual and simulated sizing flags, optionally fixed
    /// propagated and voltage-drop impedances, and the sizing result. After construction, all
    /// references are null and all flags are false.
    /// </summary>
    public class CalculationParameterComponent : IIdentifiable
    {
        /// <summary>
        /// Identifier of the component
        /// </summary>
        private Guid componentId;

        /// <summary>
        /// Flag indicating if the component is manually sized
        /// </summary>
        private bool _isManualSizingProperty;

        /// <summary>
        /// Flag indicating if the component is sizing by simulation
        /// </summary>
        private bool _isSimulatedSizingProperty;

        /// <summary>
        /// Short circuit impedance upstream the component
        /// </summary>
        private PropagatedImpedanceSet _ShortCircuitImpedanceSetProperty;

        /// <summary>
        /// Stores if the Propagated impedances are fixed
        /// </summary>
        private bool _IsFixedPropagatedImpedanceProperty;

        /// <summary>
        /// Component sizing result.
        /// </summary>
        private ComponentSizingResult componentSizingResultProperty;

        /// <summary>
        /// Stores if the voltage drop impedances are fixed
        /// </summary>
        private bool _isFixedVoltageDropImpedance;

        /// <summary>
        /// Initializes a new instance of the CalculationParameterComponent.
        /// </summary>
        public CalculationParameterComponent()
        {

        }

        /// <summary>
        /// Gets or sets the identifier of the component
        /// </summary>
        public Guid Id
        {
            get
            {
                return this.componentId;
            }

            set
            {
                this.componentId = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag indicating if the component is manually sized
        /// </summary>
        public bool IsManualSizing
        {
            get
            {
                return this._isManualSizingProperty;
            }

            set
            {
                this._isManualSizingProperty = value;

            }
        }

        /// <summary>
        /// Gets or sets the flag indicating if the component is sizing by simulation
        /// </summary>
        public bool IsSimulatedSizing
        {
            get
            {
                return this._isSimulatedSizingProperty;
            }

            set
            {
                this._isSimulatedSizingProperty = value;
            }
        }

        /// <summary>
        /// This stays null until it is assigned or until IsFixedPropagatedImpedance is set to true.
        /// </summary>
        public  PropagatedImpedanceSet ShortCircuitImpedanceSetValue
        {
            get
            {
                return this._ShortCircuitImpedanceSetProperty;
            }

            set
            {
                this._ShortCircuitImpedanceSetProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the voltageDropImpedance
        /// </summary>
        public  VoltageDropImpedanceSet VoltageDropImpedanceSetValue
        {
            get;
            set;
        }


        /// <summary>
        /// Gets or sets a value indicating whether the FIxedPropagatedImpedance are fixed
        /// </summary>
        public bool IsFixedPropagatedImpedance
        {
            get
            {
                return this._IsFixedPropagatedImpedanceProperty;
            }

            set
            {
                this._IsFixedPropagatedImpedanceProperty = value;
                // Setting the flag to true creates an empty set only when none exists, so values
                // already assigned are kept. Setting it to false keeps the set.
                if (this._IsFixedPropagatedImpedanceProperty && (this._ShortCircuitImpedanceSetProperty == null))
                {
                    this._ShortCircuitImpedanceSetProperty = new PropagatedImpedanceSet();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether isFixedVoltageDropImpedance are fixed
        /// </summary>
        public bool IsFixedVoltageDropImpedance
        {
            get
            {
                return _isFixedVoltageDropImpedance;
            }
            set
            {
                _isFixedVoltageDropImpedance = value;
                // As for the propagated set, setting the flag to true creates an empty
                // voltage-drop set only when none exists, so values already assigned are kept.
                // Setting it to false keeps the set.
                if (_isFixedVoltageDropImpedance && (this.VoltageDropImpedanceSetValue == null))
                {
                    this.VoltageDropImpedanceSetValue = new VoltageDropImpedanceSet();
                }
            }
        }

        /// <summary>
        /// Gets or sets the sizing Result.
        /// </summary>
        public ComponentSizingResult ComponentSizingResult
        {
            get
            {
                return this.componentSizingResultProperty;
            }

            set
            {
                this.componentSizingResultProperty = value;
            }
        }

    }
}
