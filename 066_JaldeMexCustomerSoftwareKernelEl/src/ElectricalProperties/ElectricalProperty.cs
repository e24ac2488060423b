using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties {
	/// <summary>
	/// A class defining an electrical property.
	/// </summary>
	[Serializable()]
	public  abstract class ElectricalProperty : IIdentifiable, ICloneable , INotifyPropertyChanged, ISuspendNotifyPropertyChanged , INotifyingParameter, IDeserializationCallback {
		#region Fields

		/// <summary>
		/// delegate which is called by the change value .
		/// </summary>
		[NonSerialized]
		private ChangePropertyDelegate _changePropertyDelegateToCall;

		/// <summary>
		/// delegate which is called by the  for the IsLocked value.
		/// </summary>
		[NonSerialized]
		private ChangeIsLockedPropertyDelegate _changePropertyIsLockedDelegateToCall;

		/// <summary>
		/// delegate which is called by the  for the IsLocked value. Regardless of the current value 
		/// </summary>
		[NonSerialized]
		private ForceChangeIsLockedPropertyDelegate _forceChangeIsLockedPropertyDelegateToCall;

		[NonSerialized]
		private bool _changePropertyDelegateHasBeenCalled;

		[NonSerialized]
		private bool _HasBeenSetByDisplayValueProperty;
		private bool _isAutomaticallyLockedBySetDisplayValueProperty;
		private InputMode inputModeItem;
		private bool isEventEnabledValue;
		private bool isLockedValue;
		private string keyValue;
		private ElectricalProperty linkedElectricalPropertyItem;

		/// <summary>
		/// This is not serialized. It is restored from the XML settings in OnDeserialization.
		/// </summary>
		[NonSerialized]
		private MksaUnit mksaUnitItem;

		/// <summary>
		/// This is not serialized. It is restored from the XML settings in OnDeserialization.
		/// </summary>
		[NonSerialized]
		private Power10Ratio power10RatioItem;

		/// <summary>
		/// This is serialized because the settings lookup after deserialization is keyed by this
		/// type and Key.
		/// </summary>
		private Type typeItem;

		/// <summary>
		/// The owner of the Electrical property
		/// </summary>
		[NonSerialized]
		private IHasElectricalProperty _ownerObject;

		private string _ownerObjectPropertyName;

		#endregion Fields

 

		#region Constructors

		/// <summary>
		/// Default constructor without parameters built for deserialization.
		/// </summary>
		protected ElectricalProperty() {
			isEventEnabledValue = true;
			// Each instance gets its own Id. Suspended display notifications are memorized under
			// it, and Clone gives the copy a new one.
			Id = Guid.NewGuid();
			
			IsInitialized = true;
		}

		/// <summary>
		/// Constructor with parameters.
		/// </summary>
		/// <param name="assemblyResources">Assembly resources (with enabled culture).</param>
		/// <param name="key">Index of the value in the ApplicationResources property file.</param>
		/// <param name="type">Owner electrical property type. This parameter is used to created the XPATH query.
		/// It refers to the exact name of the type => this cannot be ReflectedType in a multiple inheritance situation.</param>
		/// <param name="ownerObject">The IHasElectricalProperty object where this ElectricalProperty is included.</param>
		/// <param name="ownerObjectPropertyName">The ownerObject property name which is the ElectricalProperty</param>
		protected ElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
			: this() {
			
			assemblyResourcesItem = assemblyResources;
			
			keyValue = key;
			typeItem = type;
			_ownerObject = ownerObject;
			_ownerObjectPropertyName = ownerObjectPropertyName;
			// Load calls the virtual loaders before the derived constructor body has run.
			// Overrides therefore see derived fields only as their initializers left them. Key and
			// type must be assigned before this call because the lookup uses them. If no node is
			// found along the chain, this throws FileNotFoundException.
			Load(typeItem);
			IsInitialized = true;
		}

		/// <summary>
		/// constructor with parameter to load the context only
		/// </summary>
		/// <param name="power10Ratio"></param>
		/// <param name="mksaUnit"></param>
		internal ElectricalProperty(Power10Ratio power10Ratio, MksaUnit mksaUnit) {
			
			// This constructor does not chain to the parameterless one. Id is never assigned,
			// IsEventEnabled stays false, and no key, type or resources are set for the label and
			// XML lookups.
			Power10Ratio = power10Ratio;
			MksaUnit = mksaUnit;
			
			IsInitialized = true;
		}

		#endregion Constructors

		/// <summary>
		/// IHasElectricalProperty object which is "holding" the ElectricalProperty
		/// </summary>
		public IHasElectricalProperty OwnerObject {
			get {
				return _ownerObject;
			}
			set {
				_ownerObject = value;
			}
		}

		/// <summary>
		/// Name of the Value property, as PropertyChanged events give it.
		/// </summary>
		public const string ValuePropertyName = "Value";

		/// <summary>
		/// IHasElectricalProperty's property name which is "holding" the ElectricalProperty
		/// </summary>
		public string OwnerObjectPropertyName {
			get {
				return _ownerObjectPropertyName;
			}
			set {
				_ownerObjectPropertyName = value;
			}
		}

		/// <summary>
		/// is ChangeProperty delegate has been called
		/// </summary>
		public bool ChangePropertyDelegateHasBeenCalled {
			get {
				return _changePropertyDelegateHasBeenCalled;
			}
			set {
				_changePropertyDelegateHasBeenCalled = value;
			}
		}

		/// <summary>
		/// Gets/sets _isAutomaticallyLockedBySetDisplayValueProperty.  _isAutomaticallyLockedBySetDisplayValueProperty represents
		/// true if the String containg the lock is required to lock the object.
		/// </summary>
		public bool IsAutomaticallyLockedBySetDisplayValue {
			get {
				return _isAutomaticallyLockedBySetDisplayValueProperty;
			}
			set {
				_isAutomaticallyLockedBySetDisplayValueProperty = value;
			}
		}

		/// <summary>
		/// Gets/sets _HasBeenSetByDisplayValueProperty.  _HasBeenSetByDisplayValueProperty represents
		/// true if the electrical property has been already modified in a global transaction and than should not be modify above a value of an Electricalproperty from the same transaction.
		/// </summary>
		public bool HasBeenSetByDisplayValue {
			get {
				return _HasBeenSetByDisplayValueProperty;
			}
			set {
				_HasBeenSetByDisplayValueProperty = value;
			}
		}

		/// <summary>
		/// delegate which is called by the change value .
		/// </summary>
		public ChangePropertyDelegate ChangePropertyDelegateToCall {
			get {
				return _changePropertyDelegateToCall;
			}
			set {
				_changePropertyDelegateToCall = value;
			}
		}

		/// <summary>
		/// delegate which is called by the change value for IsLocked property .
		/// </summary>
		public ChangeIsLockedPropertyDelegate ChangePropertyIsLockedDelegateToCall {
			get {
				return _changePropertyIsLockedDelegateToCall;
			}
			set {
				_changePropertyIsLockedDelegateToCall = value;
			}
		}

		/// <summary>
		/// delegate which is called by the force change value for IsLocked property . Existing lock is IGNORED
		/// </summary>
		public ForceChangeIsLockedPropertyDelegate ForceChangeIsLockedPropertyDelegateToCall {
			get {
				return _forceChangeIsLockedPropertyDelegateToCall;
			}
			set {
				_forceChangeIsLockedPropertyDelegateToCall = value;
			}
		}

		/// <summary>
		/// Gets/sets _keyValue.  _keyValue represents the value index from the
		/// Electrical ApplicationResources property file.
		/// </summary>
		public string Key 
        {
			get {
				return keyValue;
			}
			set {
				keyValue = value;
			}
		}

		/// <summary>
		/// Gets the property name (which is used to displayed in the user interfaces).
		/// </summary>
		public virtual string ShortLabel {
			get {
				// The label is cached after the first lookup. A null or empty result is looked up
				// again on every read. ChangeShortLabel overwrites the cache.
				if (string.IsNullOrEmpty(_shortLabel)) {
					_shortLabel = assemblyResourcesItem.GetLocalizedValue(typeItem, Key, ".ShortLabel");
				}
				return _shortLabel;
			}
		}

		/// <summary>
		/// Gets the annotation for the property (which is used to in schemas, switch images, etc.).
		/// </summary>
		public  string AnnotationLabel {
			get {
				if (string.IsNullOrEmpty(_annotationLabel)) {
					_annotationLabel = assemblyResourcesItem.GetLocalizedValue(typeItem, Key, ".AnnotationLabel");
				}
				return _annotationLabel;
			}
		}

		/// <summary>
		/// Gets the property help text.
		/// </summary>
		public  string HelpText {
			get {
				if (string.IsNullOrEmpty(_helpText)) {
					string HelpTextLocalize =assemblyResourcesItem.GetLocalizedValue(typeItem, Key, ".HelpText");
					// A localized text is returned without being cached, so the lookup repeats on
					// each read; only the fallback is cached. With type name Breaker and key
					// Rating, the fallback is "BreakerRating.HelpText".
					if (HelpTextLocalize != null)
					{
						return HelpTextLocalize;
					}
					else
					{
					_helpText = typeItem.Name + Key + ".HelpText";
					}
				}
				return _helpText;
			}
		}

		/// <summary>
		/// Gets/sets _mksaUnit. _mksaUnit represents the unit used to store the value thanks to the
		/// WriteValue method in the system.
		/// </summary>
		public MksaUnit MksaUnit {
			get {
				return mksaUnitItem;
			}
			set {
				mksaUnitItem = value;
			}
		}

		/// <summary>
		/// Gets/sets the display ratio of the value.
		/// </summary>
		public DisplayRatio DisplayRatio {
			get {
				return displayRatioItem;
			}
			set {
				displayRatioItem = value;
			}
		}

		/// <summary>
		/// Gets/sets _power10Ratio.  _power10Ratio represents the unit used to display the value.It means
		/// that when we use the WriteValue method, the value must be expressed in
		/// "displayRatio" unit. In this case we have to do some calculations.
		/// The "power10Ratio" is the exponent of a power ten to apply to the "displayRatio" unit in
		/// oder to obtain the "MKSA" system one.
		/// </summary>
		public Power10Ratio Power10Ratio {
			get {
				return power10RatioItem;
			}
			set {
				power10RatioItem = value;
			}
		}

		/// <summary>
		/// Gets the unit label (which is used to displayed in the user interfaces).
		/// </summary>
		public string UnitLabel {
			get {
				if (string.IsNullOrEmpty(_unitLabel)) {
					// The label is cached on first read, so later changes to Power10Ratio or
					// MksaUnit do not refresh it. Both parts come from
					// ElectricalResourcesResources, not from AssemblyResources.
					string prefix = ElectricalResourcesResources.Instance.Dictionary.GetString(power10RatioItem.ToString());
					string unit = ElectricalResourcesResources.Instance.Dictionary.GetString(MksaUnit.ToString());
					_unitLabel = prefix + unit;
				}
				return _unitLabel;
			}
		}

		/// <summary>
		/// electrical property to link with.
		/// </summary>
		public virtual ElectricalProperty LinkedElectricalProperty {
			get {
				return linkedElectricalPropertyItem;
			}
			set {
				linkedElectricalPropertyItem = value;
			}
		}
		
		/// <summary>
		///  return true if the electrical property is applicable
		///  otherwise return false
		/// </summary>
		public bool IsApplicable {
			get {
				return isApplicableValue;
			}
			set {
				// An equal value returns without any event. When the flag flips, DisplayedValue
				// and AllowedDisplayedValues are announced again because an inapplicable property
				// offers an empty list.
				if (isApplicableValue != value) {
					isApplicableValue = value;
					OnIsApplicableChanged();
					OnPropertyChanged("DisplayedValue");
					OnPropertyChanged("AllowedDisplayedValues");
				}
			}
		}
		
		 
		/// <summary>
		///  return true if  electric property is a CE property  otherwise return false. CE property is a property which has 
		///  a defined unity. exemple :"Rated short time withstand current" property is a CE property but "Type" property is not 
		/// </summary>
		private bool isPE = false;
		public bool IsPE {
			get {
				return isPE;
			}
			set {
				isPE = value;
			}
		}

		/// <summary>
		/// Gets/sets _inputMode. _inputMode represents the current input mode used by the value
		/// </summary>
		public InputMode InputMode {
			get {
				return inputModeItem;
			}
			set {
				if (inputModeItem != value) {
					inputModeItem = value;
					OnInputModeChanged();
				}
			}
		}

		/// <summary>
		/// Gets/sets _isLocked. _isLocked represents the status of the Value getting the lock's status.
		/// </summary>
		public bool IsLocked {
			get {
				return isLockedValue;
			}
			set {
				if (isLockedValue != value) {
					// With a delegate attached, the setter hands the new value to it and does not
					// write the field itself.
					if (_changePropertyIsLockedDelegateToCall != null) {
						_changePropertyIsLockedDelegateToCall(this, value);
					} else {
						WriteIsLockedValue(value);
					}
				}
			}
		}

		/// <summary>
		/// Gets/sets _type. _type represents the type of the owner object of the electrical
		/// property.
		/// </summary>
		protected Type Type {
			get {
				return typeItem;
			}
		}

		/// <summary>
		/// Gets/sets _assemblyResourcesItem.
		/// </summary>
		public AbstractAssemblyResources AssemblyResources {
			get {
				return assemblyResourcesItem;
			}
			set {
				assemblyResourcesItem = value;
			}
		}

		/// <summary>
		/// Gets the _unitLabel
		/// </summary>
		[NonSerialized]
		private string _unitLabel;

		/// <summary>
		/// Gets/sets _shortLabel.  _shortLabel represents a "short-form" description of an electric
		/// property. This short label is generally used in cellule explorer tree, and in electrical
		/// property tables (in opposition with the _helpText which is used in tooltips, and in
		/// parameters forms).
		/// </summary>
		[NonSerialized]
		private string _shortLabel;

		/// <summary>
		/// Gets/sets _annotationLabel
		/// </summary>
		[NonSerialized]
		private string _annotationLabel;

		/// <summary>
		/// Gets/sets _helpText.
		/// </summary>
		[NonSerialized]
		private string _helpText;

		/// <summary>
		/// The _AllowedDisplayedValues is obtained by calling the virtual ObtainAllowedDisplayedValues virtual method.
		/// </summary>
		public ObservableCollection<string> AllowedDisplayedValues {
			get {
				// A new collection is built on every read, so changes made to one returned
				// instance are not seen by later reads.
				return new ObservableCollection<string>(ObtainAllowedDisplayedValues());
			}
		}

		/// <summary>
		/// The _allowedDisplayedValueDictionary is obtained by calling the virtual ObtainAllowedDisplayedValueDictionary virtual method.
		/// </summary>
		protected virtual IEnumerable<string> ObtainAllowedDisplayedValues() {
			if(IsApplicable)
			{
			 	// GetValueList must return a dictionary whose Values collection implements
			 	// IEnumerable<string>, such as Dictionary<TKey, string>. Otherwise the as-cast
			 	// yields null and AllowedDisplayedValues throws when it builds its collection.
			 	return GetValueList().Values as IEnumerable<string>;
			}
			return new List<string>();
		}

		/// <summary>
		/// Updates the status of the _isLocked control. This method is used so
		/// that the _isLocked status change is not stored in the global History
		/// </summary>
		/// <param name="theIsLockedValue"></param>
		public void WriteIsLockedValue(bool theIsLockedValue) {
			if (isLockedValue != theIsLockedValue) {
				// Preview handlers run before the field changes, so IsLocked still returns the old
				// value while they run. The event args carry both the old and the new value.
				OnBeforeValueChanging(new CancelValueChangeEventArgs("IsLocked", isLockedValue, theIsLockedValue));
				
				isLockedValue = theIsLockedValue;
				OnPropertyChanged("IsLocked");
			}
		}

		/// <summary>
		/// Updates the status of the _isLocked control for an electrical Property. Existing lock on the electrical Property IS IGNORED
		/// </summary>
		/// <param name="theIsLockedValue"></param>
		public void ForceIsLockedValue(bool theIsLockedValue) {
			bool isChangeOk = true;

			if (isLockedValue != theIsLockedValue) {
				if (_forceChangeIsLockedPropertyDelegateToCall != null) {
					// The delegate can veto by returning false. With no delegate, the change is
					// always written. WriteIsLockedValue does not go through the IsLocked
					// delegate.
					isChangeOk = _forceChangeIsLockedPropertyDelegateToCall(this, theIsLockedValue);
				}
				if (isChangeOk) {
					WriteIsLockedValue(theIsLockedValue);
				}
			}
		}

		/// <summary>
		/// retrun true if the property has been initialized
		/// else return false
		/// </summary>
		public bool IsInitialized {
			get {
				return isInitialized;
			}
			set {
				isInitialized = value;
			}
		}

		/// <summary>
		/// Gets/Sets the _isEventEnabled boolean
		/// </summary>
		public bool IsEventEnabled {
			get {
				return isEventEnabledValue;
			}
			set {
				isEventEnabledValue = value;
			}
		}

		/// <summary>
		/// get the guid which identify this electrical property
		/// </summary>
		public Guid Id {
			get {
				return _id;
			}
			protected set {
				_id = value;
			}
		} private Guid _id;
		
		#region InternalOperationMethods 

		/// <summary>
		/// return an shadow copy of this .
		/// </summary>
		/// <returns></returns>
		public object Clone() {
			// MemberwiseClone copies delegates and event fields by reference. Each one cleared
			// below would otherwise make the copy notify the original's subscribers. The owner is
			// detached, while the linked property, type and cached labels are carried over as they
			// are.
			ElectricalProperty clonedObject = MemberwiseClone() as ElectricalProperty;
			clonedObject.Id = Guid.NewGuid();
			if (clonedObject != null) {
				clonedObject._ownerObject = null;
				clonedObject._changePropertyDelegateHasBeenCalled = false;
				clonedObject._HasBeenSetByDisplayValueProperty = false;
				clonedObject._changePropertyDelegateToCall = null;
				clonedObject._changePropertyIsLockedDelegateToCall = null;
				clonedObject._forceChangeIsLockedPropertyDelegateToCall = null;
				

				// The copy's DeletedValueChanged, InputModeChanged and IsApplicableChanged
				// subscribers are cleared first, so DeleteValueChangedSubscriptions raises
				// DeletedValueChanged on the copy with no subscriber attached.
				clonedObject.deletedValueChangedItem = null;
				clonedObject.inputModeChangedItem = null;
				clonedObject.isApplicableChangedItem = null;
				clonedObject.DeleteValueChangedSubscriptions();
				clonedObject.DeleteValueChangingSubscriptions();
				clonedObject.DeleteBeforeValueChangingSubscriptions();
				clonedObject.PropertyChanged = null;
			}
			return clonedObject;
		}

		/// <summary>
		///  This procedure is called by xml deserialization, in order to load those values thanks to the electrPropertyValues.xml file.
		/// </summary>
		/// <param name="type"></param>
		protected virtual void LoadAfterDeserialization(Type type) {
			XmlNode node = null;
			try {
				node = (XmlNode)PropertyCache.GetPropertyNode (type, Key);
				if (node != null)
				{
					// Only the NonSerialized unit, power of ten and display ratio, plus the
					// automatic lock flag, are reapplied. The minimum, maximum, range, value and
					// applicability loaders are not called here, so the XML does not overwrite
					// those after deserialization.
					LoadMksaUnitSettings(node);
					LoadDisplayRatioSettings(node);
					LoadPower10RatioSettings(node);
					LoadIsAutomaticallyLockedBySetDisplayValue(node);
				}
				else
				{
                    // forbid recursion: if null, then stop with exception
                    if (type.GetInterface(typeof(IHasElectricalProperty).FullName) == null)
                    {
						throw new FileNotFoundException(ElectricalEquipmentExceptionResources.GetString("Properties.All.ParamFile.Error.Missing" ));
                    }
                
                    string currentName = type.Name;
                    // This skips every ancestor with the same simple name as the type that had no
                    // node, so the lookup resumes at the first base type whose name differs. The
                    // interface check above ends the recursion: once the chain leaves
                    // IHasElectricalProperty types, a missing node throws FileNotFoundException.
                    while (currentName == type.Name)
					{
					    type = type.BaseType;
					}
                
                    LoadAfterDeserialization(type);
				}
			} catch (FileNotFoundException) {
				node = null;
			}
		}

		protected virtual void Load(Type type) {
			XmlNode node = (XmlNode)PropertyCache.GetPropertyNode(type, Key);
			if (node != null) {
				
				LoadMinimumValueSettings(node);
				LoadMaximumValueSettings(node);
				LoadMksaUnitSettings(node);
				LoadDisplayRatioSettings(node);
				LoadPower10RatioSettings(node);
				LoadRangeValuesSettings(node);
				LoadValueSettings(node);
				LoadIsAutomaticallyLockedBySetDisplayValue(node);  
				LoadIsApplicable(node);
				return;
			} else {
				// forbid recursion: if null, then stop with exception
				if (type.GetInterface(typeof(IHasElectricalProperty).FullName) == null) {
					throw new FileNotFoundException(ElectricalEquipmentExceptionResources.GetString("Properties.All.ParamFile.Error.Missing" ));
				}

				string currentName = type.Name;
				// This is the same climb as in LoadAfterDeserialization. Base types that share the
				// simple name are skipped before the settings are looked up again.
				while (currentName == type.Name) {
					type = type.BaseType;
				}

				Load(type);
			}
		}

		protected virtual void ReLoadRangeValues(Type type) {
			XmlNode node = (XmlNode)PropertyCache.GetPropertyNode(type, Key);
			if (node != null) {
					LoadRangeValuesSettings(node);
					return;
			} else {
				// forbid recursion: if null, then stop with exception
				if (type.GetInterface(typeof(IHasElectricalProperty).FullName) == null) {
					throw new FileNotFoundException(ElectricalEquipmentExceptionResources.GetString("Properties.All.ParamFile.Error.Missing" ));
				}

				string currentName = type.Name;
				while (currentName == type.Name) {
					type = type.BaseType;
				}

				ReLoadRangeValues(type);
			}
		}
		
		private void LoadIsApplicable(XmlNode propertyNode)
		{
			XmlNode isApplicableNode = propertyNode.SelectSingleNode("IsApplicable");
            if (isApplicableNode != null) {
                // Boolean.Parse accepts only "True" or "False", in any case and with surrounding
                // white space, and throws FormatException otherwise. Setting the property raises
                // the applicability change events.
                IsApplicable = Boolean.Parse(isApplicableNode.InnerText);
            }
		}

		/// <summary>
		/// Loads the Minimum value of the property.
		/// default implementation is become this method is call in all the electrical properties
		/// </summary>
		/// <param name="propertyNode"></param>
		protected virtual void LoadMinimumValueSettings(IXPathNavigable propertyNode) {
		}

		/// <summary>
		/// Loads the Maximum value of the property.
		/// default implementation is become this method is call in all the electrical properties
		/// </summary>
		/// <param name="propertyNode"></param>
		protected virtual void LoadMaximumValueSettings(IXPathNavigable propertyNode) {
		}

		/// <summary>
		/// Loads the Mksa unit settings of the property.
		/// </summary>
		/// <param name="propertyNode"></param>
		protected void LoadMksaUnitSettings(IXPathNavigable propertyNode) {
			XmlNode node = ((XmlNode)(propertyNode)).SelectSingleNode("MKSAUnit");
			if(node!=null) {
				// Enum.Parse here is case-sensitive and throws ArgumentException for an unknown
				// name. A numeric string is also accepted.
				MksaUnit = (MksaUnit)Enum.Parse(typeof(MksaUnit), node.InnerText);
			}
		}

		/// <summary>
		/// Loads the Display ratio of the property.
		/// </summary>
		/// <param name="propertyNode"></param>
		protected void LoadDisplayRatioSettings(IXPathNavigable propertyNode) {
			XmlNode node = ((XmlNode)(propertyNode)).SelectSingleNode("DisplayRatio");
			if (node != null) {
				DisplayRatio = (DisplayRatio)Enum.Parse(typeof(DisplayRatio), node.InnerText);
			}
		}

		/// <summary>
		/// Loads the Power10 ratio of the property.
		/// </summary>
		/// <param name="propertyNode"></param>
		protected void LoadPower10RatioSettings(IXPathNavigable propertyNode) {
			XmlNode node = ((XmlNode)(propertyNode)).SelectSingleNode("Power10Ratio");
			if(node!=null) {
				Power10Ratio = (Power10Ratio)Enum.Parse(typeof(Power10Ratio), node.InnerText);
			}
		}

		/// <summary>
		/// Loads the IsAutomaticallyLockedBySetDisplayValue setting of the property.
		/// </summary>
		/// <param name="propertyNode"></param>
		protected void LoadIsAutomaticallyLockedBySetDisplayValue(IXPathNavigable propertyNode) {
			XmlNode node = ((XmlNode)(propertyNode)).SelectSingleNode("IsAutomaticallyLockedBySetDisplayValue");
			if(node!=null) {
				// Convert.ToBoolean takes "True" or "False" in any case and throws FormatException
				// for anything else, "1" included.
				IsAutomaticallyLockedBySetDisplayValue = Convert.ToBoolean(node.InnerText,
				System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Loads the Value of the property.
		/// default implementation is become this method is call in all the electrical properties
		/// </summary>
		/// <param name="propertyNode"></param>
		protected virtual void LoadValueSettings(IXPathNavigable propertyNode) {
		}
		
		/// <summary>
		/// Loads the Range Values of the property (allowed values).
		/// default implementation is become this method is call in all the electrical properties
		/// </summary>
		/// <param name="propertyNode"></param>
		protected virtual void LoadRangeValuesSettings(IXPathNavigable propertyNode) {
		}

		/// <summary>
		/// Called when the electrical property is deserialized
		/// </summary>
		/// <param name="sender"></param>
		public virtual void OnDeserialization(object sender) {
			//	DataSet load of DisplayRatio failure,   reset to default value
			displayRatioItem = DisplayRatio.Ratio1;
			//	DataSet reload electrical property
			LoadAfterDeserialization(typeItem);
		}

		/// <summary>
		/// Reload the setting of the electrical property
		/// </summary>
		public void Reload() {
			Load(typeItem);
		}

		/// <summary>
		/// Reload the Range Values (allowed values) the electrical property
		/// </summary>
		public void ReLoadRangeValues() {
			ReLoadRangeValues(typeItem);
		}

		/// <summary>
		/// Load the input values from the Xml configuration file.
		/// </summary>
		/// <returns>The set of all values managed by the current ElectricalProperty.</returns>
		public virtual IDictionary GetValueList() {
			XmlNode propertyNode = PropertyCache.GetPropertyNode(typeItem, Key) as XmlNode;
			return GetValueList(propertyNode);
		}

		protected abstract IDictionary GetValueList(IXPathNavigable propertyNode);

		protected static string GetAuthorisedValuesAsString<T>(IEnumerable<T> authorizedValues, string separator) {
			StringBuilder builder = new StringBuilder();

			foreach (T authorizedValue in authorizedValues) {
				// The separator goes only between items: {1, 2, 3} with ", " gives "1, 2, 3". Null
				// items appear as "null", and an empty sequence gives "".
				if (builder.Length != 0) {
					builder.Append(separator);
				}
				builder.Append(authorizedValue == null ? "null" : authorizedValue.ToString());
			}

			return builder.ToString();
		}

		protected string GetMessageForPropertyValueOutOfRangeException<T>(T propertyValue, IEnumerable<T> authorizedValues) {
			string authorizedValuesList = GetAuthorisedValuesAsString(authorizedValues, ", ");

			// propertyValue must not be null, because ToString is called on it directly.
			return ElectricalEquipmentExceptionResources.GetString("Properties.All.Value.Error.NotAllowedValue", ShortLabel, propertyValue.ToString(), authorizedValuesList);
		}
		#endregion  InternalOperationMethods

		#region Events

		#region Event Handlers

		/// <summary>
		/// Event handler for changed value
		/// </summary>
		[field: NonSerialized]
		private event EventHandler<CancelValueChangeEventArgs> valueChangingItem;

		/// <summary>
		/// To add or remove an event handler.
		/// </summary>
		public event EventHandler<CancelValueChangeEventArgs> ValueChanging {
			add {
				valueChangingItem += value;
			}
			remove {
				valueChangingItem -= value;
			}
		}

		/// <summary>
		/// Event handler for value
		/// </summary>
		private event EventHandler<CancelValueChangeEventArgs> previewValueChangingItem;
		/// <summary>
		/// To add or remove an event handler.
		/// </summary>
		public event EventHandler<CancelValueChangeEventArgs> PreviewValueChanging {
			add {
				previewValueChangingItem += value;
			}
			remove {
				previewValueChangingItem -= value;
			}
		}

		/// <summary>
		/// To add or remove an event handler.
		/// </summary>
		public event EventHandler ValueChanged {
			add {
				valueChangedItem += value;
			}
			remove {
				valueChangedItem -= value;
			}
		}

		[field: NonSerialized]
		private event EventHandler valueChangedItem;
		[field: NonSerialized]
		private  event EventHandler deletedValueChangedItem;

		/// <summary>
		/// To add or remove an event handler.
		/// </summary>
		public event EventHandler DeletedValueChanged {
			add {
				deletedValueChangedItem += value;
			}
			remove {
				deletedValueChangedItem -= value;
			}
		}

		/// <summary>
		/// Event handler for value
		/// </summary>
		[field: NonSerialized]
		private event EventHandler inputModeChangedItem;

		/// <summary>
		/// To add or remove an event handler.
		/// </summary>
		public event EventHandler InputModeChanged {
			add {
				inputModeChangedItem += value;
			}
			remove {
				inputModeChangedItem -= value;
			}
		}

		/// <summary>
		/// Event handler for value
		/// </summary>
		[field: NonSerialized]
		private event EventHandler isApplicableChangedItem;

		/// <summary>
		/// To add or remove an event handler.
		/// </summary>
		public event EventHandler IsApplicableChanged {
			add {
				isApplicableChangedItem += value;
			}
			remove {
				isApplicableChangedItem -= value;
			}
		}
		#endregion

		#region Delete subscription

		/// <summary>
		/// Removes all the event "PreviewValueChanged" references.
		/// </summary>
		public void DeleteBeforeValueChangingSubscriptions() {
			previewValueChangingItem = null;
		}

		/// <summary>
		/// Removes all the event "ValueChanging" references.
		/// </summary>
		public void DeleteValueChangingSubscriptions() {
			valueChangingItem = null;
		}

		/// <summary>
		/// Removes all the event "ValueChanged" references.
		/// </summary>
		public void DeleteValueChangedSubscriptions() {
			valueChangedItem = null;
			OnDeletedValueChanged();
		}

		/// <summary>
		/// Removes all the event "PropertyChanged" references.
		/// </summary>
		public void DeletePropertyChangedSubscriptions() {
			if (_changePropertyDelegateToCall != null) {
				// Removing each invocation in turn leaves the field null.
				foreach (ChangePropertyDelegate delegtoCall in _changePropertyDelegateToCall.GetInvocationList()) {
					_changePropertyDelegateToCall -= delegtoCall;
				}
			}
			if (_forceChangeIsLockedPropertyDelegateToCall != null) {
				foreach (ForceChangeIsLockedPropertyDelegate delegToCall in _forceChangeIsLockedPropertyDelegateToCall.GetInvocationList()) {
					_forceChangeIsLockedPropertyDelegateToCall -= delegToCall;
				}
			}
			if (_changePropertyIsLockedDelegateToCall != null) {
				foreach (ChangeIsLockedPropertyDelegate delegToCall2 in _changePropertyIsLockedDelegateToCall.GetInvocationList()) {
					_changePropertyIsLockedDelegateToCall -= delegToCall2;
				}
			}
			PropertyChanged = null;
		}

		/// <summary>
		/// To delete all event subscription when the electrical Property is deleted
		/// </summary>
		public void DeleteAllEventSubscribtion() {
			// PropertyChanged and the three change delegates are left in place here.
			// DeletePropertyChangedSubscriptions clears those.
			valueChangedItem = null;
			valueChangingItem = null;
			deletedValueChangedItem = null;
			inputModeChangedItem = null;
			isApplicableChangedItem = null;
			previewValueChangingItem = null;
			valueChangingItem = null;
		}

		#endregion

		#region Read and Write methods

		public virtual object ReadValue() {
			throw new NotImplementedException();
		}

		public virtual void WriteValue(object theValue) {
			throw new NotImplementedException();
		}

		public virtual void WriteValueWithoutValueTest(object theValue) {
			throw new NotImplementedException();
		}

		public virtual void WriteDefaultValue() {
		}
		#endregion

		/// <summary>
		/// Sends a '.WrongInput' notification.
		/// </summary>
		/// <param name="exception">The exception thrown by the business logic (see usage in definition of LongProperty.DisplayedValue.set).</param>
		protected void SendWrongInputMessage(Exception exception) {
			string messageKey;

			Type exceptionType = exception.GetType();

			// The comparison is on the exact type, so subclasses of FormatException or
			// OverflowException get the unknown-error message.
			if (exceptionType == typeof(FormatException)) {
				messageKey = "Message.WrongInput.FormatException";
			} else if (exceptionType == typeof(OverflowException)) {
				messageKey = "Message.WrongInput.OverflowException";
			} else {
				messageKey = "Message.WrongInput.UnknownException";
			}

			LocalizedMessage userMessage = new LocalizedMessage(messageKey, Utilities.NeutralDictionaryAccessor.Instance);
			userMessage.Criticity = MessageCriticity.Error;
			MessagesNotifier.Instance.Notify(MessageBehavior.Dialog, userMessage);

			// After the dialog, all bindings are told to re-read, so views showing the rejected
			// input read the stored value again.
			DispatchPropertyChanged();
		}

		public void DispatchPropertyChanged() {
			if (PropertyChanged != null) {
				// An empty property name tells WPF bindings that every property changed. This also
				// ignores suspension.
				PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
			}
		}

		public void DispatchLockedChanged() {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
			}
		}

		/// <summary>
		/// Read the input value from the Xml configuration file.
		/// and translate it in the current culture
		/// </summary>
		/// <returns></returns>
		public virtual string ReadDisplayedValue(CultureInfo theCultureInfo) {
			return DisplayedValue;
		}

		public abstract string DisplayedValue {
			get;
			set;
		}

		#region RaiseEvents

		/// <summary>
		/// For derived class, to raise an event when the value changed subscriptions are deleted.
		/// </summary>
		protected void OnDeletedValueChanged() {
			if (deletedValueChangedItem != null && isEventEnabledValue == true) {
				deletedValueChangedItem(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// To raise a value changing event which will prevent de change if the value is declared invalid.
		/// </summary>
		protected void OnValueChanging(CancelValueChangeEventArgs e) {
			if (valueChangingItem != null && e != null && isEventEnabledValue == true) {
				valueChangingItem(this, e);
			}
		}

		protected void OnBeforeValueChanging(CancelValueChangeEventArgs e) {
			if (previewValueChangingItem != null && e != null && isEventEnabledValue == true) {
				previewValueChangingItem(this, e);
			}
		}
		
		/// <summary>
		/// For derived class, to raise an event when the value is changed.
		/// Respecting ValueChanging procedure.
		/// </summary>
		protected void OnValueChanged() {
			if (valueChangedItem != null && isEventEnabledValue == true) {
				valueChangedItem(this, EventArgs.Empty);
			}
            
            // PropertyChanged for Value and DisplayedValue is raised even when IsEventEnabled is
            // false. Only ValueChanged is gated by that flag.
            LaunchAllOnPropertyChanged();
		}

		protected void OnInputModeChanged() {
			// InputModeChanged and IsApplicableChanged are raised regardless of IsEventEnabled.
			if (inputModeChangedItem != null) {
				inputModeChangedItem(this, EventArgs.Empty);
			}
			OnPropertyChanged("InputMode");
		}
		
		protected void OnIsApplicableChanged() {
			if (isApplicableChangedItem != null) {
				isApplicableChangedItem(this, EventArgs.Empty);
			}
			OnPropertyChanged("IsApplicable");
		}

		#endregion RaiseEvents

		/// <summary>
		/// basic conversion for displayed value to value
		/// </summary>
		/// <param name="valueToConvert"></param>
		/// <returns></returns>
		protected double ConvertDisplayableValueToValue(double valueToConvert) {
			// The exponent is the product of the two enum values taken as integers. If that
			// product is 3, a displayed 1.5 becomes 1500. Going through decimal first rounds the
			// double to about 15 significant digits, so 0.1 with a product of 3 gives exactly 100
			// and not a binary rounding error. A value outside the decimal range, NaN or infinity
			// throws OverflowException.
			return (double) ((decimal) valueToConvert*(decimal) Math.Pow(10, (int) Power10Ratio*(int) DisplayRatio));
		}

		/// <summary>
		///  basic conversion for displayed value to value
		/// </summary>
		/// <param name="valueToConvert"></param>
		/// <returns></returns>
		protected int ConvertDisplayableValueToValue(int valueToConvert) {
			// This overload multiplies in double, and the cast truncates toward zero. A negative
			// exponent therefore drops the fraction: 15 with a product of -1 gives 1, and 3 gives
			// 0.
			return (int) (valueToConvert*Math.Pow(10, Convert.ToDouble(Power10Ratio, CultureInfo.InvariantCulture)*Convert.ToDouble(DisplayRatio, CultureInfo.InvariantCulture)));
		}
		#endregion Events

		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// instance of the asserly resources use to to translate term in the current culture
		/// </summary>
		[NonSerialized]
		AbstractAssemblyResources assemblyResourcesItem;

		/// <summary>
		/// Launch the PropertyChanged event for all properties which are dependent on an ElectricalProperty. OnPropertyChanged("DisplayedValue") + OnPropertyChanged("Value")...
		/// </summary>
		private void LaunchAllOnPropertyChanged() {
			OnPropertyChanged("Value");
			OnPropertyChanged("DisplayedValue");
		}

		/// <summary>
		/// Looks up the property descriptor of the given name on this object.
		/// </summary>
		/// <param name="propertyName"></param>
		[Conditional("DEBUG"), DebuggerStepThrough()]
		public void VerifyPropertyName(string propertyName) {
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)[propertyName];
		}

		/// <summary>
		/// Use when you want to raise only changes event for the related property (relative IHM and values)
		/// </summary>
		/// <param name="propertyName"></param>
		protected void OnPropertyChanged(string propertyName) {
			if (PropertyChanged != null) {
				bool propertyChangeNotify = true;
				
				// Raise suspended event
                if (SuspendElectricalPropertyDisplayEvent.SuspendComponentDisplayEvent == true)
                {
                	// Dispatch suspended event "hits"
                	if(propertyName == "AllowedDisplayedValues")
                    {
	                    SuspendElectricalPropertyDisplayEvent.MemorizeComponentAllowedDisplayedValueListEvent(Id, this);
                    	propertyChangeNotify = false;
                	}
                	else if (propertyName == "DisplayedValue")
                    {
	                    SuspendElectricalPropertyDisplayEvent.MemorizeComponentDisplayedValueEvent(Id, this);
                    	propertyChangeNotify = false;
                    }
                }
				
                if (propertyChangeNotify == true)
                {
					// Raise PropertyChanged event
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}   
            }
		}

		/// <summary>
		/// Use when you want raise the electrical property range value  after or before the change value delegate .
		/// that means that only event IHM are call and the change property delegate is not used 
		/// </summary>
		/// <param name="propertyName"></param>
		public void ReleasePropertyChange(string propertyName) {
			if (PropertyChanged != null) {
				// Unlike OnPropertyChanged, this ignores suspension and raises the event
				// immediately.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		/// <summary>
		/// Returns the property with the specified name, in the most specific inheritance.
		/// </summary>
		public static PropertyInfo GetMostSpecificProperty(Type type, string propertyName) {
			// This returns null at System.Object without searching it. Because of DeclaredOnly and
			// the recursion, a property redeclared with new in a derived class wins over the base
			// one.
			if (type.BaseType == null) {
				return null;
			} else {
				return type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public) ??
					GetMostSpecificProperty(type.BaseType, propertyName);
			}
		}

		/// <summary>
		/// Change short label for Electrical property
		/// </summary>
		/// <param name="labelSuffixKey"></param>
		public void ChangeShortLabel(string labelSuffixKey) {
			_shortLabel = assemblyResourcesItem.GetLocalizedValue(typeItem, Key, ".ShortLabel" + labelSuffixKey);
		}

		/// <summary>
		/// Change tool tips for Electrical property
		/// </summary>
		/// <param name="helpSuffixKey"></param>
		public void ChangeHelpText(string helpSuffixKey) {
			_helpText = assemblyResourcesItem.GetLocalizedValue(typeItem, Key, ".HelpText" + helpSuffixKey);
		}
		
		#region properties

		/// <summary>
		/// Properties start applicable. The field is serialized, so a deserialized object keeps its
		/// stored state.
		/// </summary>
		bool isApplicableValue = true;
		bool isInitialized;

		#endregion
		#region fields

		/// <summary>
		/// This field is NonSerialized, and field initializers do not run on deserialization.
		/// OnDeserialization therefore sets Ratio1 again before reapplying the XML, so a node
		/// without DisplayRatio leaves Ratio1.
		/// </summary>
		[NonSerialized]
		DisplayRatio displayRatioItem = DisplayRatio.Ratio1;

		#endregion
	}


	[AttributeUsage(AttributeTargets.Property, Inherited = false)]
	public sealed class PastedPropertyAttribute : Attribute {
		#region constructor
		public PastedPropertyAttribute() {
			// Defaults are order 100, no operation, not copied in the switch component, and not
			// copied after connection.
			PastedPropertyOrder = 100;
			PastedPropertyOperation = PastedPropertyOperations.None;
			CopiedInSwitchComponent = false;
			NeedToBeCopiedAfterConnection = false;
		}

		#endregion

		#region public properties
		public PastedPropertyOperations PastedPropertyOperation{ get; set;}
		public int PastedPropertyOrder { get; set;}
		public bool CopiedInSwitchComponent{ get; set;}
		public bool NeedToBeCopiedAfterConnection { get; set;}

		#endregion
	}
}
