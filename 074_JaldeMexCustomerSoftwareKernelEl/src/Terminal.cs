using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Class Terminal.
    /// </summary>
    [Serializable()]
    public class Terminal : IIdentifiable, IIsInCoupler
    {
        #region Data Members

        /// <summary>
        /// Collection of possible terminaltypes depending on exploitationmode
        /// </summary>
        private Dictionary<Guid, TerminalType> configTypesItem = new Dictionary<Guid, TerminalType>();

        /// <summary>
        /// One connection per terminal; connecting elsewhere means replacing this reference.
        /// </summary>
        private Connection connectedConnectionItem;
        /// <summary>
        /// Holds one entry per exploitation mode id; the AddExploitationModeProperties and
        /// RemoveExploitationModeProperties methods keep it in step with the modes.
        /// </summary>
        private ExploitationModeComponentDictionary<ExploitationTerminal> exploitationTerminalDictionaryProperty = new ExploitationModeComponentDictionary<ExploitationTerminal>();
        private ElectricalNetworkComponent ownerComponentItem;
        private ElectricalResources.PolarityEnumeration polarityProperty;
        private ElectricalResources.SystemEarthingArrangementEnumeration seaProperty;
        private Guid terminalId;
        private TerminalType typeProperty;
        private Double vrProperty;

        #endregion //Data Members

        #region Constructor

        /// <summary>
        /// Default constructor of class Terminal.
        /// </summary>
        public Terminal()
        {
            this.terminalId = System.Guid.NewGuid();
            vrProperty = 0;
            polarityProperty = PolarityEnumeration.QUADRIPOLAR;
        }

        /// <summary>
        /// Constructor of class Terminal.
        /// </summary>
        /// <param name="type">Terminal type.</param>
        /// <param name="ownerComponent">Component owner of terminal.</param>
        public Terminal(TerminalType type, ElectricalNetworkComponent ownerComponent)
        {
            // Unlike the default constructor, this one leaves Polarity at the enum's default value
            // rather than QUADRIPOLAR.
            this.terminalId = System.Guid.NewGuid();
            this.Type = type;
            this.OwnerComponent = ownerComponent;
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// Owner functional block
        /// </summary>
        public FunctionalBlock OwnerFunctionalBlock
        {
            get
            {
                // Throws NullReferenceException if there is no owner component.
                return this.OwnerComponent.OwnerFunctionalBlock;
            }
        }

        /// <summary>
        /// Gets and Sets the type of component.
        /// </summary>
        public TerminalType Type
        {
            get
            {
                return this.typeProperty;
            }

            set
            {
                this.typeProperty = value;
            }
        }

        /// <summary>
        /// Gets and Sets the component owner of terminal.
        /// </summary>
        public ElectricalNetworkComponent OwnerComponent
        {
            get
            {
                return this.ownerComponentItem;
            }

            set
            {
                this.ownerComponentItem = value;
            }
        }

        /// <summary>
        /// Gets and sets the connection connected to terminal.
        /// </summary>
        public Connection ConnectedConnection
        {
            get
            {
                return this.connectedConnectionItem;
            }

            set
            {
                this.connectedConnectionItem = value;
            }
        }

        /// <summary>
        /// Gets the collection of possible terminal for terminalconfigurations.
        /// </summary>
        public Dictionary<Guid, TerminalType> ConfigTypes
        {
            get
            {
                return this.configTypesItem;
            }
        }

        /// <summary>
        /// Gets and Sets the reference voltage [V].
        /// </summary>
        public Double Vr
        {
            get
            {
                return this.vrProperty;
            }

            set
            {
                this.vrProperty = value;
            }
        }

        /// <summary>
        /// Gets and Sets the system earthing arrangement.
        /// </summary>
        public ElectricalResources.SystemEarthingArrangementEnumeration SEA
        {
            get
            {
                return this.seaProperty;
            }

            set
            {
                this.seaProperty = value;
            }
        }

        /// <summary>
        /// Gets and Sets the polarity.
        /// </summary>
        public ElectricalResources.PolarityEnumeration Polarity
        {
            get
            {
                return this.polarityProperty;
            }

            set
            {
                // Skipping an equal value keeps the setter a no-op when nothing changes.
                if (this.polarityProperty == value)
                {
                    return;
                }

                this.polarityProperty = value;
            }
        }

        /// <summary>
        /// Gets and sets the exploittation dictionnary of terminal.
        /// </summary>
        public ExploitationModeComponentDictionary<ExploitationTerminal> ExploitationTerminalDictionary
        {
            get
            {
                return this.exploitationTerminalDictionaryProperty;
            }

            set
            {
                this.exploitationTerminalDictionaryProperty = value;
            }
        }

        /// <summary>
        /// Gets Id.
        /// </summary>
        public Guid Id
        {
            get
            {
                return this.terminalId;
            }
        }

        /// <summary>
        /// Largest phase current demand across all exploitation modes; 0 when there are none.
        /// Example: demands of 12.5 and 30 give 30.
        /// </summary>
        public double MaxCurrentDemand
        {
            get
            {
                var maxCurrentDemand = 0.0;
                
                foreach (ExploitationTerminal exploitationTerminal in exploitationTerminalDictionaryProperty.Values)
                {
                    var currentDemandInExploitationMode = exploitationTerminal.ThreePhasesCurrentDemand.ReadMaximumCurrentPhases();
                    maxCurrentDemand = (currentDemandInExploitationMode > maxCurrentDemand) ? currentDemandInExploitationMode : maxCurrentDemand;
                }

                return maxCurrentDemand;
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Reset the id to create a new terminal (used by copy and paste command)
        /// </summary>
        public void ResetId()
        {
            // A pasted copy needs its own Id, otherwise the copy and its source share an identity.
            terminalId = Guid.NewGuid();
        }

        /// <summary>
        /// Sets this terminal to the type that mates with the given one. Input or DirectUpsInput
        /// gives Output, Output gives Input, Coupler gives Coupler. Any other type leaves this
        /// terminal unchanged.
        /// </summary>
        public void InverseTerminalType(Terminal knowTypeTerminal)
        {
            if (knowTypeTerminal.Type == TerminalType.Input|| knowTypeTerminal.Type == TerminalType.DirectUpsInput)
            {
                this.Type = TerminalType.Output;
            }

            else if (knowTypeTerminal.Type == TerminalType.Output)
            {
                this.Type = TerminalType.Input;
            }

            else if (knowTypeTerminal.Type == TerminalType.Coupler)
            {
                this.Type = TerminalType.Coupler;
            }
        }

        /// <summary>
        /// Methods that allows the new exploitation mode properties concerning the terminal
        /// </summary>
        /// <param name="exploitationModeId">the id of the new exploitationModeId</param>
        public virtual void AddExploitationModeProperties(Guid exploitationModeId)
        {
            ExploitationTerminal exploitationTerminal = new ExploitationTerminal();
            // Dictionary-style Add is used, so the same mode id must not be added twice.
            exploitationTerminalDictionaryProperty.Add(exploitationModeId, exploitationTerminal);
        }

        /// <summary>
        /// Methods that allows to remove an exploitation mode of own dictionnary
        /// </summary>
        /// <param name="exploitationModeId">the id of the exploitation mode</param>
        public virtual void RemoveExploitationModeProperties(Guid exploitationModeId)
        {
            exploitationTerminalDictionaryProperty.Remove(exploitationModeId);
        }

        /// <summary>
        /// Finish Exploitation Mode
        /// </summary>
        /// <param name="exploitationModeId">the id of the exploitationMode</param>
        public void FinishComponentExploitationMode(Guid exploitationModeId)
        {
            RemoveExploitationModeProperties(exploitationModeId);
        }

        /// <summary>
        /// Finish Exploitation Mode
        /// </summary>
        public void FinishComponentExploitationMode()
        {
            // Keys are copied to a list first because removing entries while enumerating the
            // dictionary would throw.
            var exploitationModeIdList = exploitationTerminalDictionaryProperty.Keys.ToList();
            foreach (var exploitationModeId in exploitationModeIdList)
            {
                this.FinishComponentExploitationMode(exploitationModeId);
            }
        }

        #endregion //Methods

        #region IIsInCoupler

        public Boolean IsInCoupler
        {
            get
            {
                // True only when the owner block is an ICoupler; the setter does nothing, so the
                // value always follows from the owner.
                return this.ParentCoupler != null;
            }
            set
            {

            }
        }

        public ICoupler ParentCoupler
        {
            get
            {
                // Depends on OwnerFunctionalBlock, so this needs an owner component too.
                return this.OwnerFunctionalBlock as ICoupler;
            }
            set
            {
                
            }
        }

        #endregion IIsInCoupler
    }
}
