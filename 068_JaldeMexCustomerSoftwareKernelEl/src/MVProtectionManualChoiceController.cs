using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities;

using PO = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// Represents a ManualChoiceController for an MVProtectionSolution.
    /// </summary>
    public class MVProtectionManualChoiceController : ManualChoiceController
    {
        private PO.ElectricalProperties.ManualChoiceStringCollectionElectricalProperty range;
        private PO.ElectricalProperties.ManualChoiceDoubleCollectionElectricalProperty rating;
        private MVProtectionSolution theMVProtectionSolution = null;

        private List<MVFuseValue> mvFuseSolutions;

        /// <summary>
        /// Gets this controller's label.
        /// </summary>
        public override string ControllerLabel
        {
            get { return NeutralDictionaryAccessor.Instance.GetString("ManualChoiceController.ControllerLabel.MVFuse"); }
        }

        /// <summary>
        ///  MVFUSE.MAN.ATT.
        /// </summary>
        protected override string ElectricalPropertyKeyPrefix
        {
            get { return "MVFUSE.MAN.ATT."; }
        }



        /// <summary>
        /// Creates a new instance of MVProtectionManualChoiceController.
        /// </summary>
        /// <param name="theSolutionCollection">The solutions.</param>        
        public MVProtectionManualChoiceController(SolutionCollection theSolutionCollection)
            : base(ManualChoiceControllerTypeEnumeration.MVProtection)
        {
            this.EnableFullCatalog(false);
            this.BuildProperties();

            if (theSolutionCollection != null)
            {
                // Only the first solution in the collection is kept as the reference solution; an
                // empty or null collection leaves it null, and InitWithSolutionWishes then creates
                // a default one.
                if (theSolutionCollection.Count >= 1)
                {
                    this.theMVProtectionSolution = theSolutionCollection[0] as MVProtectionSolution;
                }
            }

            if (this.theMVProtectionSolution != null)
            {
                // A null FuseType means the solution is not rated, so no alternates are gathered
                // and the range and rating lists stay empty.
                if (this.theMVProtectionSolution.FuseType != null)
                {
                    InitializeAlternateSolutionsCollection(theSolutionCollection);
                    // Properties are built a second time here, after
                    // InitializeAlternateSolutionsCollection, once alternate solutions exist.
                    this.BuildProperties();

                    if (theSolutionCollection != null)
                    {
                        this.GetMVFuseSolutionsList(theSolutionCollection);
                    }

                    // Refreshes the lower properties only once the fuse list is filled, so their
                    // value lists come from the candidate solutions.
                    this.UpdateAllLowerProperties(null);
                }
            }
        }




        #region Private

        /// <summary>
        /// Rebuilds the range and rating properties, re-subscribes to their change events and
        /// resets the choose order, so it can run again after the alternate solutions collection is
        /// set up.
        /// </summary>
        private void BuildProperties()
        {
            this.range = this.BuildStringCollectionProperty("Range");
            this.rating = this.BuildDoubleCollectionProperty("Rating");
            this.SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
            this.BuildOrderList();
        }

        /// <summary>
        /// Makes one range and rating pair per solution, keeping duplicates; GetListOfValues
        /// removes them with Distinct.
        /// </summary>
        private void GetMVFuseSolutionsList(SolutionCollection theSolutionCollection)
        {
            this.mvFuseSolutions = new List<MVFuseValue>();
            foreach (Solution a_solution in theSolutionCollection)
            {
                // The as cast yields null for any solution that is not an MVProtectionSolution,
                // and the next lines would then throw.
                MVProtectionSolution theMVSolution = a_solution as MVProtectionSolution;

                MVFuseValue newFuseValue = new MVFuseValue();
                newFuseValue.Range = theMVSolution.Range;
                newFuseValue.Rating = theMVSolution.Rating;
                this.mvFuseSolutions.Add(newFuseValue);
            }
        }

        /// <summary>
        /// Range comes before rating in the choose order, so the range is picked first.
        /// </summary>
        private void BuildOrderList()
        {
            this.ChooseOrderList.Clear();
            this.ChooseOrderList.Add(this.range);
            this.ChooseOrderList.Add(this.rating);
        }

        #endregion




        #region ManualChoiceController overrides

        #region ID readers

        /// <summary>
        /// Returns the ids of the solutions resulting from  the user selections.
        /// </summary>
        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            // A solution matches only when both its range text and its exact rating equal the
            // current selections; the non-short-circuit & evaluates both sides every time.
            return from s in this.AlternateSolutionsCollection
                   where ((MVProtectionSolution)s).Range.ToString() == this.range.Value &
                         ((MVProtectionSolution)s).Rating == this.rating.Value
                   select s.Id;
        }

        #endregion


        #region Check Data

        /// <summary>
        /// Verifiy that all required properties are set.
        /// </summary>
        public override bool CheckRequiredData()
        {
            return true;
        } 
        
        #endregion

        #region List of Values

        /// <summary>
        /// Gets the list of values (for string properties) or the data units (for numeric properties)
        /// for the given ElectricalProperty instance.
        /// </summary>
        /// <param name="electricalProperty">The ElectricalProperty for which the values are retrieved.</param>
        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<string> theList = new List<string>();

            // Properties are matched by reference, so only the instances made by the latest
            // BuildProperties call are recognised; any other property gets an empty list.
            if (electricalProperty == this.range)
            {
                if (this.mvFuseSolutions != null)
                {
                    // Each list holds distinct values in the order they first appear among the
                    // candidate solutions, for example ratings 10, 16, 10 give 10 and 16.
                    theList = PropertiesSelectorController.ConvertIEnumerableToStringList
                                ((from selection in this.mvFuseSolutions                                 
                                 select selection.Range).Distinct());
                }
            }
            else if (electricalProperty == this.rating)
            {
                if (this.mvFuseSolutions != null)
                {
                    theList = PropertiesSelectorController.ConvertIEnumerableToStringList
                                ((from selection in this.mvFuseSolutions
                                 select selection.Rating).Distinct());
                }
            }
            return theList;
        }

        #endregion

        #region Solution from Electrical Properties

        protected override Solution BuildAlternateSolutionFromUserSelection()
        {
            //If the solution is rated (FuseType not null)
            if ((this.theMVProtectionSolution.FuseType != null) && (this.AlternateSolutionsCollection != null))
            {
                return base.BuildAlternateSolutionFromUserSelection();
            }

            return this.theMVProtectionSolution;
        }

        protected override Solution BuildDbSolutionFromUserSelection()
        {
            return this.theMVProtectionSolution;
        }

        #endregion
        

        /// <summary>
        /// Updates the electrical properties of the current instance.
        /// </summary>
        /// <param name="theElectricalComponent">The electrical component.</param>
        /// <param name="theSolutionWishes">The solution wishes.</param>
        ///<returns> true if initialisation was successful</returns>
        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            // With no reference solution, a default one is created and every requirement is copied
            // from the wishes, which must then be MVProtectionSolutionWishes or the copy throws.
            if (this.theMVProtectionSolution == null)
            {
                this.theMVProtectionSolution = MVProtectionSolutionFactory.Instance.CreateSolution();
                MVProtectionSolutionWishes mvProtectionWishes = theSolutionWishes as MVProtectionSolutionWishes;

                this.theMVProtectionSolution.AssignedVoltage = mvProtectionWishes.AssignedVoltage;
                this.theMVProtectionSolution.BddId = mvProtectionWishes.BddId;
                this.theMVProtectionSolution.DesignVoltage = mvProtectionWishes.DesignVoltage;
                this.theMVProtectionSolution.FuseType = mvProtectionWishes.FuseType;
                this.theMVProtectionSolution.ProtectedTransformerPower = mvProtectionWishes.ProtectedTransformerPower;
                this.theMVProtectionSolution.Range = mvProtectionWishes.Range;
                this.theMVProtectionSolution.Rating = mvProtectionWishes.Rating;
                this.theMVProtectionSolution.VIPRelayMaxRating = mvProtectionWishes.VIPRelayMaxRating;
                this.theMVProtectionSolution.VIPRelayMinRating = mvProtectionWishes.VIPRelayMinRating;
                this.theMVProtectionSolution.VIPRelayRatings = mvProtectionWishes.VIPRelayRatings;
            }
            else
            {
                // With a reference solution already present, only the range and rating selections
                // are taken from the wishes; wishes of another type are ignored.
                MVProtectionSolutionWishes mvProtectionWishes = theSolutionWishes as MVProtectionSolutionWishes;
                if (mvProtectionWishes != null)
                {
                    this.range.Value = mvProtectionWishes.Range;
                    this.rating.Value = mvProtectionWishes.Rating;
                }
            }
            // Always reports success, whichever branch ran.
            return true;
        }

        #endregion

        

        #region MV classes
        private class MVFuseValue
        {
            public MVFuseValue()
            {
            }

            public string Range { get; set; }
            public double Rating { get; set; }
        }
        #endregion
    }  
}
