/*
 * Pairs a downstream and an upstream Rcd solution with their network components. It keeps corner
 * points for drawing each device's curve and derives the couple's selectivity state once, at
 * construction. The constructor builds the points, subscribes to each device's RcdCurve.Changed,
 * then sets the state from the downstream device's own Selectivity. A later curve change rebuilds
 * the points and raises RcdCoupleChanged but leaves the state as it was; setting Selectivity also
 * raises the event. Handlers are kept in two delegate fields, split by whether they may be
 * serialized.
 */
using System;
using System.Windows;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
    public class RcdCouple
    {
        /// <summary>
        /// Starts as NonApplicable and stays so when there is no downstream device.
        /// </summary>
        private SelectivityStates selectivity = SelectivityStates.NonApplicable;
        private ElectricalNetworkComponent downStreamElectricalComponent;
        private ElectricalNetworkComponent upStreamElectricalComponent;
        private RcdSolution downStreamRcd;
        private RcdSolution upStreamRcd;

        private RcdFunctionSetting downStreamRcdFunctionSettings;
        private RcdFunctionSetting upStreamRcdFunctionSettings;

        #region event
        /// <summary>
        /// Holds handlers that fail the serializable-or-static test or carry
        /// NotSerializedHandlerAttribute; the attribute on this field keeps them out of
        /// serialization.
        /// </summary>
        [NonSerialized()]
        private EventHandler<EventArgs> _nonSerializableRcdCoupleChangedHandler;
        /// <summary>
        /// Holds handlers declared on a serializable type, or static ones, that lack
        /// NotSerializedHandlerAttribute.
        /// </summary>
        private EventHandler<EventArgs> _serializableRcdCoupleChangedHandler;

        public event EventHandler<EventArgs> RcdCoupleChanged
        {
            add
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The attribute is checked only for handlers that pass the serializable-or-static
                // test; all others go straight to the non-serializable field.
                if ((value.Method.DeclaringType.IsSerializable) || (value.Method.IsStatic))
                {
                    if (value.Method.GetCustomAttributes(typeof(ElectricalResources.NotSerializedHandlerAttribute), false).Length == 0)
                    {
                        _serializableRcdCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Combine(_serializableRcdCoupleChangedHandler, value);
                        return;
                    }
                }
                this._nonSerializableRcdCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Combine(this._nonSerializableRcdCoupleChangedHandler, value);
            }
            remove
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Removal applies the same test as add, so a handler is removed from the field it
                // was added to.
                if (((value.Method.DeclaringType.IsSerializable) || (value.Method.IsStatic))
                    && (value.Method.GetCustomAttributes(typeof(ElectricalResources.NotSerializedHandlerAttribute), false).Length == 0))
                {
                    this._serializableRcdCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Remove(this._serializableRcdCoupleChangedHandler, value);
                    return;
                }
                this._nonSerializableRcdCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Remove(this._nonSerializableRcdCoupleChangedHandler, value);
            }
        }

        /// <summary>
        /// Non-serializable handlers run first, then serializable ones; each field is copied to a
        /// local before its null check.
        /// </summary>
        protected virtual void RcdCoupleChangedOccured(EventArgs eventArgs)
        {

            EventHandler<EventArgs> nonSerializableHandler = this._nonSerializableRcdCoupleChangedHandler;
            if (nonSerializableHandler != null)
            {
                nonSerializableHandler(this, eventArgs);
            }

            EventHandler<EventArgs> handler = this._serializableRcdCoupleChangedHandler;
            if (handler != null)
            {
                handler(this, eventArgs);
            }
        }

        #endregion

        #region Public Accessors
        public String RcdCurveTitle { get; set; }
        public String RcdSelectivityStatus { get; set; }

        public Point DownStreamRcdCurveLeftTop { get; set; }
        public Point DownStreamRcdCurveLeftBottom { get; set; }
        public Point DownStreamRcdCurveRightBottom { get; set; }

        public Point UpStreamRcdCurveLeftTop { get; set; }
        public Point UpStreamRcdCurveLeftBottom { get; set; }
        public Point UpStreamRcdCurveRightBottom { get; set; }

        /// <summary>
        /// Either device may be null. Points are built before the change subscriptions, and the
        /// state is written to the field directly, so construction raises no RcdCoupleChanged.
        /// </summary>
        public RcdCouple(RcdSolution downStreamRcd, RcdSolution upStreamRcd, ElectricalNetworkComponent downStreamElectricalComponent, ElectricalNetworkComponent upStreamElectricalComponent)
        {
            this.downStreamRcd = downStreamRcd;
            this.upStreamRcd = upStreamRcd;
            this.downStreamElectricalComponent = downStreamElectricalComponent;
            this.upStreamElectricalComponent = upStreamElectricalComponent;
            generateCurves();
            if ((this.downStreamRcd != null) && (this.downStreamRcd.RcdCurve != null))
            {
                this.downStreamRcd.RcdCurve.Changed += RcdCurve_Changed;
            }
            if ((this.upStreamRcd != null) && (this.upStreamRcd.RcdCurve != null))
            {
                this.upStreamRcd.RcdCurve.Changed += RcdCurve_Changed;
            }
            updateCoupleSelectivityState();
        }

        /// <summary>
        /// Runs when either device's curve changes; it does not recompute Selectivity.
        /// </summary>
        void RcdCurve_Changed(object sender, EventArgs e)
        {
            generateCurves();
            RcdCoupleChangedOccured(new EventArgs());
        }

        /// <summary>
        /// Each side with an RcdCurve gets three points: top-left at (Sensivity, 100), bottom-left
        /// at (Sensivity, BreakTime) and bottom-right at (1000, BreakTime). A Sensivity of 30 and
        /// BreakTime of 0.04 give (30, 100), (30, 0.04) and (1000, 0.04). A side without a curve
        /// keeps its previous points and function settings.
        /// </summary>
        private void generateCurves()
        {
            if (this.upStreamRcd != null && upStreamRcd.RcdCurve != null)
            {
                //Generation of Upstream Curves               
                Point upLeftTop = new Point();
                Point upLeftBottom = new Point();
                Point upRightBottom = new Point();
                
                //Upstream Points
                upLeftTop.X = upLeftBottom.X = upStreamRcd.Sensivity;
                upLeftTop.Y = 100;
                upLeftBottom.Y = upRightBottom.Y = upStreamRcd.BreakTime;
                upRightBottom.X = 1000;
                this.UpStreamRcdCurveLeftTop = upLeftTop;
                this.UpStreamRcdCurveLeftBottom = upLeftBottom;
                this.UpStreamRcdCurveRightBottom = upRightBottom;
                // Taken from the curve here, so the function settings refresh on every curve
                // change.
                upStreamRcdFunctionSettings = upStreamRcd.RcdCurve.RcdFunctionSetting;
            }
            if ((this.downStreamRcd != null) && (this.downStreamRcd.RcdCurve != null))
            {
                //Generation of Downstream Curves               
                Point downLeftTop = new Point();
                Point downLeftBottom = new Point();
                Point downRightBottom = new Point();
                
                //Downstream Points
                downLeftTop.X = downLeftBottom.X = downStreamRcd.Sensivity;
                downLeftTop.Y = 100;
                downLeftBottom.Y = downRightBottom.Y = downStreamRcd.BreakTime;
                downRightBottom.X = 1000;
                this.DownStreamRcdCurveLeftTop = downLeftTop;
                this.DownStreamRcdCurveLeftBottom = downLeftBottom;
                this.DownStreamRcdCurveRightBottom = downRightBottom;
                downStreamRcdFunctionSettings = downStreamRcd.RcdCurve.RcdFunctionSetting;
            }
        }

        public SelectivityStates Selectivity
        {
            get
            {
                return this.selectivity;
            }
            // Raises RcdCoupleChanged on every set, even when the value is unchanged.
            set
            {
                this.selectivity = value;
                this.RcdCoupleChangedOccured(new EventArgs());
            }
        }

        public RcdSolution DownStreamRcd
        {
            get
            {
                return this.downStreamRcd;
            }
        }

        public RcdSolution UpStreamRcd
        {
            get
            {
                return this.upStreamRcd;
            }
        }
        /// <summary>
        /// Null until generateCurves sees a downstream device with an RcdCurve.
        /// </summary>
        public RcdFunctionSetting DownStreamRcdFunctionSettings
        {
            get
            {
                return this.downStreamRcdFunctionSettings;
            }
        }
        public RcdFunctionSetting UpStreamRcdFunctionSettings
        {
            get
            {
                return this.upStreamRcdFunctionSettings;
            }
        }

        public ElectricalNetworkComponent DownStreamElectricalComponent
        {
            get
            {
                return this.downStreamElectricalComponent;
            }
        }

        public ElectricalNetworkComponent UpStreamElectricalComponent
        {
            get
            {
                return this.upStreamElectricalComponent;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// With no downstream device the field keeps its current value. With both devices the state
        /// comes from the downstream device's Selectivity via ConvertSelectivityEnum, which throws
        /// for an unmapped value. A downstream device alone gives NonApplicable.
        /// </summary>
        private SelectivityStates updateCoupleSelectivityState()
        {
            if (DownStreamRcd == null)
            {
                return selectivity;
            }

            if (DownStreamRcd != null && UpStreamRcd != null)
            {
                selectivity = ConvertSelectivityEnum(this.DownStreamRcd.Selectivity);
            }
            else if (UpStreamRcd == null)
            {
                selectivity = SelectivityStates.NonApplicable;
            }

            return selectivity;
        }

        /// <summary>
        /// Maps each name, and the one RcdSolution's checks give for it (FULL_SELECTIVITY …), to its
        /// state; any other value throws ArgumentOutOfRangeException.
        /// </summary>
        public static SelectivityStates ConvertSelectivityEnum(RcdSelectivity rcdSelectivity)
        {
            switch (rcdSelectivity)
            {
                case RcdSelectivity.Limited:
                case RcdSelectivity.PARTIAL_SELECTIVITY:
                    return SelectivityStates.Limited;
                case RcdSelectivity.Total:
                case RcdSelectivity.FULL_SELECTIVITY:
                    return SelectivityStates.Total;
                case RcdSelectivity.None:
                case RcdSelectivity.NOT_SELECTIV:
                    return SelectivityStates.None;
                case RcdSelectivity.NonApplicable:
                case RcdSelectivity.NOT_INIT:
                    return SelectivityStates.NonApplicable;
                default:
                    throw new ArgumentOutOfRangeException("rcdSelectivity");
            }
        }

        #endregion
    }
}
