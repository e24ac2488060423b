using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Pairs a pole arrangement with the rule conditions under which it may be offered, its sort
    /// order and whether it is an alternative for the same circuit.
    /// </summary>
    public class PolarityForSizing
    {
        /// <summary>
        /// All properties of Electric Polarity
        /// </summary>
        private Polarity pole;

        /// <summary>
        /// Gets or sets the polarity.
        /// </summary>
        /// <value>The pole.</value>
        public Polarity Pole
        {
            get { return pole; }
            set { pole = value; }
        }

        /// <summary>
        /// Ascending order
        /// </summary>
        private int order;

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        /// <summary>
        /// Conditions applied on the pole depending on the calculation mode
        /// </summary>
        private List<RuleName> necessaryConditions;
        /// <summary>
        /// Gets or sets the necessary conditions.
        /// </summary>
        /// <value>The necessary conditions.</value>
        public List<RuleName> NecessaryConditions
        {
            get { return necessaryConditions; }
            set { necessaryConditions = value; }
        }

        /// <summary>
        /// Is an alternative polarity for the same circuit
        /// </summary>
        private bool isAlternative;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is an alternative polarity.
        /// </summary>
        /// <value><c>true</c> if this instance is an alternative polarity; otherwise, <c>false</c>.</value>
        public bool IsAlternative
        {
            get { return isAlternative; }
            set { isAlternative = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolarityForSizing"/> class.
        /// </summary>
        public PolarityForSizing()
        {
            // The condition list is created here so SetRules and the collection filter can add to
            // it without a null check; an empty list means the arrangement has no conditions.
            necessaryConditions = new List<RuleName>();
            order = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolarityForSizing"/> class.
        /// </summary>
        /// <param name="interruptedPole">The interrupted pole.</param>
        /// <param name="detectedPoles">The detected poles.</param>
        /// <param name="neutralPhaseCsaRatio">The neutral phase CSA ratio.</param>
        /// <param name="isFuse">if set to <c>true</c> [is fuse].</param>
        public PolarityForSizing(int interruptedPole, int detectedPoles, NeutralPhaseRatioEnum neutralPhaseCsaRatio, bool isFuse)
        {
            necessaryConditions = new List<RuleName>();
            order = 0;
            Pole = new Polarity( interruptedPole,  detectedPoles,  neutralPhaseCsaRatio,  isFuse);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolarityForSizing"/> class.
        /// </summary>
        /// <param name="poles">The poles.</param>
        public PolarityForSizing(string poles)
        {
            necessaryConditions = new List<RuleName>();
            order = 0;
            Pole = new Polarity(poles);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PolarityForSizing"/> class.
        /// </summary>
        /// <param name="poles">The poles.</param>
        /// <param name="order">The order.</param>
        public PolarityForSizing(string poles, int order)
        {
            necessaryConditions = new List<RuleName>();
            // Order is taken as given; nothing here checks that it is positive or unique.
            this.order = order;
            Pole = new Polarity(poles);
        }

        /// <summary>
        /// Sets the rules.
        /// </summary>
        /// <param name="ruleArray">The rule array.</param>
        public void SetRules(string[] ruleArray)
        {
            foreach (var item in ruleArray)
            {
                // Enum.Parse is case-sensitive here and throws on a name that is not a RuleName
                // member, so one bad entry stops the whole call.
                RuleName ruleName = (RuleName)Enum.Parse(typeof(RuleName), item);
                // Duplicates are not removed; a rule listed twice is stored twice.
                NecessaryConditions.Add(ruleName);
            }            
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The local name hides the field of the same name, so pole.pole below reads the other
            // instance's field and this.pole reads this one's.
            PolarityForSizing pole = obj as PolarityForSizing;
            // Equality looks only at detected poles, interrupted poles and neutral ratio; Order,
            // IsAlternative and NecessaryConditions are ignored, and if either Pole is null this
            // throws.
            if (pole != null && 
               pole.pole.DetectedPoles == this.pole.DetectedPoles &&
               pole.pole.InterruptedPoles == this.pole.InterruptedPoles &&
               pole.pole.NeutralPhaseCsaRatio == this.pole.NeutralPhaseCsaRatio)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Returns the reference-based hash, so two instances that Equals calls equal usually
            // hash differently and will not match as keys in a hash set or dictionary.
            return base.GetHashCode();
        }
    }
}
