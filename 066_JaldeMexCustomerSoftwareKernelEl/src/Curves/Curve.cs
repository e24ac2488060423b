using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    [ Serializable ]
    public abstract class Curve : ICurve
    {
        /// <summary>
        /// Handlers are split into two lists so that only handlers whose target can be binary
        /// serialized travel with the curve; the other list is marked NonSerialized and is empty
        /// after deserialization.
        /// </summary>
        public event EventHandler<EventArgs> Changed
        {
            add
            {
                if (value == null) throw new ArgumentNullException("value");

                // A handler counts as serializable when its declaring type is serializable or it
                // is static, unless its method carries NotSerializedHandlerAttribute.
                if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
                {
                    // Binary serializable code has to be used only in a few hit classes
                    if (value.Method.GetCustomAttributes(typeof (NotSerializedHandlerAttribute), false).Length == 0)
                        _serializableChangedHandler += value;
                    else
                        _nonSerializableChangedHandler += value;
                }
                else
                {
                    _nonSerializableChangedHandler += value;
                }
            }
            remove
            {
                if (value == null) throw new ArgumentNullException("value");

                // Removal uses the same type, static and attribute test as add, so a handler is
                // removed from the list it was added to.
                if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) &&
                    value.Method.GetCustomAttributes(typeof (NotSerializedHandlerAttribute), false).Length == 0)
                    _serializableChangedHandler -= value;
                else
                    _nonSerializableChangedHandler -= value;
            }
        }

        /// <summary>
        /// Serializable handlers always run before non-serializable ones. Each delegate is copied
        /// to a local first, so an unsubscribe during the call cannot turn it null between the
        /// check and the invocation.
        /// </summary>
        protected virtual void ChangedOccured(EventArgs eventArgs)
        {            
            EventHandler<EventArgs> handler = _serializableChangedHandler;
            if (handler != null) handler(this, eventArgs);

            EventHandler<EventArgs> nonSerializableHandler = _nonSerializableChangedHandler;
            if (nonSerializableHandler != null) nonSerializableHandler(this, eventArgs);
        }

        [NonSerialized] private EventHandler<EventArgs> _nonSerializableChangedHandler;
        private EventHandler<EventArgs> _serializableChangedHandler;

        /// <summary>
        /// Generated subscribers are never serialized and must subscribe again after
        /// deserialization.
        /// </summary>
        [field : NonSerialized]
        public event EventHandler Generated;

        /// <summary>
        /// Point lists start empty rather than null, so the scaled accessors can run before
        /// Generate has filled them.
        /// </summary>
        protected Curve(IHasCurves owner)
        {
            lowPointCollectionItem = new List<Point>();
            highPointCollectionItem = new List<Point>();
            warnOnChangedValue = true;
            protectionFunctionSetting = new ProtectionFunctionSetting(owner);
        }

        private bool hasChangedValue;
        private List<Point> highPointCollectionItem;
        private List<Point> lowPointCollectionItem;
        private ProtectionFunctionSetting protectionFunctionSetting;
        private bool warnOnChangedValue;

        /// <summary>
        /// When false, changes are only recorded by OnChanged; Warn raises the pending notification
        /// once this is set back to true.
        /// </summary>
        public bool WarnOnChanged
        {
            get { return warnOnChangedValue; }
            set { warnOnChangedValue = value; }
        }

        /// <summary>
        /// This returns the live list, not a copy, so callers that modify it also change cached
        /// unscaled results.
        /// </summary>
        public List<Point> LowPointCollection
        {
            get { return lowPointCollectionItem; }
        }

        public List<Point> HighPointCollection
        {
            get { return highPointCollectionItem; }
        }

        public abstract double CalculateUpperIsd();

        public ProtectionFunctionSetting ProtectionFunctionSetting
        {
            get { return protectionFunctionSetting; }
        }

        public abstract void Generate();

        /// <summary>
        /// Successive changes made while warnings are off collapse into a single Changed event,
        /// raised later by Warn.
        /// </summary>
        protected void OnChanged()
        {
            if (warnOnChangedValue)
            {
                ChangedOccured(EventArgs.Empty);
                hasChangedValue = false;
            }
            else
                hasChangedValue = true;
        }

        /// <summary>
        /// This does nothing unless a change was recorded while WarnOnChanged was false. While
        /// warnings are still off it only records the change again.
        /// </summary>
        internal void Warn()
        {
            if (hasChangedValue)
                OnChanged();
        }

        protected void OnGenerated()
        {
            if (Generated != null)
                Generated(this, EventArgs.Empty);
        }

        /// <summary>
        /// This returns true as soon as any applicable setting offers more than one displayed
        /// value. A setting with a single allowed value cannot be adjusted, so it does not count.
        /// </summary>
        public virtual bool IsCurveSettingsAvailable()
        {
            bool result = false;

            if (
                ProtectionFunctionSetting.ThermalSettings.ILongThreshold.IsApplicable &&
                (ProtectionFunctionSetting.ThermalSettings.ILongThreshold.AllowedDisplayedValues.Count > 1)
                )
            {
                return true;
            }

            if (
                ProtectionFunctionSetting.ThermalSettings.TLongDelay.IsApplicable &&
                (ProtectionFunctionSetting.ThermalSettings.TLongDelay.AllowedDisplayedValues.Count > 1)
                )
            {
                return true;
            }

            if (
                ProtectionFunctionSetting.MagneticSettings.IShortThreshold.IsApplicable &&
                (ProtectionFunctionSetting.MagneticSettings.IShortThreshold.AllowedDisplayedValues.Count > 1)
                )
            {
                return true;
            }

            if (
                ProtectionFunctionSetting.MagneticSettings.TShortDelay.IsApplicable &&
                (ProtectionFunctionSetting.MagneticSettings.TShortDelay.AllowedDisplayedValues.Count > 1)
                )
            {
                return true;
            }

            if (
                ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.IsApplicable &&
                (ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.
                     AllowedDisplayedValues.Count >
                 1)
                )
            {
                return true;
            }

            if (
                ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.IsApplicable &&
                (ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.AllowedDisplayedValues.Count >
                 1)
                )
            {
                return true;
            }

            return result;
        }

        /// <summary>
        /// The scale cache is not serialized. After deserialization both scales are 0 and the
        /// cached list is null, so the first call always builds a new list.
        /// </summary>
        [NonSerialized] private double lowXScale;
        [NonSerialized] private double lowYScale;
        [NonSerialized] private List<Point> lowPointCollectionScaled;

        /// <summary>
        /// With unit scales the live list is cached and returned. Scaled copies are rebuilt on
        /// every call, so points replaced or added by Generate are always reflected.
        /// </summary>
        public List<Point> LowPointCollectionScaled(double xScale, double yScale)
        {
            // Exact double comparison is used, so 1.0 and 0.9999999 count as different scales and
            // cause a rebuild.
            if (xScale != lowXScale || yScale != lowYScale)
            {
                lowPointCollectionScaled = null;
                lowXScale = xScale;
                lowYScale = yScale;
            }
            else
            {
                if (lowPointCollectionScaled != null && lowPointCollectionScaled == LowPointCollection)
                {
                    return lowPointCollectionScaled;
                }
            }

            // With unit scales the live LowPointCollection itself is returned and cached. Changes
            // to it show through, and callers that change the result change the curve.
            if (lowXScale == 1 && lowYScale == 1)
            {
                lowPointCollectionScaled = LowPointCollection; // No scaling required
            }
            else
            {
                // Each point is multiplied component-wise. For example (10, 2) at scales (1000,
                // 0.5) becomes (10000, 1).
                lowPointCollectionScaled = new List<Point>(LowPointCollection.Count);
                for (int i = 0; i < LowPointCollection.Count; i++)
                {
                    lowPointCollectionScaled.Add(new Point((LowPointCollection[i].X * lowXScale),
                                                           (LowPointCollection[i].Y * lowYScale)));
                }
            }

            return lowPointCollectionScaled;
        }

        [NonSerialized] private double highXScale;
        [NonSerialized] private double highYScale;
        [NonSerialized] private List<Point> highPointCollectionScaled;
        /// <summary>
        /// This works the same way as LowPointCollectionScaled, with a separate cache, so the low
        /// and high lists can be scaled differently at the same time.
        /// </summary>
        public List<Point> HighPointCollectionScaled(double xScale, double yScale)
        {
            if (xScale != highXScale || yScale != highYScale)
            {
                highPointCollectionScaled = null;
                highXScale = xScale;
                highYScale = yScale;
            }
            else
            {
                if (highPointCollectionScaled != null && highPointCollectionScaled == HighPointCollection) return highPointCollectionScaled;
            }
            // With unit scales the live HighPointCollection itself is returned and cached, so
            // callers that change the result change the curve.
            if (highXScale == 1 && highYScale == 1)
            {
                highPointCollectionScaled = HighPointCollection; // No scaling required
            }
            else
            {
                highPointCollectionScaled = new List<Point>(HighPointCollection.Count);
                for (int i = 0; i < HighPointCollection.Count; i++)
                {
                    highPointCollectionScaled.Add(new Point((HighPointCollection[i].X * highXScale),
                                                            (HighPointCollection[i].Y * highYScale)));
                }
            }
            return highPointCollectionScaled;
        }

        public MVRelayProtectionFunctionSetting MVRelayProtectionFunctionSetting
        {
            get { return null; }
        }
    }
}
