using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Base for a protection function whose curve is built from fragments of type TFragment;
	/// derived classes supply the I1..I3 thresholds and T1..T3 delays and register parameter
	/// subscriptions.
	/// </summary>
	[Serializable]
	public abstract class ProtectionFunction<TFragment> : BaseProtectionFunction,
		IDeserializationCallback, IProtectionFunction where TFragment : Fragment
	{
		private double kT = 6.0;
		private double rating;
		private IProtect iProtectItem;
		private ProtectionFunctionType typeItem;

		protected ProtectionFunction()
			: base()
		{
			// KT is already 6.0 from its field initializer, so this assignment repeats that
			// default.
			this.KT = 6.0; // ajouté le 23/12/2009
			this.TrippingCurve = null; // added later on
		}


		protected double KT
		{
			get
			{
				return this.kT;
			}
			set
			{
				this.kT = value;
			}
		}

		public abstract double I1Value
		{
			get;
		}

		public abstract double I1MinValue
		{
			get;
		}

		public abstract double I1MaxValue
		{
			get;
		}

		public abstract double I2Value
		{
			get;
		}

		public abstract double I2MinValue
		{
			get;
		}

		public abstract double I2MaxValue
		{
			get;
		}

		public abstract double I3Value
		{
			get;
		}

		public abstract double I3MinValue
		{
			get;
		}

		public abstract double I3MaxValue
		{
			get;
		}

		public abstract double T1Value
		{
			get;
		}

		public abstract double T2Value
		{
			get;
		}

		public abstract double T3Value
		{
			get;
		}

		public abstract void Subscribe();

		protected abstract void Subscribe(Parameter parameter);

		public abstract void Initialize();

		#region IProtectionFunction Members

		public ProtectionFunctionType Type
		{
			get
			{
				return this.typeItem;
			}
			set
			{
				this.typeItem = value;
			}
		}

		public ITrippingCurve TrippingCurve { get; set; }

		public IProtect IProtect
		{
			get
			{
				return this.iProtectItem;
			}
			set
			{
				this.iProtectItem = value;
			}
		}

		public double Rating
		{
			get
			{
				return this.rating;
			}
			set
			{
				this.rating = value;
			}
		}

		public double I1Factor
		{
			// Long-time threshold as a multiple of the rating; a Rating of 0 gives infinity or NaN
			// rather than an exception.
			get { return this.I1Value / this.Rating; }
		}

		public virtual double I2Factor
		{
			// Short-time threshold as a multiple of the long-time threshold, e.g. I2Value 4000
			// with I1Value 400 gives 10.
			get { return this.I2Value / this.I1Value; }
		}
		#endregion

		#region IDeserializationCallback implementation

		/// <summary>
		/// Implementation of IDeserializationCallback interface.
		/// </summary>
		/// <param name="sender">eventual sender</param>
		public virtual void OnDeserialization(object sender)
		{
			// Subscriptions are not restored by deserialization, so they are re-established here
			// once the object graph is complete.
			this.Subscribe();
		}

		#endregion

		/// <summary>
		/// Arithmetic mean of the X coordinates, not a log-scale midpoint.
		/// </summary>
		public double GetParticularX(Point p1, Point p2)
		{
			double x = (p1.X + p2.X) / 2.0;
			return x;
		}

		/// <summary>
		/// Interpolates along a straight line in log-log space, so both points and x must be
		/// positive for the logarithms to be defined.
		/// </summary>
		protected static double GetY(double x, Point p1, Point p2)
		{
			double a = 0.0;
			double b = 0.0;
			double y = 0.0;

			// Coincident X values would divide by zero in the slope, so the mean of the two Y
			// values is returned instead.
			if ((Math.Abs(p1.X - p2.X) < double.Epsilon) || ((Math.Log10(p1.X) - Math.Log10(p2.X)) == 0.0))
			{
				// Is it parallel to X axis?
				y = ((p1.Y + p2.Y) / 2.0);
			}
			else
			{
				// Slope in decades, e.g. (10,100) and (100,10) give a = -1, b = 3, so x = 50
				// yields 10^(3 - log10 50) = 20.
				a = (Math.Log10(p1.Y) - Math.Log10(p2.Y)) / (Math.Log10(p1.X) - Math.Log10(p2.X));
				b = Math.Log10(p1.Y) - (a * Math.Log10(p1.X));
				y = Math.Pow(10, (a * Math.Log10(x) + b));
			}
			return y;
		}


		/// <summary>
		/// Lists the long-time current thresholds using the K values as absolute currents; a
		/// non-discrete K clears the list and reports -1 as the active value.
		/// </summary>
		protected static void IrAbsSimple(ICurve TrippingCurve, Fragment f1)
		{
			Parameter parameter = f1.ParameterCollection[ParameterSymbol.K];
			DiscreteParameter p1 = parameter as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					// Duplicate discrete values would make SortedList.Add throw, so only the first
					// entry for each key is kept.
					if (false == settings.ContainsKey(dv))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddLongParameter(p1.Symbol, dv);
						settings.Add(dv, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(settings, parameter.Value);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
			}
		}

		/// <summary>
		/// Same as IrAbsSimple, but each K value is scaled by the rating, e.g. K 0.8 with Rating
		/// 250 gives a 200 threshold key.
		/// </summary>
		protected static void IrRelToRating(ICurve TrippingCurve, Fragment f1, double Rating)
		{
			DiscreteParameter p1 = f1.ParameterCollection[ParameterSymbol.K] as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (false == settings.ContainsKey(dv * Rating))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddLongParameter(p1.Symbol, dv);
						settings.Add(dv * Rating, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(settings, p1.Value * Rating);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
			}
		}

		/// <summary>
		/// Long-time thresholds from the product of K and K0 times the rating; the entry still
		/// records each factor separately so the chosen setting can be rebuilt.
		/// </summary>
		protected static void IrMicrologicRelToRating(ICurve TrippingCurve, Fragment f1, double Rating)
		{
			Parameter ip1 = f1.ParameterCollection[ParameterSymbol.K];
			//ParameterSymbol.K0 Long LTSetting Micrologic setting 
			Parameter ip2 = f1.ParameterCollection[ParameterSymbol.K0];
			AdjustableParameter p1 = ip1 as AdjustableParameter;
			AdjustableParameter p2 = ip2 as AdjustableParameter;
			if (p1 != null)
			{
				bool multiplied = false;
				double threshold = p1.Value;
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv1 in p1.DiscreteValueCollection)
				{
					// added this test on the 25/02/2015
					if (p2 != null)
					{
						// The active threshold must be multiplied by the K0 value exactly once,
						// although this branch runs for each K value.
						if (!multiplied)
						{
							threshold *= p2.Value;
							multiplied = true;
						}
						foreach (double dv2 in p2.DiscreteValueCollection)
						{
							// This test uses the unscaled product while the key stored is the
							// scaled one, so the inner check on k is what prevents Add from
							// throwing.
							if (false == settings.ContainsKey(dv1 * dv2))
							{
								ParameterValueEntry p = new ParameterValueEntry();
								p.AddLongParameter(p1.Symbol, dv1);
								p.AddLongParameter(p2.Symbol, dv2);
								double k = (dv1 * dv2) * Rating;
								if (settings.ContainsKey(k) == false)
								{
									settings.Add(k, p);
								}
							}
						}
					}
					else
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddLongParameter(p1.Symbol, dv1);
						// Without K0, only the first entry for each key is kept.
						if (false == settings.ContainsKey(dv1 * Rating))
						{
							settings.Add(dv1 * Rating, p);
						}
					}
				}
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(settings, threshold * Rating);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
			}
		}

		/// <summary>
		/// Like the Micrologic variant but without the rating: keys are the bare K or K times K0
		/// values.
		/// </summary>
		protected static void IrArgosSimple(ICurve TrippingCurve, Fragment f1)
		{
			Parameter ip1 = f1.ParameterCollection[ParameterSymbol.K];
			//ParameterSymbol.K0 Long LTSetting Micrologic setting 
			Parameter ip2 = f1.ParameterCollection[ParameterSymbol.K0];
			DiscreteParameter p1 = ip1 as DiscreteParameter;
			DiscreteParameter p2 = ip2 as DiscreteParameter;
			if (p1 != null)
			{
				bool multiplied = false;
				double threshold = p1.Value;
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv1 in p1.DiscreteValueCollection)
				{
					// added this test on the 25/02/2015
					if (p2 != null)
					{
						if (!multiplied)
						{
							threshold *= p2.Value;
							multiplied = true;
						}
						foreach (double dv2 in p2.DiscreteValueCollection)
						{
							if (false == settings.ContainsKey(dv1 * dv2))
							{
								ParameterValueEntry p = new ParameterValueEntry();
								p.AddLongParameter(p1.Symbol, dv1);
								p.AddLongParameter(p2.Symbol, dv2);
								settings.Add(dv1 * dv2, p);
							}
						}
					}
					else
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddLongParameter(p1.Symbol, dv1);
						if (false == settings.ContainsKey(dv1))
						{
							settings.Add(dv1, p);
						}
					}
				}
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(settings, threshold);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateILongThreshold(null, -1);
			}
		}

		/// <summary>
		/// Long-time delay settings, taken directly from the T values.
		/// </summary>
		protected static void TrAbsSimple(ICurve TrippingCurve, Fragment f1)
		{
			DiscreteParameter p1 = f1.ParameterCollection[ParameterSymbol.T] as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (false == settings.ContainsKey(dv))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddLongParameter(p1.Symbol, dv);
						settings.Add(dv, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(settings, p1.Value);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.ThermalSettings.UpdateTLongDelay(null, -1);
			}
		}

		/// <summary>
		/// Short-time thresholds taken directly from the K values.
		/// </summary>
		protected static void ImAbsSimple(ICurve TrippingCurve, Fragment f2)
		{
			DiscreteParameter p1 = f2.ParameterCollection[ParameterSymbol.K] as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (false == settings.ContainsKey(dv))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddShortParameter(p1.Symbol, dv);
						settings.Add(dv, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, p1.Value);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
			}
		}

		protected static void ImRelToRating(ICurve TrippingCurve, Fragment f2, double Rating)
		{
			DiscreteParameter p1 = f2.ParameterCollection[ParameterSymbol.K] as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (false == settings.ContainsKey(dv * Rating))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddShortParameter(p1.Symbol, dv);
						settings.Add(dv * Rating, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, p1.Value * Rating);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
			}
		}

		/// <summary>
		/// Short-time thresholds as multiples of the long-time threshold, e.g. K 10 with
		/// f1Threshold 400 gives 4000.
		/// </summary>
		protected static void ImRelToI1(ICurve TrippingCurve, Fragment f2, double f1Threshold)
		{
			DiscreteParameter p1 = f2.ParameterCollection[ParameterSymbol.K] as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (false == settings.ContainsKey(dv * f1Threshold))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddShortParameter(p1.Symbol, dv);
						settings.Add(dv * f1Threshold, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, p1.Value * f1Threshold);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
			}
		}

		/// <summary>
		/// When the module list holds one definite-time equation and one inverse-time equation, I2t
		/// switching applies, and it reads as on when the current module uses the inverse-time
		/// equation.
		/// </summary>
		protected static void ImMicrologicRelToI1(TrippingCurve<ElectronicFragment> TrippingCurve, ElectronicFragment f2, double f1Threshold)
		{
			// Deal with I2t On/Off and equation here
			if (f2.ModuleCollection.Count == 2) // case when 2 modules equations
			{
				if (((f2.ModuleCollection[0].Equation is DTEquation) && (f2.ModuleCollection[1].Equation is IDMTLEquation))
					|| ((f2.ModuleCollection[0].Equation is IDMTLEquation) && (f2.ModuleCollection[1].Equation is DTEquation)))
				{
					TrippingCurve.ProtectionFunctionSetting.MagneticSettings.I2T.IsApplicable = true;
					TrippingCurve.ProtectionFunctionSetting.MagneticSettings.I2T.Value = (f2.Module.Equation is IDMTLEquation) ? true : false;
				}
			}

			// The multiplier is looked up first in the module, then in the curve, then as Kasv in
			// the module.
			Parameter p2 = f2.Module.ParameterCollection[ParameterSymbol.K0];
			if (p2 == null)
				p2 = TrippingCurve.ParameterCollection[ParameterSymbol.K0];
			if (p2 == null)
				p2 = f2.Module.ParameterCollection[ParameterSymbol.Kasv];

			AdjustableParameter p1 = p2 as AdjustableParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					ParameterValueEntry p = new ParameterValueEntry();
					p.AddShortParameter(p1.Symbol, dv);
					// Only the first entry for each key is kept.
					if (false == settings.ContainsKey(f1Threshold * dv))
					{
						settings.Add(f1Threshold * dv, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, p1.Value * f1Threshold);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
			}
		}

		/// <summary>
		/// Short-time thresholds scale by the long-time fragment's threshold when f1 is given,
		/// otherwise by the rating.
		/// </summary>
		protected static void ImArgosRelToRating(Curve TrippingCurve, ArgosFragment f2, Fragment f1, double Rating)
		{
			TrippingCurve.ProtectionFunctionSetting.MagneticSettings.I2T.Value = f2.IsI2tOn;
			TrippingCurve.ProtectionFunctionSetting.MagneticSettings.I2T.IsApplicable = f2.IsI2tOnOffAllowed;

			SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
			Parameter ip = f2.ParameterCollection[ParameterSymbol.K];
			ThinDiscreteParameter p1 = ip as ThinDiscreteParameter;
			if (p1 != null && p1.StepThinSettingValue > 0)
			{
				double SL = p1.FirstValue;
				double HL = p1.LastValue;
				double i = SL;
				// Walks the fine-step range from first to last value; floating-point accumulation
				// can overshoot or miss the last value.
				while (i <= HL)
				{
					ParameterValueEntry p = new ParameterValueEntry();
					p.AddShortParameter(p1.Symbol, i);
					if (f1 != null)
					{
						if (false == settings.ContainsKey(i * f1.Threshold))
						{
							settings.Add(i * f1.Threshold, p);
						}
					}
					else
					{
						if (false == settings.ContainsKey(Rating * i))
						{
							settings.Add(Rating * i, p);
						}
					}
					i += p1.StepThinSettingValue;
				}
				// Adds the last value as its own entry when stepping does not hit it exactly; this
				// test compares the value one step past the end, so it is almost always true, and
				// the duplicate-key check keeps that harmless.
				if (i != HL)
				{
					ParameterValueEntry p = new ParameterValueEntry();
					p.AddShortParameter(p1.Symbol, HL);
					if (f1 != null)
					{
						if (false == settings.ContainsKey(HL * f1.Threshold))
						{
							settings.Add(HL * f1.Threshold, p);
						}
					}
					else
					{
						if (false == settings.ContainsKey(Rating * HL))
						{
							settings.Add(Rating * HL, p);
						}
					}
				}
				if (f1 != null)
				{
					TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, p1.Value * f1.Threshold);
				}
				else
				{
					TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, p1.Value * Rating);
				}
			}
			else
			{
				// Falls back to the plain discrete or computed value list when K is not a
				// fine-step parameter.
				if (ip is DiscreteParameter || ip is StepComputedParameter) // case FW 3.4
				{
					foreach (double dv in ip.DiscreteValueCollection)
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddShortParameter(ip.Symbol, dv);
						if (f1 != null)
						{
							if (false == settings.ContainsKey(dv * f1.Threshold))
							{
								settings.Add(dv * f1.Threshold, p);
							}
						}
						else
						{
							if (false == settings.ContainsKey(Rating * dv))
							{
								settings.Add(Rating * dv, p);
							}
						}
					}
					if (f1 != null)
					{
						TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, ip.Value * f1.Threshold);
					}
					else
					{
						TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(settings, ip.Value * Rating);
					}
				}
				else
				{
					TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateIShortThreshold(null, -1);
				}
			}
		}

		protected static void TmAbsSimple(ICurve TrippingCurve, Fragment f2)
		{
			DiscreteParameter p1 = f2.ParameterCollection[ParameterSymbol.T] as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (false == settings.ContainsKey(dv))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddShortParameter(p1.Symbol, dv);
						settings.Add(dv, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(settings, p1.Value);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.MagneticSettings.UpdateTShortDelay(null, -1);
			}
		}

		/// <summary>
		/// Instantaneous thresholds from K times an optional K0 (module first, then curve) times
		/// the rating.
		/// </summary>
		protected static void IiMicrologicRelToRating(TrippingCurve<ElectronicFragment> TrippingCurve, ElectronicFragment f3, double Rating)
		{
			Parameter p2 = f3.Module.ParameterCollection[ParameterSymbol.K0];
			if (p2 == null)
				p2 = TrippingCurve.ParameterCollection[ParameterSymbol.K0];

			AdjustableParameter p1 = f3.Module.ParameterCollection[ParameterSymbol.K] as AdjustableParameter;
			AdjustableParameter k = p2 as AdjustableParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (k != null)
					{
						foreach (double d in k.DiscreteValueCollection)
						{
							if (false == settings.ContainsKey(d * dv * Rating))
							{
								ParameterValueEntry p = new ParameterValueEntry();
								// The entry records the fixed symbols K0 and K rather than the
								// parameters' own symbols.
								p.AddInstantaneousParameter(ParameterSymbol.K0, d);
								p.AddInstantaneousParameter(ParameterSymbol.K, dv);
								settings.Add(d * dv * Rating, p);
							}
						}
					}
					else
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddInstantaneousParameter(ParameterSymbol.K, dv);
						if (false == settings.ContainsKey(dv * Rating))
						{
							settings.Add(dv * Rating, p);
						}
					}
				}
				if (k != null)
				{
					TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(settings, p1.Value * k.Value * Rating);
				}
				else
				{
					TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(settings, p1.Value * Rating);
				}
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
			}
		}

		/// <summary>
		/// Values are scaled by the rating only when f2 exists and the active K is below f2's
		/// threshold; otherwise they are taken as absolute, and the same test picks the active
		/// value.
		/// </summary>
		protected static void IiArgosRelToRatingOrNot(Curve TrippingCurve, Fragment f3, Fragment f2, double Rating)
		{
			SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
			Parameter ip = f3.ParameterCollection[ParameterSymbol.K];
			if (ip is DiscreteParameter || ip is StepComputedParameter) // case FW 3.4
			{
				foreach (double dv in ip.DiscreteValueCollection)
				{
					ParameterValueEntry p = new ParameterValueEntry();
					p.AddInstantaneousParameter(ip.Symbol, dv);
					if (f2 != null && ip.Value < f2.Threshold)
					{
						if (false == settings.ContainsKey(dv * Rating))
						{
							settings.Add(dv * Rating, p);
						}
					}
					else
					{
						if (false == settings.ContainsKey(dv))
						{
							settings.Add(dv, p);
						}
					}
				}
				if (f2 != null && ip.Value < f2.Threshold)
				{
					TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(settings, ip.Value * Rating);
				}
				else
				{
					TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(settings, ip.Value);
				}
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateIInstantaneousThreshold(null, -1);
			}
		}

		/// <summary>
		/// Instantaneous delay settings, taken directly from the T values.
		/// </summary>
		protected static void TInstAbsSimple(ICurve TrippingCurve, Fragment f3)
		{
			DiscreteParameter p1 = f3.ParameterCollection[ParameterSymbol.T] as DiscreteParameter;
			if (p1 != null)
			{
				SortedList<double, ParameterValueEntry> settings = new SortedList<double, ParameterValueEntry>();
				foreach (double dv in p1.DiscreteValueCollection)
				{
					if (false == settings.ContainsKey(dv))
					{
						ParameterValueEntry p = new ParameterValueEntry();
						p.AddInstantaneousParameter(p1.Symbol, dv);
						settings.Add(dv, p);
					}
				}
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(settings, p1.Value);
			}
			else
			{
				TrippingCurve.ProtectionFunctionSetting.InstantaneousSettings.UpdateTInstantaneousDelay(null, -1);
			}
		}


	}
}
