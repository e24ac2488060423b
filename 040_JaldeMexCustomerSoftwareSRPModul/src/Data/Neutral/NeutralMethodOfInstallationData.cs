/*
 * Turns a cable's method-of-installation properties into lists and titles for a three-step
 * display: the installation itself (situation, installation system, temperatures), the grouping
 * arrangement, and the results. The constructor only stores the installation. InitMoi fills the
 * lists by calling three virtual hooks that derived classes can override to add properties; here
 * the arrangement hook leaves its list empty. Until InitMoi runs, the list properties return null
 * and reading ArrangementProperties throws.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Resources;
using System.Collections.Generic;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.Neutral
{
    public class NeutralMethodOfInstallationData
    {
        private string title;
        private List<ElectricalProperty> situationProperties;
        private List<ElectricalProperty> temperaturesProperties;
        /// <summary>
        /// Set by the constructor; the method-of-installation and result hooks read their
        /// properties from it.
        /// </summary>
        protected CableMethodOfInstallation MethodOfInstallationAttribut { get; set; }

        protected List<ElectricalProperty> ArrangementPropertiesAttribut { get; set; }

        protected List<ElectricalProperty> ResultPropertiesAttribut { get; set; }

        protected List<ElectricalProperty> InstallationSystemPropertiesAttribut { get; set; }

        public NeutralMethodOfInstallationData(CableMethodOfInstallation methodOfInstallation)
        {
            MethodOfInstallationAttribut = methodOfInstallation;
        }
        /// <summary>
        /// Must run after construction before any list is read; the lists hold the property objects
        /// the installation exposes at the time of this call.
        /// </summary>
        public void InitMoi()
        {
            this.InitMethodOfInstallation();           
            this.InitArrangement();
            this.InitResult();
        }

        public string FirstStepTitle
        {
            // Each heading is a step number, a period and a space, then a label, for example "1. "
            // followed by the installation's ShortLabel; the second and third headings use
            // resource strings instead.
            get { return (1).ToString(CultureInfo.CurrentUICulture) + ". " + MethodOfInstallation.ShortLabel; }
        }

        public string SecondStepTitle
        {
            get { return (2).ToString(CultureInfo.CurrentCulture) + ". "
                 + SE_WPF_ModuleCableMoiResource.Grouping_Factor_title; }
        }

        public string ThirdStepTitle
        {
            get { return (3).ToString(CultureInfo.CurrentCulture) + ". "
                 + SE_WPF_ModuleCableMoiResource.Results; }
        }
        public List<ElectricalProperty> InstallationSystemProperties
        {
            get { return InstallationSystemPropertiesAttribut; }
        }

        public IEnumerable<ElectricalProperty> TemperaturesProperties
        {
            get { return temperaturesProperties; }
        }

        public IEnumerable<ElectricalProperty> ArrangementProperties
        {
            get
            {
                // Returns a new copy on every read, so callers cannot change
                // ArrangementPropertiesAttribut through it; the other list getters return the
                // stored lists themselves.
                var electricalPropertyList = new List<ElectricalProperty>();

                foreach (var argumentPropertyAttribut in ArrangementPropertiesAttribut)
                {
                    electricalPropertyList.Add(argumentPropertyAttribut);
                }

                return electricalPropertyList;
            }
        }

        public IEnumerable<ElectricalProperty> ResultProperties
        {
            get { return ResultPropertiesAttribut; }
        }

        public IEnumerable<ElectricalProperty> SituationProperties
        {
            get { return situationProperties; }
        }

        public CableMethodOfInstallation MethodOfInstallation
        {
            get { return MethodOfInstallationAttribut; }
        }

        public string Title
        {
            get { return this.title; }
        }
        protected virtual void InitMethodOfInstallation()
        {
            // The title joins the live conductor type's short label and its displayed value with "
            // : " between them.
            title = MethodOfInstallationAttribut.OwnerCable.LiveConductorType.ShortLabel + " : "
                    + MethodOfInstallationAttribut.OwnerCable.LiveConductorType.DisplayedValue;

            situationProperties = new List<ElectricalProperty>()
            {
                MethodOfInstallationAttribut.Situation,
            };
            InstallationSystemPropertiesAttribut = new List<ElectricalProperty>()
            {
                MethodOfInstallationAttribut.InstallationSystem,
                MethodOfInstallationAttribut.SubInstallationSystem
            };
            // Air and ground temperatures together with ground thermal resistivity, in display
            // order.
            temperaturesProperties = new List<ElectricalProperty>()
            {
                MethodOfInstallationAttribut.AmbientTemperatureAir,
                MethodOfInstallationAttribut.AmbientTemperatureGround,
                MethodOfInstallationAttribut.GroundThermalResistivity
            };
        }

        protected virtual void InitArrangement()
        {
            // Left empty here; derived classes can replace it with their own arrangement
            // properties.
            ArrangementPropertiesAttribut = new List<ElectricalProperty>();
        }

        protected virtual void InitResult()
        {
            // Installation method number, reference method and description, in the order they are
            // shown.
            ResultPropertiesAttribut = new List<ElectricalProperty>()
            {
                MethodOfInstallationAttribut.InstallationMethodNumber,
                MethodOfInstallationAttribut.ReferenceMethod,
                MethodOfInstallationAttribut.Description
            };
        }
    }
}
