using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Class for LV Buildcon Switchboard.
    /// </summary>
    [Serializable]
    public class NetLVSwitchboard : NetworkItem, IBoxComponent, IIdentifiable, IDeserializationCallback
    {
        #region Fields...

        private BoxComponentDictionary enclosedComponentDictionaryProperty;

        /// <summary>
        /// The ik collection electrical property.
        /// </summary>
        private StringCollectionElectricalProperty ikProperty = null;

        /// <summary>
        /// The ip collection electrical property.
        /// </summary>
        private StringCollectionElectricalProperty ipProperty = null;

        /// <summary>
        /// Not serialized, so after deserialization this flag is back to false whatever it held
        /// before.
        /// </summary>
        [NonSerialized]
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;

        /// <summary>
        /// The range collection electrical property.
        /// </summary>
        private StringCollectionElectricalProperty rangeProperty = null;

        /// <summary>
        /// The icw electrical property.
        /// </summary>
        private DoubleElectricalProperty icwProperty = null;

        /// <summary>
        /// Displayed result for LV SWB.
        /// </summary>
        [NonSerialized]
        private DisplayResult _displayedResult = null;

        #endregion Fields...

        #region Ctor...

        /// <summary>
        /// Initializes a new instance of the NetLVSwitchboard class.
        /// </summary>
        public NetLVSwitchboard()
        {
            // The dictionary is created first and takes this switchboard as its owner, so
            // components added later are tied to this board.
            enclosedComponentDictionaryProperty = new BoxComponentDictionary(this);

            // Properties must exist before subscribing, because the subscription dereferences
            // rangeProperty and ipProperty and would throw on null.
            BuildProperties();

            SubscribeToElectricalPropertyValueChangedEvent();

            // Runs after subscribing, so a change of the range value made here reaches
            // rangeProperty_PropertyChanged, which fills ICW, IP and IK.
            UpdateRangeValuesFromDB();
        }

        #endregion Ctor...

        #region Properties...

        #region Range

        /// <summary>
        /// Gets the Range collection electrical property object.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty Range
        {
            get { return rangeProperty; }
        }

        #endregion Range

        #region ICW

        /// <summary>
        /// Gets the ICW electrical property object.
        /// </summary>
        public DoubleElectricalProperty ICW
        {
            get { return icwProperty; }
        }

        #endregion ICW

        #region IP

        /// <summary>
        /// Gets the IP collection electrical property object.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty IP
        {
            get { return ipProperty; }
        }

        #endregion IP

        #region IK

        /// <summary>
        /// Gets the IK collection electrical property object.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty IK
        {
            get { return ikProperty; }
        }

        #endregion IK

        /// <summary>
        /// Gets the Collection of all the items contained into <br/>
        /// the LV Buildcon Switch board.
        /// </summary>
        public BoxComponentDictionary EnclosedComponentDictionary
        {
            get { return enclosedComponentDictionaryProperty; }
        }

        /// <summary>
        /// Gets the number of components of this SWB.
        /// </summary>
        public int ComponentCount
        {
            get { return EnclosedComponentDictionary.Count; }
        }

        /// <summary>
        /// Gets the main busbar contained into this LV Buildcon Switch board.
        /// </summary>
        public NetBusbar MainBusbar
        {
            get
            {
                NetBusbar mainBusbar = null;
                // The main busbar is the first busbar whose BoxComponent is its
                // DefaultBoxComponent, in dictionary enumeration order. The result is null when
                // the board holds no busbar or none matches.
                foreach (IIdentifiable currentComponent in EnclosedComponentDictionary.Values)
                {
                    NetBusbar busbar = currentComponent as NetBusbar;

                    //Identify the main busbar.
                    //First identify busbar.
                    if ((busbar != null) && (busbar.BoxComponent == busbar.DefaultBoxComponent))
                    {
                        mainBusbar = busbar;
                        break;
                    }
                }

                return mainBusbar;
            }
        }

        /// <summary>
        /// Gets the busbars contained into this LV Buildcon Switch board.
        /// </summary>
        public List<NetBusbar> Busbars
        {
            get
            {
                List<NetBusbar> retVal = new List<NetBusbar>();
                foreach (IIdentifiable currentComponent in EnclosedComponentDictionary.Values)
                {
                    NetBusbar busbar = currentComponent as NetBusbar;
                    if (busbar != null)
                    {
                        retVal.Add(busbar);
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Is an IPIK is standard.
        /// </summary>
        public bool IsStandardIPIK
        {
            get
            {
                bool retVal = true;

                // The pair counts as standard when Range holds Any, and also when no range matches
                // the stored range value.
                if (Range.Value != NetLVSwitchBoardRange.Any.ToString())
                {
                    // Find the corresponding range.
                    LVSwitchBoardRange range = LVSwitchBoardSearch.Instance.Ranges.Find(
                        delegate(LVSwitchBoardRange c) { return c.Name == rangeProperty.Value; });

                    if (range != null)
                    {
                        // Find IP/Ik corresponding couple.
                        SwitchBoardIPIK ipIk = SwitchBoardIPIK.Empty();
                        // Every lookup below searches only entries flagged as not standard. A
                        // match therefore means a non-standard pair, and no match leaves the pair
                        // standard.
                        if (IP.Value != NetLVSwitchBoardIP.Undefined.ToString())
                        {
                            if (IK.Value != NetLVSwitchBoardIK.Undefined.ToString())
                            {
                                ipIk = range.IpIkList.Find(
                                        delegate(SwitchBoardIPIK c) { return c.IP == ipProperty.Value && c.IK == IK.Value && !c.IsStandardIP; });
                            }
                            else
                            {
                                ipIk = range.IpIkList.Find(
                                        delegate(SwitchBoardIPIK c) { return c.IP == ipProperty.Value && !c.IsStandardIP; });
                            }
                        }
                        else if (IK.Value != NetLVSwitchBoardIK.Undefined.ToString())
                        {
                            ipIk = range.IpIkList.Find(
                                    delegate(SwitchBoardIPIK c) { return c.IK == IK.Value && !c.IsStandardIP; });

                        }
                        // A null IP marks Empty or a failed Find. The result then stays true.
                        // Otherwise it is the matched entry's flag, which the filters above force
                        // to false.
                        if (ipIk.IP != null)
                        {
                            retVal = ipIk.IsStandardIP;
                        }
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Gets the offer current rating.
        /// </summary>
        public double OfferCurrentRating
        {
            get
            {
                if (MainBusbar != null)
                {
                    // Uses the demand current only and returns 0 with no main busbar.
                    // CalculateOfferRating instead takes the larger of demand and source.
                    return MainBusbar.CurrentMaxDemand;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets the offer rating of the busbar, chosen from the range ratings
        /// according to the main busbar current.
        /// </summary>
        public double CalculateOfferRating
        {
            get
            {
                double retVal = 0;
                NetBusbar mainBusbar = MainBusbar;
                if (mainBusbar != null)
                {
                    // For example, demand 800 A and source 1000 A give an ibCurrent of 1000 A.
                    double ibCurrent = Math.Max(mainBusbar.CurrentMaxDemand, mainBusbar.CurrentMaxSource);
                    // With range Any, or a range name missing from the database, the rating stays
                    // 0.
                    if (Range.Value != NetLVSwitchBoardRange.Any.ToString())
                    {
                        // Find the corresponding range.
                        LVSwitchBoardRange range = LVSwitchBoardSearch.Instance.Ranges.Find(
                            delegate(LVSwitchBoardRange c) { return c.Name == rangeProperty.Value; });

                        if (range != null)
                        {
                            // A standard IP/IK pair reads the IbWithStandardIp column; otherwise
                            // IbWithGreaterIp is used.
                            if (IsStandardIPIK)
                            {
                                try
                                {
                                    // Picks the smallest rating not below ibCurrent. With ratings
                                    // 630, 1000 and 1600 and ibCurrent 900, the result is 1000.
                                    // With ibCurrent 2000, Where leaves nothing, Min throws, and
                                    // the catch returns 1600.
                                    retVal = range.BusbarRatingList
                                        .Where(busbarRating => ibCurrent <= busbarRating.IbWithStandardIp)
                                        .Select(busbarRating => busbarRating.IbWithStandardIp)
                                        .Min();
                                }
                                catch (InvalidOperationException)
                                {
                                    // No rating is high enough: take the greatest one.
                                    retVal = range.BusbarRatingList.Max(busbarRating => busbarRating.IbWithStandardIp);
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Same selection as above, on the greater-IP column.
                                    retVal = range.BusbarRatingList
                                        .Where(busbarRating => ibCurrent <= busbarRating.IbWithGreaterIp)
                                        .Select(busbarRating => busbarRating.IbWithGreaterIp)
                                        .Min();
                                }
                                catch (InvalidOperationException)
                                {
                                    // No rating is high enough: take the greatest one.
                                    retVal = range.BusbarRatingList.Max(busbarRating => busbarRating.IbWithGreaterIp);
                                }
                            }
                        }
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Gets or sets DisplayedResult.
        /// </summary>
        public DisplayResult DisplayedResult
        {
            get
            {
                // Created lazily on first read. The field is not serialized, so a deserialized
                // board builds a new result here.
                if (_displayedResult == null)
                {
                    _displayedResult = CreateDisplayResult();
                }

                return _displayedResult;
            }
            set
            {
                _displayedResult = value;
            }
        }

        public override bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get
            {
                return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;
            }

            set
            {
                isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value;
            }
        }

        #endregion Properties...

        #region Methods...

        /// <summary>
        /// Creates a new instance of a DisplayResult specialized for LV switchboard.
        /// </summary>
        /// <returns>The instance of the DisplayResult created.</returns>
        protected static DisplayResult CreateDisplayResult()
        {
            LVSwitchBoardDisplayResult displayResult = DisplayResultFactory.Instance.CreateLVSwitchBoardDisplayResult();

            // The switchboard result offers neither manual nor alternate choice.
            displayResult.IsManualOrAlternateChoiceManaged = false;
            displayResult.IsManualChoiceEnabled = false;

            return displayResult;
        }

        /// <summary>
        /// Clean all events
        /// </summary>
        public override void CleanAllEvents()
        {
            base.CleanAllEvents();

            // The owner network is cleared only after the base has removed its events.
            OwnerElectricalNetwork = null;
        }

        /// <summary>
        /// Merge to box component.
        /// </summary>
        /// <param name="boxComponent">Destionation box component.</param>
        public void MergeWithBoxComponent(IBoxComponent boxComponent)
        {
            // Components are copied into a separate list first, because removing them while
            // enumerating the source dictionary would invalidate that enumeration.
            List<IIdentifiable> thisList = new List<IIdentifiable>();

            foreach (IEnclosedIntoBoxComponent currentComponent in boxComponent.EnclosedComponentDictionary.Values)
            {
                thisList.Add(currentComponent);
            }

            // Each component is removed from the source before it is added here. The source box
            // ends empty, and every component sits in one box at a time.
            foreach (IEnclosedIntoBoxComponent currentComponent in thisList)
            {
                boxComponent.EnclosedComponentDictionary.Remove(currentComponent);
                EnclosedComponentDictionary.Add(currentComponent);
            }
        }

        #region OnDeserialization...

        /// <summary>
        /// Called to process deserialization.
        /// </summary>
        /// <param name="sender">OnDeserialization sender.</param>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Affect Lv switchBoard AssemblyResources.
            // When import project those properties are not serialized and can't be deserialized
            foreach (ElectricalProperty property in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                // Resources are not serialized, so each electrical property gets them again before
                // use.
                property.AssemblyResources = ElectricalEquipmentResources.Instance;
            }

            // Repeats the constructor's last two steps, so a deserialized board listens to range
            // and IP changes and sees the current database ranges.
            SubscribeToElectricalPropertyValueChangedEvent();

            UpdateRangeValuesFromDB();
        }

        #endregion OnDeserialization...

        #region Subscribe events.

        /// <summary>
        /// Subscribe to electrical property changed event.
        /// </summary>
        internal void SubscribeToElectricalPropertyValueChangedEvent()
        {
            rangeProperty.PropertyChanged += rangeProperty_PropertyChanged;
            ipProperty.PropertyChanged += IP_PropertyChanged;
        }

        /// <summary>
        /// UnSubscribe to electrical property changed event.
        /// </summary>
        internal void UnSubscribeToElectricalPropertyValueChangedEvent()
        {
            rangeProperty.PropertyChanged -= rangeProperty_PropertyChanged;
            ipProperty.PropertyChanged -= IP_PropertyChanged;
        }

        #region Property managment.

        private void rangeProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ElectricalProperty.ValuePropertyName)
            {
                // Handlers are detached while ICW, IP and IK are rewritten, so these updates do
                // not call back into this method or IP_PropertyChanged.
                UnSubscribeToElectricalPropertyValueChangedEvent();

                if (rangeProperty.Value == NetLVSwitchBoardRange.Any.ToString())
                {
                    // Range Any, or a range not found in the database, sets ICW to 0.
                    icwProperty.Value = 0;
                }
                else
                {
                    // Find value to affect
                    LVSwitchBoardRange currentRange = LVSwitchBoardSearch.Instance.Ranges.Find(
                        delegate(LVSwitchBoardRange c) { return c.Name == rangeProperty.Value; });
                    if (currentRange != null)
                    {
                        icwProperty.Value = (double)currentRange.Icw;
                    }
                    else
                    {
                        icwProperty.Value = 0;
                    }
                }
                // IP change events are off while its authorized values are rebuilt. IK is updated
                // only after IP is settled, because the IK list depends on the IP value.
                ipProperty.IsEventEnabled = false;
                UpdateIPValuesForRange();

                ipProperty.IsEventEnabled = true;
                UpdateIKValuesForRangeAndIP();

                SubscribeToElectricalPropertyValueChangedEvent();
            }
        }

        private void IP_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ElectricalProperty.ValuePropertyName)
            {
                // Detached for the same reason as in the range handler: updating IK must not
                // re-enter this handler.
                UnSubscribeToElectricalPropertyValueChangedEvent();

                UpdateIKValuesForRangeAndIP();

                SubscribeToElectricalPropertyValueChangedEvent();
            }
        }

        /// <summary>
        /// Any is always the first authorized range, followed by every database range name in
        /// database order. A stored range that is no longer in the database falls back to Any.
        /// </summary>
        private void UpdateRangeValuesFromDB()
        {
            string currentRange = rangeProperty.Value;
            bool isValueInDB = false;
            List<LVSwitchBoardRange> ranges = LVSwitchBoardSearch.Instance.Ranges;
            List<string> newRange = new List<string>();
            newRange.Add(NetLVSwitchBoardRange.Any.ToString());
            foreach (LVSwitchBoardRange current in ranges)
            {
                newRange.Add(current.Name);
                if (currentRange == current.Name)
                {
                    isValueInDB = true;
                }
            }

            if (!isValueInDB)
            {
                currentRange = NetLVSwitchBoardRange.Any.ToString();
            }

            Range.UpdateAuthorizedValues(newRange, currentRange);
        }

        private void UpdateIPValuesForRange()
        {
            NetLVSwitchBoardIP minIP = NetLVSwitchBoardIP.Undefined;

            LVSwitchBoardRange currentRange = GetCurrentRange();
            List<string> newIp = new List<string>();
            if (currentRange != null)
            {
                foreach (SwitchBoardIPIK ipIk in currentRange.IpIkList)
                {
                    newIp.Add(ipIk.IP);
                    // Enum.Parse throws ArgumentException when an IP string from the database is
                    // not a NetLVSwitchBoardIP member.
                    NetLVSwitchBoardIP val = (NetLVSwitchBoardIP)Enum.Parse(typeof(NetLVSwitchBoardIP), ipIk.IP);
                    // minIP changes only when the parsed value equals the current IP value and is
                    // below the value held so far, starting from Undefined.
                    if ((val.ToString() == ipProperty.Value) && (val < minIP))
                    {
                        minIP = val;
                    }
                }
            }

            // Undefined is always appended last, so the IP list is never empty, even without a
            // current range.
            newIp.Add(NetLVSwitchBoardIP.Undefined.ToString());

            ipProperty.UpdateAuthorizedValues(newIp, minIP.ToString());

            // With one choice or none, the user cannot pick, so the property becomes read-only.
            if (ipProperty.ValueList.Count <= 1)
            {
                ipProperty.InputMode = InputMode.ReadOnly;
            }
            else
            {
                ipProperty.InputMode = InputMode.DefaultInputMode;
            }
        }

        private void UpdateIKValuesForRangeAndIP()
        {
            NetLVSwitchBoardIK minIK = NetLVSwitchBoardIK.Undefined;
            LVSwitchBoardRange currentRange = GetCurrentRange();
            List<string> newIk = new List<string>();
            // IK choices come only from entries whose IP equals the current IP value, and only
            // when a range is found and IP is not Undefined.
            if ((currentRange != null) && (ipProperty.Value != NetLVSwitchBoardIP.Undefined.ToString()))
            {
                foreach (SwitchBoardIPIK ipIk in currentRange.IpIkList)
                {
                    if (ipProperty.Value == ipIk.IP)
                    {
                        newIk.Add(ipIk.IK);
                        // minIK ends as the IK of the last matching entry in list order, not the
                        // smallest.
                        minIK = ((NetLVSwitchBoardIK)Enum.Parse(typeof(NetLVSwitchBoardIK), ipIk.IK));
                    }
                }
            }
            else
            {
                // With no range or an Undefined IP, Undefined is the only IK offered. When a range
                // exists but no entry matches the IP, the list stays empty and Undefined is still
                // passed as the value.
                newIk.Add(NetLVSwitchBoardIK.Undefined.ToString());
            }

            ikProperty.UpdateAuthorizedValues(newIk, minIK.ToString());

            // With one choice or none, IK becomes read-only, as IP does.
            if (ikProperty.ValueList.Count <= 1)
            {
                ikProperty.InputMode = InputMode.ReadOnly;
            }
            else
            {
                ikProperty.InputMode = InputMode.DefaultInputMode;
            }

        }

        private LVSwitchBoardRange GetCurrentRange()
        {
            // Returns the first database range whose name equals the stored range value, or null
            // when none matches, including Any.
            LVSwitchBoardRange currentRange = null;
            List<LVSwitchBoardRange> ranges = LVSwitchBoardSearch.Instance.Ranges;
            foreach (LVSwitchBoardRange current in ranges)
            {
                if (current.Name == rangeProperty.Value)
                {
                    currentRange = current;
                    break;
                }
            }

            return currentRange;
        }

        #endregion

        #endregion Subscribe events.

        /// <summary>
        /// Build the IPIK properties.
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources assemblyResources = ElectricalEquipmentResources.Instance;
            // Each property gets a resource key and the name of its public accessor on this class;
            // the order of creation here has no effect on the event wiring.
            rangeProperty = new StringCollectionElectricalProperty(
                                       assemblyResources,
                                       "EC.SWB.ATT.Range",
                                       this.GetType(),
                                       this,
                                       "Range");

            icwProperty = new DoubleElectricalProperty(
                                          assemblyResources,
                                          "EC.SWB.ATT.ICW",
                                          this.GetType(),
                                          this,
                                          "ICW");

            ipProperty = new StringCollectionElectricalProperty(
                                       assemblyResources,
                                       "EC.SWB.ATT.IP",
                                       this.GetType(),
                                       this,
                                       "IP");

            ikProperty = new StringCollectionElectricalProperty(
                                       assemblyResources,
                                       "EC.SWB.ATT.IK",
                                       this.GetType(),
                                       this,
                                       "IK");
        }

        #endregion Methods...
    }
}
