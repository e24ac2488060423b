using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Busbar trunking that distributes power to feeders; its application type is calculated and
    /// constrains where the supply may be.
    /// </summary>
    [Serializable]
    public class BtsDistribution : ElectricalEquipment.Bts, IDistributionComponent
    {
        #region Constructors
        protected internal BtsDistribution()
        {
            BuildCommonProperties();
        }
        #endregion
        #region Methods
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Base mode setup runs first; the overrides below replace what it set for these two
            // properties.
            base.SetCoherenceMode(coherenceMode);

            this.ApplicationTypeOf.InputMode = InputMode.Calculable;
            // Subscribed on each call, so repeated mode changes stack handlers.
            this.ApplicationTypeOf.ValueChanged +=new EventHandler(ApplicationTypeOf_ValueChanged);

            this.Polarity.InputMode = InputMode.Sizable;
        }

        /// <summary>
        /// Only interconnection with another trunking allows a downstream supply; every other type
        /// allows upstream only.
        /// </summary>
        void ApplicationTypeOf_ValueChanged(object sender, EventArgs e)
        {
            List<string> powerSupplyLocations = new List<string>();
            if (this.ApplicationTypeOf.Value == BtsApplicationTypeOf.InterConnexionWithAnotherBts.ToString())
            {
                // Added first so downstream becomes the fallback when the current location is not
                // allowed.
                powerSupplyLocations.Add(BtsPowerSupplyLocation.DownStreamPlace.ToString());
            }
            powerSupplyLocations.Add(BtsPowerSupplyLocation.UpStreamPlace.ToString());

            // Keeps the current location if still allowed, otherwise takes the first entry, e.g.
            // downstream for interconnection, upstream otherwise.
            string powerSupplyLocation = powerSupplyLocations.Contains(this.PowerSupplyLocation.Value) ? this.PowerSupplyLocation.Value : powerSupplyLocations[0];
            this.PowerSupplyLocation.UpdateAuthorizedValues(powerSupplyLocations, powerSupplyLocation);

        }
        #endregion
        #region Internal properties
        public override List<BtsApplicationTypeOf> BtsPossibleApplicationTypes
        {
            get
            {
                return new List<BtsApplicationTypeOf>()
                {
                    BtsApplicationTypeOf.Disjunction,
                    BtsApplicationTypeOf.InterConnexionWithAnotherBts
                };
            }
        }
        #endregion
    }
}
