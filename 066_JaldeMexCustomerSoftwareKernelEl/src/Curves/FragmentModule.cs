using System;
using JaldeMex.CustomerSoftware;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Defines a Fragment Module.
    /// a FragmentModule is a class managing the coniguration and the geometrical representation of a fragment
    /// Fragment Module values are used by Fragment class to plot the fragment.
    /// </summary>
    [Serializable]
    public class FragmentModule : IFragmentModuleLabel
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FragmentModule"/> class.
        /// </summary>
        public FragmentModule()
        {
            this.parameterCollectionItem = new ParameterCollection();
            // Parameters added to the module are mirrored into the owning fragment, so Fragment
            // must be set before any parameter is added, or the handler throws.
            this.parameterCollectionItem.CollectionChanged += new NotifyCollectionChangedEventHandler(ParameterCollection_CollectionChanged);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FragmentModule"/> class.
        /// </summary>
        /// <param name="equationType">Type of the equation.</param>
        /// <param name="args">The args.</param>
        public FragmentModule(string equationType, params object[] args) : this()
        {
            // The equation is created by type name and linked back to this module. The Equation
            // setter keeps the same back-link and throws on null.
            this.equationItem = Equation.CreateInstance(equationType, args);
            this.equationItem.Module = this;
            this.equationItem.Label = equationType;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        public string Label
        {
            get { return this.labelValue; }
            set { this.labelValue = value; }
        }

        /// <summary>
        /// Gets or sets the fragment.
        /// </summary>
        /// <value>The fragment.</value>
        public ElectronicFragment Fragment
        {
            get { return this.fragmentItem; }
            set { this.fragmentItem = value; }
        }
        /// <summary>
        /// Gets or sets the equation.
        /// </summary>
        /// <value>The equation.</value>
        public Equation Equation
        {
            get { return this.equationItem; }
            set
            {
                this.equationItem = value;
                value.Module = this;
            }
        }

        /// <summary>
        /// Gets the parameter collection.
        /// </summary>
        /// <value>The parameter collection.</value>
        public ParameterCollection ParameterCollection
        {
            get { return this.parameterCollectionItem; }
        }

        /// <summary>
        /// Gets or sets the threshold wrap.
        /// </summary>
        /// <value>The threshold wrap.</value>
        public Wrap ThresholdWrap
        {
            get { return this.thresholdWrapItem; }
            set { this.thresholdWrapItem = value; }
        }

        /// <summary>
        /// Gets the temporization wrap.
        /// </summary>
        /// <value>The temporization wrap.</value>
        public Wrap TemporizationWrap
        {
            get
            {
                // With no T parameter or no T wrap, a RelativeTolerance wrap built from 1 and 1 is
                // used; it is recreated on every get.
                if (tParameterItem == null || tParameterItem.Wrap == null)
                {
                    return Wrap.CreateInstance("RelativeTolerance", 1, 1);
                }

                return tParameterItem.Wrap;
            }
        }
        #endregion Properties

        #region Protected Event Handler Methods

        /// <summary>
        /// Handles the CollectionChanged event of the ParameterCollection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void ParameterCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.mirroredParameters == null)
            {
                this.mirroredParameters = new List<Parameter>();
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    this.RemoveMirroredParameters(new List<Parameter>(this.mirroredParameters));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.RemoveMirroredParameters(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.RemoveMirroredParameters(e.OldItems);
                    goto case NotifyCollectionChangedAction.Add;
                case NotifyCollectionChangedAction.Add:
                    foreach (Parameter parameter in e.NewItems)
                    {
                        this.fragmentItem.ParameterCollection.Add(parameter);
                        this.mirroredParameters.Add(parameter);
                        // The last T parameter added wins as the source of the time wrap. Removals
                        // are ignored, so the reference is kept even after the parameter is
                        // removed.
                        if (parameter.Symbol == ParameterSymbol.T)
                        {
                            this.tParameterItem = parameter;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        private void RemoveMirroredParameters(IList parameters)
        {
            foreach (Parameter parameter in parameters)
            {
                this.fragmentItem.ParameterCollection.Remove(parameter);
                this.mirroredParameters.Remove(parameter);
            }
        }
        #endregion Protected Event Handler Methods

        #region Internal Methods
        internal double GetTimeDelay(double x)
        {
            return Equation.GetTimeDelay(x);
        }

        internal double GetLowTimeDelay(double x)
        {
            // The fragment's nominal delay is passed through the time tolerance wrap; it does not
            // call the module's own equation directly.
            return this.TemporizationWrap.GetLowValue(this.fragmentItem.GetTimeDelay(x));
        }

        internal double GetHighTimeDelay(double x)
        {
            return this.TemporizationWrap.GetHighValue(this.fragmentItem.GetTimeDelay(x));
        }
        #endregion Internal Methods

        #region Private Fields
        private Equation equationItem;
        private ElectronicFragment fragmentItem;
        private string labelValue;
        private ParameterCollection parameterCollectionItem;
        private Wrap thresholdWrapItem;
        private Parameter tParameterItem; // To keep reference to T parameter
        [NonSerialized]
        private List<Parameter> mirroredParameters;
        #endregion Private Fields
    }
}
