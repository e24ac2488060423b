using Microsoft.Practices.Composite.Wpf.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Wpf.Commands;
using Unity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent;
using static JaldeMex.CustomerSoftware.SRP.GUI.Controller.Session;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging; 
using System.Windows.Interop;
using System.Xml.Linq;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    public partial class SE_WPF_ModuleFBtreePresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleFBtreePresenter
    {
        #region Fields and static readonly

        private static readonly Dictionary<string, XElement> xmlCache = new Dictionary<string, XElement>();
        private Guid mainExploitationModeId;
        private int tabIndex;
        private ShematicSelectionChangedEventArgs lastShematicSelectionArgs;
        private TreePropertiesDatas treeDatas;        
        private object selectedCircuit;
        private Guid selectedComponentGuid;
        private ThumbnailDatas thumbDatas;
        private bool isSelectedCircuit;
        private ElectricalProperty xxx;

        #endregion  Fields and static readonly

        #region Probability and DelegateCommand
        
        public DelegateCommand<object> SelectTreeElementCommandDelegate { get; private set; }
        public bool CanDoSelectTreeElementCommandDelegate(object arg)
        {
            return true;
        }
        public void DoSelectTreeElementCommandDelegate(object obj)
        {
            if(obj is CommandBorder)
            {
                ThumbnailData thumbData = (ThumbnailData)((CommandBorder)obj).CommandParameter;
                this.PublishSelectedElement(thumbData.ComponentGuid);
            }
        }

        public DelegateCommand<object> OpenExistingInstallationCommandDelegate { get; private set; }
        public bool CanDoOpenExistingInstallationCommandDelegate(object arg)
        {
            return true;
        }
        public void DoOpenExistingInstallationCommandDelegate(object obj)
        {
            this.EventAggregator.GetEvent<OpenExistingInstallationEvent>().Publish(new OpenExistingInstallationEventArgs(this.SelectedCircuit));
        }
        #endregion

        #region Publics

        public TreePropertiesDatas TreeDatas
        {
            get { return this.treeDatas; }
            set
            {
                this.treeDatas = value;
                this.OnPropertyChanged("TreeDatas");
            }
        }

        public object SelectedCircuit
        {
            get { return this.selectedCircuit; }
            set
            {
                // Setting the circuit always rebuilds the whole tree through Update, even when the
                // same object is assigned again; assigning null keeps the previous tree because
                // Update returns early.
                this.selectedCircuit = value;
                this.Update();
            }
        }

        public Guid SelectedComponentGuid
        {
            get { return this.selectedComponentGuid; }
            set
            {
                // Only the highlight flags are refreshed here; the tree content is not rebuilt.
                this.selectedComponentGuid = value;
                this.UpdateSelection();
            }
        }

        public ThumbnailDatas ThumbDatas
        {
            get { return this.thumbDatas; }
            set
            {
                this.thumbDatas = value;
                this.OnPropertyChanged("ThumbDatas");
            }
        }

        public bool IsSelectedCircuit
        {
            get { return this.isSelectedCircuit; }
            set
            {
                this.isSelectedCircuit = value;
                this.OnPropertyChanged("IsSelectedCircuit");
            }
        }

        public ElectricalProperty XXX
        {
            get { return this.xxx; }
            set
            {
                this.xxx = value;
                this.OnPropertyChanged("XXX");
            }
        }
        #endregion Publics

        #region Constructor
        public SE_WPF_ModuleFBtreePresenter(IEventAggregator eventaggregator)
            : base(eventaggregator)
        {
            this.SelectTreeElementCommandDelegate = new DelegateCommand<object>(DoSelectTreeElementCommandDelegate, CanDoSelectTreeElementCommandDelegate);
            this.OpenExistingInstallationCommandDelegate = new DelegateCommand<object>(DoOpenExistingInstallationCommandDelegate, CanDoOpenExistingInstallationCommandDelegate);
            this.mainExploitationModeId = Guid.Empty;
            this.ThumbDatas = new ThumbnailDatas();
            this.EventAggregator.GetEvent<SubViewChangedEvent>().Subscribe(this.SubViewChangedEventHandler, ThreadOption.UIThread);
            this.EventAggregator.GetEvent<NewProjectCompletedEvent>().Subscribe(this.NewProjectHandler, ThreadOption.UIThread, false);
            this.EventAggregator.GetEvent<ShematicSelectionChangedEvent>().Subscribe(this.ShematicSelectionChangedHandler, ThreadOption.UIThread, false);
            this.SubscribeToEvent();
        }
        #endregion // Constructor

        #region Private Methods

        private void SubscribeToEvent()
        {
            SelectedExploitationModeChangedEvent expModeExchangedEvent = this.EventAggregator.GetEvent<SelectedExploitationModeChangedEvent>();
            expModeExchangedEvent.Subscribe(this.SelectedExpModeChangedEventHandler, ThreadOption.UIThread);
        }

        private void UnsubscribeToEvent()
        {
            SelectedExploitationModeChangedEvent expModeExchangedEvent = this.EventAggregator.GetEvent<SelectedExploitationModeChangedEvent>();
            expModeExchangedEvent.Unsubscribe(this.SelectedExpModeChangedEventHandler);
        }

        /// <summary>
        /// The exploitation-mode subscription is held only while the property grid is the displayed
        /// sub-view, so mode changes are ignored while hidden; on showing it again, the last
        /// diagram selection is replayed so the tree catches up with what changed meanwhile.
        /// </summary>
        private void SubViewChangedEventHandler(SubViewChangedEventArgs e)
        {
            if (e.SubViewType == SubViewType.PropertyGrid)
            {
                // Any existing subscription is removed first so that showing the grid again keeps
                // a single subscription of the handler.
                this.UnsubscribeToEvent();
                this.SubscribeToEvent();
                if (lastShematicSelectionArgs!=null)
                {
                    ShematicSelectionChangedAction(lastShematicSelectionArgs);
                }
            }
            else
            {
                this.UnsubscribeToEvent();
            }
        }

        private void NewProjectHandler(NewProjectCompletedEventArgs args)
        {
            if (args.IsCompletedSucceeded)
            {
                ClearTree();
            }
        }

        /// <summary>
        /// The arguments are stored even when the grid is hidden, so the replay in
        /// SubViewChangedEventHandler uses the most recent selection rather than the one current
        /// when the grid was hidden.
        /// </summary>
        private void ShematicSelectionChangedHandler(ShematicSelectionChangedEventArgs args)
        {
            lastShematicSelectionArgs = args;

            //If the view is displayed, it's necessary to update.
            if (GuiController.IsSubViewDisplayed(SubViewType.PropertyGrid))
            {
                ShematicSelectionChangedAction(args);
            }
        }

        private void SelectedExpModeChangedEventHandler(SelectedExploitationModeChangedEventArgs args)
        {
            this.UpdateOnlyEmploitationModeValues(args.NewModeExploitationIdentifier);
        }

        /// <summary>
        /// Clicking the thumbnail that is already selected selects the whole circuit in the diagram
        /// instead of the component: a distribution block fed by a busbar is selected through the
        /// busbar's box, any other functional block by its own id. A different guid selects just
        /// that component.
        /// </summary>
        public void PublishSelectedElement(Guid componentGuid)
        {
            Collection<Guid> components = new Collection<Guid>();
            Collection<Guid> boxes = null;
            if (this.SelectedComponentGuid == componentGuid)
            {
                FunctionalBlock circuit = this.SelectedCircuit as FunctionalBlock;
                // When the selected circuit is not a functional block, for example a switchboard,
                // clicking the selected element again publishes no selection at all.
                if (circuit != null)
                {
                    DistributionBlock dc = circuit as DistributionBlock;
                    if (dc != null)
                    {
                        NetBusbar busbar = dc.DistributionItem as NetBusbar;
                        if (busbar != null)
                        {
                            boxes = new Collection<Guid>();
                            boxes.Add(((IIdentifiable)busbar.BoxComponent).Id);
                        }
                        else
                        {
                            components.Add(((NetworkItem)circuit).Id);
                        }
                    }
                    else
                    {
                        components.Add(((NetworkItem)circuit).Id);
                    }
                    GuiController.SelectObjects(null, components, boxes);
                }
            }
            else
            {
                components.Add(componentGuid);
                GuiController.SelectObjects(components, null, null);
            }
        }

        private void ClearTree()
        {
            if (this.TreeDatas != null)
            {
                this.TreeDatas.ClearData();
            }
            this.SelectedCircuit = null;
            this.SelectedComponentGuid = Guid.Empty;
            this.ThumbDatas.Clear();
            this.IsSelectedCircuit = false;
        }

        /// <summary>
        /// Only entries flagged as exploitation-mode values are re-read for the new mode; other
        /// values and the tree structure are kept as they are, which is cheaper than a full Update.
        /// </summary>
        private void UpdateOnlyEmploitationModeValues(Guid newEploitationModeGuid)
        {
            this.mainExploitationModeId = newEploitationModeGuid;
            if (this.TreeDatas == null)
            {
                return;
            }

            #region Update Selection for component treedatas
            foreach (TreePropertiesData td in this.TreeDatas.ComponentPropertiesData)
            {
                ObservableCollection<ElectricalPropertyData> ec = td.ComponentEntries;
                foreach (ElectricalPropertyData e in ec)
                {
                    if (e.IsExploitationModeValue)
                    {
                        object p = ElectricalPropertyTools.GetPropertyFromName((NetworkItem)td.Component, e, this.mainExploitationModeId);
                        e.InitializeDataSource(p);
                    }
                }
            }
            #endregion

            #region Update Selection for general treedatas
            // General entries are refreshed only when there are no component entries, which is the
            // switchboard case where every property lives in the general node.
            if (this.TreeDatas.ComponentPropertiesData.Count == 0)
            {
                foreach (TreePropertiesData td in this.TreeDatas.GeneralPropertiesData)
                {
                    ObservableCollection<ElectricalPropertyData> ec = td.ComponentEntries;
                    foreach (ElectricalPropertyData e in ec)
                    {
                        if (e.IsExploitationModeValue)
                        {
                            ElectricalProperty eProperty = e.DataSource as ElectricalProperty;
                            if (eProperty != null)
                            {
                                // A property may belong to an exploitation-specific wrapper; its
                                // owner network item is what GetPropertyFromName needs, so the
                                // wrapper is unwrapped one level.
                                NetworkItem propOwner;
                                ExploitationElectricalNetworkComponent component = eProperty.OwnerObject as ExploitationElectricalNetworkComponent;
                                if (component != null)
                                {
                                    propOwner = component.OwnerObject;
                                }
                                else
                                {
                                    propOwner = eProperty.OwnerObject as NetworkItem;
                                }
                                object p = ElectricalPropertyTools.GetPropertyFromName(propOwner, e, this.mainExploitationModeId);
                                e.InitializeDataSource(p);
                            }
                        }
                    }
                }
            }
            #endregion
        }

        public void UpdateSelection()
        {
            if (this.TreeDatas == null)
            {
                return;
            }

            if (this.TreeDatas.ComponentPropertiesData == null)
            {
                return;
            }

            // The first label is recomputed on each selection change because it depends on live
            // component state, such as a breaker switched to interrupter, which can change without
            // a rebuild.
            foreach (TreePropertiesData td in this.TreeDatas.ComponentPropertiesData)
            {
                td.ComponentFirstLabel = GetLabelFromType(td.ElectricalNetworkComponent);
                td.IsSelectedComponent = td.ComponentGuid == this.SelectedComponentGuid;
            }

            // When general data is null the thumbnail flags are not refreshed either, since the
            // method returns before reaching them.
            if (this.TreeDatas.GeneralPropertiesData == null)
            {
                return;
            }

            foreach (TreePropertiesData td in this.TreeDatas.GeneralPropertiesData)
            {
                td.IsSelectedComponent = td.ComponentGuid == this.SelectedComponentGuid;
            }

            foreach(ThumbnailData thumb in this.ThumbDatas)
            {
                thumb.IsSelectedComponent = thumb.ComponentGuid == this.SelectedComponentGuid;
            }
        }

        public void Update()
        {
            if (this.SelectedCircuit == null)
            {
                return;
            }

            if (this.TreeDatas == null)
            {
                this.TreeDatas = new TreePropertiesDatas();
            }

            // Existing collections are cleared in place rather than replaced, so bindings to
            // TreeDatas and ThumbDatas keep pointing at the same instances.
            this.TreeDatas.ClearData();
            this.ThumbDatas.Clear();

            // The parsed description is shared through a static cache keyed by file path, so the
            // first load is reused by every presenter; a missing or unresolved file leaves the
            // tree cleared and empty rather than throwing.
            XElement rootElement = ReadDescriptionFile();
            if (rootElement == null)
            {
                return;
            }

            // The mode is taken from the current schematic on every rebuild, overriding any value
            // previously received through the mode-change event.
            this.mainExploitationModeId = CurrentShematic.CurrentExploitationMode;

            if (this.SelectedCircuit is FunctionalBlock)
            {
                // For a functional block the general node is created with a null argument, so it
                // gets the generic localized heading instead of a type label, while its Component
                // still points at the selected circuit.
                CreateFBGeneralPropertiesItem(null);
                CreateComponentPropertiesItems(rootElement, (FunctionalBlock)this.SelectedCircuit);

            }
            else if (this.SelectedCircuit is NetLVSwitchboard)
            {
                CreateFBGeneralPropertiesItem(this.SelectedCircuit);
                // The switchboard itself is listed first, followed by its enclosed busbars, so
                // switchboard properties come before busbar properties in the general node.
                Collection<object> componentsList = new Collection<object>();
                componentsList.Add(this.SelectedCircuit);
                NetLVSwitchboard switch1 = (NetLVSwitchboard)this.SelectedCircuit;
                foreach (IIdentifiable i in ((IIdentifiableDictionary)switch1.EnclosedComponentDictionary).Values)
                {
                    if (i is NetBusbar)
                    {
                        componentsList.Add(i);
                    }
                }
                CreateSwitchBoardComponentPropertiesItems(rootElement, (IIdentifiable)this.SelectedCircuit, componentsList);
            }
        }

        #region Build tree datas

        #region OpenDoc
        private static XElement ReadDescriptionFile()
        {
            // FullName is read before the empty check, so the localized file lookup is expected to
            // return an object even when the file is absent; existence is tested separately below.
            string docname = ParameterFilesManager.GetLocalizedHMIFile("ElectricalComponentProperties_ForTree.param").FullName;
            XElement rootElement = null;
            if (String.IsNullOrEmpty(docname))
            {
                return rootElement;
            }
            if (!File.Exists(docname))
            {
                return rootElement;
            }
            // The cache is a plain Dictionary with no locking, so this check-then-add sequence
            // assumes calls arrive on one thread; handlers here are subscribed on the UI thread.
            if (xmlCache.Keys.Contains(docname))
            {
                rootElement = xmlCache[docname];
            }
            else
            {
                rootElement = XElement.Load(docname);
                xmlCache.Add(docname, rootElement);
            }
            return rootElement;
        }
        #endregion

        #region Build a particular type general datas
        /// <summary>
        /// Only switchboards produce types here; any other block gives an empty list, and a type is
        /// kept only when the description file declares a Component with that name.
        /// </summary>
        private static IEnumerable<string> GetComponentsListFromType(List<string> listeComponents, object block)
        {
            List<string> listeComponentsForType = new List<string>();

            if (block is NetLVSwitchboard)
            {
                if (listeComponents.Contains("NetLVSwitchboard"))
                {
                    listeComponentsForType.Add("NetLVSwitchboard");
                }
                if (listeComponents.Contains("Busbar"))
                {
                    listeComponentsForType.Add("Busbar");
                }
            }
            return listeComponentsForType;
        }
        #endregion

        #region Build general datas
        /// <summary>
        /// This always writes to index 0, so it assumes ClearData has just emptied
        /// GeneralPropertiesData and this is the only general node added.
        /// </summary>
        private void CreateFBGeneralPropertiesItem(object circuit)
        {
            this.TreeDatas.AddGeneralProperties(new TreePropertiesData());
            this.TreeDatas.GeneralPropertiesData[0].Component = this.SelectedCircuit;
            this.TreeDatas.GeneralPropertiesData[0].ComponentEntries = new ObservableCollection<ElectricalPropertyData>();
            this.TreeDatas.GeneralPropertiesData[0].ComponentResults = new ObservableCollection<ElectricalPropertyData>();
            this.TreeDatas.GeneralPropertiesData[0].ComponentRcdResults = new ObservableCollection<ElectricalPropertyData>();
            if (circuit is NetLVSwitchboard)
            {
                this.TreeDatas.GeneralPropertiesData[0].ComponentFirstLabel = GetLabelFromType(circuit);
            }
            else if (circuit is NetBtsDistribution)
            {
                this.TreeDatas.GeneralPropertiesData[0].ComponentFirstLabel = GetLabelFromType(circuit);
            }
            else
            {
                string globalLabel = "Tree_GeneralProperties".GetStringFromKey(SE_WPF_ModuleFBtreeView.FBtreeViewResourceManager);
                this.TreeDatas.GeneralPropertiesData[0].ComponentFirstLabel = globalLabel;
            }
            // The general node uses Guid.Empty and starts selected, so it stays highlighted until
            // a component guid is chosen; an empty SelectedComponentGuid also matches it.
            this.TreeDatas.GeneralPropertiesData[0].ComponentGuid = Guid.Empty;
            this.TreeDatas.GeneralPropertiesData[0].IsSelectedComponent = true;
            this.TreeDatas.GeneralPropertiesData[0].IsNotGeneralProperty = false;
        }
        #endregion

        #region Build component datas
        private void CreateComponentPropertiesItems(XElement element, FunctionalBlock block)
        {
            bool addSymbol = true;
            ICollection<ElectricalNetworkComponent> list = block.SortedElectricalComponents();
            // The first component's properties get tab indices starting at 10, and every later
            // component restarts at 0 after the reset below; tab order across components therefore
            // overlaps.
            this.tabIndex = 10;

            foreach (NetworkItem item in list)
            {
                string componentType = item.GetType().Name;
                NetworkItem comp = item;
                Guid id = Guid.Empty;
                ElectricalNetworkComponent component = item as ElectricalNetworkComponent;
                if (component != null)
                {
                    comp = component;
                    // Network wrappers are described by the type name of their inner electrical
                    // component, and that component's id is what links the node to thumbnails and
                    // diagram selection; items without an inner component keep Guid.Empty.
                    componentType = component.ElectricalComponent.GetType().Name;
                    id = component.ElectricalComponent.Id;
                }
                List<ElectricalPropertyData> listePropertiesData = GetPropertiesListFromType(element, componentType);

                InsertPropertyForGroup(listePropertiesData, comp);
                TreePropertiesData tmpData = new TreePropertiesData();
                tmpData.Component = comp;
                if (comp is IHasRcdResult)
                {
                    tmpData.HasRCDComponent = (IHasRcdResult)comp;
                }
                else
                {
                    tmpData.HasRCDComponent = null;
                }

                if (comp is IHasContactorResult)
                {
                    tmpData.HasContactorComponent = (IHasContactorResult)comp;
                }
                else
                {
                    tmpData.HasContactorComponent = null;
                }

                tmpData.ComponentFirstLabel = GetLabelFromType(comp);
                tmpData.ComponentGuid = id;
                tmpData.IsSelectedComponent = false;
                tmpData.IsNotGeneralProperty = true;
                // Only the first component in the sorted list is built with addSymbol true; the
                // flag is cleared after the first iteration.
                tmpData = this.CreatePropertyData(comp, listePropertiesData, tmpData, addSymbol);

                if (comp is ElectricalNetworkComponent)
                {
                    if (((ElectricalNetworkComponent)comp).DisplayedResult != null)
                    {
                        tmpData.DisplayedResult = ((ElectricalNetworkComponent)comp).DisplayedResult;
                    }
                    else
                    {
                        tmpData.DisplayedResult = null;
                    }

                    IHasRcdResult analysedComp = comp as IHasRcdResult;
                    if (analysedComp != null)
                    {
                        tmpData.RcdDisplayedResult = analysedComp.RcdDisplayedResult;
                    }
                    else
                    {
                        tmpData.RcdDisplayedResult = null;
                    }

                    IHasContactorResult analysedComp2 = comp as IHasContactorResult;
                    if (analysedComp2 != null)
                    {
                        tmpData.ContactorDisplayedResult = analysedComp2.ContactorDisplayedResult;
                    }
                    else
                    {
                        tmpData.ContactorDisplayedResult = null;
                    }
                    tmpData.ElectricalNetworkComponent = comp;
                }
                else
                {
                    tmpData.ElectricalNetworkComponent = null;
                }
                this.tabIndex = 0;

                this.TreeDatas.AddComponentProperties(tmpData);
                if (addSymbol)
                {
                    addSymbol = false;
                }
            }
        }

        private void CreateSwitchBoardComponentPropertiesItems(XElement element, IIdentifiable block, ICollection components)
        {
            List<ElectricalPropertyData> listePropertiesData;
            // Each Component element is expected to carry a name attribute; one without it would
            // throw on Value.
            List<string> listeComponents = new List<string>(from c in element.Descendants("Component") select c.Attribute("name").Value);
            IEnumerable<string> listeComponentsForType = GetComponentsListFromType(listeComponents, block);
            this.tabIndex = 10;

            foreach (string singleComponent in listeComponentsForType)
            {
                foreach (NetworkItem comp in components)
                {
                    string componentType = comp.GetType().Name;
                    NetworkItem component = comp;
                    ElectricalNetworkComponent compo = comp as ElectricalNetworkComponent;
                    if (compo != null)
                    {
                        component = compo;
                        componentType = compo.ElectricalComponent.GetType().Name;
                    }
                    if (componentType != singleComponent)
                    {
                        continue;
                    }
                    listePropertiesData = GetPropertiesListFromType(element, componentType);

                    InsertPropertyForGroup(listePropertiesData, component);
                    // Every switchboard component is treated as the first of its circuit, so
                    // properties marked OnlyFirstComponentOfCircuit are never filtered out here.
                    CreateSwitchBoardPropertyData(component, listePropertiesData, true);
                    this.tabIndex = 0;
                }
            }
        }

        private void CreateSwitchBoardPropertyData(NetworkItem element, List<ElectricalPropertyData> listePropertiesData, bool isFirstComponentOfCircuit)
        {
            // The data source is initialized before the null check, so entries whose property is
            // not found still get a null source but are left out of the tree and take no tab
            // index.
            for (int i = 0; i < listePropertiesData.Count; i++)
            {
                ElectricalPropertyData item = listePropertiesData[i];
                object property = ElectricalPropertyTools.GetPropertyFromName(element, item, this.mainExploitationModeId);
                item.InitializeDataSource(property);
                if (property == null)
                {
                    continue;
                }
                if (item.OnlyFirstComponentOfCircuit && !isFirstComponentOfCircuit)
                {
                    continue;
                }
                // Only switchboard and busbar properties are shown, all merged into the single
                // general node; other types still consume tab indices without being added.
                if (element is NetLVSwitchboard || element is NetBusbar)
                {
                    this.TreeDatas.GeneralPropertiesData[0].ComponentEntries.Add(item);
                }
                item.PropertyDataTabIndex = this.tabIndex++;
            }
        }

        /// <summary>
        /// Every matching Component element contributes its Property rows in document order, so a
        /// type declared twice in the file yields both lists concatenated. Optional attributes
        /// absent from a row are passed as null.
        /// </summary>
        private static List<ElectricalPropertyData> GetPropertiesListFromType(XElement element, string typeName)
        {
            List<ElectricalPropertyData> tmpList = new List<ElectricalPropertyData>();
            foreach (XElement elementProperty in element.Descendants("Component"))
            {
                if (elementProperty == null)
                {
                    continue;
                }
                if (!typeName.Equals(elementProperty.Attribute("name").Value))
                {
                    continue;
                }
                foreach (XElement row in elementProperty.Descendants("Property"))
                {
                    XAttribute attName = row.Attribute("name");
                    string name = attName == null ? null : attName.Value;
                    XAttribute attSection = row.Attribute("section");
                    string section = attSection == null ? null : attSection.Value;
                    XAttribute attSource = row.Attribute("source");
                    string source = attSource == null ? null : attSource.Value;
                    XAttribute attIscirGp = row.Attribute("IsCircuitGP");
                    string circuitGp = attIscirGp == null ? null : attIscirGp.Value;
                    XAttribute attBlockType = row.Attribute("OnlyWithBlockType");
                    string blockType = attBlockType == null ? null : attBlockType.Value;
                    XAttribute attOnlyFirstComponent = row.Attribute("OnlyFirstComponentOfCircuit");
                    string onlyFirstComponent = attOnlyFirstComponent == null ? null : attOnlyFirstComponent.Value;
                    XAttribute attIsStartGroup = row.Attribute("StartGroup");
                    string isStartGroup = attIsStartGroup == null ? null : attIsStartGroup.Value;
                    XAttribute attGroupName = row.Attribute("GroupName");
                    string groupName = attGroupName == null ? null : attGroupName.Value;
                    XAttribute attHyperLink = row.Attribute("HyperLink");
                    string hyperlink = attHyperLink == null ? null : attHyperLink.Value;
                    XAttribute attOnlineHelp = row.Attribute("OnlineHelpLink");
                    string onlinehelp = attOnlineHelp == null ? null : attOnlineHelp.Value;
                    XAttribute attOnlyFirstComponentType = row.Attribute("OnlyFirstComponentOfTypeInCircuit");
                    string onlyFirstComponentType = attOnlyFirstComponentType == null ? null : attOnlyFirstComponentType.Value;
                    tmpList.Add(new ElectricalPropertyData(name, section, source, circuitGp, blockType, onlyFirstComponent, isStartGroup, groupName, hyperlink, onlinehelp, onlyFirstComponentType));
                }
            }
            return tmpList;
        }

        /// <summary>
        /// Every entry is bound to the component, but only group starts and hyperlinks get a label,
        /// looked up under GroupName plus "_GroupLabel", for example "Protection_GroupLabel".
        /// </summary>
        private static void InsertPropertyForGroup(IEnumerable<ElectricalPropertyData> list, NetworkItem component)
        {
            foreach (ElectricalPropertyData propertyForGroup in list)
            {
                propertyForGroup.Component = component;
                if (!propertyForGroup.IsStartGroup && !propertyForGroup.IsHyperLink)
                {
                    continue;
                }
                string localizationKey = propertyForGroup.GroupName + "_GroupLabel";
                propertyForGroup.GroupLabel = localizationKey.GetStringFromKey(SE_WPF_ModuleFBtreeView.FBtreeViewResourceManager);
            }
        }
        #endregion

        #region Additional methods
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        private static ThumbnailData ComponentToBrush(ElectricalComponent component)
        {
            System.Drawing.Image drawing = GuiController.GetComponentImage(component);
            if (null == drawing)
            {
                // A component with no image still gets a 10 by 10 thumbnail with an empty brush
                // and Guid.Empty, so it never matches a selection.
                return new ThumbnailData()
                {
                    ThumbBrush = new DrawingBrush(),
                    ThumbWidth = 10,
                    ThumbHeight = 10,
                    ComponentGuid = Guid.Empty
                };
            }

            var bitmap = new System.Drawing.Bitmap(drawing);
            // The GDI bitmap is copied into a WPF BitmapSource so it can be drawn through a
            // DrawingBrush at the bitmap's own pixel size.
            IntPtr hBitmap = bitmap.GetHbitmap();
            BitmapSource bitmapSource;
            try
            {
                bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
            Rect imageSize = new Rect(new Size(bitmap.Width, bitmap.Height));
            var image = new ImageDrawing(bitmapSource, imageSize);
            DrawingBrush drawBr = new DrawingBrush(image);

            ThumbnailData thumbData = new ThumbnailData()
            {
                ThumbBrush = drawBr,
                ThumbWidth = bitmap.Width,
                ThumbHeight = bitmap.Height,
                ComponentGuid = component.Id
            };
            bitmap.Dispose();

            return thumbData;
        }

        /// <summary>
        /// The label key is "Tree_" plus the short type name, for example "Tree_NetBusbar".
        /// Breakers and fuse combination units whose change choice is Interrupter (or None, the
        /// no-protection choice the parameter files offer) are labelled as "Tree_NoProtection" instead.
        /// </summary>
        private static string GetLabelFromType(object component)
        {
            String typeString = component.GetType().ToString();
            var split = typeString.Split('.');
            // Split always returns at least one element, so the short name is the text after the
            // last dot of the full type name.
            if (split.GetLength(0) < 1)
            {
                return string.Empty;
            }
            typeString = split[split.GetLength(0) - 1];
            if (typeString == "NetCircuitBreaker")
            {
                NetCircuitBreaker cb = component as NetCircuitBreaker;
                if (cb != null)
                {
                    string choice = ((ElectricalPropertyTyped<string>)((ElectricalComponent)cb.ElectricalComponent).ComponentChangeChoice).Value.ToString();
                    if (choice == SwitchgearChoice.Interrupter.ToString() || choice == SwitchgearChoice.None.ToString())
                    {
                        typeString = "NoProtection";
                    }
                }
            }
            if (typeString == "NetFuseCombinationUnit")
            {
                NetFuseCombinationUnit fcufCu = component as NetFuseCombinationUnit;
                if (fcufCu != null)
                {
                    string choice = ((ElectricalPropertyTyped<string>)((ElectricalComponent)fcufCu.ElectricalComponent).ComponentChangeChoice).Value.ToString();
                    if (choice == SwitchgearChoice.Interrupter.ToString() || choice == SwitchgearChoice.None.ToString())
                    {
                        typeString = "NoProtection";
                    }
                }
            }
            String localizationKey = "Tree_" + typeString;
            return localizationKey.GetStringFromKey(SE_WPF_ModuleFBtreeView.FBtreeViewResourceManager);
        }
        #endregion
        #endregion
        #endregion
    }
}
