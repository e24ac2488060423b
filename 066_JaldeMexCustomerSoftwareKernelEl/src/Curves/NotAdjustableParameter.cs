/*
 * Represents a parameter fixed at one value: its first, last and only discrete value are all the
 * current Value, and it reports itself as not adjustable. AddValues takes the value from the first
 * element of an array. AddWraps turns one lower and one upper bound into a relative-tolerance wrap
 * measured against that value. So the value must be set, by AddValues or the value-taking
 * constructor, before AddWraps runs. Displayed values are accepted and ignored.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ExceptionResource = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions.ElectricalEquipmentExceptionResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
   /// <summary>
   /// Classe PpNonReglable
   /// </summary>
   [Serializable]
   public sealed class NotAdjustableParameter : Parameter
   {
      /// <summary>
      /// Set only by AddWraps; it stays null until that call succeeds, and Wrap returns it as is.
      /// </summary>
      private Wrap wrapItem;

      #region Constructor/Destructor

      /// <summary>
      /// Initializes a new instance of the <see cref = "NotAdjustableParameter" /> class.
      /// </summary>
      public NotAdjustableParameter(string label, ParameterSymbol symbol, double value)
         : base(label, symbol, value)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref = "NotAdjustableParameter" /> class.
      /// </summary>
      public NotAdjustableParameter(string label, ParameterSymbol symbol)
         : base(label, symbol)
      {
      }

      #endregion

      #region Properties
      public override Wrap Wrap
      {
         get
         {
            return wrapItem;
         }
      }

      public override bool IsAdjustable
      {
         get
         {
            return false;
         }
      }

      public override bool IsFirstValue
      {
         get
         {
            return true;
         }
      }

      public override bool IsLastValue
      {
         get
         {
            return true;
         }
      }
      public override double FirstValue
      {
         get
         {
            return this.Value;
         }
      }
      public override double LastValue
      {
         get
         {
            return this.Value;
         }
      }
      public override List<double> DiscreteValueCollection
      {
         get
         {
            // A new one-element list is built on each call, so a caller that changes the list does
            // not change Value.
            return new List<double>(new double[] { this.Value });
         }
      }
      #endregion

      #region Methods
      public override void AddValues(double[] values)
      {
         // Only the first element is used, and any further ones are ignored; an empty array fails
         // on the index. Assigning through Value raises Changed when the number differs.
         this.Value = values[0];
      }


      public override void AddWraps(double[] inferiorValues, double[] superiorValues)
      {
         if (inferiorValues == null)
         {
            throw new ArgumentNullException(null,
               ExceptionResource.GetString("Equipment.Curve.Error.MissingValues", new[] { "Tinf" }));
         }
         if (superiorValues == null)
         {
            throw new ArgumentNullException(null,
               ExceptionResource.GetString("Equipment.Curve.Error.MissingValues", new[] { "Tsup" }));
         }

         // Exactly one lower and one upper bound are accepted, matching the single value.
         if (inferiorValues.Length != 1)
         {
            throw new ArgumentException(
               ExceptionResource.GetString("Equipment.Curve.Error.DifferingValuesNumber",
               new[] { "Tinf", "parameter" }));
         }

         if (superiorValues.Length != 1)
         {
            throw new ArgumentException(
               ExceptionResource.GetString("Equipment.Curve.Error.DifferingValuesNumber",
               new[] { "Tsup", "parameter" }));
         }

         // Bounds are stored as ratios of the current Value: with Value 10, Tinf 9 and Tsup 12,
         // the wrap gets 0.9 and 1.2.
         this.wrapItem = Wrap.CreateInstance("RelativeTolerance", inferiorValues[0] / this.Value, superiorValues[0] / this.Value);
      }

      public override void AddDisplayedValues(string[] displayedValues)
      {
      }
      #endregion
   }
}
