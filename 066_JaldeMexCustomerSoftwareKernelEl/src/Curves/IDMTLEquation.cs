using System;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Inverse definite minimum time equation: the delay falls as current rises relative to the
	/// fragment threshold.
	/// </summary>
	[Serializable]
	public class IDMTLEquation : Equation
	{
		private double alphaValue;
		private double kadValue;
		private double kbValue;
		private double kcValue;
		private double ktValue;
		private double taValue;
		private double tcnstValue;

		protected IDMTLEquation()
		{
		}

        public IDMTLEquation(ObservableCollection<Constant> constantCollection)
            : this()
		{
            for (int i = 0; i < constantCollection.Count; i++)
            {
                Constant o = constantCollection[i];
                // Enum.Parse throws on a symbol that is not a ConstantSymbol; known symbols
                // without a case here are ignored.
                switch ((ConstantSymbol)Enum.Parse(typeof(ConstantSymbol), o.Symbol))
                {
                case ConstantSymbol.Ta:
                    taValue = o.Value;
                    break;
                case ConstantSymbol.Kb:
                    kbValue = o.Value;
                    break;
                case ConstantSymbol.Kc:
                    kcValue = o.Value;
                    break;
                case ConstantSymbol.Alpha:
                    alphaValue = o.Value;
                    break;
                case ConstantSymbol.Tcnst:
                    tcnstValue = o.Value;
                    break;
                case ConstantSymbol.KT:
                    ktValue = o.Value;
                    break;
                }
            }

			// Kad = Kb * KT^Alpha - Kc, which is the equation's denominator at a current of KT
			// times the threshold, so at that current the delay equals Temporization - Ta + Tcnst.
			this.kadValue = this.kbValue * Math.Pow(this.ktValue, this.alphaValue) - this.kcValue;
		}

	    protected double Kad
	    {
	        get
	        {
	            return this.kadValue;
	        }
	        set
	        {
	            this.kadValue = value;
	        }
	    }

	    protected double Ta
	    {
	        get
	        {
	            return this.taValue;
	        }
	        set
	        {
	            this.taValue = value;
	        }
	    }

	    protected double Kb
	    {
	        get
	        {
	            return this.kbValue;
	        }
	        set
	        {
	            this.kbValue = value;
	        }
	    }

	    protected double Alpha
	    {
	        get
	        {
	            return this.alphaValue;
	        }
	        set
	        {
	            this.alphaValue = value;
	        }
	    }

	    protected double Kc
	    {
	        get
	        {
	            return this.kcValue;
	        }
	        set
	        {
	            this.kcValue = value;
	        }
	    }

	    protected double Tcnst
	    {
	        get
	        {
	            return this.tcnstValue;
	        }
	        set
	        {
	            this.tcnstValue = value;
	        }
	    }

		/// <summary>
		/// Text form of the same expression as GetTimeDelay, with the current fragment values
		/// written in.
		/// </summary>
		public override string Formula
		{
			get
			{
                return "y(x) = ( ( " + this.kadValue.ToString() + " * ( " + this.Module.Fragment.Temporization.ToString() + " - " +
					 this.taValue.ToString() + " ) ) / ( " + this.kbValue.ToString() + " * Math.Pow( x / " +
					 this.Module.Fragment.Threshold.ToString() + ", " + this.alphaValue.ToString() + ") - " +
					 this.kcValue.ToString() + " ) ) + " + this.tcnstValue.ToString();
			}
		}

        
		public override double GetTimeDelay(double x)
		{
			// The denominator reaches zero when (x/Threshold)^Alpha = Kc/Kb, giving an infinite
			// delay; below that current the result turns negative.
			return (kadValue * (Module.Fragment.Temporization - taValue)) / ((kbValue * Math.Pow(x / Module.Fragment.Threshold, alphaValue)) - kcValue) + tcnstValue;
		}

		/// <summary>
		/// Same curve evaluated with the caller's threshold and minimum temporization instead of
		/// the fragment's values.
		/// </summary>
		public override double GetTimeDelayMin(double current, double asVInf, double temporizationMin)
		{
			double timeDelay = kadValue * (temporizationMin - taValue) / ((kbValue * Math.Pow(current / asVInf, alphaValue)) - kcValue) + tcnstValue;
			return timeDelay;
		}
	}
}
