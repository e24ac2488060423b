namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

    /// <summary>
    /// Medium-voltage protection result. It keeps protection functions and an optional relay curve,
    /// and provides the curves used for discrimination checks.
    /// </summary>
    [Serializable]
    public class MVProtectionSolution: Solution, IHasCurves, IProtect
    {
        #region Variables

        private ProtectionFunctionCollection protectionFunctionCollectionItem;

        /// <summary>
        /// The relay curve is not serialized, so after deserialization it is null and the curve
        /// getters fall back to the ANSI 50/51 tripping curve.
        /// </summary>
        [NonSerialized]
        private ICurve relayCurve;

        #endregion

        #region Constructors

        /// <summary>
        /// The handler is attached to the live collection here, so every function added later gets
        /// this solution as its owner.
        /// </summary>
        internal MVProtectionSolution()
        {
            this.protectionFunctionCollectionItem = new ProtectionFunctionCollection();
            this.VIPRelayRatings = new List<double>();
            this.protectionFunctionCollectionItem.CollectionChanged += this.protectionFunctionCollectionItem_CollectionChanged;
        }

        /// <summary>
        /// Only Add and Replace set the back-reference. Removed or reset items keep pointing to
        /// this solution.
        /// </summary>
        private void protectionFunctionCollectionItem_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Debug.Assert(sender is ProtectionFunctionCollection, "Unexpected class");
            NotifyCollectionChangedAction action = e.Action;
            switch (action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    foreach (object item in e.NewItems)
                    {
                        Debug.Assert(item is IProtectionFunction, "Unexpected class");
                        ((IProtectionFunction)item).IProtect = this;
                    }

                    break;
            }
        }

        #endregion

        #region Properties
        
        public int BddId { get; set; }
        public string FuseType { get; set; }
        public double DesignVoltage { get; set; }
        public double AssignedVoltage { get; set; }
        public double Rating { get; set; }
        public string Range { get; set; }
        public double ProtectedTransformerPower { get; set; }
        /// <summary>
        /// Starts as an empty list, never null unless a caller sets it to null.
        /// </summary>
        public List<double> VIPRelayRatings { get; set; }
        public double VIPRelayMinRating { get; set; }
        public double VIPRelayMaxRating { get; set; }
        public double IkMVMax { get; set; }
        public double IkMVMin { get; set; }
        public double IkLVMin { get; set; }
        public double FuseTimeIkminLV { get; set; }

        #endregion

        #region Public Methods

        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {

        }

        #endregion

        #region IHasCurves Members

        /// <summary>
        /// Builds a new list on every read, holding at most one curve: the relay function's curve
        /// when that function exists.
        /// </summary>
        public List<ITrippingCurve> ANSI5051TrippingCurves
        {
            get
            {
                List<ITrippingCurve> trippingCurveList = new List<ITrippingCurve>();
                if (this.Ansi5051ProtectionFunction != null)
                {
                    trippingCurveList.Add(this.Ansi5051ProtectionFunction.TrippingCurve);
                }

                return trippingCurveList;
            }
        }

        /// <summary>
        /// Does nothing while no relay curve is set.
        /// </summary>
        public void GenerateCurve()
        {
            if (this.RelayCurve != null)
            {
                this.RelayCurve.Generate();
            }
        }

        /// <summary>
        /// Recomputes every ANSI 50/51 curve from the device parameters; always returns true.
        /// </summary>
        public bool UpdateParameter()
        {
            foreach (ITrippingCurve trippingCurve in this.ANSI5051TrippingCurves)
            {
                trippingCurve.UpdateFragmentParameters(true);
            }
            return true;
        }

        /// <summary>
        /// Resets every ANSI 50/51 curve to its default parameters; always returns true.
        /// </summary>
        public bool ResetCurveParameter()
        {
            foreach (ITrippingCurve trippingCurve in this.ANSI5051TrippingCurves)
            {
                trippingCurve.ResetParameters();
            }
            return true;
        }
        #endregion
        #region IProtect Members

        /// <summary>
        /// This IProtect member always returns null here, so callers must allow for null.
        /// </summary>
        public FlagsEnumElectricalProperty Applications
        {
            get
            {
                return null;
            }
        }

        public IntegerCollectionElectricalProperty DetectedPoles
        {
            get
            {
                return null;
            }
        }
        
        public DoubleElectricalProperty InPhase
        {
            get
            {
                return null;
            }
        }

        public ProtectionFunctionCollection ProtectionFunctionCollection
        {
            get
            {
                return this.protectionFunctionCollectionItem;
            }
        }

        public IProtectionFunction Ansi5051ProtectionFunction
        {
            get
            {
                // Looks up the function under the type 073 gives an MV fuse's curve; a relay adds
                // none (it has its RelayCurve), and a missing entry leaves the curve list empty.
                return this.ProtectionFunctionCollection[ProtectionFunctionType.Settable];
            }
        }

        public ITrippingCurve SwitchProtectionCurve
        {
            get
            {
                if (this.ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return this.ANSI5051TrippingCurves[0];
                }
            }
        }

        /// <summary>
        /// The relay curve takes priority; without it the first ANSI 50/51 tripping curve is used,
        /// otherwise null.
        /// </summary>
        public ICurve CurveUsedForDownDiscriminationDevice
        {
            get
            {
                if (this.relayCurve != null)
                {
                    return this.relayCurve;
                }

                if (this.ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return this.ANSI5051TrippingCurves[0];
                }
            }
        }

        /// <summary>
        /// Uses the same rule as the downstream curve, so both sides of the discrimination check
        /// see the same curve.
        /// </summary>
        public ICurve CurveUsedForUpDiscriminationDevice
        {
            get
            {
                if (this.relayCurve != null)
                {
                    return this.relayCurve;
                }

                if (this.ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return this.ANSI5051TrippingCurves[0];
                }
            }
        }

        /// <summary>
        /// Ignores the relay curve and uses only the ANSI 50/51 tripping curve.
        /// </summary>
        public ITrippingCurve CurveUsedForDirectProtectionBreakingTime
        {
            get
            {
                if (this.ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return this.ANSI5051TrippingCurves[0];
                }
            }
        }


        public ITrippingCurve CurveUsedToVerifyNormativeRuleRegardingImSetting
        {
            get
            {
                if (this.ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return this.ANSI5051TrippingCurves[0];
                }
            }
        }

        public ICurve RelayCurve
        {
            get
            {
                return this.relayCurve;
            }

            set
            {
                this.relayCurve = value;
            }
        }
        #endregion
    }
}
