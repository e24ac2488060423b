/*
 * Models a pair of protective devices, one downstream and one upstream, and decides how well the
 * downstream device trips before the upstream one (selectivity), along with a thermal check of a
 * protected cable's conductors against the downstream device's curve. Constructors gather tripping
 * curves, short-circuit currents and settings, either from two curve holders or from calculated
 * network components for one exploitation mode. GenerateCurves then builds log-scale geometries
 * and point lists, and updateCoupleSelectivityState intersects them, consulting the selectivity
 * database when the geometric answer is unreliable. Curve Changed events rerun this chain and
 * raise ProtectionCoupleChanged. Clear must be called to unsubscribe those curve events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using System.Windows.Media;
using System.Windows;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using Point = System.Windows.Point;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
	public class ProtectionCouple
	{
		/// <summary>
		/// Set only by the constructor that takes withoutSettingChange; nothing shown in this class
		/// reads it.
		/// </summary>
		protected bool withoutSettingChange = false;
		/// <summary>
		/// Voltage passed to the selectivity database lookup when no upstream network protection
		/// exists; NaN until a constructor forcing a voltage sets it.
		/// </summary>
		protected double dhruvasVoltage = Double.NaN;

		/// <summary>
		/// Key used in every exploitation dictionary lookup; stays Guid.Empty for couples built
		/// only from curves.
		/// </summary>
		private Guid exploitationMode = Guid.Empty;
		private CalculationComponent downStreamProtection;
		private CalculationComponent upStreamProtection;
		private CalculationCable protectedCalculationCable;
		/// <summary>
		/// Holders of the two curves; the downstream one supplies
		/// CurveUsedForDownDiscriminationDevice and the upstream one supplies
		/// CurveUsedForUpDiscriminationDevice.
		/// </summary>
		protected IHasCurves downStreamHasCurves;
		protected IHasCurves upStreamHasCurves;
		private PathGeometry downStreamGeometryCurve;
		private PathGeometry upStreamGeometryCurve;
		/// <summary>
		/// Decides whether the upstream curve is scaled by LVToMVScaleFactor and whether the extra
		/// X- and Y-scaled upstream geometries are built and checked.
		/// </summary>
		protected LVToMVCoupleInformation lvToMVCoupleInformation;
		/// <summary>
		/// Upstream geometries rebuilt by GenerateCurves with an extra Y or X scale; they are
		/// filled only for LV-to-MV couples and are otherwise left as empty geometries.
		/// </summary>
		protected PathGeometry upStreamGeometryMVCurveYScaled;
		protected PathGeometry upStreamGeometryMVCurveXScaled;
		private ProtectionFunctionSetting downStreamProtectionFunctionSettings;
		private ProtectionFunctionSetting upStreamProtectionFunctionSettings;
		private MVRelayProtectionFunctionSetting downStreamMVRelayProtectionFunctionSettings;
		private MVRelayProtectionFunctionSetting upStreamMVRelayProtectionFunctionSettings;
		/// <summary>
		/// These four lists keep the same instances for the object's lifetime: LoadCurveToPointList
		/// clears and refills them, so references handed out by the public properties see every
		/// regeneration.
		/// </summary>
		private List<Point> upstreamHightPoints = new List<Point>();
		private List<Point> upstreamLowPoints = new List<Point>();
		private List<Point> downstreamHightPoints = new List<Point>();
		private List<Point> downstreamLowPoints = new List<Point>();
		private CableThermalSettings cableThermalSettings = null;

		/// <summary>
		/// private field for storing the points for rendering the Phase conductor Curve
		/// </summary>
		private List<Point> protectedPhaseCableCurve = null;
		/// <summary>
		/// private field for storing the points for rendering the Neutral conductor Curve
		/// </summary>
		private List<Point> protectedNeutralCableCurve = null;
		/// <summary>
		/// private field for storing the points for rendering the Protection Earth conductor Curve
		/// </summary>
		private List<Point> protectedPECableCurve = null;
		/// <summary>
		/// private field for storing the points for rendering the Protection Earth Neutral conductor Curve
		/// </summary>
		private List<Point> protectedPENCableCurve = null;

		/// <summary>
		/// Left at 0 by the network constructor when the upstream connection has no short-circuit
		/// values, and set to positive infinity by the curve-only constructors that take no
		/// current.
		/// </summary>
		private double maxShortCircuitCurrent;
		private double ik3maxShortCircuit;
		private double ik2maxShortCircuit;
        private double ik1maxShortCircuit;
        private double ik1minShortCircuit;
        private double ik2minShortCircuit;
		private double ifShortCircuit;
		private double if2minShortCircuit;
        private double ik1LvMinShortCircuit;
		private double sizingCurrent;
		private double izRealConditions;
		/// <summary>
		/// Current in the same unit as the curves' X axis from which the curves stop being
		/// selective; positive infinity means no limit and Double.MinValue means no selectivity at
		/// all.
		/// </summary>
		private double selectivityLimit;
	    /// <summary>
	    /// Copied from the database lookup's default-trip-unit flag at the end of each selectivity
	    /// update.
	    /// </summary>
	    private bool _isSelectivityLimitEnhancedByFiliation;
		/// <summary>
		/// Log-space extents of both curves combined; convertPointToNonInfinitPoint uses them to
		/// replace infinite coordinates, so GenerateCurves must set them before filling the point
		/// lists.
		/// </summary>
		private GeometryLimits coupleSquaredLogGeometryLimits;
		/// <summary>
		/// Localization source for ReadLocalizedShortLabel, set once in the base private
		/// constructor.
		/// </summary>
		private AbstractAssemblyResources resources;

		public string ProtectionCurveTitle { get; set; }
		public string CableCurveTitle { get; set; }
		public string SelectivityStatus { get; set; }
		public double ProtectionIb { get; set; }
		public string ProtectionIkMaxName { get; set; }
		public double ProtectionIkMax { get; set; }
		public string ProtectionIkminName { get; set; }
		public double ProtectionIkmin { get; set; }
		public string ProtectionIfName { get; set; }
		public double ProtectionIf { get; set; }
        public double ProtectionIkLVmin { get; set; }
        public string ProtectionIkLVminName { get; set; }
        /// <summary>
        /// Reset to true at the start of each selectivity update and set to false only when the
        /// database returns negative infinity and the limit falls back to a threshold.
        /// </summary>
        public bool IsSelectivityFoundInDb { get; set; }

		/// <summary>
		/// Handlers are split into two fields so that only handlers whose declaring type is
		/// serializable, or which are static, go to the field without the NonSerialized attribute.
		/// </summary>
		[NonSerialized]
		private EventHandler<EventArgs> _nonSerializableProtectionCoupleChangedHandler;
		private EventHandler<EventArgs> _serializableProtectionCoupleChangedHandler;

		/// <summary>
		/// Custom accessors route each handler to one of the two fields; a null handler throws
		/// ArgumentNullException in both add and remove.
		/// </summary>
		public event EventHandler<EventArgs> ProtectionCoupleChanged
		{
			add
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				// A handler goes to the serializable field only when its method is static or
				// declared on a serializable type, and it also lacks
				// NotSerializedHandlerAttribute; every other handler falls through to the
				// non-serializable field.
				if (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic)
				{
					if (value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
					{
						_serializableProtectionCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Combine(_serializableProtectionCoupleChangedHandler, value);
						return;
					}
				}
				// Reached for instance methods of non-serializable types and for any method marked
				// NotSerializedHandlerAttribute.
				_nonSerializableProtectionCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Combine(_nonSerializableProtectionCoupleChangedHandler, value);
			}
			remove
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				// Applies the same test as add, so a handler is removed from the same field it was
				// added to.
				if ((value.Method.DeclaringType.IsSerializable || value.Method.IsStatic) && value.Method.GetCustomAttributes(typeof(NotSerializedHandlerAttribute), false).Length == 0)
				{
					_serializableProtectionCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Remove(_serializableProtectionCoupleChangedHandler, value);
				}
				else
				{
					_nonSerializableProtectionCoupleChangedHandler = (EventHandler<EventArgs>)Delegate.Remove(_nonSerializableProtectionCoupleChangedHandler, value);
				}
			}
		}

		/// <summary>
		/// Raises the event by invoking non-serializable handlers first and then serializable ones;
		/// each field is copied to a local first so a concurrent removal cannot null it between the
		/// check and the call.
		/// </summary>
		protected virtual void ProtectionCoupleChangedOccured(EventArgs eventArgs)
		{
			EventHandler<EventArgs> nonSerializableProtectionCoupleChangedHandler = _nonSerializableProtectionCoupleChangedHandler;
			if (nonSerializableProtectionCoupleChangedHandler != null)
			{
				nonSerializableProtectionCoupleChangedHandler(this, eventArgs);
			}
			EventHandler<EventArgs> serializableProtectionCoupleChangedHandler = _serializableProtectionCoupleChangedHandler;
			if (serializableProtectionCoupleChangedHandler != null)
			{
				serializableProtectionCoupleChangedHandler(this, eventArgs);
			}
		}

		/// <summary>
		/// The selectivity state
		/// </summary>
		private SelectivityStates selectivity = SelectivityStates.NonApplicable;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProtectionCouple"/> class.
		/// </summary>
		private ProtectionCouple(SelectivityStates initialSelectivityStates, LVToMVCoupleInformation lvToMVCoupleInformation)
		{
			// Base of every constructor chain: resources and the LV-to-MV information are always
			// set here, so later code can read lvToMVCoupleInformation without a null check as
			// long as callers pass one.
			dhruvasVoltage = Double.NaN;
			selectivity = initialSelectivityStates;
			resources = ElectricalEquipmentResources.Instance;
			this.lvToMVCoupleInformation = lvToMVCoupleInformation;
		}

		/// <summary>
		/// Used by the curve-only constructor without a current: a non-LV-to-MV couple with scale
		/// factor 1 and an infinite maximum short-circuit current, so the geometric check alone can
		/// never report Limited because of the current.
		/// </summary>
		private ProtectionCouple(double forcedVoltage)
			: this(SelectivityStates.NonApplicable, new LVToMVCoupleInformation { IsLVToMVCouple = false, LVToMVScaleFactor = 1 })
		{
			this.dhruvasVoltage = forcedVoltage;
			this.maxShortCircuitCurrent = Double.PositiveInfinity;
		}

		/// <summary>
		/// Like the previous constructor, but with a caller-given maximum short-circuit current and
		/// the predefined NotLVToMV information.
		/// </summary>
		private ProtectionCouple(double forcedVoltage, double forcedMaxShortCircuitCurrent)
			: this(SelectivityStates.NonApplicable, LVToMVCoupleInformation.NotLVToMV)
		{
			this.dhruvasVoltage = forcedVoltage;
			this.maxShortCircuitCurrent = forcedMaxShortCircuitCurrent;
		}

		/// <summary>
		/// Builds a couple from two curve holders only; no network protections are stored, so
		/// IsApplicable is false for such a couple.
		/// </summary>
		public ProtectionCouple(IHasCurves downStreamHasCurves, IHasCurves upStreamHasCurves, int dhruvasVoltage)
			: this(dhruvasVoltage)
		{
			this.Initialize(downStreamHasCurves, upStreamHasCurves);
		}

		/// <summary>
		/// The LV-to-MV information is replaced before Initialize so that the curve geometries are
		/// generated with its scale factors. The hto argument is not read.
		/// </summary>
		public ProtectionCouple(IHasCurves downStreamHasCurves, IHasCurves upStreamHasCurves, int dhruvasVoltage, LVToMVCoupleInformation lvtoMvCoupleInformation, bool hto)
			: this(dhruvasVoltage)
		{
			this.lvToMVCoupleInformation = lvtoMvCoupleInformation;
			this.Initialize(downStreamHasCurves, upStreamHasCurves);
			if (lvtoMvCoupleInformation.IsLVToMVCouple)
			{
				// The setting reads below dereference both curves without the null test Initialize
				// makes, so callers must supply holders whose curves are set.
				this.upStreamMVRelayProtectionFunctionSettings = upStreamHasCurves.CurveUsedForUpDiscriminationDevice.MVRelayProtectionFunctionSetting;
			}
			this.upStreamProtectionFunctionSettings = upStreamHasCurves.CurveUsedForUpDiscriminationDevice.ProtectionFunctionSetting;
			this.downStreamProtectionFunctionSettings = downStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting;
		}

		public ProtectionCouple(IHasCurves downStreamHasCurves, IHasCurves upStreamHasCurves, int dhruvasVoltage, LVToMVCoupleInformation lvtoMvCoupleInformation, bool withoutSettingChange ,bool hto)
			: this(dhruvasVoltage)
		{
			// Stored before Initialize so that any selectivity update run from it already sees the
			// flag.
			this.withoutSettingChange = withoutSettingChange;
			this.lvToMVCoupleInformation = lvtoMvCoupleInformation;
			this.Initialize(downStreamHasCurves, upStreamHasCurves);
			if (lvtoMvCoupleInformation.IsLVToMVCouple)
			{
				this.upStreamMVRelayProtectionFunctionSettings = upStreamHasCurves.CurveUsedForUpDiscriminationDevice.MVRelayProtectionFunctionSetting;
			}
			this.upStreamProtectionFunctionSettings = upStreamHasCurves.CurveUsedForUpDiscriminationDevice.ProtectionFunctionSetting;
			this.downStreamProtectionFunctionSettings = downStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ProtectionCouple"/> class.
		/// </summary>
		public ProtectionCouple(IHasCurves downStreamHasCurves, IHasCurves upStreamHasCurves, int dhruvasVoltage, double maxShortCircuitCurrent)
			: this(dhruvasVoltage, maxShortCircuitCurrent)
		{
			// Initialize builds the geometries and computes selectivity against the forced maximum
			// short-circuit current.
			this.Initialize(downStreamHasCurves, upStreamHasCurves);
		}

		/// <summary>
		/// Does nothing unless both holders and both of their discrimination curves exist, so a
		/// couple missing either curve keeps null geometries and its constructor-given selectivity.
		/// </summary>
		private void Initialize(IHasCurves downStreamHasCurves, IHasCurves upStreamHasCurves)
		{
			if (downStreamHasCurves != null && downStreamHasCurves.CurveUsedForDownDiscriminationDevice != null && upStreamHasCurves != null && upStreamHasCurves.CurveUsedForUpDiscriminationDevice != null)
			{
				this.downStreamHasCurves = downStreamHasCurves;
				this.upStreamHasCurves = upStreamHasCurves;
				upStreamGeometryCurve = new PathGeometry();
				downStreamGeometryCurve = new PathGeometry();
				// These geometries are replaced straight away by GenerateCurves, which also builds
				// the point lists and the combined limits the selectivity update needs.
				CurveTools.LoadGeometry(upStreamGeometryCurve, upStreamHasCurves.CurveUsedForUpDiscriminationDevice, this.lvToMVCoupleInformation.LVToMVScaleFactor, 1, 1, true);
				CurveTools.LoadGeometry(downStreamGeometryCurve, downStreamHasCurves.CurveUsedForDownDiscriminationDevice, this.lvToMVCoupleInformation.LVToMVScaleFactor, 1, 1, true);
				GenerateCurves(upStreamHasCurves.CurveUsedForUpDiscriminationDevice, downStreamHasCurves.CurveUsedForDownDiscriminationDevice);
				// Runs after GenerateCurves because it intersects the freshly built geometries.
				updateCoupleSelectivityState();
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ProtectionCouple"/> class.
		/// </summary>
		public ProtectionCouple(Guid exploitationMode, CalculationComponent downStreamProtection, CalculationCable calculationCable, CalculationBts calculationBts, CalculationComponent upStreamProtection, SelectivityStates initialSelectivityStates, LVToMVCoupleInformation lvToMVCoupleInformation)
			: this(initialSelectivityStates, lvToMVCoupleInformation)
		{
			// Builds a couple from calculated network components. Short-circuit currents come from
			// connections for this exploitation mode, curves come from each component's current
			// solution, and both curves are subscribed to so that setting changes recompute
			// selectivity.
			this.downStreamProtection = downStreamProtection;
			this.upStreamProtection = upStreamProtection;
			this.exploitationMode = exploitationMode;
			this.protectedCalculationCable = calculationCable;
			// The iLrDisplayed and Math.Max results in these branches are not stored; only the
			// curve holder taken from the current solution affects the couple.
			if (upStreamProtection != null)
			{
				this.upStreamHasCurves = upStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as IHasCurves;
				NetCircuitBreaker upStreamProtectionAsNetCircuitBreaker = upStreamProtection.DesignElectricalNetworkComponent as NetCircuitBreaker;
				if (upStreamProtectionAsNetCircuitBreaker != null)
				{
					double iLrDisplayed = (upStreamProtectionAsNetCircuitBreaker.DisplayedResult as CircuitBreakerDisplayResult).ILr.Value;
				}
				else
				{
					Math.Max(upStreamProtection.DesignElectricalNetworkComponent.CurrentMaxDemand, upStreamProtection.DesignElectricalNetworkComponent.CurrentMaxSource);
				}
			}

			if (downStreamProtection != null)
			{
				this.downStreamHasCurves = downStreamProtection.DesignElectricalNetworkComponent.CurrentSolution as IHasCurves;
				NetCircuitBreaker downNetCircuitBreaker = downStreamProtection.DesignElectricalNetworkComponent as NetCircuitBreaker;
				if (downNetCircuitBreaker != null)
				{
					double iLrDisplayed = (downNetCircuitBreaker.DisplayedResult as CircuitBreakerDisplayResult).ILr.Value;
				}
				else
				{
					Math.Max(downStreamProtection.DesignElectricalNetworkComponent.CurrentMaxDemand, downStreamProtection.DesignElectricalNetworkComponent.CurrentMaxSource);
				}
			}

			// Mutualisation is turned into plain NonApplicable here, so the later exclusion test
			// no longer matches it and such a couple is recomputed like any other.
			if (initialSelectivityStates == SelectivityStates.NonApplicableForMutualisation)
			{
				selectivity = SelectivityStates.NonApplicable;
			}

			// Everything in this block needs downStreamProtection to be non-null, which holds
			// because downStreamHasCurves is only assigned from it above.
			if (this.downStreamHasCurves != null && this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice != null)
			{
				this.downStreamProtectionFunctionSettings = this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting;
				this.downStreamMVRelayProtectionFunctionSettings = this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice.MVRelayProtectionFunctionSetting;
				// Subscription that Clear removes; without Clear the curve keeps this couple alive
				// and keeps calling it.
				this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice.Changed += TrippingCurve_Changed;

				// Maximum currents are read at the downstream protection's supply side, meaning
				// the first upstream connection, while minimum currents are read further down.
				CalculationConnexion upStreamConnection = downStreamProtection.UpstreamConnectionDictionary.FirstValue;
				CalculationConnexion downStreamConnection = null;
				// For the cable or busbar trunking, the first downstream connection is preferred
				// and DownCalculationConnexion is the fallback when the dictionary yields none.
				if (calculationCable != null)
				{
					downStreamConnection = calculationCable.DownstreamConnectionDictionary.FirstValue;
					if (downStreamConnection == null)
					{
						downStreamConnection = calculationCable.DownCalculationConnexion;
					}
				}
				else if (calculationBts != null)
				{
					downStreamConnection = calculationBts.DownstreamConnectionDictionary.FirstValue;
					if (downStreamConnection == null)
					{
						downStreamConnection = calculationBts.DownCalculationConnexion;
					}
				}

				if (upStreamConnection != null && upStreamConnection.ExploitationCalculationConnexionDictionary.ContainsKey(this.exploitationMode))
				{
					ExploitationCalculationConnexion exploitationCalculationConnexion = upStreamConnection.ExploitationCalculationConnexionDictionary[this.exploitationMode];
					if (exploitationCalculationConnexion.ShortCircuitSetValue != null)
					{
						// If ShortCircuitSetValue is null, these fields keep their default of 0,
						// which makes CheckIntersection report Total for any overlap.
						this.maxShortCircuitCurrent = exploitationCalculationConnexion.ShortCircuitSetValue.MaxShortCircuitCurrent;
						this.ik1maxShortCircuit = exploitationCalculationConnexion.ShortCircuitSetValue.Ik1Max;
						this.ik3maxShortCircuit = exploitationCalculationConnexion.ShortCircuitSetValue.Ik3Max;
						this.ik2maxShortCircuit = exploitationCalculationConnexion.ShortCircuitSetValue.Ik2Max;
					}
					// When neither side of the protection is the given cable or busbar trunking,
					// the minimum currents come from the protection's own downstream connection.
					// Otherwise they come from the end of the cable or trunking chosen above.
					if (downStreamProtection.UpstreamConnectionDictionary != null && downStreamProtection.UpstreamConnectionDictionary.FirstValue != null
						&& downStreamProtection.DownstreamConnectionDictionary != null && downStreamProtection.DownstreamConnectionDictionary.FirstValue != null
						&& downStreamProtection.UpstreamConnectionDictionary.FirstValue.UpstreamConnectedComponent != calculationCable && downStreamProtection.DownstreamConnectionDictionary.FirstValue.DownstreamConnectedComponent != calculationCable
						&& downStreamProtection.UpstreamConnectionDictionary.FirstValue.UpstreamConnectedComponent != calculationBts && downStreamProtection.DownstreamConnectionDictionary.FirstValue.DownstreamConnectedComponent != calculationBts)
					{
						ExploitationCalculationConnexion exploitationCalculationConnexionDown = downStreamProtection.DownstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary[this.exploitationMode];
						if (exploitationCalculationConnexionDown.ShortCircuitSetValue != null)
						{
							this.ik1minShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.Ik1Min;
							this.ik2minShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.Ik2Min;
							this.ifShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.If;
							this.if2minShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.If2Min;
							var mvProtectionSolution = this.downStreamProtection.ComponentSizingResult.CurrentSolution as MVProtectionSolution;
							if (mvProtectionSolution != null)
							{
								ik1LvMinShortCircuit = mvProtectionSolution.IkLVMin;
								// Stores, rounded to two decimals, the largest time at which a
								// vertical line at the LV minimum current meets the downstream
								// curve. This is only done on this branch, not when minimum
								// currents come from a cable.
								mvProtectionSolution.FuseTimeIkminLV = Math.Round(CurveTools.GetMaxLineIntersectionWithCurve(downStreamHasCurves.CurveUsedForDownDiscriminationDevice, Ik1LVMinShortCircuit, true, false), 2);
							}
						}
					}
					else if (downStreamConnection != null)
					{
						// Same reading as the branch above, but from the far end of the cable or
						// trunking, and without updating FuseTimeIkminLV.
						ExploitationCalculationConnexion exploitationCalculationConnexionDown = downStreamConnection.ExploitationCalculationConnexionDictionary[this.exploitationMode];
						if (exploitationCalculationConnexionDown.ShortCircuitSetValue != null)
						{
							this.ik1minShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.Ik1Min;
							this.ik2minShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.Ik2Min;
							this.ifShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.If;
							this.if2minShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.If2Min;
							var mvProtectionSolution = this.downStreamProtection.ComponentSizingResult.CurrentSolution as MVProtectionSolution;
							if (mvProtectionSolution != null)
							{
								ik1LvMinShortCircuit = mvProtectionSolution.IkLVMin;
							}
						}
					}

					// For a protection in a source block, If and If2Min are overwritten with the
					// values at its own downstream connection, even if the cable branch above
					// already set them.
					if (downStreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock() && downStreamProtection.DownstreamConnectionDictionary.FirstValue != null && downStreamProtection.DownstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary.ContainsKey(this.exploitationMode))
					{
						ExploitationCalculationConnexion exploitationCalculationConnexionDown = downStreamProtection.DownstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary[this.exploitationMode];
						if (exploitationCalculationConnexionDown.ShortCircuitSetValue != null)
						{
							this.ifShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.If;
							this.if2minShortCircuit = exploitationCalculationConnexionDown.ShortCircuitSetValue.If2Min;
						}
					}
				}

				// Sizing current stays 0 when the protection's wishes are not
				// ProtectionSizingWishes.
				ProtectionSizingWishes protectionSizingWishes = downStreamProtection.SizingWishes as ProtectionSizingWishes;
				if (protectionSizingWishes != null)
				{
					this.sizingCurrent = protectionSizingWishes.ISizePhase;
				}
			}

			// Called even when one or both curves are null, so the geometries and point lists
			// reflect whatever curves currently exist.
			GenerateCurves(this.upStreamHasCurves != null ? this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice : null, this.downStreamHasCurves != null ? this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice : null);

			if (this.upStreamHasCurves != null && this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice != null)
			{
				this.upStreamProtectionFunctionSettings = this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice.ProtectionFunctionSetting;
				this.upStreamMVRelayProtectionFunctionSettings = this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice.MVRelayProtectionFunctionSetting;
				// The upstream curve is subscribed only here, after the downstream curve above, so
				// a change on either one reruns TrippingCurve_Changed.
				this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice.Changed += TrippingCurve_Changed;

				// If either switch is missing or open in this exploitation mode, the couple is
				// marked NonApplicable and the downstream display is forced to selective. It then
				// returns early without a selectivity update or updateDisplayResult.
				if (this.UpstreamNetExploitationModeProtection == null || !this.UpstreamNetExploitationModeProtection.IsClosed.Value
					|| this.DownstreamNetExploitationModeProtection == null || !this.DownstreamNetExploitationModeProtection.IsClosed.Value)
				{
					if (this.DownstreamExploitationModeProtectionDisplayResult != null)
					{
						this.DownstreamExploitationModeProtectionDisplayResult.IsSelectif.Value = true;
					}
					this.selectivity = SelectivityStates.NonApplicable;
					return;
				}

				// Couples created as not applicable for coupling or LV/LV transformers keep that
				// state; only their display result is refreshed.
				if (selectivity != SelectivityStates.NonApplicableForCoupling && selectivity != SelectivityStates.NonApplicableForMutualisation && selectivity != SelectivityStates.NonApplicableForLvLvTransformer)
				{
					this.updateCoupleSelectivityState();
				}
				updateDisplayResult();
			}
		}

		/// <summary>
		/// Called when a tripping curve changed [sender].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void TrippingCurve_Changed(object sender, EventArgs e)
		{
			// Regenerates the geometries and point lists on every change, even when a curve is
			// missing, so the drawn curves follow the new settings.
			this.GenerateCurves(this.upStreamHasCurves != null ? this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice : null, this.downStreamHasCurves != null ? this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice : null);
			// Selectivity and display are recomputed only when both curves exist, using the same
			// exclusions as the network constructor.
			if (this.upStreamHasCurves != null && this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice != null && this.downStreamHasCurves != null && this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice != null)
			{
				if (selectivity != SelectivityStates.NonApplicableForCoupling && selectivity != SelectivityStates.NonApplicableForMutualisation && selectivity != SelectivityStates.NonApplicableForLvLvTransformer)
				{
					this.updateCoupleSelectivityState();
				}
				updateDisplayResult();
			}
			// Raised after every curve change, whether or not selectivity was recomputed.
			ProtectionCoupleChangedOccured(new EventArgs());
		}

		/// <summary>
		/// Generates the data points of the curves. They are used to draw the sctwin catalog selectivity curves as well as
		/// to estimate the selectivity states of the couple.
		/// </summary>
		/// <param name="upStreamSwitchGearCurve">The up stream switch gear curve.</param>
		/// <param name="downStreamSwitchGearCurve">The down stream switch gear curve.</param>
		private void GenerateCurves(ICurve upStreamSwitchGearCurve, ICurve downStreamSwitchGearCurve)
		{
			// New geometry objects are created, not cleared, so geometries returned earlier by the
			// properties keep the old curves.
			downStreamGeometryCurve = new PathGeometry();
			upStreamGeometryCurve = new PathGeometry();
			upStreamGeometryMVCurveXScaled = new PathGeometry();
			upStreamGeometryMVCurveYScaled = new PathGeometry();

			// The upstream curve is scaled by LVToMVScaleFactor, while the downstream curve below
			// is loaded with factors of 1.
			GeometryLimits upGeometryLimit = CurveTools.LoadGeometry(upStreamGeometryCurve, upStreamSwitchGearCurve, lvToMVCoupleInformation.LVToMVScaleFactor, 1, 1, false);

			if (lvToMVCoupleInformation.IsLVToMVCouple)
			{
				CurveTools.LoadGeometry(upStreamGeometryMVCurveXScaled, upStreamSwitchGearCurve, lvToMVCoupleInformation.LVToMVScaleFactor, lvToMVCoupleInformation.UpstreamGeometryMVCurveXScaled, 1, false);
				CurveTools.LoadGeometry(upStreamGeometryMVCurveYScaled, upStreamSwitchGearCurve, lvToMVCoupleInformation.LVToMVScaleFactor, 1, lvToMVCoupleInformation.UpstreamGeometryMVCurveYScaled, false);
			}

			GeometryLimits downGeometryLimit = CurveTools.LoadGeometry(downStreamGeometryCurve, downStreamSwitchGearCurve, 1, 1, 1);
			// Computed before the point lists are filled, because convertPointToNonInfinitPoint
			// uses these limits to replace infinite coordinates.
			coupleSquaredLogGeometryLimits = CurveTools.ExtractSquareLogLimits(upGeometryLimit, downGeometryLimit);

			// "NaN" means no breaking capacity was found; it maps to 0 below, which turns off the
			// extension of the curve in LoadCurveToPointList.
			var settingsIcu = "NaN";
			var disableInstantaneousFragment = false;

			if (upStreamSwitchGearCurve != null)
			{
				try
				{
					// The chain casts the magnetic settings' owner curve to SwitchgearSolution and
					// reads the circuit breaker's Icu. If any step fails, the exception is caught
					// and the defaults "NaN" and false remain. The inhibited flag is read only for
					// electronic tripping curves.
					settingsIcu = (((SwitchgearSolution)upStreamSwitchGearCurve.ProtectionFunctionSetting.MagneticSettings.OwnerCurve).IBreakDevice.CircuitBreakerComponent.Icu).Value.ToString();
					disableInstantaneousFragment = (upStreamSwitchGearCurve as ElectronicTrippingCurve).InstantenousFragment.IsInhibited;
				}
				catch (Exception ex)
				{
				}
				// Upstream points use the LV-to-MV scale factor so they line up with the scaled
				// upstream geometry.
				LoadCurveToPointList(upstreamHightPoints, upstreamLowPoints, upStreamSwitchGearCurve, CurveParts.Both, lvToMVCoupleInformation.LVToMVScaleFactor, settingsIcu == "NaN" ? 0 : int.Parse(settingsIcu), disableInstantaneousFragment);
			}

			if (downStreamSwitchGearCurve != null)
			{
				// Reset so that values found for the upstream curve never carry over to the
				// downstream one.
				settingsIcu = "NaN";
				disableInstantaneousFragment = false;
				try
				{
					settingsIcu = (((SwitchgearSolution)downStreamSwitchGearCurve.ProtectionFunctionSetting.MagneticSettings.OwnerCurve).IBreakDevice.CircuitBreakerComponent.Icu).Value.ToString();
					disableInstantaneousFragment = (downStreamSwitchGearCurve as ElectronicTrippingCurve).InstantenousFragment.IsInhibited;
				}
				catch (Exception ex)
				{
				}
				LoadCurveToPointList(downstreamHightPoints, downstreamLowPoints, downStreamSwitchGearCurve, CurveParts.Both, 1, settingsIcu == "NaN" ? 0 : int.Parse(settingsIcu), disableInstantaneousFragment);
			}

			return;
		}

		private void LoadCurveToPointList(List<Point> hightList, List<Point> lowList, ICurve protectionCurve, CurveParts curvePart, double lvToMvScaleFactor, int BreakingCapacity, bool isInhibited)
		{
			// Cleared first, so a curve with no points leaves both lists empty rather than stale.
			hightList.Clear();
			lowList.Clear();
			if (protectionCurve.HighPointCollection != null && protectionCurve.LowPointCollection.Count > 0)
			{
				// Scaled copies are used for the points, while the swap test below reads the
				// unscaled collections.
				List<JaldeMex.CustomerSoftware.Kernel.Mathematics.Point> highPoints = protectionCurve.HighPointCollectionScaled(lvToMvScaleFactor);
				List<JaldeMex.CustomerSoftware.Kernel.Mathematics.Point> lowPoints = protectionCurve.LowPointCollectionScaled(lvToMvScaleFactor);
				// Swap the point collections when the high and low points are inverted
				if (protectionCurve.HighPointCollection.Count > 0 && protectionCurve.HighPointCollection[0].Y < protectionCurve.LowPointCollection[0].Y)
				{
					// After the swap, highPoints always holds the collection whose first point has
					// the larger Y (time).
					var result = highPoints;
					highPoints = lowPoints;
					lowPoints = result;
				}
				// High points go in their given order; low points are added last in reverse, so
				// the low list runs back from the far end of the curve.
				if (curvePart == CurveParts.Hight || curvePart == CurveParts.Both)
				{
					foreach (var point in highPoints)
					{
						hightList.Add(convertPointToNonInfinitPoint(point, this.coupleSquaredLogGeometryLimits));
					}
				}
				// Extend the curve up to the breaking capacity of the device
				if (protectionCurve is ArgosTrippingCurve || protectionCurve is ElectronicTrippingCurve)
				{
					// Counts are taken before any extension point is added, so index
					// lastElementIndex - 1 keeps addressing the original last high point below.
					int lastElementIndex = hightList.Count();
					int lastLowElementIndex = lowPoints.Count();
                    // Extends a curve whose last low point is at 0.1 or less out to the breaking
                    // capacity, when that capacity is known and the instantaneous fragment is not
                    // inhibited. Example: last high (2000, 0.02), last low (1500, 0.01), capacity
                    // 50000 adds high (2000, 0.02) and (50000, 0.02), and low (50000, 0.01) and
                    // (1500, 0.01).
                    if (lastElementIndex > 0 && lastLowElementIndex > 0 && lowPoints[lastLowElementIndex - 1].Y <= 0.1 && BreakingCapacity != 0 & !isInhibited)
					{
						var convertedPoint = new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point();
						convertedPoint.X = hightList[lastElementIndex - 1].X;
						// The time used is the last high time when it is 0.1 or less, otherwise a
						// fixed 0.05.
						convertedPoint.Y = hightList[lastElementIndex - 1].Y <= 0.1 ? hightList[lastElementIndex - 1].Y : 0.05;
						hightList.Add(convertPointToNonInfinitPoint(convertedPoint, this.coupleSquaredLogGeometryLimits));

						convertedPoint = new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point();
						convertedPoint.X = BreakingCapacity;
						convertedPoint.Y = hightList[lastElementIndex - 1].Y <= 0.1 ? hightList[lastElementIndex - 1].Y : 0.05;
						hightList.Add(convertPointToNonInfinitPoint(convertedPoint, this.coupleSquaredLogGeometryLimits));

						// These two low points come before the reversed low points appended below,
						// so the low outline starts at the breaking capacity.
						convertedPoint = new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point();
						convertedPoint.X = BreakingCapacity;
						convertedPoint.Y = lowPoints[lastLowElementIndex - 1].Y;
						lowList.Add(convertPointToNonInfinitPoint(convertedPoint, this.coupleSquaredLogGeometryLimits));

						convertedPoint = new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point();
						convertedPoint.X = lowPoints[lastLowElementIndex - 1].X;
						convertedPoint.Y = lowPoints[lastLowElementIndex - 1].Y;
						lowList.Add(convertPointToNonInfinitPoint(convertedPoint, this.coupleSquaredLogGeometryLimits));
					}
					else if (lastElementIndex > 0 && lastLowElementIndex > 0 && BreakingCapacity != 0 & isInhibited)
					{
						// With the instantaneous fragment inhibited, the curve is extended
						// straight out to the breaking capacity at its last high and low times,
						// with no step down.
						var convertedPoint = new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point();
						convertedPoint.X = BreakingCapacity;
						convertedPoint.Y = hightList[lastElementIndex - 1].Y;
						hightList.Add(convertPointToNonInfinitPoint(convertedPoint, this.coupleSquaredLogGeometryLimits));

						convertedPoint = new JaldeMex.CustomerSoftware.Kernel.Mathematics.Point();
						convertedPoint.X = BreakingCapacity;
						convertedPoint.Y = lowPoints[lastLowElementIndex - 1].Y;
						lowList.Add(convertPointToNonInfinitPoint(convertedPoint, this.coupleSquaredLogGeometryLimits));

					}
				}
				if (curvePart == CurveParts.Low || curvePart == CurveParts.Both)
				{
					// Reverse order, so that high list followed by low list traces the curve's
					// outline as one loop.
					for (int i = lowPoints.Count - 1; i >= 0; i--)
					{
						lowList.Add(convertPointToNonInfinitPoint(lowPoints[i], this.coupleSquaredLogGeometryLimits));
					}
				}
			}
		}
		/// <summary>
		/// Replaces each infinite coordinate with ten to the power of one more than the couple's
		/// finite log maximum. For example, NoInfinityMaxX of 5 gives 1e6. NaN also fails the
		/// comparison and is replaced in the same way.
		/// </summary>
		private static Point convertPointToNonInfinitPoint(JaldeMex.CustomerSoftware.Kernel.Mathematics.Point htoPoint, GeometryLimits coupleSquaredLogGeometryLimits)
		{
			Point point = new Point();
			if (htoPoint.X < Double.PositiveInfinity)
			{
				point.X = htoPoint.X;
			}
			else
			{
				point.X = Math.Pow(10, (coupleSquaredLogGeometryLimits.NoInfinityMaxX + 1));
			}
			if (htoPoint.Y < Double.PositiveInfinity)
			{
				point.Y = htoPoint.Y;
			}
			else
			{
				point.Y = Math.Pow(10, (coupleSquaredLogGeometryLimits.NoInfinityMaxY + 1));
			}
			return point;
		}

		/// <summary>
		/// Reads the localized short label.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>the localized property name</returns>
		public string ReadLocalizedShortLabel(string propertyName)
		{
			// Looks up the label with the runtime type, so a subclass resolves its own resource
			// keys.
			return this.resources.GetLocalizedValue(this.GetType(), propertyName, ".ShortLabel");
		}

		/// <summary>
		/// Gets the down stream protection.
		/// </summary>
		/// <value>The down stream protection.</value>
		public CalculationComponent DownStreamProtection
		{
			get { return downStreamProtection; }
		}

		/// <summary>
		/// Gets the up stream protection.
		/// </summary>
		/// <value>The up stream protection.</value>
		public CalculationComponent UpStreamProtection
		{
			get { return upStreamProtection; }
		}

		/// <summary>
		/// Gets the down stream geometry curve.
		/// </summary>
		/// <value>The down stream geometry curve.</value>
		public PathGeometry DownStreamGeometryCurve
		{
			get { return downStreamGeometryCurve; }
		}

		/// <summary>
		/// Gets the upStream Protection Function Settings.
		/// </summary>
		/// <value>The up stream switchgear Protection Function Settings.</value>
		public ProtectionFunctionSetting UpStreamProtectionFunctionSettings
		{
			get { return upStreamProtectionFunctionSettings; }
		}

		/// <summary>
		/// Gets downStream Protection Function Settings.
		/// </summary>
		/// <value>The down stream switchgear Protection Function Settings.</value>
		public ProtectionFunctionSetting DownStreamProtectionFunctionSettings
		{
			get { return downStreamProtectionFunctionSettings; }
		}

		/// <summary>
		/// Gets the MV relay up stream Protection Function Settings.
		/// </summary>
		/// <value>The up stream MV relay Protection Function Settings.</value>
		public MVRelayProtectionFunctionSetting UpStreamMVRelayProtectionFunctionSettings
		{
			get { return upStreamMVRelayProtectionFunctionSettings; }
		}

		/// <summary>
		/// Gets the MV relay down stream Protection Function Settings.
		/// </summary>
		/// <value>The down stream MV relay Protection Function Settings.</value>
		public MVRelayProtectionFunctionSetting DownStreamMVRelayProtectionFunctionSettings
		{
			get { return downStreamMVRelayProtectionFunctionSettings; }
		}

		/// <summary>
		/// Gets the up stream geometry curve.
		/// </summary>
		/// <value>The up stream geometry curve.</value>
		public PathGeometry UpStreamGeometryCurve
		{
			get { return upStreamGeometryCurve; }
		}

		/// <summary>
		/// Gets the couple squared log geometry limits.
		/// </summary>
		/// <value>The couple squared log geometry limits.</value>
		public GeometryLimits CoupleSquaredLogGeometryLimits
		{
			get
			{
				return coupleSquaredLogGeometryLimits;
			}
		}

		public List<Point> DownstreamHightPoints
		{
			get
			{
				return this.downstreamHightPoints;
			}
		}

		public List<Point> DownstreamLowPoints
		{
			get
			{
				return this.downstreamLowPoints;
			}
		}

		public List<Point> UpstreamHightPoints
		{
			get
			{
				return this.upstreamHightPoints;
			}
		}

		public List<Point> UpstreamLowPoints
		{
			get
			{
				return this.upstreamLowPoints;
			}
		}

		private IIsSelective DownstreamExploitationModeProtectionDisplayResult
		{
			get
			{
				// Dereferences downStreamProtection, so any use of it needs a couple built from
				// network components.
				return this.downStreamProtection.DesignElectricalNetworkComponent.DisplayedResult.GetExploitationModeDisplayResult(this.ExploitationMode) as IIsSelective;
			}
		}

		/// <summary>
		/// Returns null when the upstream protection, its component or its exploitation dictionary
		/// is missing, or when no entry exists for this mode.
		/// </summary>
		private IExploitationModeSwitch UpstreamNetExploitationModeProtection
		{
			get
			{
				if (upStreamProtection != null && upStreamProtection.DesignElectricalNetworkComponent != null && upStreamProtection.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary != null
					&& upStreamProtection.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary.ContainsKey(this.ExploitationMode))
				{
					return upStreamProtection.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[this.ExploitationMode] as IExploitationModeSwitch;
				}
				return null;
			}
		}

		/// <summary>
		/// Unlike the upstream version, this one assumes the downstream protection and its
		/// dictionary exist.
		/// </summary>
		private IExploitationModeSwitch DownstreamNetExploitationModeProtection
		{
			get
			{

				if (this.downStreamProtection.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary.ContainsKey(this.ExploitationMode))
				{
					return this.downStreamProtection.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[this.ExploitationMode] as IExploitationModeSwitch;
				}
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the selectivity limit.
		/// </summary>
		/// <value>The selectivity limit.</value>
		public double SelectivityLimit
		{
			get { return selectivityLimit; }
			set { selectivityLimit = value; }
		}

		/// <summary>
		/// Gets or sets the selectivity.
		/// </summary>
		/// <value>The selectivity.</value>
		public SelectivityStates Selectivity
		{
			get { return selectivity; }
			set { selectivity = value; }
		}

		/// <summary>
		/// Gets the maximum short circuit current.
		/// </summary>
		/// <value>The maximum short circuit current.</value>
		public double MaxShortCircuitCurrent
		{
			get { return maxShortCircuitCurrent; }
		}

		public double Ik3MaxShortCircuit
		{
			get { return ik3maxShortCircuit; }
		}

		public double Ik2MaxShortCircuit
		{
			get { return ik2maxShortCircuit; }
		}

        public double Ik1MaxShortCircuit
        {
            get { return ik1maxShortCircuit; }
        }

        public double Ik1MinShortCircuit
        {
            get { return ik1minShortCircuit; }
        }

        public double Ik2MinShortCircuit
        {
            get { return ik2minShortCircuit; }
        }

		public double IfShortCircuit
		{
			get { return ifShortCircuit; }
		}

		public double If2minShortCircuit
		{
			get { return if2minShortCircuit; }
		}

        public double Ik1LVMinShortCircuit
        {
            get { return ik1LvMinShortCircuit; }
        }

		/// <summary>
		/// Gets a value indicating whether this instance is applicable.
		/// </summary>
		/// <value><c>true</c> if this instance is applicable; otherwise, <c>false</c>.</value>
		public bool IsApplicable
		{
			// False for every curve-only couple, since those constructors never set the network
			// protections.
			get { return upStreamProtectionFunctionSettings != null && downStreamProtectionFunctionSettings != null && upStreamProtection != null && downStreamProtection != null; }
		}



		/// <summary>
		/// Gets the protected phase cable curve.
		/// </summary>
		public List<Point> ProtectedPhaseCableCurve
		{
			get { return this.protectedPhaseCableCurve; }
		}

		/// <summary>
		/// Gets the protected neutral cable curve.
		/// </summary>
		public List<Point> ProtectedNeutralCableCurve
		{
			get { return this.protectedNeutralCableCurve; }
		}

		/// <summary>
		/// Gets the protected protection earth cable curve.
		/// </summary>
		public List<Point> ProtectedPeCableCurve
		{
			get { return this.protectedPECableCurve; }
		}

		/// <summary>
		/// Gets the protected protection earth neutral cable curve.
		/// </summary>
		public List<Point> ProtectedPenCableCurve
		{
			get { return this.protectedPENCableCurve; }
		}

		/// <summary>
		/// Gets the protected cable thermal settings.
		/// </summary>
		public CableThermalSettings CableThermalSettings
		{
			get { return this.cableThermalSettings; }
		}

		/// <summary>
		/// Gets the current.
		/// </summary>
		public double SizingCurrent
		{
			get { return this.sizingCurrent; }
		}

		/// <summary>
		/// Gets the I z real conditions.
		/// </summary>
		public double IzRealConditions
		{
			get { return this.izRealConditions; }
		}

		/// <summary>
		/// Gets the exploitation mode.
		/// </summary>
		public Guid ExploitationMode
		{
			get { return this.exploitationMode; }
		}

		/// <summary>
		/// Gets the protected calculation cable.
		/// </summary>
		public CalculationCable ProtectedCalculationCable
		{
			get { return this.protectedCalculationCable; }
		}

	    public bool IsSelectivityLimitEnhancedByFiliation
	    {
	        get { return _isSelectivityLimitEnhancedByFiliation; }
	        set { _isSelectivityLimitEnhancedByFiliation = value; }
	    }

		/// <summary>
		/// Updates state of the couple selectivity.
		/// </summary>
		/// <returns></returns>
		protected virtual SelectivityStates updateCoupleSelectivityState()
		{
		    // Each run starts by assuming a database hit and no limit. Later steps only lower the
		    // limit or replace it with a database or threshold value.
		    IsSelectivityFoundInDb = true;
			selectivityLimit = Double.PositiveInfinity;
			// Without both geometries and the downstream holder, nothing is computed: the limit
			// stays infinite and the current state is returned.
			if (upStreamGeometryCurve != null && downStreamGeometryCurve != null && downStreamHasCurves != null)
			{
				var sourceCircuitBreakerSolution = downStreamHasCurves as CircuitBreakerSolution;
				var destinationCircuitBreakerSolution = upStreamHasCurves as CircuitBreakerSolution;

				if (sourceCircuitBreakerSolution != null && destinationCircuitBreakerSolution != null)
				{
					LogMessages("Downstream:" + sourceCircuitBreakerSolution.SolutionLabel);
					LogMessages("Upstream:" + destinationCircuitBreakerSolution.SolutionLabel);
				}
				
				// The geometric check is skipped, and a database search forced, when the
				// downstream tripping curve has no long fragment or when both devices are fuse
				// combination units.
				var downStreamTrippingCurve = downStreamHasCurves.CurveUsedForDownDiscriminationDevice as ITrippingCurve;
				var canDoDotNetCurveCheck = true;
				var forceDatabaseSearch = false;
                double limitComp = Double.MinValue;

				// Evaluated up front, but only used further down, when the geometric result is
				// Limited.
				var isBothCurveDisabled = AreBothCurvesDisabled();

				if (downStreamHasCurves.CurveUsedForDownDiscriminationDevice != null && downStreamTrippingCurve != null && downStreamTrippingCurve.LongFragment == null)
				{
					canDoDotNetCurveCheck = false;
					forceDatabaseSearch = true;
					LogMessages("Search DB because downStreamTrippingCurve.LongFragment is null");
				}

				if (downStreamHasCurves != null && upStreamHasCurves != null && downStreamHasCurves is FuseCombinationUnitSolution && upStreamHasCurves is FuseCombinationUnitSolution)
				{
					canDoDotNetCurveCheck = false;
					forceDatabaseSearch = true;
					LogMessages("Search DB because both Upstream and downstream is Fuse Solution");
				}

				if (canDoDotNetCurveCheck)
				{
					// The geometric result overwrites the stored selectivity and limit through the
					// ref arguments.
					CheckIntersection(downStreamGeometryCurve, upStreamGeometryCurve, MaxShortCircuitCurrent, ref selectivity, ref selectivityLimit);
					LogMessages(string.Format(CultureInfo.InvariantCulture, "Curve Intersection finds {0} with limit {1}", selectivity, selectivityLimit));

					// For LV-to-MV couples, the downstream curve is also intersected with the
					// X-scaled and Y-scaled upstream geometries. Only their limits are used: the
					// smallest of the three wins, and their states are discarded.
					if (lvToMVCoupleInformation.IsLVToMVCouple)
					{
						var selectivityX = SelectivityStates.None;
						var selectivityY = SelectivityStates.None;
						var limitXScaled = Double.PositiveInfinity;
						var limitYScaled = Double.PositiveInfinity;

						CheckIntersection(downStreamGeometryCurve, upStreamGeometryMVCurveXScaled, MaxShortCircuitCurrent, ref selectivityX, ref limitXScaled);
						CheckIntersection(downStreamGeometryCurve, upStreamGeometryMVCurveYScaled, MaxShortCircuitCurrent, ref selectivityY, ref limitYScaled);

						selectivityLimit = Math.Min(Math.Min(limitXScaled, limitYScaled), selectivityLimit);
					}

					// Ratio applied to the downstream device's highest threshold; a geometric
					// limit above the result is treated as doubtful.
					var factor = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateCurveLimitRatioReader().ReadLimitValue();

					if (downStreamHasCurves.CurveUsedForDownDiscriminationDevice != null && downStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting != null)
					{
						var ps = downStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting;

						// Uses the last key of the instantaneous thresholds when any exist, and
						// otherwise the last key of the magnetic short-time thresholds. For
						// example, a ratio of 1.5 and a last key of 4000 give limitComp 6000.
						if (ps.InstantaneousSettings != null && ps.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Count > 0)
						{
							limitComp = factor * ps.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys.Last();

							LogMessages(string.Format(CultureInfo.InvariantCulture, "Limit computation for Check: selectivity limit {0}, trip unit instantaneous limit {1} and limitComp is {2}", selectivityLimit, ps.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys.Last(), limitComp));
							// A non-Total state whose limit lies above limitComp sends the couple
							// to the database, for example a limit of 8000 against a limitComp of
							// 6000.
							if (selectivity != SelectivityStates.Total && selectivityLimit > limitComp)
							{
								LogMessages(string.Format(CultureInfo.InvariantCulture, "Search DB as selectivity limit {0} > trip unit instantaneous limit {1} and selectivity is {2}", selectivityLimit, limitComp, selectivity));
								forceDatabaseSearch = true;
							}
						}
						else if (ps.MagneticSettings != null && ps.MagneticSettings.IShortThresholdPropertyParameterValues.Count > 0)
						{
							limitComp = factor * ps.MagneticSettings.IShortThresholdPropertyParameterValues.Keys.Last();

							LogMessages(string.Format(CultureInfo.InvariantCulture, "Limit computation for Check: selectivity limit {0}, trip unit magnetic limit {1} and limitComp is {2}", selectivityLimit, ps.MagneticSettings.IShortThresholdPropertyParameterValues.Keys.Last(), limitComp));
							if (selectivity != SelectivityStates.Total && selectivityLimit > limitComp)
							{
								LogMessages(string.Format(CultureInfo.InvariantCulture, "Search DB as selectivity limit {0} > trip unit magnetic limit {1} and selectivity is {2}", selectivityLimit, limitComp, selectivity));
								forceDatabaseSearch = true;
							}
						}
					}
				}
				else
				{
					LogMessages(string.Format(CultureInfo.InvariantCulture, ".Net curve verification not done"));
				}

                // Filled by the database lookup through its out parameter; it stays false when the
                // database is not consulted.
                var isUsingDefaultTripUnit = false;

				// When both trip-unit settings are unavailable, a Limited geometric result is
				// never trusted.
				if (isBothCurveDisabled && selectivity == SelectivityStates.Limited)
				{
					forceDatabaseSearch = true;
					LogMessages(string.Format(CultureInfo.InvariantCulture, "Bypassing all logic to look into DB as the trip unit settings are disabled and selectivity is limited"));
				}

				// Since && binds tighter than ||, the database is searched when a search was
				// forced, when a Total state meets an infinite maximum current, or when the limit
				// exceeds the maximum current. For example, a limit of 12000 against a maximum of
				// 10000 triggers a search.
				if (forceDatabaseSearch || (selectivity == SelectivityStates.Total && Double.IsPositiveInfinity(maxShortCircuitCurrent) || selectivityLimit > this.MaxShortCircuitCurrent))
				{
					// Only switchgear solutions can be looked up; for other holders the geometric
					// result stands.
					var upCktSolution = upStreamHasCurves as SwitchgearSolution;
					var downCktSolution = downStreamHasCurves as SwitchgearSolution;
					if (upCktSolution != null && downCktSolution != null)
					{
                        // With no upstream network protection, the constructor's forced voltage is
                        // used. Otherwise the upstream component's Vr value is used.
                        var limit = upStreamProtection == null ? SelectivityRuntimeDatabase.GetSelectivityLimit(upCktSolution, downCktSolution, dhruvasVoltage, out isUsingDefaultTripUnit)
                                                                : SelectivityRuntimeDatabase.GetSelectivityLimit(upCktSolution, downCktSolution, upStreamProtection.DesignElectricalNetworkComponent.ElectricalComponent.Vr.Value, out isUsingDefaultTripUnit);
						// Negative infinity is the database's "not found" answer. Any other value
						// replaces the limit and decides between Limited and Total against the
						// maximum current.
						if (!Double.IsNegativeInfinity(limit))
						{
							selectivityLimit = limit;
						    LogMessages(string.Format(CultureInfo.InvariantCulture, "DB selectivity limit found as {0}", limit));
							// Equality counts as Total: a limit of 10000 against a maximum of
							// 10000 gives Total.
							if (limit < this.MaxShortCircuitCurrent)
							{
								selectivity = SelectivityStates.Limited;
                                LogMessages(string.Format(CultureInfo.InvariantCulture, "DB selectivity limit less than MaxShortCircuitCurrent"));
                            }
							else
							{
								selectivity = SelectivityStates.Total;
                                LogMessages(string.Format(CultureInfo.InvariantCulture, "DB selectivity limit grater than or equal to MaxShortCircuitCurrent"));
                            }
						}
						else
						{
							LogMessages(string.Format(CultureInfo.InvariantCulture, "DB selectivity is -ve infinity so discrimination is Limited"));
							// Starts from limitComp, which is still Double.MinValue when the
							// downstream curve had no thresholds or the geometric check was
							// skipped.
							var finalLimit = limitComp;
							// The fallback reads CurveUsedForDownDiscriminationDevice of the
							// upstream holder, preferring the last instantaneous threshold and
							// then the last magnetic threshold. The selectivity state itself is
							// left as it was.
							var ps = upStreamHasCurves.CurveUsedForDownDiscriminationDevice.ProtectionFunctionSetting;

							if (ps.InstantaneousSettings != null && ps.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Count > 0)
							{
								finalLimit = ps.InstantaneousSettings.IInstantaneousThresholdPropertyParameterValues.Keys.Last();
								LogMessages(string.Format(CultureInfo.InvariantCulture, "Selectivity limit is upstream curve IInstantaneous Threshold"));
							}
							else if (ps.MagneticSettings != null && ps.MagneticSettings.IShortThresholdPropertyParameterValues.Count > 0)
							{
								finalLimit = ps.MagneticSettings.IShortThresholdPropertyParameterValues.Keys.Last();
								LogMessages(string.Format(CultureInfo.InvariantCulture, "Selectivity limit is upstream curve Magnetic Threshold"));
							}

							selectivityLimit = finalLimit;
							LogMessages(string.Format(CultureInfo.InvariantCulture, "DB selectivity is -ve infinity so final limit is {0}", finalLimit));
						    // Marks the limit as derived from a threshold rather than found in the
						    // database.
						    IsSelectivityFoundInDb = false;
						}
					}
				}
				else
				{
					LogMessages(string.Format(CultureInfo.InvariantCulture, "Selectivity not searched in DB"));
				}

				// Final consistency rule: a Limited state whose limit is above the maximum current
				// is promoted to Total, so a limit of 15000 with a maximum of 10000 ends as Total.
				if (selectivity == SelectivityStates.Limited && MaxShortCircuitCurrent < selectivityLimit)
				{
					selectivity = SelectivityStates.Total;
					LogMessages(string.Format(CultureInfo.InvariantCulture, "If selectivity is limited with MaxShortCircuitCurrent < selectivityLimit => selectivity=Total"));
				}

			    IsSelectivityLimitEnhancedByFiliation = isUsingDefaultTripUnit;
			}
			LogMessages(string.Format(CultureInfo.InvariantCulture, "Finally: Selectivity => {0} and Selectivity Limit is {1}", selectivity, selectivityLimit));
			// Logging is turned off as the last step, after the final state and limit have been
			// written.
			Logger.DisableLogging();
			return selectivity;
		}

		protected static void LogMessages(string p)
		{
			Logger.WriteInfoLogEntry(p);
		}

		/// <summary>
		/// Intersects the filled downstream and upstream geometries, whose X axis is log10 of
		/// current, and writes the state and limit through the ref parameters. Any other
		/// intersection detail leaves both unchanged.
		/// </summary>
		protected static void CheckIntersection(PathGeometry downGeometry, PathGeometry upGeometry, double maxShortCircuitCurrent, ref SelectivityStates selectivity, ref double selectivityLimit)
		{
			var intersection = downGeometry.FillContainsWithDetail(upGeometry);
			LogMessages("Curve Intersection checked by .Net: " + intersection.ToString());
			switch (intersection)
			{
				case System.Windows.Media.IntersectionDetail.Intersects:
				case System.Windows.Media.IntersectionDetail.FullyContains:
				case System.Windows.Media.IntersectionDetail.FullyInside:
					// The intersected area's left edge is the lowest current at which the two
					// curves overlap.
					Geometry combinedGeometry = System.Windows.Media.Geometry.Combine(downGeometry, upGeometry, GeometryCombineMode.Intersect, null);
					// Overlapping fills with an empty intersection count as fully selective, with
					// no limit.
					if (combinedGeometry.Bounds == System.Windows.Rect.Empty)
					{
						selectivity = SelectivityStates.Total;
						selectivityLimit = Double.PositiveInfinity;
					}
					else if (combinedGeometry.Bounds.Left <= downGeometry.Bounds.Left || Math.Abs(combinedGeometry.Bounds.Left - upGeometry.Bounds.Left) < 0.000001)
					{
						// Overlap that starts at the left edge of the downstream curve, or within
						// 1e-6 of the upstream curve's left edge, means the curves are never
						// separated, so the state is None and the limit is Double.MinValue.
						selectivity = SelectivityStates.None;
						selectivityLimit = Double.MinValue;
					}
					else
					{
						// Converts the log edge back to a current. For example, a left edge of 3.7
						// gives about 5012, which is Limited against a maximum of 10000 and Total
						// against 4000.
						selectivityLimit = Math.Pow(10, combinedGeometry.Bounds.Left);
						// A maximum current of 0 or less, such as the unset default, always gives
						// Total here.
						if (maxShortCircuitCurrent > 0 && selectivityLimit < maxShortCircuitCurrent)
						{
							selectivity = SelectivityStates.Limited;
						}
						else
						{
							selectivity = SelectivityStates.Total;
						}
					}
					break;
				// With no overlap at all, the state is Total and the limit keeps whatever value
				// the caller passed in.
				case System.Windows.Media.IntersectionDetail.Empty:
					selectivity = SelectivityStates.Total;
					break;
			}
		}

		/// <summary>
		/// Forces the downstream display to selective; like the display property it uses, it needs
		/// a downstream network protection.
		/// </summary>
		public void ResetDisplayResult()
		{
			IIsSelective displayResult = this.DownstreamExploitationModeProtectionDisplayResult;
			if (displayResult != null)
			{
				displayResult.IsSelectif.Value = true;
			}
		}

		/// <summary>
		/// Must be called before a couple is discarded: it resets the display result and removes
		/// both curve subscriptions made by the network constructor.
		/// </summary>
		public void Clear()
		{
			this.ResetDisplayResult();
			if (this.upStreamHasCurves != null && this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice != null)
			{
				this.upStreamHasCurves.CurveUsedForUpDiscriminationDevice.Changed -= this.TrippingCurve_Changed;
			}

			if (this.downStreamHasCurves != null && this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice != null)
			{
				this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice.Changed -= this.TrippingCurve_Changed;
			}
		}

		/// <summary>
		/// Only Total shows as selective; Limited, None and every non-applicable state show as not
		/// selective.
		/// </summary>
		private void updateDisplayResult()
		{
			IIsSelective displayResult = this.DownstreamExploitationModeProtectionDisplayResult;
			if (displayResult != null)
			{
				switch (selectivity)
				{
					case SelectivityStates.Total:
						displayResult.IsSelectif.Value = true;
						break;
					case SelectivityStates.Limited:
					case SelectivityStates.None:
					case SelectivityStates.NonApplicable:
					case SelectivityStates.NonApplicableForCoupling:
					case SelectivityStates.NonApplicableForMutualisation:
					case SelectivityStates.NonApplicableForLvLvTransformer:
						displayResult.IsSelectif.Value = false;
						break;
				}
			}
		}

		/// <summary>
		/// Verify the Cable Thermal Constraint by Couple Downstream Protection.
		/// </summary>
		/// <param name="netCable">The net cable.</param>
		/// <returns>True/False</returns>
		public bool VerifyCableThermalConstraintProtectionByCoupleDownstreamProtection(NetCable netCable)
		{
			// Without a current cable solution, no curves or settings are rebuilt and the cable
			// counts as unprotected.
			if (netCable.CurrentSolution == null)
			{
				return false;
			}
			// Fresh settings on every call; the conductor checks below write K and S into its
			// sub-settings.
			this.cableThermalSettings = new CableThermalSettings();
			// Phase starts false, so a cable without a phase conductor always fails. The other
			// conductors start true, so an absent conductor does not block the result.
			bool phaseResult = false;
			bool peResult = true;
			bool neutralResult = true;
			bool penResult = true;
			bool constraintVerified = false;

			if (netCable.CurrentSolution.PhaseConductorResult.ConductorCore != DistributedConstantConductorCore.None)
			{
				// Each check also stores a new point list for its conductor in the matching curve
				// field through the ref argument.
				phaseResult = this.verifyConductorThermalConstraintProtectionByCoupleDownstreamProtection(netCable.CurrentSolution.PhaseConductorResult, netCable.ElectricalComponent.Insulation.Value, ref this.protectedPhaseCableCurve, this.CableThermalSettings.PhaseSetting);
			}

			if (netCable.CurrentSolution.PEConductorResult != null && netCable.CurrentSolution.PEConductorResult.ConductorCore != DistributedConstantConductorCore.None)
			{
				peResult = this.verifyConductorThermalConstraintProtectionByCoupleDownstreamProtection(netCable.CurrentSolution.PEConductorResult, netCable.ElectricalComponent.Insulation.Value, ref this.protectedPECableCurve, this.CableThermalSettings.PeSetting);
			}

			if (netCable.CurrentSolution.NeutralConductorResult != null && netCable.CurrentSolution.NeutralConductorResult.ConductorCore != DistributedConstantConductorCore.None)
			{
				neutralResult = this.verifyConductorThermalConstraintProtectionByCoupleDownstreamProtection(netCable.CurrentSolution.NeutralConductorResult, netCable.ElectricalComponent.Insulation.Value, ref this.protectedNeutralCableCurve, this.CableThermalSettings.NeutralseSetting);
			}

			if (netCable.CurrentSolution.PENConductorResult != null && netCable.CurrentSolution.PENConductorResult.ConductorCore != DistributedConstantConductorCore.None)
			{
				penResult = this.verifyConductorThermalConstraintProtectionByCoupleDownstreamProtection(netCable.CurrentSolution.PENConductorResult, netCable.ElectricalComponent.Insulation.Value, ref this.protectedPENCableCurve, this.CableThermalSettings.PenSetting);
			}

			// For a TN-C arrangement, the PE result is left out of the decision and the PEN result
			// is used instead.
			if (netCable.ElectricalComponent.ReadSeaAsEnum() == SystemEarthingArrangementEnumeration.TNC)
			{
				constraintVerified = phaseResult && neutralResult && penResult;
			}
			else
			{
				constraintVerified = phaseResult && peResult && neutralResult && penResult;
			}

			// Stored on every call, whether the check passes or not.
			this.izRealConditions = netCable.CurrentSolution.ActiveConductorResult.RealIz;

			// Raised so that listeners can redraw the cable curves and settings rebuilt above.
			this.ProtectionCoupleChangedOccured(new EventArgs());
			return constraintVerified;
		}

		/// <summary>
		/// Determines whether the trip unit settings of both curves of the couple are unavailable
		/// </summary>
		/// <returns>true if both are disabled, false otherwise</returns>
		protected bool AreBothCurvesDisabled()
		{
			// Reads the downstream holder's down-discrimination curve and the upstream holder's
			// down-discrimination curve; both must be Curve objects for either rule below to
			// apply.
			var upstreamCurve = this.downStreamHasCurves.CurveUsedForDownDiscriminationDevice as Curve;
			var downstreamCurve = this.upStreamHasCurves.CurveUsedForDownDiscriminationDevice as Curve;

			if (upstreamCurve != null && downstreamCurve != null)
			{
				// Between circuit breakers, true only when neither curve has trip-unit settings
				// available.
				if (downStreamHasCurves is CircuitBreakerSolution && upStreamHasCurves is CircuitBreakerSolution)
				{
					var downStreamTripUnitSettingsAvailable = upstreamCurve.IsCurveSettingsAvailable();
					var upstreamTripUnitSettingsAvailable = downstreamCurve.IsCurveSettingsAvailable();
					if (!downStreamTripUnitSettingsAvailable && !upstreamTripUnitSettingsAvailable)
					{
						return true;
					}
				}
				// Two fuse combination units always count as both disabled.
				if (downStreamHasCurves is FuseCombinationUnitSolution && upStreamHasCurves is FuseCombinationUnitSolution)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Verifies the conductor thermal constraint protection by couple downstream protection.
		/// </summary>
		/// <param name="conductorResult">The conductor result.</param>
		/// <param name="insulation">The insulation.</param>
		/// <param name="curve">The cable curve.</param>
		/// <param name="cableSetting">The cable setting.</param>
		/// <returns>succsee or failer</returns>
		private bool verifyConductorThermalConstraintProtectionByCoupleDownstreamProtection(ConductorResult conductorResult, string insulation, ref List<Point> curve, CableSettings cableSetting)
		{
			bool conductorThermalConstraintconstraintVerified = true;
			CableNormativeElement cableNormativeElementValue = ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CableNormativeElement;
			// Uses the normative section when it is non-zero, and otherwise falls back to the
			// offered section.
			double conductorSection = (conductorResult.NormativeConductorSection != 0) ? conductorResult.NormativeConductorSection : conductorResult.OfferConductorSection;
			// The k factor depends on insulation, conductor core and whether the single-conductor
			// section exceeds 300.
			double kFactorValue = cableNormativeElementValue.ReadKForPhaseConductor(insulation, (conductorResult.ConductorCore).ToString(), conductorSection > 300);
			// Parallel conductors multiply the section, so 3 conductors of 95 give 285.
			double phaseWireSection = conductorSection * conductorResult.NumberOfConductor;

			// Set the cable settings K and S
			cableSetting.K.Value = kFactorValue;
			// S is stored as the total section divided by 1000.
			cableSetting.S.Value = phaseWireSection / 1000;
			// Without a downstream geometry, no curve is built and the conductor counts as
			// verified.
			if (this.downStreamGeometryCurve != null)
			{
				// Since t = (k·S)²/I², these bounds are the currents at 5 seconds and at 0.01
				// seconds. With k·S = 1000 they are about 447.2 and 10000.
				var sectionDownLimit = kFactorValue * phaseWireSection / Math.Sqrt(5);
				var sectionUpLimit = kFactorValue * phaseWireSection / Math.Sqrt(0.01);
				// A zero k factor or zero section gives a zero bound, so the conductor fails
				// without a curve.
				if (sectionDownLimit > 0)
				{
					curve = new List<Point>();
					var graphPoints = new List<Point>();
					// Sampling steps by powers of ten. With a lower bound of 447.2, the step is
					// 100 and the first sample is floor(4.472)·100 + 100 = 500.
					var step = Math.Pow(10, Math.Floor(Math.Log10(sectionDownLimit)));
					var stepFirst = Math.Floor(sectionDownLimit / step) * step + step;
					var t = ProtectionCouple.GetT(kFactorValue, phaseWireSection, sectionDownLimit);
					curve.Add(new Point(sectionDownLimit, t));
					graphPoints.Add(new Point(Math.Log10(sectionDownLimit), Math.Log10(t)));
					
					var currentStep = stepFirst;
					var newStep = double.NaN;
					// Continuing the example, the samples are 500 to 900 in steps of 100. At 1000
					// the step grows to 1000, giving 1000 to 9000, and the loop stops at 10000.
					while (currentStep < sectionUpLimit)
					{
						t = ProtectionCouple.GetT(kFactorValue, phaseWireSection, currentStep);
						curve.Add(new Point(currentStep, t));
						graphPoints.Add(new Point(Math.Log10(currentStep), Math.Log10(t)));
						currentStep += step;
						// The step only grows, when the current reaches the next decade, so each
						// decade is sampled ten times more coarsely than the one after it.
						newStep = Math.Pow(10, Math.Floor(Math.Log10(currentStep)));
						if(newStep > step) step = newStep;
					}

					// The upper bound is always added as the last point, so the curve ends exactly
					// at 0.01 seconds.
					t = ProtectionCouple.GetT(kFactorValue, phaseWireSection, sectionUpLimit);
					curve.Add(new Point(sectionUpLimit, t));
					graphPoints.Add(new Point(Math.Log10(sectionUpLimit), Math.Log10(t)));

					// Built in log10 coordinates, the same space as the protection geometry, so
					// the two can be intersected.
					var cableCurveGeometry = new PathGeometry();
					PathFigure cableCurveFigure = new PathFigure();
					cableCurveFigure.StartPoint = graphPoints[0];
					// Closing the figure joins the last point back to the first, turning the line
					// into a fillable area for FillContainsWithDetail.
					cableCurveFigure.IsClosed = true;
					foreach (Point point in graphPoints)
					{
						LineSegment lineSegment = new LineSegment();
						lineSegment.Point = point;
						cableCurveFigure.Segments.Add(lineSegment);
					}
					cableCurveGeometry.Figures.Add(cableCurveFigure);

					// Added to apply selectivity constraint
					var selectivityValue = this.downStreamGeometryCurve.FillContainsWithDetail(cableCurveGeometry);
					switch (selectivityValue)
					{
						case IntersectionDetail.Intersects:
						case IntersectionDetail.FullyContains:
						case IntersectionDetail.FullyInside:
							// The overlap's left edge is the lowest current at which the
							// protection curve lies within the cable curve's area.
							var combinedGeometry = System.Windows.Media.Geometry.Combine(this.downStreamGeometryCurve, cableCurveGeometry, GeometryCombineMode.Intersect, null);
							if (combinedGeometry.Bounds == System.Windows.Rect.Empty)
							{
								conductorThermalConstraintconstraintVerified = true;
							}
							else
							{
								double selectivityLimitValue = Math.Pow(10, combinedGeometry.Bounds.Left);
								// Passes when the overlap begins below the minimum single-phase
								// short-circuit current. For example, an overlap from 10^3.2 ≈
								// 1585 passes against 2000 and fails against 1500.
								if (selectivityLimitValue < this.ik1minShortCircuit)
								{
									conductorThermalConstraintconstraintVerified = true;
								}
								else
								{
									conductorThermalConstraintconstraintVerified = false;
								}
							}

							break;

						case IntersectionDetail.Empty:
						// No overlap, or an undetermined detail, counts as verified.
						default:
							conductorThermalConstraintconstraintVerified = true;
							break;
					}
				}
				else
				{
					// Reached when the 5-second current bound is not positive.
					conductorThermalConstraintconstraintVerified = false;
				}
			}

			return conductorThermalConstraintconstraintVerified;
		}

		/// <summary>
		/// Gets the t.
		/// </summary>
		/// <param name="kValue">The k value.</param>
		/// <param name="sValue">The s value.</param>
		/// <param name="iCurrent">The i current.</param>
		/// <returns> double value</returns>
		private static double GetT(double kValue, double sValue, double iCurrent)
		{
			// Adiabatic time for current I: (k·S)²/I². For example, k·S = 1000 and I = 500 give 4
			// seconds.
			return (kValue * sValue * kValue * sValue) / (iCurrent * iCurrent);
		}

		/// <summary>
		/// Chooses which halves of a curve LoadCurveToPointList fills; GenerateCurves always passes
		/// Both.
		/// </summary>
		private enum CurveParts
		{
			Hight,
			Low,
			Both
		}
	}
}
