using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
using NeutralDictionaryAccessor = JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities.NeutralDictionaryAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// Base class for all properties controllers
    /// </summary>
    [Serializable]
    public abstract class PropertiesSelectorController : IHasElectricalProperty, IDeserializationCallback, IOrderedElectricalPropertiesList, INotifyPropertyChanged
    {
        #region Private data

        // Controllers use observable collections which log all additions, removals or updating tasks performed on the collection.
        // This is useful for controllers consumed by a WPF program since the Listboxes will react to any change triggered.
        private readonly ObservableCollection<ElectricalProperty> _chooseOrderList = new ObservableCollection<ElectricalProperty>();
        internal ObservableCollection<ElectricalProperty> _resultOrderList = new ObservableCollection<ElectricalProperty>();
        internal ObservableCollection<ElectricalProperty> _secondResultOrderList = new ObservableCollection<ElectricalProperty>();

        // This is a indicator of the first field in a manual choice where the property can be updated based on changes in this first field
        private static double previousfield = double.NaN; 
        #endregion

        #region Internal data

        internal readonly ManualChoiceControllerTypeEnumeration _manualChoiceControllerType;

        // Implement a property to enable/disable the second result order list of the controller
        private bool _hasSecondResultOrderList;
        #endregion

        #region Protected and private data
        /// <summary>
        /// Every property controller has a localized list of properties that user can set
        /// </summary>
        /// <remarks>
        /// <para>A controller for each type of equipment allows user to define precisely equipment properties like size of device or form.
        /// User modifies this ElectricalProperty using the ElectricalProperty.Value field.</para>
        /// <para>PropertiesSelectorController</para>
        /// <para>This property must return a KeyPrefix for child ElectricalProperties.</para>
        /// <para>
        ///   <example>
        ///     <para>For PrimaryFuse equipment : SOL.PRI.FUSE. is the prefix. Example: SOL.PRI.FUSE.Technology</para>
        ///     <para>For SecondaryFuse equipment : SOL.SEC.FUSE. is the prefix. Example: SOL.SEC.FUSE.Technology</para>
        ///   </example>
        /// </para>
        /// </remarks>
        protected abstract string ElectricalPropertyKeyPrefix
        {
            get;
        }

        /// <summary>
        /// Not serialized, so after deserialization this flag is false whatever it was before.
        /// </summary>
        [NonSerialized]
        private bool _isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;

        #endregion

        #region Implementation of IHasElectricalProperty
        /// <summary>
        /// Checks if all required data are set.
        /// </summary>
        public abstract bool CheckRequiredData();

        /// <summary>
        /// Returns the list of possible values of the specified property
        /// </summary>
        protected abstract List<string> GetListOfValues(ElectricalProperty electricalProperty);

        /// <summary>
        /// Return true if the object has ElectricalProperty.
        /// <returns>true if the object implements ElectricalProperty or false otherwise</returns>
        /// </summary>
        public bool HasElectricalProperty
        {
            get
            {
                // Every controller reports true, whatever its properties are.
                return true;
            }
        }

        /// <summary>
        /// Gets or Sets whether a test value would be done in each property during coherence check or not
        /// </summary>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get
            {
                return _isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;
            }

            set
            {
                _isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value;
            }
        }

        /// <summary>
        /// Deallocates all event pointers for garbage collector.
        /// </summary>
        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        #endregion

        #region Localization data

        /// <summary>
        /// Returns the resources for each value of each property 
        /// </summary>
        protected static AbstractAssemblyResources ResourcesAssembly
        {
            // Shared by every controller. It is the same instance reassigned to properties after
            // deserialization.
            get { return ElectricalManualChoiceControllerResources.Instance; }
        }
        #endregion

        #region Accessors

        /// <summary>
        /// Return controller label
        /// </summary>
        public virtual string ControllerLabel
        {
            get
            {
                // The key ends with the enum member name, so renaming a
                // ManualChoiceControllerTypeEnumeration member needs a matching dictionary entry.
                return NeutralDictionaryAccessor.Instance.GetString("PropertiesSelectorController.ControllerLabel." + _manualChoiceControllerType.ToString());
            }
        }

        /// <summary>
        /// Return Collection of properties within appropriate order
        /// </summary>
        public ObservableCollection<ElectricalProperty>  ChooseOrderList
        {
            get
            {
                return _chooseOrderList;
            }
        }

        /// <summary>
        /// Collection of properties within appropriate order
        /// </summary>
        public ObservableCollection<ElectricalProperty> ResultOrderList
        {
            get { return _resultOrderList; }
            protected set { _resultOrderList = value; }
        }

        /// <summary>
        /// Collection of results properties within appropriate order
        /// </summary>
        public ObservableCollection<ElectricalProperty> SecondResultOrderList
        {
            get { return _secondResultOrderList; }
            protected set { _secondResultOrderList = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the second result property list must be displayed
        /// </summary>
        public bool HasSecondResultOrderList
        {
            get { return _hasSecondResultOrderList; } 
            set
            {
                _hasSecondResultOrderList = value;
                OnPropertyChanged("HasSecondResultOrderList");
            }
        }

        #endregion

        #region  INotifyPropertyChanged Members
        /// <summary>
        /// Event called when ManualSelectDeviceProperties are updated.
        /// </summary>

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the controller for the specified type of manual choice
        /// </summary>
        protected PropertiesSelectorController(ManualChoiceControllerTypeEnumeration theManualChoiceControllerType)
        {
            // The setter raises PropertyChanged, but no listener can be attached yet inside the
            // constructor.
            HasSecondResultOrderList = false;
            _manualChoiceControllerType = theManualChoiceControllerType;
            IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;
        }

        /// <summary>
        ///  This method shall build a  ManualChoiceStringCollectionElectricalProperty. This method is to build only string-based electrical properties and must not be 
        ///  used to build Double-based electrical properties.
        /// </summary>
        protected ManualChoiceStringCollectionElectricalProperty BuildStringCollectionProperty(string propertyName)
        {
            // The key is the controller prefix plus the name. For example, "SOL.PRI.FUSE." and
            // "Technology" give "SOL.PRI.FUSE.Technology".
            return BuildStringCollectionProperty(ElectricalPropertyKeyPrefix + propertyName, propertyName);
        }

        /// <summary>
        /// This method shall build a  ManualChoiceDoubleCollectionElectricalProperty. This method is to build only double-based electrical properties based on the following keys
        /// and must not be used to build string-based electrical properties.
        /// Keys used there are based of the PropertyKeyPrefix
        /// </summary>
        protected ManualChoiceDoubleCollectionElectricalProperty BuildDoubleCollectionProperty(string propertyName)
        {
            return BuildDoubleCollectionProperty(ElectricalPropertyKeyPrefix + propertyName, propertyName);
        }

        /// <summary>
        /// This method shall build a  ManualChoiceStringCollectionElectricalProperty. This method is to build only string-based electrical properties based on the key
        /// and must not be used to build Double-based electrical properties.
        /// Key based only of the Propertyname 
        /// </summary>
        protected ManualChoiceStringCollectionElectricalProperty BuildStringCollectionProperty(string key, string propertyName)
        {
            return new ManualChoiceStringCollectionElectricalProperty(ResourcesAssembly, key, GetType(), this, propertyName);
        }

        /// <summary>
        /// This method shall build a  ManualChoiceDoubleCollectionElectricalProperty. This method is to build only double-based electrical properties based on the key
        /// and must not be used to build string-based electrical properties.
        /// Key based only of the Propertyname 
        /// </summary>
        protected ManualChoiceDoubleCollectionElectricalProperty BuildDoubleCollectionProperty(string key, string propertyName)
        {
            return new ManualChoiceDoubleCollectionElectricalProperty(ResourcesAssembly, key, GetType(), this, propertyName);
        }

        /// <summary>
        /// This method is to manage the update of all lower properties 
        /// depending of the value of the concerned property
        /// </summary>
        internal void PropertiesValueChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateAllLowerProperties(sender as ManualChoiceStringCollectionElectricalProperty);
            }
                // For example, the SOL.MAN.Indication is always updated but in this case we can't update lower properties
            catch (DataErrorException ex)
            {
                IMessageLocalizer da = ElectricalManualChoiceControllerResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(MessageBehavior.AlertSingleMessage, new LocalizedMessage("ManualChoiceController.Error.DataErrorException", da, new INotifyingParameter[]{new StringParameter(ex.Message)}));
                ManualChoiceStringCollectionElectricalProperty manualCollectionProperty = sender as ManualChoiceStringCollectionElectricalProperty;
                if (manualCollectionProperty == null)
                {
                    UpdateAllLowerProperties(null);
                    return;
                }
                int valueListIndex = 0;
                foreach (KeyValuePair<string, string> eventValue in manualCollectionProperty.ValueList)
                {
                    if (manualCollectionProperty.Value == eventValue.Value)
                    {
                        break;
                    }
                    valueListIndex++;
                }
                if (valueListIndex >= manualCollectionProperty.ValueList.Count)
                {
                    valueListIndex = -1;
                }
                // Selects the entry after the current value's position. If the current value is
                // not in ValueList, the index was set to -1, so entry 0 is selected. For example,
                // with values A, B, C and current B, index 1 leads to selecting entry 2 (C).
                manualCollectionProperty.SelectInValueList(valueListIndex + 1);
                // Passing null makes UpdateAllLowerProperties start at index 0, so every
                // property's value list is rebuilt after the forced reselection, not only the
                // lower ones.
                UpdateAllLowerProperties(null);
            }
        }

        /// <summary>
        /// This method is to manage the update of all lower properties 
        /// depending of the value of the concerned property
        /// </summary>
        protected void UpdateAllLowerProperties(ElectricalProperty theManualChoiceStringCollectionElectricalProperty)
        {
            //I. One property has changed, that's why we request all lower properties to change their valuelists
            // 1/ First, we search if concerned property Is there any lower property
            int nextIndex;
            if (theManualChoiceStringCollectionElectricalProperty != null)
            {
                // If the property is not in ChooseOrderList, IndexOf returns -1 and nextIndex
                // becomes 0, so all properties are refreshed, just as for a null argument.
                nextIndex = ChooseOrderList.IndexOf(theManualChoiceStringCollectionElectricalProperty) + 1;
            }
                //If not, we update ALL properties
            else
            {
                nextIndex = 0;
            }

            // 2/ Deactivates all events on all lower properties
            UnSubscribeToManualChoiceElectricalPropertyValueChangedEvent();

            // 3/ Updates the IsApplicable fields
            if (theManualChoiceStringCollectionElectricalProperty != null)
            {
                // Applicability is refreshed before the loop only when a specific property
                // changed. With null, the first refresh happens inside the loop after the first
                // applicable property is handled.
                UpdateIsApplicableProperties();
            }

            for (int i = nextIndex; i < ChooseOrderList.Count; i++)
            {
                ElectricalProperty theCurrentProperty = ChooseOrderList[i];

                // 4/ If the property does not belong to the list of available (applicable) properties,
                // it shall bypass all the following treatments.

                if (theCurrentProperty.IsApplicable)
                {
                    // Get a list of possible values
                    // If Child ElectricalProperty refers of its parents properties
                    // C# doesn't support variance parameter type.
                    List<string> valueList = GetListOfValues(theCurrentProperty);

                    // 8/ Update manual choice collection of next property with the new valuelist
                    //    If property is a manualChoice collection
                    if (theCurrentProperty is DoubleCollectionElectricalProperty || theCurrentProperty is StringCollectionElectricalProperty)
                    {
                        // 8.1/ Add values of the new valueList of the concerned property to the available valuelist of the next property
                        UpdateAuthorizedValuesAndDisableEditingOfNextProperties(ChooseOrderList[i], valueList);
                    }
                    else if (theCurrentProperty is DoubleElectricalProperty && valueList != null && valueList.Count > 0)           
                    {
                        // A plain double property takes the first proposed value, parsed with the
                        // current culture. A string in any other format throws FormatException,
                        // and the DataErrorException handler in PropertiesValueChanged does not
                        // catch that.
                        theCurrentProperty.WriteValue(Double.Parse(valueList[0], CultureInfo.CurrentCulture));
                    }
                    else if (theCurrentProperty is BooleanElectricalProperty)
                    {
                        UpdateAuthorizedValuesAndDisableEditingOfNextProperties(ChooseOrderList[i], valueList);
                    }

                    // 9/ Reevaluate which property are also applicable to remove them from evaluation
                    UpdateIsApplicableProperties();
                }
            }

            if (ChooseOrderList.Count > 0)
            {
                // EndPropertiesUpdate is skipped when there are no properties, so a controller
                // with an empty ChooseOrderList never fills its result list here.
                EndPropertiesUpdate();
            }
            // 10/ Activates all events on all lower properties
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

            /// <summary>
            /// This method is called at the end of the updating operation of the properties.
            /// Must be overridden by a derived class in order to manage specific operations.
            /// </summary>
            public virtual void EndPropertiesUpdate()
            {
                // The result list is filled only while it is empty, so the applicable properties
                // are captured on the first update. Later calls leave it unchanged even if
                // applicability changes.
                if (_resultOrderList.Count == 0)
                {
                    foreach (ElectricalProperty theCurrentProperty in _chooseOrderList)
                    {
                        if (theCurrentProperty.IsApplicable)
                        {
                            _resultOrderList.Add(theCurrentProperty);
                        }
                    }
                }
            }
     
        /// <summary>
        /// This method is to manage the update of all lower properties 
        /// depending of the value changed of the concerned property
        /// </summary>
        protected virtual void UpdateIsApplicableProperties()
        {
        }

        /// <summary>
        /// When manual choice control is call after a deserialization, events are not reinitialised. This method resynchronizes events with new instances.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            // Deserialization does not restore the handlers, so they are hooked again here and
            // each property gets the shared resources instance back.
            foreach (ElectricalProperty ep in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                ep.AssemblyResources = ElectricalManualChoiceControllerResources.Instance;
            }
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

        /// <summary>
        /// Subscribe to all manual choice element choice collection electrical property value changed event
        /// </summary>
        /// 
        protected void SubscribeToManualChoiceElectricalPropertyValueChangedEvent()
        {
            foreach (ElectricalProperty manualChoiceElectricalProperty in _chooseOrderList)
            {
                // C# events accept the same handler more than once. Calling this twice without an
                // unsubscribe in between would run PropertiesValueChanged twice per change.
                manualChoiceElectricalProperty.ValueChanged += PropertiesValueChanged;
            }
        }

        /// <summary>
        /// Unsubscribe to all manual choice element choice collection electrical property value changed event
        /// </summary>
        protected void UnSubscribeToManualChoiceElectricalPropertyValueChangedEvent()
        {
            foreach (ElectricalProperty manualChoiceElectricalProperty in _chooseOrderList)
            {
                manualChoiceElectricalProperty.ValueChanged -= PropertiesValueChanged;
            }
        }

        /// <summary>
        /// Check if the required data are set.
        /// </summary>
        protected static bool CheckRequiredData(ElectricalPropertyTyped<string> electricalProperty)
        {
            // Only applicable properties are required. An empty or null string counts as missing.
            // Each missing value raises its own alert to the user.
            if ((string.IsNullOrEmpty(electricalProperty.Value)) && (electricalProperty.IsApplicable))
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.AlertSingleMessage, new LocalizedMessage(
                                                                                         "Equipment.Properties.ManualChoiceController.Error.DataMissing",
                                                                                         NeutralDictionaryAccessor.
                                                                                             Instance,
                                                                                         ElectricalPropertyBuilder.
                                                                                             Build(
                                                                                                 electricalProperty.
                                                                                                     ShortLabel)));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if the required data are set.
        /// </summary>
        protected static bool CheckRequiredData(ElectricalPropertyTyped<double> electricalProperty)
        {
            // NaN is the "not set" marker for double properties, so 0 counts as a valid value
            // here.
            if ((Double.IsNaN(electricalProperty.Value)) && (electricalProperty.IsApplicable))
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.AlertSingleMessage, new LocalizedMessage(
                                                                                         "Equipment.Properties.ManualChoiceController.Error.DataMissing",
                                                                                         NeutralDictionaryAccessor.
                                                                                             Instance,
                                                                                         ElectricalPropertyBuilder.
                                                                                             Build(
                                                                                                 electricalProperty.
                                                                                                     ShortLabel)));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Disable next properties after property has changed
        /// Disable input and set autorized values empty
        /// </summary>
        /// <param name="property">Property</param>
        protected void DisableNextProperties(ElectricalProperty property)
        {
            // The reset list holds one empty string, so the disabled properties show a blank entry
            // instead of no entry.
            List<string> resetValueList = new List<string>();
            resetValueList.Add(string.Empty);
            // Get the index of the concerned property
            var index = ChooseOrderList.IndexOf(property);

            // Reset all properties starting at the next index property to default values (empty lists - disabling input) 
            if (index != -1)
            {
                // Only properties after the given one are reset. A property not in ChooseOrderList
                // gives index -1 and nothing is changed.
                for (var i = index + 1; i < ChooseOrderList.Count; i++)
                {
                    // Events stay off during the reset so that clearing a value does not trigger a
                    // cascade through PropertiesValueChanged.
                    ChooseOrderList[i].IsEventEnabled = false; 
                    ChooseOrderList[i].InputMode = InputMode.Disalloweded;

                    ManualChoiceStringCollectionElectricalProperty electricalProperty = ChooseOrderList[i] as ManualChoiceStringCollectionElectricalProperty;
                    if (electricalProperty != null)
                    {
                        electricalProperty.UpdateAuthorizedValues(resetValueList, resetValueList[0]);
                    }

                    ChooseOrderList[i].IsEventEnabled = true;
                }
            }
        }

        /// <summary>
        /// Update authorized values of next property when property has changed
        /// </summary>
        /// <param name="property">Property</param>
        /// <param name="valueList">Valuelist</param>
        protected static void UpdateAuthorizedValuesAndDisableEditingOfNextProperties(ElectricalProperty property, List<string> valueList)
        {
            // Events are muted while the value list and value are replaced, so the property does
            // not raise ValueChanged for those intermediate writes. They are re-enabled before the
            // single-value lock below.
            property.IsEventEnabled = false;

            if (valueList != null)
            {
                var electricalPropertyString = property as ManualChoiceStringCollectionElectricalProperty;

                if (electricalPropertyString != null)
                {
                    if (valueList.Count > 0)
                    {
                        string newValue = null;

                        // Conserve current value if exist, else take the first value in the new valuelist
                        if (valueList.Contains(electricalPropertyString.Value))
                        {
                            newValue = electricalPropertyString.Value;
                        }
                        else
                    {
                        newValue = valueList[0];
                    }

                        electricalPropertyString.UpdateAuthorizedValues(valueList, newValue);
                    }
                    // If there is no values to display
                    else
                    {
                        // An empty list leaves the property with no value, not with a stale one.
                        electricalPropertyString.ValueList.Clear();
                        electricalPropertyString.Value = null;
                        electricalPropertyString.UpdateAuthorizedValues(valueList, null);
                    }
                }
                else
                {
                    var electricalPropertyDouble = property as ManualChoiceDoubleCollectionElectricalProperty;

                    if (electricalPropertyDouble != null)
                    {
                        // Values are parsed with the current culture, matching the formatting done
                        // by AddIEnumerableToStringList. A list built under another culture would
                        // fail to parse here.
                        var doubleCollection = valueList.Select(i => Double.Parse(i, CultureInfo.CurrentCulture)).ToList();

                        if (doubleCollection.Count > 0)
                        {
                            double? newValue = null;

                            // In the case of the Protection Rating (SOL.MAN.ATT.ProtectionRating) the first field can change the valuelist of the field and we prefeer to keep the conserve many times as possible the previous value chosen by the user
                            // Conserve current value if exist, else take the last value in the new valuelist
                            if (previousfield.ToString() != Double.NaN.ToString() && property.Key == "SOL.MAN.ATT.ProtectionRating")
                        {
                            if (doubleCollection.Contains(previousfield))
                            {
                                newValue = previousfield;
                            }
                            else
                            {
                                // FindLast takes the last entry below the remembered value, and
                                // yields 0 when no entry is below it. A result of 0 is then read
                                // as "no match" and the first entry is used instead. For example,
                                // with the list {10, 20, 30}, a remembered 25 gives 20 and a
                                // remembered 5 gives 10.
                                var lowerValue = doubleCollection.FindLast(x => x < previousfield);
                                newValue = lowerValue != 0 ? lowerValue : doubleCollection[0];
                            }

                                // The remembered value is used once, on the next ProtectionRating
                                // refresh, and then cleared back to NaN.
                                previousfield = Double.NaN;
                            }
                            else if (doubleCollection.Contains(electricalPropertyDouble.Value)) 
                            {
                                newValue = electricalPropertyDouble.Value;
                            }
                            else
                        {
                            // When the current value is no longer allowed, the last entry of the
                            // new list is chosen. That entry is also stored in the shared
                            // previousfield, whatever this property's key is, so a later
                            // ProtectionRating refresh can start from it.
                            newValue = doubleCollection.LastOrDefault();
                                previousfield = doubleCollection.LastOrDefault();

                            }

                            electricalPropertyDouble.UpdateAuthorizedValues(doubleCollection, (double)newValue);
                        }
                        // If there is no values to display
                        else
                        {
                            electricalPropertyDouble.ValueList.Clear();
                        }
                    }
                }
            }

            // InputMode is reset to Allowed on every call, so a property locked earlier becomes
            // editable again once it has more than one value. This also applies when valueList is
            // null.
            property.InputMode = InputMode.Allowed;
            property.IsEventEnabled = true;

            // Disable editing if only one value in the valuelist
            if (valueList != null && valueList.Count == 1)
            {
            var electricalPropertyString = property as ManualChoiceStringCollectionElectricalProperty;

            if (electricalPropertyString != null)
            {
                electricalPropertyString.Value = valueList[0];
            }

            property.InputMode = InputMode.Disalloweded;
        }
        }

        /// <summary>
        /// Uilizes to change and invoke valuechanged event from the Generic UI
        /// to fix the issue of properties and its values not displaying on Generic UI even though the property value is populated at the equipment\controller level. 
        /// </summary>
        public void SetChooseOrderListWithFirstNoneEmptyInValueList()
        {
            // Only string manual-choice properties are touched. Double and boolean properties keep
            // their values.
            foreach (ElectricalProperty electricalProperty in _chooseOrderList)
            {
                // We only concern String Manual Choice
                ManualChoiceStringCollectionElectricalProperty manCollec = electricalProperty as ManualChoiceStringCollectionElectricalProperty;
                if (manCollec != null)
                {
                    manCollec.SetValueWithFirstNoneEmptyInValueList();
                }
            }
        }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> ConvertIEnumerableToStringList(IEnumerable<string> theIEnumerable)
        {
            // Starts from a new list, so duplicates are dropped and first-seen order is kept. For
            // example, {"a", "b", "a"} gives "a", "b".
            return PropertiesSelectorController.AddIEnumerableToStringList(theIEnumerable, new List<string>());
            }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> ConvertIEnumerableToStringList(IEnumerable<double> theIEnumerable)
        {
            return PropertiesSelectorController.AddIEnumerableToStringList(theIEnumerable, new List<string>());
        }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> ConvertIEnumerableToStringList(IEnumerable<int> theIEnumerable)
        {
            return PropertiesSelectorController.AddIEnumerableToStringList(theIEnumerable, new List<string>());
        }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> ConvertIEnumerableToStringList(IEnumerable<bool> theIEnumerable)
        {
            return PropertiesSelectorController.AddIEnumerableToStringList(theIEnumerable, new List<string>());
        }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> AddIEnumerableToStringList(IEnumerable<string> theIEnumerable, List<string> theValuesList)
        {
            if (theIEnumerable == null)
            {
                throw new ArgumentNullException("theIEnumerable");
            }
            if (theValuesList == null)
            {
                throw new ArgumentNullException("theValuesList");
            }
            foreach (string currentValue in theIEnumerable)
                {
                // The target list is modified in place and also returned. Values already present,
                // including ones added earlier, are skipped.
                if (!theValuesList.Contains(currentValue))
                    {
                    theValuesList.Add(currentValue);
                    }
                }

            return theValuesList;
            }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> AddIEnumerableToStringList(IEnumerable<double> theIEnumerable, List<string> theValuesList)
        {
            if (theIEnumerable == null)
            {
                throw new ArgumentNullException("theIEnumerable");
            }
            if (theValuesList == null)
            {
                throw new ArgumentNullException("theValuesList");
            }

            foreach (double currentValue in theIEnumerable)
                {
                // Current-culture formatting must match Double.Parse in the update path. For
                // example, 2.5 becomes "2,5" under a comma-decimal culture.
                string currentAuthorizedValue = Convert.ToString(currentValue, CultureInfo.CurrentCulture);

                if (!theValuesList.Contains(currentAuthorizedValue))
                    {
                    theValuesList.Add(currentAuthorizedValue);
                    }
                }

            return theValuesList;
            }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> AddIEnumerableToStringList(IEnumerable<int> theIEnumerable, List<string> theValuesList)
        {
            if (theIEnumerable == null)
            {
                throw new ArgumentNullException("theIEnumerable");
            }
            if (theValuesList == null)
            {
                throw new ArgumentNullException("theValuesList");
            }

            foreach (int currentValue in theIEnumerable)
                {
                string currentAuthorizedValue = Convert.ToString(currentValue, CultureInfo.CurrentCulture);

                if (!theValuesList.Contains(currentAuthorizedValue))
                    {
                    theValuesList.Add(currentAuthorizedValue);
                    }
                }

            return theValuesList;
            }

        /// <summary>
        /// Adds values of the specified list (in string format) to the specified targetList of strings.
        /// </summary>
        public static List<string> AddIEnumerableToStringList(IEnumerable<bool> theIEnumerable, List<string> theValuesList)
        {
            if (theIEnumerable == null)
            {
                throw new ArgumentNullException("theIEnumerable");
            }
            if (theValuesList == null)
            {
                throw new ArgumentNullException("theValuesList");
            }

            foreach (bool currentValue in theIEnumerable)
                {
                // Boolean values format as "True" or "False" in every culture.
                string currentAuthorizedValue = Convert.ToString(currentValue, CultureInfo.CurrentCulture);

                if (!theValuesList.Contains(currentAuthorizedValue))
                    {
                    theValuesList.Add(currentAuthorizedValue);
                    }
                }

            return theValuesList;
            }

        public static string ConvertToManualStringValue(double theValue)
        {
            return Convert.ToString(theValue, CultureInfo.CurrentCulture);
            }
        public static double ConvertManualStringValueToDouble(string theValue)
            {
            return Convert.ToDouble(theValue, CultureInfo.CurrentCulture);
            }

        public static string ConvertToManualStringValue(int theValue)
        {
            return Convert.ToString(theValue, CultureInfo.CurrentCulture);
            }
        public static int ConvertManualStringValueToInt(string theValue)
            {
            // A null string yields 0. Text that is not an integer throws FormatException.
            return Convert.ToInt32(theValue, CultureInfo.CurrentCulture);
            }

        public static string ConvertToManualStringValue(bool theValue)
        {
            return Convert.ToString(theValue, CultureInfo.CurrentCulture);
        }
        public static bool ConvertManualStringValueToBoolean(string theValue)
            {
            // Accepts "True" or "False" in any letter case. A null string yields false, and other
            // text throws FormatException.
            return Convert.ToBoolean(theValue, CultureInfo.CurrentCulture);
            }

    }
        #endregion
}
