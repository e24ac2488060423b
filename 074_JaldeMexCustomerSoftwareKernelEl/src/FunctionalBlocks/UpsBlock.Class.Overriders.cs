using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    public partial class UpsBlock : FunctionalBlock
    {
        /// <summary>
        /// Set no protection for CB or FS.
        /// </summary>
        public override void SetNoProtectionForCbOrFs()
        {
        }

        /// <summary>
        /// Set direct link for cable or bts.
        /// </summary>
        public override void SetDirectLinkForCableOrBts()
        {
        }

        /// <summary>
        /// UPS have three entries. R1, R2, and S(Output)
        /// Should use this method to determine their first, second and output terminals.
        /// </summary>
        public Terminal R1InputTerminal
        {
            get
            {
                // R1 is the UPS first terminal.
                return this.innerUps.FirstTerminal;
            }
        }
        public Terminal R2InputTerminal
        {
            get
            {
                // R2 is the UPS second input terminal, separate from the UPS second terminal,
                // which is the output S.
                return this.innerUps.SecondInputTerminal;
            }
        }
        public Terminal OutputTerminal
        {
            get
            {
                // The output S maps to the UPS second terminal, not to R2.
                return this.innerUps.SecondTerminal;
            }
        }

        /// <summary>
        /// Gets all terminals except input terminals.
        /// </summary>
        /// <value>sAll terminals.</value>
        public override TerminalDictionary AllTerminals
        {
            get
            {
                // Returns the UPS terminals directly, so this block has no terminals of its own.
                return this.innerUps.AllTerminals;
            }
        }

        /// <summary>
        /// Get innerUps.
        /// </summary>
        public NetUps InnerUps
        {
            get
            {
                return this.innerUps;
            }
        }
    }
}
