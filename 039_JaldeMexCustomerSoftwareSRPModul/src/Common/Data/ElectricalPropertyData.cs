using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data
{
	/// <summary>
	/// Contain the ElectricalProperty to display in the DataGrid
	/// </summary>
	public class ElectricalPropertyData : INotifyPropertyChanged, IComparable
	{
		/// <summary>
		/// Own Name
		/// </summary>
		private string name = "";

		/// <summary>
		/// Display name
		/// </summary>
		public string DefaultShortlabel { get; set; }

		/// <summary>
		/// Is the property a circuit general property?
		/// </summary>
		public bool IsGeneralProperty { get; set; }

		private string onlineHelpLink;

		public string OnlineHelpLink
		{
			get { return onlineHelpLink; }
			set
			{
				if (onlineHelpLink != value)
				{
					onlineHelpLink = value;
					OnPropertyChanged("OnlineHelpLink");
				}
			}
		}

		/// <summary>
		/// Filter on type of block circuit
		/// </summary>
		public Type OnlyWithBlockType { get; set; }

		/// <summary>
		/// Filter on first component of circuit
		/// </summary>
		public bool OnlyFirstComponentOfCircuit { get; set; }

		/// <summary>
		/// Filter on first component of each type into circuit
		/// </summary>
		public bool OnlyFirstComponentOfTypeInCircuit { get; set; }

		/// <summary>
		/// Binding data source
		/// </summary>
		private object dataSource;

		/// <summary>
		/// Binding data source
		/// </summary>
		public object DataSource
		{
			get
			{
				return this.dataSource;
			}

			set
			{
				// The handler is taken off the outgoing source before the field is replaced, so a
				// row whose source is swapped stops reacting to the old property. The test uses
				// the same labels and keys as the subscription below; if one list changes and the
				// other does not, handlers are left attached or never removed.
				if (dataSource != null && dataSource is ElectricalProperty)
				{
					if ((dataSource as ElectricalProperty).ShortLabel == "Ir" || (dataSource as ElectricalProperty).ShortLabel == "Pr" ||
						(dataSource as ElectricalProperty).ShortLabel == "Sr" || (dataSource as ElectricalProperty).Key == "EC.Light.ATT.TypeOf" || (dataSource as ElectricalProperty).Key == "EC.Light.ATT.PnBallast")
					{
						(dataSource as ElectricalProperty).PropertyChanged -= ElectricalPropertyData_PropertyChanged;
					}
				}
				// This assignment sits between the unsubscribe and the subscribe, so each block
				// acts on the right object. Null is accepted and leaves no handler attached.
				this.dataSource = value;
				if (dataSource is ElectricalProperty)
				{
					// Only the "Ir", "Pr" and "Sr" short labels and the two lighting keys forward
					// their own changes to this row. Any other ElectricalProperty raises
					// "DataSource" only when the source object itself is replaced.
					if ((dataSource as ElectricalProperty).ShortLabel == "Ir" || (dataSource as ElectricalProperty).ShortLabel == "Pr" ||
						(dataSource as ElectricalProperty).ShortLabel == "Sr" || (dataSource as ElectricalProperty).Key == "EC.Light.ATT.TypeOf" || (dataSource as ElectricalProperty).Key == "EC.Light.ATT.PnBallast")
					{
						(dataSource as ElectricalProperty).PropertyChanged += ElectricalPropertyData_PropertyChanged;
					}
				}
				// This is raised on every assignment, even when the same source is set again.
				OnPropertyChanged("DataSource");
			}
		}

		/// <summary>
		/// A change to any property of the watched ElectricalProperty is reported as a "DataSource"
		/// change. Bindings that use DataSource as their path then re-read the whole source and
		/// refresh the cell.
		/// </summary>
		void ElectricalPropertyData_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged("DataSource");
		}

		/// <summary>
		/// Unity display
		/// </summary>
		public string Unity { get; set; }

		/// <summary>
		/// SectionId
		/// </summary>
		private string sectionId = "";

		/// <summary>
		/// SectionId
		/// </summary>
		public string SectionId
		{
			get
			{
				return this.sectionId;
			}

			set
			{
				this.sectionId = value;
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}

			set
			{
				this.name = value;
			}
		}

		/// <summary>
		/// propertyCellType
		/// </summary>
		private ElectricalPropertyCellType propertyCellType;

		/// <summary>
		/// PropertyCellType
		/// </summary>
		public ElectricalPropertyCellType PropertyCellType
		{ get { return this.propertyCellType; } set { this.propertyCellType = value; } }

		/// <summary>
		/// Parent ElectricalComponent's guid
		/// </summary>		
		public Guid ComponentGuid { get; set; }

		/// <summary>
		/// The tab index of property in the property view
		/// </summary>
		public int PropertyDataTabIndex { get; set; }

		/// <summary>
		/// Gets or Sets the value of the nonApplicableCellValue
		/// </summary>
		public string NonApplicableCellValue { get; set; }

		/// <summary>
		/// Gets or Sets Was loaded from the KernelSource
		/// </summary>
		public string KernelSource { get; set; }

		/// <summary>
		/// MyCableMoiDrawingData contains the CableMethodOfInstallation store a moi image and a list of cable and conduit
		/// </summary>
		/// <value>My cable moi drawing data.</value>
		private CableMoiDrawingData myCableMoiDrawingData;

		/// <summary>
		/// Gets or sets MyCableMoiDrawingData.
		/// </summary>
		/// <value>My cable moi drawing data.</value>
		public CableMoiDrawingData MyCableMoiDrawingData
		{
			get
			{
				return this.myCableMoiDrawingData;
			}

			set
			{
				this.myCableMoiDrawingData = value;
				this.OnPropertyChanged("MyCableMoiDrawingData");
			}
		}

		/// <summary>
		/// CableMethodOfInstallation
		/// </summary>
		private CableMethodOfInstallation cableMethodOfInstallation;

		/// <summary>
		/// Gets or sets the value of the cableMethodOfInstallation
		/// </summary>
		public CableMethodOfInstallation CableMethodOfInstallation
		{
			get
			{
				return this.cableMethodOfInstallation;
			}

			set
			{
				this.cableMethodOfInstallation = value;

				// MyCableMoiDrawingData must already be set, by
				// InitializeMethodOfInstallationDataSource or by a caller, before this setter
				// runs. The drawing then always shows the same method of installation as this row.
				this.MyCableMoiDrawingData.MyCableMethodOfInstallation = this.cableMethodOfInstallation;

				this.OnPropertyChanged("CableMethodOfInstallation");
			}
		}

		/// <summary>
		/// Component
		/// </summary>
		public NetworkItem Component { get; set; }

		/// <summary>
		/// ElectricalProperty specify for the exploitation
		/// </summary>
		public bool IsExploitationModeValue { get; set; }

		/// <summary>
		/// IsStartGroup
		/// </summary>
		public bool IsStartGroup { get; set; }

		/// <summary>
		/// GroupName of the property section header
		/// </summary>
		public string GroupName { get; set; }

		/// <summary>
		/// GroupLabel of the property section header
		/// </summary>
		public string GroupLabel { get; set; }

		/// <summary>
		/// IsHyperLink
		/// </summary>
		public bool IsHyperLink { get; set; }

		/// <summary>
		/// inOutComingName
		/// </summary>
		private ElectricalProperty inOutComingName;

		/// <summary>
		/// Gets or sets InOutComingName.
		/// </summary>
		public ElectricalProperty InOutComingName
		{
			get
			{
				return this.inOutComingName;
			}

			set
			{
				this.inOutComingName = value;
				this.OnPropertyChanged("InOutComingName");
			}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <remarks>Mainly for test purpose.</remarks>
		public ElectricalPropertyData()
		{
			// Every constructor runs these defaults first, so the string fields start as
			// String.Empty rather than null. KernelSource is the exception and starts as null.
			this.IsExploitationModeValue = false;
			this.name = String.Empty;
			this.sectionId = String.Empty;
			this.KernelSource = null;
			this.IsGeneralProperty = false;
			this.OnlyWithBlockType = null;
			this.OnlyFirstComponentOfCircuit = false;
			this.IsStartGroup = false;
			this.GroupName = String.Empty;
			this.IsHyperLink = false;
			this.OnlineHelpLink = String.Empty;
			this.OnlyFirstComponentOfTypeInCircuit = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElectricalPropertyData"/> class.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="sectionId">Id of the section.</param>
		/// <param name="propertySource">The property source.</param>
		/// <param name="isCircuitGP">The property is a circuit GP</param>
		/// <param name="onlyWithBlockType">Load property only with this block type circuit</param>
		/// <param name="onlyFirstComponentOfCircuit">Load the only first component found in the circuit</param>
		public ElectricalPropertyData(string propertyName, string sectionId, string propertySource, string isCircuitGP, string onlyWithBlockType, string onlyFirstComponentOfCircuit)
			: this()
		{
			this.Name = propertyName;
			this.SectionId = sectionId;
			this.KernelSource = propertySource;
			// Only the exact text "Yes" counts as true. "yes", "True" or null all give false.
			this.IsGeneralProperty = isCircuitGP == "Yes";
			// Type.GetType returns null for a name it cannot resolve, so an unknown block type
			// name leaves the filter unset, the same as an empty name.
			this.OnlyWithBlockType = string.IsNullOrEmpty(onlyWithBlockType) ? null : Type.GetType(onlyWithBlockType);
			this.OnlyFirstComponentOfCircuit = onlyFirstComponentOfCircuit == "Yes";
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ElectricalPropertyData"/> class.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="sectionId">Id of the section.</param>
		/// <param name="propertySource">The property source.</param>
		/// <param name="isCircuitGP">The property is a circuit GP</param>
		/// <param name="onlyWithBlockType">Load property only with this block type circuit</param>
		/// <param name="onlyFirstComponentOfCircuit">Load the only first component found in the circuit</param>
		/// <param name="isStartGroup">IsStartGroup</param>
		/// <param name="groupName">GroupName</param>
		/// <param name="isHyperLink">IsHyperLink</param>
		/// <param name="onlineHelpLink">OnlineHelpLink</param>
		public ElectricalPropertyData(string propertyName, string sectionId, string propertySource, string isCircuitGP, string onlyWithBlockType, string onlyFirstComponentOfCircuit, string isStartGroup, string groupName, string isHyperLink, string onlineHelpLink)
			: this(propertyName, sectionId, propertySource, isCircuitGP, onlyWithBlockType, onlyFirstComponentOfCircuit)
		{
			// These flags use "True" rather than the "Yes" read by the shorter constructor, and
			// the match is case sensitive.
			this.IsStartGroup = (isStartGroup == "True");
			this.GroupName = groupName;
			this.IsHyperLink = (isHyperLink == "True");
			// A null or empty link keeps the String.Empty set by the default constructor, so
			// OnlineHelpLink is never null after construction.
			if (!string.IsNullOrEmpty(onlineHelpLink))
			{
				this.OnlineHelpLink = onlineHelpLink;
			}
		}

		public ElectricalPropertyData(string propertyName, string sectionId, string propertySource, string isCircuitGP, string onlyWithBlockType, string onlyFirstComponentOfCircuit, string isStartGroup, string groupName, string isHyperLink, string onlineHelpLink, string onlyFirstComponentOfTypeInCircuit)
			: this(propertyName, sectionId, propertySource, isCircuitGP, onlyWithBlockType, onlyFirstComponentOfCircuit, isStartGroup, groupName, isHyperLink, onlineHelpLink)
		{
			this.OnlyFirstComponentOfTypeInCircuit = onlyFirstComponentOfTypeInCircuit == "Yes";
		}

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Event for PropertyChanged
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		/// <summary>
		/// Looks up the given property name among the properties of this object.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		[System.Diagnostics.Conditional("DEBUG"), System.Diagnostics.DebuggerStepThrough]
		public void VerifyPropertyName(string propertyName)
		{
			// This runs only in DEBUG builds, and the result is not checked.
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this)[propertyName];
		}

		/// <summary>
		/// Raises the <see cref="E:PropertyChanged"/> event.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		protected void OnPropertyChanged(string propertyName)
		{
			// The handler is read twice, so a listener that unsubscribes on another thread between
			// the check and the call could leave it null. The class assumes it is used from the UI
			// thread.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// A check box cell's new state, set through the displayed value as the kernel's change use case takes it.
		/// </summary>
		public void SetChecked(bool isChecked)
		{
			var property = (BooleanElectricalProperty)this.DataSource;
			property.DisplayedValue = property.LocalizeValue(isChecked);
		}

		/// <summary>
		/// Initializes the data source.
		/// </summary>
		/// <param name="myDataSource">My data source.</param>
		internal void InitializeDataSource(object myDataSource)
		{
			// Rows shown as InOutComingName get their value through InOutComingName, so the source
			// passed in is ignored. DataSource and the cell type stay as they were.
			if (this.PropertyCellType == ElectricalPropertyCellType.InOutComingName)
				return;

			// A row that was showing a method of installation stops listening to its cable before
			// the new source is taken.
			if (this.DataSource is CableMethodOfInstallation)
				((ElectricalComponent)((CableMethodOfInstallation)this.DataSource).OwnerCable).PropertyChanged -= this.OwnerCable_PropertyChanged;

			// DataSource is set before the type checks, so it also holds sources that match none
			// of the branches below. Those keep whatever PropertyCellType was already set.
			this.DataSource = myDataSource;

			//ElectricalProperty
			if (myDataSource is ElectricalProperty && this.PropertyCellType != ElectricalPropertyCellType.MotorStarterWizardHyperlink)
			{
				// A MotorStarterWizardHyperlink row keeps its preset cell type even when its
				// source is an ElectricalProperty, and it gets no unit label.
				this.InitializeElectricalPropertyDataSource((ElectricalProperty)myDataSource);
			}

			//MethodOfInstallation
			else if (myDataSource is CableMethodOfInstallation)
			{
				this.InitializeMethodOfInstallationDataSource((CableMethodOfInstallation)myDataSource);
			}
			//ManualChoice
			else if (myDataSource is JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.BooleanDisplayResult)
			{
				// A BooleanDisplayResult is always shown as a manual choice cell, whatever cell
				// type was set before.
				this.PropertyCellType = ElectricalPropertyCellType.ManualChoice;
			}
			//GoOrNoGo
			else if (myDataSource is JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.IntDisplayResult)
			{
				// An IntDisplayResult is always shown as an alternative (go or no go) choice cell.
				this.PropertyCellType = ElectricalPropertyCellType.AlternativeChoice;
			}
		}

		/// <summary>
		/// Inits the property data source.
		/// </summary>
		private void InitNullDataSource()
		{
			this.SectionId = "Missing";
			this.PropertyCellType = ElectricalPropertyCellType.Empty;
		}

		/// <summary>
		/// Inits the method of installation property data source.
		/// </summary>
		/// <param name="myCableMethodOfInstallation">My cable method of installation.</param>
		private void InitializeMethodOfInstallationDataSource(CableMethodOfInstallation myCableMethodOfInstallation)
		{
			// The cast to ElectricalComponent assumes the owner cable raises PropertyChanged.
			// After this line the row keeps listening to that cable, so a new method of
			// installation on the cable is copied into DataSource.
			this.PropertyCellType = ElectricalPropertyCellType.MethodOfInstallation;

			((ElectricalComponent)myCableMethodOfInstallation.OwnerCable).PropertyChanged += this.OwnerCable_PropertyChanged;

			// The drawing data is written to the field, not the property, so no
			// "MyCableMoiDrawingData" notification is raised here. The later "DataSource"
			// notification is the one that refreshes bindings.
			this.myCableMoiDrawingData = CableMoiDrawingDataFactory.Instance.GetDrawingData(myCableMethodOfInstallation);
		}

		/// <summary>
		/// Initializes the electrical property data source.
		/// </summary>
		/// <param name="electricalProperty">The electrical property.</param>
		private void InitializeElectricalPropertyDataSource(ElectricalProperty electricalProperty)
		{
			//Define the cell type
			this.PropertyCellType = ElectricalPropertyTools.GetElectricalPropertyCellType(electricalProperty);

			//displayUnity:
			if (electricalProperty.MksaUnit != Kernel.ElectricalResources.MksaUnit.NoUnit)
				this.Unity = "(" + electricalProperty.UnitLabel + ")";
		}

		/// <summary>
		/// Owners the cable_ property changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
		private void OwnerCable_PropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			// Only the cable's "MethodOfInstallation" change matters here. Other cable changes are
			// ignored.
			if (args.PropertyName == "MethodOfInstallation")
			{
				// The new object goes through the DataSource setter so that the watched-property
				// subscription is moved and "DataSource" is raised.
				this.DataSource = ((Cable)sender).MethodOfInstallation;
			}
		}

		#region IComparable Members

		/// <summary>
		/// Compares the current instance with another object of the same type.
		/// </summary>
		/// <param name="obj">An object to compare with this instance.</param>
		/// <returns>
		/// A 32-bit signed integer that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This instance is less than <paramref name="obj"/>. Zero This instance is equal to <paramref name="obj"/>. Greater than zero This instance is greater than <paramref name="obj"/>.
		/// </returns>
		int IComparable.CompareTo(object obj)
		{
			// The order depends on the type of this row's source. When the two rows have different
			// source types the result is 0, so rows of mixed types keep the order the sort gives
			// equal items.
			if (this.DataSource is DoubleElectricalProperty)
			{
				ElectricalPropertyData edObj = (ElectricalPropertyData)obj;

				DoubleElectricalProperty edEp = edObj.DataSource as DoubleElectricalProperty;

				int ret = 0;

				// If the other row holds no DoubleElectricalProperty, the two rows compare as
				// equal.
				if (null != edEp)
				{
					DoubleElectricalProperty ep = (DoubleElectricalProperty)this.DataSource;

					// The comparison is by number, not by displayed text. For example 9.5 sorts
					// before 10, whereas a text comparison would put "10" first.
					ret = ep.Value.CompareTo(edEp.Value);
				}

				return ret;
			}
			else if (this.DataSource is IntegerElectricalProperty)
			{
				ElectricalPropertyData edObj = (ElectricalPropertyData)obj;

				IntegerElectricalProperty edEp = edObj.DataSource as IntegerElectricalProperty;

				int ret = 0;

				if (null != edEp)
				{
					IntegerElectricalProperty ep = (IntegerElectricalProperty)this.DataSource;

					ret = ep.Value.CompareTo(edEp.Value);
				}

				return ret;
			}
			else if (this.DataSource is ElectricalNetworkComponent)
			{
				ElectricalPropertyData edObj = (ElectricalPropertyData)obj;

				ElectricalNetworkComponent edEp = edObj.DataSource as ElectricalNetworkComponent;

				int ret = 0;

				if (null != edEp)
				{
					ElectricalNetworkComponent ep = (ElectricalNetworkComponent)this.DataSource;

					// Components are ordered by the displayed name, using the current culture's
					// text rules.
					ret = String.Compare(ep.Name.DisplayedValue, edEp.Name.DisplayedValue, StringComparison.CurrentCulture);
				}

				return ret;
			}
			else if (this.DataSource is CableMethodOfInstallation)
			{
				// Methods of installation have no order, so every such row compares as equal.
				return 0;
			}
			else if (null == this.DataSource)
			{
				// A row with no source compares as equal to any other row.
				return 0;
			}
			else
			{
				ElectricalPropertyData edObj = (ElectricalPropertyData)obj;

				// The cast of obj assumes the other item is also an ElectricalPropertyData. Any
				// other object type makes the cast throw.
				if (!(edObj.DataSource is ElectricalProperty) || !(this.DataSource is ElectricalProperty)
					|| edObj.DataSource is DoubleElectricalProperty || edObj.DataSource is IntegerElectricalProperty)
					return 0;

				ElectricalProperty edEp = (ElectricalProperty)edObj.DataSource;

				var ep = (ElectricalProperty)this.DataSource;

				// A null displayed value on either side makes the rows compare as equal, rather
				// than putting nulls first.
				if (ep.DisplayedValue == null || edEp.DisplayedValue == null)
					return 0;

				// For generic properties the displayed text is compared, so numbers held in them
				// sort as text.
				return String.Compare(ep.DisplayedValue, edEp.DisplayedValue, StringComparison.CurrentCulture);
			}
		}

		#endregion

		#region Overides Methods

		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			if (this.DataSource is ElectricalProperty)
			{
				// A property that is not applicable shows NonApplicableCellValue instead of its
				// value. That value may be null if it was never set.
				if (((ElectricalProperty)this.DataSource).IsApplicable)
					return ((ElectricalProperty)this.DataSource).DisplayedValue;
				else
					return NonApplicableCellValue;
			}
			else if (this.DataSource is ElectricalNetworkComponent)
			{
				return ((ElectricalNetworkComponent)this.DataSource).Name.DisplayedValue;
			}
			// Sources that are neither a property nor a component fall back to the non-applicable
			// text.
			return NonApplicableCellValue;
		}

		#endregion
	}
}
