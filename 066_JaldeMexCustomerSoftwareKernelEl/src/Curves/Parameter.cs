/*
 * Abstract base for curve parameters: it holds a label, a symbol, a numeric value and a data code,
 * and raises Changed whenever Value is assigned a different number. Subclasses decide whether the
 * parameter is adjustable and what its first, last and discrete values are. They also decide how
 * the abstract Add methods load value, wrap and displayed-value arrays. CreateInstance picks the
 * concrete subclass by name at run time, preferring a static factory method on it and falling back
 * to a constructor.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;

using System.Reflection;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
   /// <summary>
   ///   Paramètre, classe abstraite
   /// </summary>
   [Serializable]
   public abstract class Parameter
   {
      #region Field
      private string labelValue;
      private ParameterSymbol symbolItem;

      /// <summary>
      /// The value-taking constructor writes this field directly, so constructing a parameter
      /// raises no Changed event.
      /// </summary>
      private double valueValue;
      private string datacode;
      #endregion

      #region Constructor/Destructor
      protected Parameter()
      {
      }

      /// <summary>
      /// Publishes when parameter changes.
      /// </summary>
      [field: NonSerialized]
      public event EventHandler<ParameterEventArgs> Changed;

      /// <summary>
      ///   Initializes a new instance of the <see cref = "Parameter" /> class.
      /// </summary>
      /// <param name="label"></param>
      /// <param name="symbol"></param>
      protected Parameter(string label, ParameterSymbol symbol)
         : this()
      {
         this.labelValue = label;
         this.symbolItem = symbol;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref = "Parameter" /> class.
      /// </summary>
      /// <param name="label"></param>
      /// <param name="symbol"></param>
      /// <param name="value"></param>
      protected Parameter(string label, ParameterSymbol symbol, double value)
         : this(label, symbol)
      {
         this.valueValue = value;
      }
      #endregion

      #region Properties
      public abstract bool IsAdjustable { get; }

      /// <summary>
      /// Together with FirstValue, LastValue and DiscreteValueCollection, these flags describe the
      /// range of values a subclass can take.
      /// </summary>
      public abstract bool IsFirstValue { get; }
      public abstract bool IsLastValue { get; }
      public abstract double FirstValue { get; }
      public abstract double LastValue { get; }
      public abstract List<double> DiscreteValueCollection { get; }

      /// <summary>
      /// Get the parameter label.
      /// </summary>
      public string Label
      {
         get
         {
            return this.labelValue;
         }
         set
         {
            labelValue = value;
         }
      }

      /// <summary>
      /// Get the parameter value.
      /// </summary>
      /// <value>
      /// The value.
      /// </value>
      public virtual double Value
      {
         get
         {
            return this.valueValue;
         }
         set
         {
            // Comparing against double.Epsilon means any nonzero difference counts as a change.
            // Assigning the same value leaves the field alone and raises no event.
            if (Math.Abs(this.valueValue - value) > double.Epsilon)
            {
               this.valueValue = value;
               this.OnChanged();
            }
         }
      }

      /// <summary>
      /// Get the symbol.
      /// </summary>
      public ParameterSymbol Symbol
      {
         get
         {
            return this.symbolItem;
         }
         set
         {
            this.symbolItem = value;
         }
      }

      /// <summary>
      /// Get the wrap if exists.
      /// </summary>
      /// <value>
      /// The wrap.
      /// </value>
      public virtual Wrap Wrap
      {
         // Base parameters have no wrap; subclasses that hold tolerance bounds override this.
         get
         {
            return null;
         }
      }

      public string Datacode
      {
         get
         {
            return datacode;
         }
         set
         {
            datacode = value;
         }

      }
      #endregion

      #region Methods
      /// <summary>
      /// Raised when parameter value changes.
      /// </summary>
      protected void OnChanged()
      {
         // Nothing is raised when there are no subscribers. That includes any instance after
         // deserialization, because the event's backing field is marked not serialized.
         if (this.Changed != null)
         {
            var eventArgs = new ParameterEventArgs(this);
            this.Changed(this, eventArgs);
         }
      }

      /// <summary>
      /// Create a parameter instance.
      /// </summary>
      /// <param name="typeName"></param>
      /// <param name="parameterLabel"></param>
      /// <param name="symbol"></param>
      /// <param name="args"></param>
      /// <returns></returns>
      [SecurityPermission(SecurityAction.Demand, Unrestricted = true)]
      public static Parameter CreateInstance(ParameterType typeName, string parameterLabel, ParameterSymbol symbol, params object[] args)
      {
         try
         {
            // The type is looked up by name in this namespace: a typeName Foo resolves to the
            // Curves.FooParameter class, and a method CreateFooParameter is then looked for on it.
            Type type = Type.GetType("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves." + typeName + "Parameter");
            MethodInfo method = type.GetMethod("Create" + typeName + "Parameter");
            if (method != null)
            {
               // The factory receives the label, the symbol and an empty double array, followed by
               // each extra argument in order; with two extras the array has five slots.
               object[] variableParameters = new object[3 + args.Length];
               variableParameters[0] = parameterLabel;
               variableParameters[1] = symbol;
               variableParameters[2] = new double[0];
               if (args.Length == 0)
               {
                  // Invoke passes null as the target, so the factory method must be static.
                  return method.Invoke(null, variableParameters) as Parameter;
               }
               for (int i = 0; i < args.Length; i++)
               {
                  variableParameters[3 + i] = args[i];
               }
               return method.Invoke(null, variableParameters) as Parameter;
            }
            else
            {
               // Without a factory method a constructor is used: (label, symbol) when no extra
               // arguments are given, otherwise (label, symbol, args[0]), with any further
               // arguments ignored.
               if (args.Length == 0)
               {
                  return Activator.CreateInstance(type, parameterLabel, symbol) as Parameter;
               }
               return Activator.CreateInstance(type, parameterLabel, symbol, args[0]) as Parameter;
            }
         }
         catch (ArgumentNullException)
         {
            throw;
         }
      }

      /// <summary>
      /// The Add methods load a parameter from arrays of values, lower and upper wrap bounds, and
      /// display strings, each interpreted by the subclass.
      /// </summary>
      public abstract void AddValues(double[] values);

      public abstract void AddWraps(double[] inferiorValues, double[] superiorValues);

      public abstract void AddDisplayedValues(string[] displayedValues);
      #endregion
   }
}
