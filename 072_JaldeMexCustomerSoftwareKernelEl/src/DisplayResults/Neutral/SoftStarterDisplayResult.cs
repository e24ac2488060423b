using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    /// <summary>
    /// Display class of Soft Starter.
    /// </summary>
    public class SoftStarterDisplayResult : DisplayResult
    {
        #region attribut

        private List<ElectricalProperty> _allProperties;
        private StringElectricalProperty _designation;


        #endregion


        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SoftStarterDisplayResult"/> class.
        /// </summary>
        public SoftStarterDisplayResult()
            : base()
        {
            //construction des propriétés électriques
            this.BuildProperties();
            this.InitInputMode();
        }

        #endregion

        #region private methode

        /// <summary>
        /// construction des propriétés électriques
        /// </summary>
        private void BuildProperties()
        {
            // The designation label is looked up in these resources under the key
            // "ES.DPS.SoftStarter.Designation".
            AbstractAssemblyResources resources = DisplayResultResources.Instance;

             // Designation
            this._designation = new StringElectricalProperty(
                resources,
                "ES.DPS.SoftStarter.Designation",
                this.GetType(),
                this,
                "Designation");
            
            // Every property must be listed here, since SetAllPropertertiesIsApplicable only
            // touches this list; a property left out keeps its own applicability.
            this._allProperties = new List<ElectricalProperty>()
            { 
                this._designation
            };

            //init les proprits isapplicable a false

            this.SetAllPropertertiesIsApplicable(false);
        }

        #endregion

        #region propritées publics
        /// <summary>
        /// rend ou defini toutes les propriétés à applicable
        /// </summary>
        /// <param name="isApplicable">est applicable</param>
        public void SetAllPropertertiesIsApplicable(bool isApplicable)
        {
            // The list is filled in the constructor, so it is never null here; every listed
            // property gets the same value.
            foreach (var property in _allProperties)
            {
                property.IsApplicable = isApplicable;
            }

        }
        /// <summary>
        /// designattion du appareil
        /// </summary>
        public StringElectricalProperty Designation
        {
            get { return this._designation; }
        }

        #endregion propritées publics

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            // A soft starter has no operating-mode result, so this returns null instead of
            // building one.
            return null;
        }
    }
}
