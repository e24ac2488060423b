using System;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using InternationalIec = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleNetworkDefinition.View.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// View model for the network definition panel. Each group collection holds one row per
    /// project-wide default, rebuilt from the current kernel project whenever a new project is
    /// completed.
    /// </summary>
    public class SE_WPF_ModuleNetworkDefinitionPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleNetworkDefinitionPresenter
    {
        private bool _areFusesEnabled;
        public NetworkPropertiesData ElectricalNetworkParameters { get; set; }
        public NetworkPropertiesData SwitchgearParameters { get; set; }
        public NetworkPropertiesData FuseCombinationUnitParameters { get; set; }
        public NetworkPropertiesData CablesParameters { get; set; }
        public NetworkPropertiesData BTSParameters { get; set; }
        public NetworkPropertiesData LoadParameters { get; set; }

        public bool AreFusesEnabled
        {
            get
            {
                return _areFusesEnabled;
            }
            set
            {
                _areFusesEnabled = value;
                OnPropertyChanged("AreFusesEnabled");
            }
        }

        /// <summary>
        /// Each group starts empty; they are filled only when a new project completes.
        /// </summary>
        public SE_WPF_ModuleNetworkDefinitionPresenter(IEventAggregator eventaggregator) : base(eventaggregator)
        {
            ElectricalNetworkParameters = new NetworkPropertiesData();
            SwitchgearParameters = new NetworkPropertiesData();
            FuseCombinationUnitParameters = new NetworkPropertiesData();
            CablesParameters = new NetworkPropertiesData();
            BTSParameters = new NetworkPropertiesData();
            LoadParameters = new NetworkPropertiesData();
            
            // Handled on the UI thread because the handler clears and refills collections the view
            // is bound to. The final false makes the subscription a strong reference, so this
            // presenter stays subscribed for as long as the aggregator lives.
            EventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(NewProjectHandler, ThreadOption.UIThread, false);
        }

        private void NewProjectHandler(NewProjectCompletedEventArgs args)
        {
            ReInitNetwork();
        }

        /// <summary>
        /// Rebuilds all six groups from the current kernel project. The fill order matters: the
        /// network group must come before the fuse group.
        /// </summary>
        private void ReInitNetwork()
        {
            // Every group is cleared before it is filled again, so a second new project does not
            // append its rows after those of the previous one. If there is no current project, the
            // groups are left empty.
            ElectricalNetworkParameters.Clear();
            SwitchgearParameters.Clear();
            FuseCombinationUnitParameters.Clear();
            CablesParameters.Clear();
            BTSParameters.Clear();
            LoadParameters.Clear();

            UpdateElectricalNetworkParameters();
            UpdateSwitchgearParameters();
            // Runs after UpdateElectricalNetworkParameters has refreshed AreFusesEnabled from the
            // new project; if fuses are disabled the fuse group stays empty because ReInitNetwork
            // cleared it first.
            UpdateFuseCombinationUnitParameters();
            UpdateCablesParameters();
            UpdateBTSParameters();
            UpdateLoadParameters();
        }

        /// <summary>
        /// Does nothing when no project is loaded, which also leaves AreFusesEnabled at its
        /// previous value.
        /// </summary>
        private void UpdateElectricalNetworkParameters()
        {
            if (Session.CurrentKernelProject == null) return;

            // The current project is cast to the international IEC distribution type; a project of
            // another type would make this cast throw.
            ElectricalDistribution electDis = (InternationalIec.ElectricalDistribution)Session.CurrentKernelProject;

            // frequency
            ElectricalNetworkParameters.Add(new NetworkPropertyData
            {
                ParameterChoice = electDis.Frequency.AllowedDisplayedValues, ParameterDisplayedValue = electDis.Frequency.DisplayedValue,
                ParameterHelptext = electDis.Frequency.HelpText, ParameterUnit = electDis.Frequency.UnitLabel,
                ParameterComment = "", ParameterElecProp = electDis.Frequency
            });

            // Must be set before UpdateFuseCombinationUnitParameters runs, since that method reads
            // this flag to decide whether to add any fuse rows. Setting it here also raises the
            // change notification so bound fuse controls update.
            AreFusesEnabled = electDis.AreFusesEnabled.Value;

            // The target power factor has no unit, so an empty unit label is shown.
            ElectricalNetworkParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.TextBox,
                ParameterChoice = electDis.TargetCosPhi.AllowedDisplayedValues, ParameterDisplayedValue = electDis.TargetCosPhi.DisplayedValue, 
                ParameterHelptext = electDis.TargetCosPhi.HelpText, ParameterUnit = "",
                ParameterComment = "", ParameterElecProp = electDis.TargetCosPhi
            });

            // The rows of each group appear in the order they are added here.
            ElectricalNetworkParameters.Add(new NetworkPropertyData
                {
                    PropertyCellType = ElectricalDistributionCellType.TextBox,
                    ParameterChoice = electDis.ReactivePowerForCompensationThreshold.AllowedDisplayedValues,
                    ParameterDisplayedValue = electDis.ReactivePowerForCompensationThreshold.DisplayedValue,
                    ParameterHelptext = electDis.ReactivePowerForCompensationThreshold.HelpText,
                    ParameterUnit = electDis.ReactivePowerForCompensationThreshold.UnitLabel,
                    ParameterComment = "", ParameterElecProp = electDis.ReactivePowerForCompensationThreshold,
                    OnlineHelpLink = "34-Qseuil"
                });
        }

        private void UpdateSwitchgearParameters()
        {
            if (Session.CurrentKernelProject == null) return;      

            ElectricalDistribution electDis = (InternationalIec.ElectricalDistribution)Session.CurrentKernelProject;

            // Only the property, help text and link are set; the combo box draws its value and
            // choices from ParameterElecProp.
            SwitchgearParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.ComboBox,
                ParameterElecProp = electDis.SwitchgearIsCascadingAllowed,
                ParameterHelptext = electDis.SwitchgearIsCascadingAllowed.HelpText, ParameterComment = "",
                ParameterUnit = "", OnlineHelpLink = "6-Cascading"
            });
        }

        private void UpdateFuseCombinationUnitParameters()
        {
            // The fuse rows are added only when the project has fuses enabled; otherwise the group
            // is left empty after the clear.
            if (Session.CurrentKernelProject == null || AreFusesEnabled == false) return;

            ElectricalDistribution electDis = (InternationalIec.ElectricalDistribution)Session.CurrentKernelProject;

            FuseCombinationUnitParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.ComboBox,
                ParameterElecProp = electDis.FuseTechnology,
                ParameterHelptext = electDis.FuseTechnology.HelpText, ParameterComment = "",
                ParameterUnit = ""
            });

            FuseCombinationUnitParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.ComboBox,
                ParameterElecProp = electDis.IsFuseSizedAlone,
                ParameterHelptext = electDis.IsFuseSizedAlone.HelpText, ParameterComment = "",
                ParameterUnit = ""
            });
        }

        private void UpdateCablesParameters()
        {
            if (Session.CurrentKernelProject == null) return;

            ElectricalDistribution electDis = (InternationalIec.ElectricalDistribution)Session.CurrentKernelProject;

            // The choices come from DisplayedValueStringCollection rather than
            // AllowedDisplayedValues as in the network rows.
            CablesParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.ComboBox,
                ParameterChoice = electDis.CablesMaxCsaRequested.DisplayedValueStringCollection,
                ParameterDisplayedValue = electDis.CablesMaxCsaRequested.DisplayedValue,
                ParameterHelptext = electDis.CablesMaxCsaRequested.HelpText, ParameterUnit = electDis.CablesMaxCsaRequested.UnitLabel,
                ParameterComment = "", ParameterElecProp = electDis.CablesMaxCsaRequested,
                OnlineHelpLink = "18-MaxCSA"
            });

            // Only the help text and the property are given; displayed value and choices are left
            // unset on this row.
            CablesParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.ComboBox,
                ParameterHelptext = electDis.CablesNeutralPhaseCsaRequested.HelpText,
                ParameterElecProp = electDis.CablesNeutralPhaseCsaRequested, ParameterUnit = ""
            });

            CablesParameters.Add(new NetworkPropertyData
                {
                    PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                    ParameterElecProp = electDis.CablesAirAmbientTemperature,
                    ParameterDisplayedValue = electDis.CablesAirAmbientTemperature.DisplayedValue,
                    ParameterHelptext = electDis.CablesAirAmbientTemperature.HelpText,
                    ParameterUnit = electDis.CablesAirAmbientTemperature.UnitLabel
                });

            CablesParameters.Add(new NetworkPropertyData
                {
                    PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                    ParameterElecProp = electDis.CablesGroundAmbientTemperature,
                    ParameterDisplayedValue = electDis.CablesGroundAmbientTemperature.DisplayedValue,
                    ParameterHelptext = electDis.CablesGroundAmbientTemperature.HelpText,
                    ParameterUnit = electDis.CablesGroundAmbientTemperature.UnitLabel
                });

            CablesParameters.Add(new NetworkPropertyData
                {
                    PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                    ParameterElecProp = electDis.CablesMaxDeltaU,
                    ParameterDisplayedValue = electDis.CablesMaxDeltaU.DisplayedValue,
                    ParameterHelptext = electDis.CablesMaxDeltaU.HelpText, ParameterUnit = electDis.CablesMaxDeltaU.UnitLabel,
                    OnlineHelpLink = "16-CircuitDeltaU"
                });

            CablesParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.ComboBox,
                ParameterHelptext = electDis.SizingCurrentChoiceProperty.HelpText,
                ParameterUnit = "", ParameterElecProp = electDis.SizingCurrentChoiceProperty
            });
        }

        private void UpdateBTSParameters()
        {
            if (Session.CurrentKernelProject == null) return;

            ElectricalDistribution electDis = (InternationalIec.ElectricalDistribution)Session.CurrentKernelProject;

            // The busbar trunking rows use literal units here instead of the property's UnitLabel.
            BTSParameters.Add(new NetworkPropertyData
                {
                    PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                    ParameterElecProp = electDis.BtsAirAmbientTemperature,
                    ParameterDisplayedValue = electDis.BtsAirAmbientTemperature.DisplayedValue,
                    ParameterHelptext = electDis.BtsAirAmbientTemperature.HelpText, ParameterUnit = "°C"
                });

            BTSParameters.Add(new NetworkPropertyData
            {
                PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                ParameterDisplayedValue = electDis.BtsMaxDeltaU.DisplayedValue, ParameterHelptext = electDis.BtsMaxDeltaU.HelpText,
                ParameterElecProp = electDis.BtsMaxDeltaU, ParameterUnit = "%",
                OnlineHelpLink = "16-CircuitDeltaU"
            });
        }

        private void UpdateLoadParameters()
        {
            if (Session.CurrentKernelProject == null) return;

            ElectricalDistribution electDis = (InternationalIec.ElectricalDistribution)Session.CurrentKernelProject;

            // Like the other load rows, no displayed value is set here; only the help text, unit
            // and property are given.
            LoadParameters.Add(new NetworkPropertyData
                {
                    PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                    ParameterHelptext = electDis.PassiveLoadsMaxDeltaU.HelpText, ParameterElecProp = electDis.PassiveLoadsMaxDeltaU,
                    ParameterUnit = electDis.PassiveLoadsMaxDeltaU.UnitLabel, OnlineHelpLink = "15-LoadDeltaU"
                });

            LoadParameters.Add(new NetworkPropertyData
                                   {
                                       PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                                       ParameterHelptext = electDis.SockectsMaxDeltaU.HelpText, ParameterElecProp = electDis.SockectsMaxDeltaU,
                                       ParameterUnit = electDis.PassiveLoadsMaxDeltaU.UnitLabel, OnlineHelpLink = "15-LoadDeltaU"
                    });
            LoadParameters.Add(new NetworkPropertyData
                                   {
                                       PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                                       ParameterHelptext = electDis.LightingsMaxDeltaU.HelpText, ParameterElecProp = electDis.LightingsMaxDeltaU,
                                       ParameterUnit = electDis.PassiveLoadsMaxDeltaU.UnitLabel, OnlineHelpLink = "15-LoadDeltaU"
                    });
            LoadParameters.Add(new NetworkPropertyData
                                   {
                                       PropertyCellType = ElectricalDistributionCellType.TextBox, ParameterChoice = null,
                                       ParameterHelptext = electDis.MotorsMaxDeltaU.HelpText, ParameterElecProp = electDis.MotorsMaxDeltaU,
                                       ParameterUnit = electDis.MotorsMaxDeltaU.UnitLabel, OnlineHelpLink = "15-LoadDeltaU"
                    });
        }
    }
}
