using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
   /// <summary>
   /// Manual choice of a residual-current device. The user fixes properties one after another in
   /// ChooseOrderList order, and each list of allowed values is filtered by every property chosen
   /// before it. Values come either from the proposed solutions or, in full-catalogue mode, from
   /// the repository filtered by voltage and standard.
   /// </summary>
   public sealed class RcdManualChoiceController : ManualChoiceController
   {
	   private RcdLocation _location;
	   private double _voltage;
	   private readonly int _voltageBoundMin;
	   private readonly int _voltageBoundMax;

       #region Calculation properties

	   private bool ratingAvailable;
	   private bool polesAvailable;

	   private List<RcdSelectionValues> _solutionsSelectionValuesItem;

	   private List<RcdSolution> _dbSolutions;

	   private ManualChoiceStringCollectionElectricalProperty _implementation;
       private ManualChoiceStringCollectionElectricalProperty _class;
       private ManualChoiceStringCollectionElectricalProperty _designation;
       private ManualChoiceStringCollectionElectricalProperty _rating;
       private ManualChoiceStringCollectionElectricalProperty _polesCount;
       private ManualChoiceStringCollectionElectricalProperty _sensivityMode;
       private ManualChoiceStringCollectionElectricalProperty _sensivities;
       private ManualChoiceStringCollectionElectricalProperty _tempoMode;
       private ManualChoiceStringCollectionElectricalProperty _tempos;

       private SwitchgearStandardTypeOf _standardTypeOfAsEnum ;

      #endregion

		#region Constructor
		public RcdManualChoiceController(SolutionCollection theSolutionCollection, double voltage, RcdLocation location, SwitchgearStandardTypeOf standardTypeOf)
		   : base(ManualChoiceControllerTypeEnumeration.Rcd)
		{
			InitializeAlternateSolutionsCollection(theSolutionCollection);
		   _location = location;
         _voltage = voltage;
			_standardTypeOfAsEnum = standardTypeOf;
         // BuildProperties must run before anything reads the property fields or ChooseOrderList.
         BuildProperties();
         EnableFullCatalog(false);
		   IsFullDatabaseCatalog = false;

		   // The voltage bounds are taken from the first solution only. With an empty or null
		   // collection they stay 0, and InitDbSolution then falls back to _voltage.
		   if (theSolutionCollection != null && theSolutionCollection.Count > 0)
		   {
			   // The cast assumes every proposed solution in the collection is an RcdSolution.
			   _voltageBoundMin = ((RcdSolution) theSolutionCollection[0]).VoltageBounds.Min;
			   _voltageBoundMax = ((RcdSolution) theSolutionCollection[0]).VoltageBounds.Max;
		   }

		   if (!IsFullDatabaseCatalog)
	   	{
            // The selection rows must exist before GetListOfValues runs, because the non-catalogue
            // branches read _solutionsSelectionValuesItem.
            BuildSelectionsListsWithSolutionList();
            List<String> implValues = GetListOfValues(_implementation);
            PropertiesSelectorController.UpdateAuthorizedValuesAndDisableEditingOfNextProperties(_implementation, implValues);
            UpdateAllLowerProperties(_implementation);
		   }
		   else
		   {
				InitDbSolution(_location, _voltage, _standardTypeOfAsEnum);
		   }
      }
		#endregion

		#region Private functions
	   public override string ControllerLabel
	   {
		   get
		   {
			   // The voltage uses invariant formatting, so the label shows "400" or "0.5" whatever
			   // the user's culture.
			   return NeutralDictionaryAccessor.Instance.GetString(
				   "ManualChoiceController.ControllerLabel.Rcd",
				   _voltage.ToString(CultureInfo.InvariantCulture));
		   }
	   }

	   /// <summary>
	   /// Prefix of the keys under which the properties' labels are looked up.
	   /// </summary>
	   protected override string ElectricalPropertyKeyPrefix { get { return "RCD.MAN.ATT."; } }

      public ManualChoiceStringCollectionElectricalProperty Implementation
      {
         get { return _implementation; }
		 set { _implementation = value; }		 
      }

      public SwitchgearStandardTypeOf StandardTypeOf
	   {
		   get
		   {
			   return _standardTypeOfAsEnum;
		   }
			set
			{
				_standardTypeOfAsEnum = value; 
			}
	   }

      public ManualChoiceStringCollectionElectricalProperty Class
      {
         get { return _class; }
			set { _class = value; }
      }

      public ManualChoiceStringCollectionElectricalProperty Designation
      {
         get { return _designation; }
			set { _designation = value; }
      }

      public ManualChoiceStringCollectionElectricalProperty Rating
      {
         get { return _rating; }
      }

      public ManualChoiceStringCollectionElectricalProperty PolesCount
      {
         get { return _polesCount; }
      }

      public ManualChoiceStringCollectionElectricalProperty TempoMode
      {
         get { return _tempoMode; }
			set { _tempoMode = value; }
      }

      public ManualChoiceStringCollectionElectricalProperty Tempos
      {
         get { return _tempos; }
			set { _tempos = value; }
      }

      public ManualChoiceStringCollectionElectricalProperty SensivityMode
      {
         get { return _sensivityMode; }
				set { _sensivityMode = value; }
      }

      public ManualChoiceStringCollectionElectricalProperty Sensivities
      {
         get { return _sensivities; }
			set { _sensivities = value; }
      }

		/// <summary>
		/// Loaded on first access. Loading also refreshes the implementation values and all
		/// properties below it.
		/// </summary>
		private List<RcdSolution> DbSolutions
		{
			get
			{
				if (this._dbSolutions == null)
				{
					this.InitDbSolution(_location, _voltage, _standardTypeOfAsEnum);
				}
				return this._dbSolutions;
			}
		}

		/// <summary>
		/// The solution must be an RcdSolution, otherwise the cast throws. Numbers are formatted
		/// with CurrentUICulture so that they equal the entries of the value lists.
		/// </summary>
		public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
      {
		   RcdSolution rcdSolution = (RcdSolution)theSolution;
         Implementation.Value = rcdSolution.Implementation.ToString();
         Class.Value = rcdSolution.Class.ToString();
         Designation.Value = rcdSolution.Designation;
         Rating.Value = rcdSolution.Rating.ToString(CultureInfo.CurrentUICulture);
         PolesCount.Value = rcdSolution.PolesCount.ToString(CultureInfo.CurrentUICulture);
         SensivityMode.Value = rcdSolution.SensitivityMode.ToString();
         Sensivities.Value = rcdSolution.SensitivitiesAsString;
         TempoMode.Value = rcdSolution.TempoMode.ToString();
         Tempos.Value = rcdSolution.Tempos;
         return true;
      }

		/// <summary>
		/// Wishes of any other type are ignored. A null wish leaves the current value of that
		/// property untouched. The method always reports success.
		/// </summary>
		public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
		{
			var rcdSolutionWishes = theSolutionWishes as RcdSolutionWishes;
			if (rcdSolutionWishes != null)
			{
				if (rcdSolutionWishes.Implementation != null) Implementation.Value = rcdSolutionWishes.Implementation;
				if (rcdSolutionWishes.Class != null) Class.Value = rcdSolutionWishes.Class;
				if (rcdSolutionWishes.Designation != null) Designation.Value = rcdSolutionWishes.Designation;
				if (rcdSolutionWishes.Rating != null) Rating.Value = rcdSolutionWishes.Rating;
				if (rcdSolutionWishes.PolesCount != null) PolesCount.Value = rcdSolutionWishes.PolesCount;
				if (rcdSolutionWishes.SensivityMode != null) SensivityMode.Value = rcdSolutionWishes.SensivityMode;
				if (rcdSolutionWishes.Sensivities != null) Sensivities.Value = rcdSolutionWishes.Sensivities;
				if (rcdSolutionWishes.TempoMode != null) TempoMode.Value = rcdSolutionWishes.TempoMode;
				if (rcdSolutionWishes.Tempos != null) Tempos.Value = rcdSolutionWishes.Tempos;
			}
			return true;
		}

      /// <summary>
      /// No data is required before choosing, so this check always passes.
      /// </summary>
      public override bool CheckRequiredData()
      {
         return true;
      }


      private void BuildProperties()
      {
         _implementation = BuildStringCollectionProperty("Implementation");
         _class = BuildStringCollectionProperty("Class");
         _designation = BuildStringCollectionProperty("Designation");
         _rating = BuildStringCollectionProperty("Rating");
         _polesCount = BuildStringCollectionProperty("PolesCount");
         _sensivityMode = BuildStringCollectionProperty("SensivityMode");
         _sensivities = BuildStringCollectionProperty("Sensivities");
         _tempoMode = BuildStringCollectionProperty("TempoMode");
         _tempos = BuildStringCollectionProperty("Tempos");

         // This handler is the only place where a value change triggers a recomputation inside
         // this class. Other properties rely on the base class.
         Designation.ValueChanged += Designation_ValueChanged;

         // The insertion order defines the chain of choices and matches the filter nesting in
         // GetListOfValues.
         ChooseOrderList.Add(_implementation);
         ChooseOrderList.Add(_class);
         ChooseOrderList.Add(_designation);
         ChooseOrderList.Add(_rating);
         ChooseOrderList.Add(_polesCount);
         ChooseOrderList.Add(_sensivityMode);
         ChooseOrderList.Add(_sensivities);
         ChooseOrderList.Add(_tempoMode);
         ChooseOrderList.Add(_tempos);
      }

      /// <summary>
      /// A new designation can change whether any pole count exists, so availability is recomputed
      /// immediately.
      /// </summary>
      void Designation_ValueChanged(object source, EventArgs e)
      {
         UpdatePolesAvailability();
      }

      private void BuildSelectionsListsWithSolutionList()
      {
         // Each proposed solution is flattened into strings so that it can be compared directly
         // with the string Value of each property.
         _solutionsSelectionValuesItem = new List<RcdSelectionValues>();
         foreach (RcdSolution localSolution in AlternateSolutionsCollection)
         {
	         var selection = new RcdSelectionValues {
		         SolutionId = localSolution.Id,
		         Implementation = localSolution.Implementation.ToString(),
		         Designation = localSolution.Designation,
		         Rating = localSolution.Rating,
		         PolesCount = localSolution.PolesCount,
		         Class = localSolution.Class.ToString(),
		         Sensivities = localSolution.SensitivitiesAsString,
		         SensitivityMode = localSolution.SensitivityMode.ToString(),
		         TempoMode = localSolution.TempoMode.ToString(),
		         Tempos = localSolution.Tempos
	         };
	         _solutionsSelectionValuesItem.Add(selection);
         }
      }

	   /// <summary>
	   /// A flat, string-based copy of a proposed solution's choosable properties, keyed by its
	   /// solution id.
	   /// </summary>
	   internal class RcdSelectionValues
	   {
		   public string SensitivityMode { set; get; }
		   public Guid SolutionId { set; get; }
		   public string Implementation { set; get; }
		   public string Designation { set; get; }
		   public double Rating { set; get; }
		   public int PolesCount { set; get; }
		   public string Class { set; get; }
		   public string Sensivities { set; get; }
		   public string TempoMode { set; get; }
		   public string Tempos { set; get; }
	   }

      protected override IEnumerable<Guid> ReadSelectedIdList()
      {
         // Ids are returned sorted and without duplicates. Rating and poles are skipped while they
         // are flagged unavailable.
         return _solutionsSelectionValuesItem
	         .Where(selection 
		         => selection.Implementation == Implementation.Value && selection.Class == Class.Value && selection.Designation == Designation.Value &&
		         ((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
		         ((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)) &&
		         selection.SensitivityMode == SensivityMode.Value && selection.Sensivities == Sensivities.Value && selection.TempoMode == TempoMode.Value && selection.Tempos == Tempos.Value)
	         .OrderBy(selection => selection.SolutionId)
	         .Select(selection => selection.SolutionId)
	         .Distinct();
      }

      protected override Solution BuildDbSolutionFromUserSelection()
      {
         // This filter mirrors ReadSelectedIdList on the catalogue side. Rating and poles take
         // part only while they are applicable.
         var rcdsolutionlist = DbSolutions.Where(selection =>
				selection.Implementation.ToString() == Implementation.Value
				&& (selection.Class.ToString() == Class.Value) && (selection.Designation == Designation.Value)
				&& ((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value))
				&& ((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value))
				&& (selection.SensitivityMode.ToString() == SensivityMode.Value) && (selection.SensitivitiesAsString == Sensivities.Value)
				&& (selection.TempoMode.ToString() == TempoMode.Value) && (selection.Tempos == Tempos.Value)).ToList();

			// Exactly one product must match the full selection. Both several matches and none
			// stop with a message and return null.
			if (rcdsolutionlist.Count > 1)
			{
				MessagesNotifier.Instance.Notify(MessageBehavior.Stop, new LocalizedMessage(
					"ManualChoiceController.Error.ManualChoiceMoreThanOneSolution",
					NeutralDictionaryAccessor.Instance));
                return null;
			}
			if (rcdsolutionlist.Count == 0)
			{
				MessagesNotifier.Instance.Notify(MessageBehavior.Stop, new LocalizedMessage(
					"ManualChoiceController.Error.ManualChoiceNoSolution",
					NeutralDictionaryAccessor.Instance));
					return null;
			}
            // The element is the instance held in the cached DbSolutions list, so its defaults are
            // written into that cached object.
            UpdateSolutionWithDefaultValue(rcdsolutionlist[0]);

            return rcdsolutionlist[0];
      }

      private static void UpdateSolutionWithDefaultValue(RcdSolution rcdSolution)
      {
         // The first sensitivity and the first tempo setting become the defaults. An empty
         // Sensitivities or TempoSettings list throws here.
         rcdSolution.Sensivity = rcdSolution.Sensitivities[0];
         rcdSolution.BreakTime = rcdSolution.TempoSettings[0].BreakTime;
         // The same 0..99999 range is used for both normative bounds, so the check is as wide as
         // these numbers allow.
         var doubleBounds = new DoubleBounds { Min = 0, Max = 99999 };
         rcdSolution.IsValidForBounds(new RcdNormativeBounds(doubleBounds, doubleBounds));
      }

      /// <summary>
      /// Returns the allowed values of one property, filtered by the values of all properties
      /// before it in the choice order. Any property not built in BuildProperties throws
      /// NotSupportedException.
      /// </summary>
      protected override List<String> GetListOfValues(ElectricalProperty electricalProperty)
      {
         if (electricalProperty == _implementation)
         {
         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Select(
					selection => selection.Implementation.ToString())
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Select(
					selection => selection.Implementation)
				.Distinct()
				.ToList();
				}
         }
         else if (electricalProperty == _class)
         {
        	  	// The availability flags must be refreshed before later branches and
        	  	// ReadSelectedIdList use them to decide whether rating and poles filter.
        	  	UpdateRatingAvailability();
	      	UpdatePolesAvailability();

         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value)
				.Select(selection => selection.Class.ToString())
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Where(selection =>
					selection.Implementation == Implementation.Value)
				.Select(selection => selection.Class)
				.Distinct()
				.ToList();
				}
         }
         else if (electricalProperty == _designation)
         {
            // The pole availability depends on the current designation, so it is recomputed before
            // the lists below are built.
            UpdatePolesAvailability();
         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value && selection.Class.ToString() == Class.Value)
				.Select(selection => selection.Designation)
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Where(selection =>
					selection.Implementation == Implementation.Value && selection.Class == Class.Value)
				.Select(selection => selection.Designation)
				.Distinct()
				.ToList();
				}
         }
         else if (electricalProperty == _rating)
         {
            UpdatePolesAvailability();
         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value &&
					selection.Class.ToString() == Class.Value && selection.Designation == Designation.Value)
				.Select(selection => selection.Rating.ToString(CultureInfo.CurrentUICulture))
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Where(selection =>
					selection.Implementation == Implementation.Value &&
					selection.Class == Class.Value && selection.Designation == Designation.Value)
				.Select(selection => selection.Rating.ToString(CultureInfo.CurrentUICulture))
				.Distinct()
				.ToList();
				}
         }
         else if (electricalProperty == _polesCount)
         {
            // The field ratingAvailable is passed here, so poles are filtered by rating only when
            // rating applies.
            return GetListOfPolesValues(ratingAvailable);
         }
         else if (electricalProperty == _sensivityMode)
         {
         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value &&
					selection.Class.ToString() == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)))
				.Select(selection => selection.SensitivityMode.ToString())
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Where(selection =>
					selection.Implementation == Implementation.Value &&
					selection.Class == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)))
				.Select(selection => selection.SensitivityMode)
				.Distinct()
				.ToList();
				}
         }
         else if (electricalProperty == _sensivities)
         {
         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value &&
					selection.Class.ToString() == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)) &&
					selection.SensitivityMode.ToString() == SensivityMode.Value)
				.Select(selection => selection.SensitivitiesAsString)
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Where(selection =>
					selection.Implementation == Implementation.Value &&
					selection.Class == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)) &&
					selection.SensitivityMode == SensivityMode.Value)
				.Select(selection => selection.Sensivities)
				.Distinct()
				.ToList();
				}

         }
         else if (electricalProperty == _tempoMode)
         {
         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value &&
					selection.Class.ToString() == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)) &&
					selection.SensitivityMode.ToString() == SensivityMode.Value && selection.SensitivitiesAsString == Sensivities.Value)
				.Select(selection => selection.TempoMode.ToString())
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Where(selection =>
					selection.Implementation == Implementation.Value &&
					selection.Class == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)) &&
					selection.SensitivityMode == SensivityMode.Value && selection.Sensivities == Sensivities.Value)
				.Select(selection => selection.TempoMode)
				.Distinct()
				.ToList();
				}
         }
         else if (electricalProperty == _tempos)
         {
         	if (IsFullDatabaseCatalog)
         	{
					return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value &&
					selection.Class.ToString() == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)) &&
					selection.SensitivityMode.ToString() == SensivityMode.Value && selection.SensitivitiesAsString == Sensivities.Value &&
					selection.TempoMode.ToString() == TempoMode.Value)
				.Select(selection => selection.Tempos)
				.Distinct()
				.ToList();
         	}
				else
				{
					return _solutionsSelectionValuesItem.Where(selection =>
					selection.Implementation == Implementation.Value &&
					selection.Class == Class.Value && selection.Designation == Designation.Value &&
					((!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value)) &&
					((!polesAvailable || selection.PolesCount.ToString(CultureInfo.CurrentUICulture) == PolesCount.Value)) &&
					selection.SensitivityMode == SensivityMode.Value && selection.Sensivities == Sensivities.Value &&
					selection.TempoMode == TempoMode.Value)
				.Select(selection => selection.Tempos)
				.Distinct()
				.ToList();
				}
         }
         else
         {
            throw new NotSupportedException();
         }
      }

	   /// <summary>
	   /// The parameter shadows the field of the same name. UpdatePolesAvailability passes false so
	   /// that the rating choice does not narrow the pole list.
	   /// </summary>
	   private List<String> GetListOfPolesValues(bool ratingAvailable)
      {
     		if (IsFullDatabaseCatalog)
     		{
            return DbSolutions.Where(selection =>
					selection.Implementation.ToString() == Implementation.Value &&
					(selection.Class.ToString() == Class.Value) && (selection.Designation == Designation.Value) &&
					(!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value))
				.Select(selection => selection.PolesCount.ToString(CultureInfo.CurrentUICulture))
				.Distinct()
				.ToList();
     		}
			else
			{
				return _solutionsSelectionValuesItem.Where(selection =>
				selection.Implementation == Implementation.Value &&
				selection.Class == Class.Value && selection.Designation == Designation.Value &&
				(!ratingAvailable || selection.Rating.ToString(CultureInfo.CurrentUICulture) == Rating.Value))
			.Select(selection => selection.PolesCount.ToString(CultureInfo.CurrentUICulture))
			.Distinct()
			.ToList();
			}
      }
		#endregion

	   #region for the Full database
		/// <summary>
		/// Only RCD-implementation devices for the given location and standard are loaded. The
		/// voltage filter then uses the bounds captured in the constructor.
		/// </summary>
		private void InitDbSolution(RcdLocation location, double voltage, SwitchgearStandardTypeOf standardTypeOf)
		{
			var rcdSolutionRepository = RcdSolutionRepository.Instance;
			this._dbSolutions = rcdSolutionRepository.GetAllRCDWihtImplementation(RcdImplementation.RCD, location, standardTypeOf);
			// Adjust database solutions in regards to voltage
			this._dbSolutions = _dbSolutions.Where(rcd => (rcd.VoltageBounds.Min <= (_voltageBoundMin == 0 ? voltage : _voltageBoundMin) 
				&& rcd.VoltageBounds.Max >= (_voltageBoundMax == 0 ? voltage : _voltageBoundMax))).ToList();

			// Updates initial value
			List<String> implValues = GetListOfValues(_implementation);
			PropertiesSelectorController.UpdateAuthorizedValuesAndDisableEditingOfNextProperties(_implementation, implValues);
			UpdateAllLowerProperties(_implementation);
		}
		#endregion

		#region Applicability management

		private void UpdateRatingAvailability()
		{
			// Rating is selectable for every implementation except FI.
			if (Implementation.Value == RcdImplementation.FI.ToString())
			{
				ratingAvailable = false;
			}
			else
			{
				ratingAvailable = true;
			}
		}

      /// <summary>
      /// Result stored in polesAvailable. It is read by every later filter and by
      /// UpdateIsApplicableProperties.
      /// </summary>
      private void UpdatePolesAvailability()
      {
         bool result = true;
         // FI devices have neither a selectable rating nor a pole count.
         if (Implementation.Value == RcdImplementation.FI.ToString())
         {
            result = false;
         }
         else
         {
            // A single value "-1" across the current implementation, class and designation means
            // the products carry no pole count, so poles are hidden.
            List<String> polesList = GetListOfPolesValues(false);
            if (polesList.Count == 1 && polesList[0] == "-1")
            {
               result = false;                
            }
         }
         polesAvailable = result;
      }

      /// <summary>
      /// Applicability mirrors the flags computed while the lists were built. The result list is
      /// cleared so that it is recomputed under the new applicability.
      /// </summary>
      protected override void UpdateIsApplicableProperties()
      {
         if (ratingAvailable)
         {
            _rating.IsApplicable = true;
         }
         else
         {
            _rating.IsApplicable = false;
         }

         if (polesAvailable)
         {
            _polesCount.IsApplicable = true;
         }
         else
         {
            _polesCount.IsApplicable = false;
         }
            
         ResultOrderList.Clear();
      }

	   #endregion
	}
}
