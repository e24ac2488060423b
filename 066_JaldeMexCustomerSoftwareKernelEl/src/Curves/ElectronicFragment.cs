using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Fragment whose curve comes from one selected module out of several; the fragment's
	/// parameters mirror those of the selected module.
	/// </summary>
	[Serializable]
	public class ElectronicFragment : Fragment
	{
		#region Private Members

		private ObservableCollection<FragmentModule> moduleCollectionItem;
		private Double horizontalAsymptoteValue;
		private Int32 selectedModuleIndexValue;
		private Double verticalAsymptoteValue;

		#endregion

		#region Events

		/// <summary>
		/// Not serialized, so handlers, including the one added in the constructor, are absent
		/// after deserialization.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<FragmentEventArgs> ModuleChanged;

		#endregion

		#region Constructors

		public ElectronicFragment()
		{
			// Infinite asymptotes mean no limit until a protection function sets real values.
			verticalAsymptoteValue = Double.PositiveInfinity;
			horizontalAsymptoteValue = Double.PositiveInfinity;
			moduleCollectionItem = new ObservableCollection<FragmentModule>();
			moduleCollectionItem.CollectionChanged += ModuleCollection_CollectionChanged;

			// Self-subscription keeps ParameterCollection in step with the selected module.
			ModuleChanged += new EventHandler<FragmentEventArgs>(ElectronicFragment_ModuleChanged);
		}

		public ElectronicFragment(string label) : this()
		{
			Label = label;
		}

		#endregion

		#region Properties

		public ObservableCollection<FragmentModule> ModuleCollection
		{
			get { return moduleCollectionItem; }
		}

		public FragmentModule Module
		{
			// Throws if the collection is empty or the index is out of range.
			get { return ModuleCollection[SelectedModuleIndexValue]; }

			set
			{
				FragmentModule tempOldValue = ModuleCollection[SelectedModuleIndexValue];
				FragmentModule tempNewValue = value;

				if (!ReferenceEquals(tempOldValue, tempNewValue))
				{
					// If the new module is not in the collection, IndexOf gives -1 and the next
					// read of Module throws.
					SelectedModuleIndexValue = moduleCollectionItem.IndexOf(tempNewValue);
					OnModuleChanged(new FragmentEventArgs(tempOldValue, tempNewValue));
				}
			}
		}

		public override Double VerticalAsymptote
		{
			get { return verticalAsymptoteValue; }
			set { verticalAsymptoteValue = value; }
		}

		public override Double LowVerticalAsymptote
		{
			get { return Module.ThresholdWrap.GetLowValue(VerticalAsymptote); }
			// The setter discards the value; the low and high bounds are always derived from the
			// asymptote through the module's threshold tolerance.
			set
			{
			}
		}

		public override Double HighVerticalAsymptote
		{
			get { return Module.ThresholdWrap.GetHighValue(VerticalAsymptote); }
			set
			{
			}
		}

		public Double HorizontalAsymptote
		{
			get { return horizontalAsymptoteValue; }
			set { horizontalAsymptoteValue = value; }
		}

		public override Double LowHorizontalAsymptote
		{
			get { return Module.ThresholdWrap.GetLowValue(HorizontalAsymptote); }
			set
			{
			}
		}

		public override Double HighHorizontalAsymptote
		{
			get { return Module.ThresholdWrap.GetHighValue(HorizontalAsymptote); }
			set
			{
			}
		}

		public Int32 SelectedModuleIndexValue
		{
			get { return selectedModuleIndexValue; }
			set { selectedModuleIndexValue = value; }
		}

		#endregion

		#region Methods

		void UpdateParameterCollection(FragmentModule module)
		{
			ParameterCollection.Clear();

			foreach (var item in module.ParameterCollection)
			{
				ParameterCollection.Add(item);
			}
		}

		void ElectronicFragment_ModuleChanged(object sender, FragmentEventArgs e)
		{
			UpdateParameterCollection(e.NewModule);
		}

		void ModuleCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				case NotifyCollectionChangedAction.Replace:

					// Adding or replacing a module selects it, so the last module added becomes
					// the current one.
					foreach (FragmentModule item in e.NewItems)
					{
						item.Fragment = this;
						SelectedModuleIndexValue = ModuleCollection.IndexOf(item);
						UpdateParameterCollection(item);
					}
					break;
			}
		}

		protected void OnModuleChanged(FragmentEventArgs args)
		{
			// With no handler, neither the parameter refresh nor OnChanged runs.
			if (ModuleChanged != null && args != null)
			{
				ModuleChanged(this, args);

				OnChanged();
			}
		}

		internal override double GetTimeDelay(double x)
		{
			double timeDelay = Double.PositiveInfinity;

			// Currents above the horizontal asymptote are clamped, so the delay stops falling
			// beyond it.
			if (x > HorizontalAsymptote)
			{
				x = HorizontalAsymptote;
			}

			// Below the low vertical asymptote the stage never trips, so the delay stays infinite.
			if (x >= LowVerticalAsymptote)
			{
				timeDelay = Module.GetTimeDelay(x);
			}

			return timeDelay;
		}

		internal override double GetLowTimeDelay(double x)
		{
			double timeDelay = Double.PositiveInfinity;

			if (x > HorizontalAsymptote)
			{
				x = HorizontalAsymptote;
			}

			if (x >= LowVerticalAsymptote)
			{
				timeDelay = Module.GetLowTimeDelay(x);
			}

			return timeDelay;
		}

		internal override double GetHighTimeDelay(double x)
		{
			double timeDelay = Double.PositiveInfinity;

			if (x > HorizontalAsymptote)
			{
				x = HorizontalAsymptote;
			}

			// The high delay uses the nominal vertical asymptote, not the low bound, so it starts
			// tripping later than the low delay.
			if (x >= VerticalAsymptote)
			{
				timeDelay = Module.GetHighTimeDelay(x);
			}

			return timeDelay;
		}

		public override double CalculateXOfMostVerticalPart()
		{
			return HighVerticalAsymptote;
		}

		#endregion
	}
}
