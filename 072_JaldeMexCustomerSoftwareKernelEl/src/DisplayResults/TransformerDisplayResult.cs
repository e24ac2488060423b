using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// Marks a property that is not cleared when results are reset; Inherited is false, so an
    /// override does not carry the mark.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
    public sealed class NotResetBySetNoResultsAttribute : System.Attribute { }

    public class TransformerDisplayResult : DisplayResult
    {
        private DoubleElectricalProperty ukrProperty;

        private DoubleElectricalProperty pkrProperty;

        public DoubleElectricalProperty Ukr { get { return ukrProperty; } protected set { ukrProperty = value; } }

        public DoubleElectricalProperty Pkr { get { return pkrProperty; } protected set { pkrProperty = value; } }

        public TransformerDisplayResult()
        {
            // Properties must exist before InitInputMode runs, which may read them.
            BuildProperties();
            InitInputMode();
            IsManualChoiceEnabled = true;
            IsAlternateChoiceEnabled = true;
        }

        /// <summary>
        /// Returns null, so this result has no exploitation-mode part.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return null;
        }

        /// <summary>
        /// Both properties are set to Manual input at creation, so their values come from the user
        /// rather than being calculated.
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources resourcesManager = DisplayResultResources.Instance;

            ukrProperty = new DoubleElectricalProperty(resourcesManager, "ES.DPS.TRA.Ukr", GetType(), this, "usc");
            ukrProperty.InputMode = InputMode.Manual;

            pkrProperty = new DoubleElectricalProperty(resourcesManager, "ES.DPS.TRA.Pkr", GetType(), this, "pkr");
            pkrProperty.InputMode = InputMode.Manual;
        }
    }
}
