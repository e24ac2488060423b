namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using System;
    using System.Collections.ObjectModel;
    using Curves;

    /// <summary>
    /// equation class that is suitable for thermal and magnetic under routine (standard) conditions
    /// </summary>
    [Serializable]
    public class ThermalMagneticEquation : Equation
    {
        /// <summary>
        /// The constants default to 0 when the collection does not supply them. An equation built
        /// with the protected constructor keeps every constant at 0.
        /// </summary>
        private double rating;

        private double a;

        private double b;

        private double c;

        private double min;

        private double max;

        /// <summary>
        /// Initializes a new instance of the <see cref="ThermalMagneticEquation"/> class.
        /// </summary>
        protected ThermalMagneticEquation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThermalMagneticEquation"/> class.
        /// </summary>
        /// <param name="constantCollection">The constant collection.</param>
        public ThermalMagneticEquation(Collection<Constant> constantCollection)
            : this()
        {
            // The symbol is parsed case-sensitively. An unknown symbol makes Enum.Parse throw
            // ArgumentException, and a repeated symbol keeps its last value.
            for (var i = 0; i < constantCollection.Count; i++)
            {
                var constant = constantCollection[i];
                switch ((ThermalMagneticEquationConstantSymbol)Enum.Parse(typeof(ThermalMagneticEquationConstantSymbol), constant.Symbol))
                {
                    case ThermalMagneticEquationConstantSymbol.A:
                        this.a = constant.Value;
                        break;
                    case ThermalMagneticEquationConstantSymbol.B:
                        this.b = constant.Value;
                        break;
                    case ThermalMagneticEquationConstantSymbol.C:
                        this.c = constant.Value;
                        break;
                    case ThermalMagneticEquationConstantSymbol.Rating:
                    case ThermalMagneticEquationConstantSymbol.Isd:
                        this.rating = constant.Value;
                        break;
                    case ThermalMagneticEquationConstantSymbol.Min:
                    case ThermalMagneticEquationConstantSymbol.IMagMin:
                        this.min = constant.Value;
                        break;
                    case ThermalMagneticEquationConstantSymbol.Max:
                    case ThermalMagneticEquationConstantSymbol.Ir2:
                        this.max = constant.Value; 
                        break;
                }
            }
        }

        #region Equation Members

        /// <summary>
        /// Gets a readable description of the equation's formula.
        /// </summary>
        /// <value>The formula as text.</value>
        public override string Formula
        {
            get
            {
                // Numbers are formatted with the current culture, so the decimal separator in this
                // text can vary by machine.
                return "y(x) =" + this.rating + "*Math.Pow(10, (" + this.a + " + " + this.b + "*Math.Exp(-" + this.c + "*Math.Log10(x))))";
            }
        }

        /// <summary>
        /// Gets the time delay.
        /// </summary>
        /// <param name="x">The x axis .</param>
        /// <returns>The time delay for the given current.</returns>
        public override double GetTimeDelay(double x)
        {
            // This inverts GetCurrent: log10(x/rating) = a + b*e^(-c*log10 t), so temp holds
            // e^(-c*log10 t). If x/rating is at or below 10^a (with b > 0), temp is zero or
            // negative and Math.Log gives -Infinity or NaN. A b of 0 divides by zero.
            var temp = (Math.Log10(x / this.rating) - this.a) / this.b;
            // ln(temp) = -c*log10(t), so t = 10^(-ln(temp)/c). Example: rating 10, a 0, b 1, c 1,
            // x 23.3 gives temp about 0.368, ln about -1, t about 10.
            temp = Math.Pow(10, -(Math.Log(temp) / this.c));
            return temp;
        }

        /// <summary>
        /// Gets the current.
        /// </summary>
        /// <param name="delay">The delay.</param>
        /// <returns>The current for the given delay.</returns>
        public double GetCurrent(double delay)
        {
            // Example: rating 10, a 0, b 1, c 1, delay 10 gives log10 = 1, e^-1 ≈ 0.368, so
            // 10^0.368 ≈ 2.33 and the current is about 23.3. A delay of 0 or less makes Math.Log10
            // -Infinity or NaN.
            var temp = this.a + this.b * Math.Pow(Math.E, -this.c * Math.Log10(delay));
            return this.rating * Math.Pow(10, temp);
        }

        /// <summary>
        /// Gets the minimum time delay .
        /// </summary>
        /// <param name="current">The current.</param>
        /// <param name="asVInf">The asVInf.</param>
        /// <param name="temporizationMin">The min temporization.</param>
        /// <returns>return the minimum time delay</returns>
        public override double GetTimeDelayMin(double current, double asVInf, double temporizationMin)
        {
            // Only the current is used here; the result is the same curve delay that GetTimeDelay
            // returns.
            return this.GetTimeDelay(current);
        }
        #endregion 
    }
}
