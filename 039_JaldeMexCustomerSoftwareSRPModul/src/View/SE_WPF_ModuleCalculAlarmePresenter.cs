using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// SE_WPF_ModuleCalculAlarme Presenter Class
    /// </summary>
    public class SE_WPF_ModuleCalculAlarmePresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleCalculAlarmePresenter
    {
        /// <summary>
        /// Displayed error messages
        /// </summary>
        private ObservableCollection<LocalizedMessageData> errorMessageDatas;

        /// <summary>
        /// All error messages, sorted by criticity
        /// </summary>
        private ObservableCollection<LocalizedMessageData> errorMessageDatas1;

        /// <summary>
        /// Cascading filter status
        /// </summary>
        private bool _cascadingToggleStatus;

        /// <summary>
        /// Discrimination filter status
        /// </summary>
        private bool _descriminationToggleStatus;

        /// <summary>
        /// Initializes a new instance of the SE_WPF_ModuleCalculAlarmePresenter class.
        /// </summary>
        /// <param name="eventaggregator">container used for Publish/subscribe with events</param>
        /// Whenever an app wants to publish an event, it creates an instance of the event and passes it to this object.
        /// Conversely, when an app wants to subscribe to listen to an event, it requests an instance of the event 
        /// with a unique ID and passes it an Action delegate to run when the event occurs.
        public SE_WPF_ModuleCalculAlarmePresenter(IEventAggregator eventaggregator)
            : base(eventaggregator)
        {
            // event subscription
            this.EventAggregator.GetEvent<AppClosingEvent>().Subscribe(AppClosingHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
            this.EventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(NewProjectHandler, Microsoft.Practices.Composite.Wpf.Events.ThreadOption.UIThread);
            this.ErrorMessageDatas = new System.Collections.ObjectModel.ObservableCollection<LocalizedMessageData>();
            this.ErrorMessageDatas1 = new System.Collections.ObjectModel.ObservableCollection<LocalizedMessageData>();

            this.FilterMessageCommand =
                new DelegateCommand<object>(this.DoFilterMessageCommand, this.CanDoFilterMessageCommand);
            Session.GuiController.ErrorsCollectionType1.CollectionChanged += this.ErrorMessages_CollectionChanged;
        }

        /// <summary>
        /// Gets or sets the error message collection.
        /// </summary>
        /// <value>The error message collection.</value>
        public System.Collections.ObjectModel.ObservableCollection<LocalizedMessageData> ErrorMessageDatas
        {
            get
            {
                return this.errorMessageDatas;
            }

            set
            {
                this.errorMessageDatas = value;
                this.OnPropertyChanged("ErrorMessageDatas");
            }
        }

        /// <summary>
        /// CascadingToggleStatus property
        /// </summary>
        public bool CascadingToggleStatus
        {
            get
            {
                return this._cascadingToggleStatus;
            }

            set
            {
                this._cascadingToggleStatus = value;
                this.OnPropertyChanged("CascadingToggleStatus");
            }
        }

        /// <summary>
        /// DescriminationToggleStatus property
        /// </summary>
        public bool DescriminationToggleStatus
        {
            get
            {
                return this._descriminationToggleStatus;
            }

            set
            {
                this._descriminationToggleStatus = value;
                this.OnPropertyChanged("DescriminationToggleStatus");
            }
        }

        /// <summary>
        /// ErrorMessageDatas1 property
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<LocalizedMessageData> ErrorMessageDatas1
        {
            get
            {
                return this.errorMessageDatas1;
            }

            set
            {
                this.errorMessageDatas1 = value;
                this.OnPropertyChanged("ErrorMessageDatas1");
            }
        }

        /// <summary>
        /// Change the currently selected element of the diagram
        /// </summary>
        /// <param name="obj">Element to select</param>
        public static void ChangeSelectedElement(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // obj must be a LocalizedMessageData, otherwise the cast throws. Components that are
            // neither network components nor switchboards are ignored.
            if (((LocalizedMessageData)obj).Component is ElectricalNetworkComponent)
            {
                var component = (ElectricalNetworkComponent)((LocalizedMessageData)obj).Component;

                var nodeGuid = component.ElectricalComponent.Id;
                // A network component passes its id as the component guid, with Guid.Empty for
                // the switchboard.
                PublishSelectedElement(nodeGuid, Guid.Empty);
            }
            else
            {
                if (((LocalizedMessageData)obj).Component is NetLVSwitchboard)
                {
                    var switchBoard = (NetLVSwitchboard)((LocalizedMessageData)obj).Component;

                    var nodeGuid = switchBoard.Id;
                    PublishSelectedElement(Guid.Empty, nodeGuid);
                }
            }
        }

        /// <summary>
        /// Publish selected element
        /// </summary>
        /// <param name="componentGuid">component guid</param>
        /// <param name="switchBoardGuid">switch board guid</param>
        private static void PublishSelectedElement(Guid componentGuid, Guid switchBoardGuid)
        {
            var selectedComponentGuids = new Collection<Guid>();
            var selectedSwitchBoardGuids = new Collection<Guid>();

            // A component guid takes precedence over a switchboard guid. When both are empty,
            // nothing is selected.
            if (!Equals(componentGuid, Guid.Empty))
            {
                selectedComponentGuids.Add(componentGuid);
                Session.GuiController.SelectObjects(selectedComponentGuids, null, selectedSwitchBoardGuids);
            }
            else
            {
                if (!Equals(switchBoardGuid, Guid.Empty))
                {
                    selectedSwitchBoardGuids.Add(switchBoardGuid);
                    Session.GuiController.SelectObjects(selectedComponentGuids, null, selectedSwitchBoardGuids);
                }
            }
        }

        /// <summary>
        /// Handler which is called when error messages collection has changed
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="args">arguments of the event</param>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "AllocationTypeIndex class could not be disposable")]
        private void ErrorMessages_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // On Reset both lists are emptied. Reset carries no NewItems, so the method returns
            // below without reapplying the filter.
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                this.ErrorMessageDatas.Clear();
                this.ErrorMessageDatas1.Clear();
            }

            if (args.NewItems == null)
            {
                return;
            }

            // foundComponent, componentName and solutionName are declared inside this loop, so
            // each message starts from the defaults.
            foreach (LocalizedMessage localizedMessage in args.NewItems)
            {
                var componentName = SeLocExtension.GetStringFromKey("Alarme_DefaultComponentName", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
                var solutionName = SeLocExtension.GetStringFromKey("Alarme_DefaultSolutionName", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
                NetworkItem foundComponent = null;
                LocalizedMessageData errorMessageData = null;

                // A message with an empty component id keeps the localized default component and
                // solution names.
                if (localizedMessage.SizedElectricalNetworkComponentID != Guid.Empty)
                {
                    LocalizedMessage tempMessage = localizedMessage;

                    // Find the sizedelectricalcommpont
                    if (Session.KernelController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.ContainsKey(tempMessage.SizedElectricalNetworkComponentID))
                    {
                        // The key can be present with a null value; that case falls through to the
                        // switchboard lookup below.
                        var element = Session.KernelController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents[tempMessage.SizedElectricalNetworkComponentID];

                        if (element != null)
                        {
                            foundComponent = element;
                            componentName = element.Name.ToString();

                            // The functional block's name is used as the solution name only for a
                            // block that holds more than one component and is not a direct
                            // breaker, controlled equipment or automatism block. Otherwise the
                            // component's own name is used, or the box name for a direct breaker
                            // enclosed in a box.
                            if (element.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.DirectBreakerBlockComposite
                                && element.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.ControlledEquipmentComposite
                                && element.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.AutomatismBlock
                                && element.OwnerFunctionalBlock.ElectricalComponents.Count > 1)
                            {
                                solutionName = element.OwnerFunctionalBlock.Name.ToString();
                            }
                            else
                            {
                                solutionName = componentName;

                                if (element.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.DirectBreakerBlockComposite)
                                {
                                    // get the box component
                                    var item = element as IEnclosedIntoBoxComponent;

                                    if (item != null)
                                    {
                                        var box = item.BoxComponent;

                                        if (box != null)
                                        {
                                            solutionName = box.Name.Value;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // ***** Calcul of Equipment level 0
                            var element1 = Session.CurrentKernelProject.CurrentElectricalNetwork.GetNetLVSwitchboard(tempMessage.SizedElectricalNetworkComponentID);
                            // Switchboards take their solution name from the owning electrical
                            // network.
                            if (element1 != null)
                            {
                                foundComponent = element1;
                                componentName = element1.Name.ToString();
                                solutionName = element1.OwnerElectricalNetwork.Name.ToString();
                            }
                        }
                    }

                    errorMessageData = new LocalizedMessageData(
                        localizedMessage.Criticity, 
                        localizedMessage.MessageType, 
                        foundComponent, 
                        componentName, 
                        solutionName, 
                        localizedMessage.Text, 
                        localizedMessage.Identifier);
                }
                else
                {
                    errorMessageData = new LocalizedMessageData(
                        localizedMessage.Criticity,
                        localizedMessage.MessageType,
                        foundComponent, 
                        componentName, 
                        solutionName, 
                        localizedMessage.Text, 
                        localizedMessage.Identifier);
                }

                // rising sort of criticity
                int numoferror = 0, numofwarning = 0, numoferrorsizing = 0, numofwarn = 0, numofinfo = 0, numofinfosizing = 0;

                // ErrorMessageDatas1 is kept in six bands, in this order: sizing errors, other
                // errors, sizing warnings, other warnings, sizing information/unknown, other
                // information/unknown. The counters give the end index of each band, and the
                // counter names do not match the bands they count. numoferrorsizing is the end of
                // the sizing errors. numofwarn is the end of all errors. numoferror is the end of
                // the sizing warnings. numofwarning is the end of all warnings. numofinfo is the
                // end of the sizing information messages. numofinfosizing is the total count.
                // Example: with 2 sizing errors, 1 other error and 1 sizing warning, a new sizing
                // warning is inserted at 4 and an other warning at 4, while a sizing error goes in
                // at 2.
                foreach (LocalizedMessageData res in this.ErrorMessageDatas1)
                {
                    // This only holds if the collection was built solely by these inserts. Adding
                    // items any other way breaks the band positions.
                    switch (res.MessageCriticity.MessageCriticity)
                    {
                        case MessageCriticity.Error:
                            numofwarn++;
                            numoferror++;
                            numofwarning++;
                            numofinfo++;
                            numofinfosizing++;

                            // add new condition for sizing
                            if (res.MessageType.ToLower(CultureInfo.CurrentCulture) == "sizing")
                            {
                                numoferrorsizing++;
                            }

                            break;

                        case MessageCriticity.Warning:
                            numofwarning++;
                            numofinfo++;
                            numofinfosizing++;

                            // add new condition for sizing
                            if (res.MessageType.ToLower(CultureInfo.CurrentCulture) == "sizing")
                            {
                                numoferror++;
                            }

                            break;

                        case MessageCriticity.Information:
                        case MessageCriticity.Unknown:
                            numofinfosizing++;

                            // add new condition for sizing
                            if (res.MessageType.ToLower(CultureInfo.CurrentCulture) == "sizing")
                            {
                                numofinfo++;
                            }

                            break;
                    }
                }

                // Each message is inserted at the end of its band, so messages within a band keep
                // their arrival order.
                switch (errorMessageData.MessageCriticity.MessageCriticity)
                {
                    case MessageCriticity.Error:
                        if (errorMessageData.MessageType.ToLower(CultureInfo.CurrentCulture) == "sizing")
                        {
                            this.ErrorMessageDatas1.Insert(numoferrorsizing, errorMessageData);
                        }
                        else
                        {
                            this.ErrorMessageDatas1.Insert(numofwarn, errorMessageData);
                        }

                        break;
                    case MessageCriticity.Warning:
                        if (errorMessageData.MessageType.ToLower(CultureInfo.CurrentCulture) == "sizing")
                        {
                            this.ErrorMessageDatas1.Insert(numoferror, errorMessageData);
                        }
                        else
                        {
                            this.ErrorMessageDatas1.Insert(numofwarning, errorMessageData);
                        }

                        break;
                    case MessageCriticity.Information:
                    case MessageCriticity.Unknown:
                        if (errorMessageData.MessageType.ToLower(CultureInfo.CurrentCulture) == "sizing")
                        {
                            this.ErrorMessageDatas1.Insert(numofinfo, errorMessageData);
                        }
                        else
                        {
                            this.ErrorMessageDatas1.Insert(numofinfosizing, errorMessageData);
                        }

                        break;
                }
            }

            // The backing fields are set directly, so no PropertyChanged is raised for the toggles
            // here.
            this._descriminationToggleStatus = EcodialUserSettings.Instance.Alarms.IsDiscrimination;
            this._cascadingToggleStatus = EcodialUserSettings.Instance.Alarms.IsCascading;

            // The discrimination toggle hides the selectivity (discrimination) messages and the
            // cascading toggle the cascading ones. The same rules are used in DoFilterMessageCommand.
            if (this._descriminationToggleStatus && !this._cascadingToggleStatus)
            {
                // This clears whatever instance ErrorMessageDatas refers to. After an unfiltered
                // pass that is the same collection as ErrorMessageDatas1.
                this.ErrorMessageDatas.Clear();
                foreach (LocalizedMessageData st in this.errorMessageDatas1)
                {
                    if (st.InternalMessageType != MessageType.Selectivity)
                    {
                        this.ErrorMessageDatas.Add(st);
                    }
                }
            }
            else if (!this._descriminationToggleStatus && this._cascadingToggleStatus)
            {
                this.ErrorMessageDatas.Clear();

                foreach (LocalizedMessageData st in this.errorMessageDatas1)
                {
                    if (st.InternalMessageType != MessageType.Cascading)
                    {
                        this.ErrorMessageDatas.Add(st);
                    }
                }
            }
            else if (this._descriminationToggleStatus && this._cascadingToggleStatus)
            {
                this.ErrorMessageDatas.Clear();
                foreach (LocalizedMessageData st in this.errorMessageDatas1)
                {
                    if (st.InternalMessageType != MessageType.Selectivity && st.InternalMessageType != MessageType.Cascading)
                    {
                        this.ErrorMessageDatas.Add(st);
                    }
                }
            }
            else if (!this._descriminationToggleStatus && !this._cascadingToggleStatus)
            {
                // After this both properties refer to one collection, so a Clear or Add through
                // either one affects the other.
                this.ErrorMessageDatas = this.ErrorMessageDatas1;
            }
        }

        /// <summary>
        /// Gets FilterMessageCommand property
        /// </summary>
        public DelegateCommand<object> FilterMessageCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Do FilterMessageCommand
        /// </summary>
        /// <param name="obj">FilterMessageCommand parameter</param>
        private void DoFilterMessageCommand(object obj)
        {
            // A fresh collection is built and assigned through the property, so the view gets
            // PropertyChanged and the full sorted list is left untouched.
            ObservableCollection<LocalizedMessageData> result = new ObservableCollection<LocalizedMessageData>();
                                                                                        
            if (this.DescriminationToggleStatus && !this.CascadingToggleStatus)
            {
                foreach (LocalizedMessageData localizedMessage in this.ErrorMessageDatas1)
                {
                    if (localizedMessage.InternalMessageType != MessageType.Selectivity)
                    {
                        result.Add(localizedMessage);
                    }
                }

                this.ErrorMessageDatas = result;
            }
            else if (this.CascadingToggleStatus && !this.DescriminationToggleStatus)
            {
                foreach (LocalizedMessageData localizedMessage in this.ErrorMessageDatas1)
                {
                    if (localizedMessage.InternalMessageType != MessageType.Cascading)
                    {
                        result.Add(localizedMessage);
                    }
                }

                this.ErrorMessageDatas = result;
            }
            else if (this.CascadingToggleStatus && this.DescriminationToggleStatus)
            {
                foreach (LocalizedMessageData localizedMessage in this.ErrorMessageDatas1)
                {
                    if (localizedMessage.InternalMessageType != MessageType.Cascading && localizedMessage.InternalMessageType != MessageType.Selectivity)
                    {
                        result.Add(localizedMessage);
                    }
                }

                this.ErrorMessageDatas = result;
            }
            else
            {
                // With no filter active, the displayed list becomes the same instance as the full
                // sorted list.
                this.ErrorMessageDatas = this.ErrorMessageDatas1;
            }

            // The toggles are saved to the user settings before the notification below, so the
            // saved state matches what is displayed.
            EcodialUserSettings.Instance.Alarms.IsDiscrimination = this.DescriminationToggleStatus;
            EcodialUserSettings.Instance.Alarms.IsCascading = this.CascadingToggleStatus;

            Session.GuiController.CallDiscriminationMessageEvent();
        }

        /// <summary>
        /// Can do FilterMessageCommand command
        /// </summary>
        /// <param name="arg">FilterMessageCommand parameter</param>
        /// <returns>boolean value</returns>
        public bool CanDoFilterMessageCommand(object arg)
        {
            return true;
        }

        /// <summary>
        /// Clear the errors published by the Alarme module
        /// </summary>
        /// <param name="args">Arguments received when the closing event is raised</param>
        public void AppClosingHandler(AppClosingEventArgs args)
        {
            // Listeners are told about the close before the grid is cleared.
            this.RaiseClosingEvent();

            this.ClearGrid();
        }

        /// <summary>
        /// Add the newly created project
        /// </summary>
        /// <param name="args">Arguments received when the NewProject event is raised</param>
        private void NewProjectHandler(NewProjectCompletedEventArgs args)
        {
            if (args.IsCompletedSucceeded == false)
            {
                return;
            }
        }

        /// <summary>
        /// Clear the errors shown in the alarms module
        /// </summary>
        private void ClearGrid()
        {
            // Only the displayed list is cleared here. The full list is cleared too only when both
            // properties refer to the same instance.
            this.ErrorMessageDatas.Clear();
        }
        
        #region ISE_WPF_ModuleCalculAlarmePresenter Members
        /// <summary>
        /// Occurs when [closing event].
        /// </summary>
        public EventHandler<EventArgs> ClosingEvent { get; set; }

        /// <summary>
        /// Raises the closing event.
        /// </summary>
        protected virtual void RaiseClosingEvent()
        {
            if (this.ClosingEvent != null)
            {
                this.ClosingEvent(this, new EventArgs());
            }
        }
        #endregion
    }
}
