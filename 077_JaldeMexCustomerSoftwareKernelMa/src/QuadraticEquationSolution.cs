using System;

namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
	/// <summary>
	/// Holds the solutions of a quadratic equation.
	/// </summary>
	public struct QuadraticEquationSolution
	{
		/// <summary>
		/// Either solution may be null independently. Nothing here orders the two values or
		/// requires the second to be null when the first is.
		/// </summary>
		private readonly double? _solution1;
		private readonly double? _solution2;

        /// <summary>
        /// Gets the solution1.
        /// </summary>
        /// <value>The solution1.</value>
		public double? Solution1
		{
			get { return this._solution1; }
		}

        /// <summary>
        /// Gets the solution2.
        /// </summary>
        /// <value>The solution2.</value>
		public double? Solution2
		{
			get { return this._solution2; }
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="QuadraticEquationSolution"/> struct.
        /// </summary>
        /// <param name="solution1">The solution1.</param>
        /// <param name="solution2">The solution2.</param>
		public QuadraticEquationSolution(double? solution1, double? solution2)
		{
			this._solution1 = solution1;
			this._solution2 = solution2;
		}

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if ((object)this == obj)
			{
				return true;
			}

			// A boxed value of any other type is not equal to this instance.
			if (!(obj is QuadraticEquationSolution))
			{
				return false;
			}

			return this == (QuadraticEquationSolution)obj;
		}

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
		public override int GetHashCode()
		{
			// XOR ignores order, so (1, 2) and (2, 1) share a hash but are not equal. A null
			// solution contributes 0.
			return this.Solution1.GetHashCode() ^ this.Solution2.GetHashCode();
		}

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>The result of the operator.</returns>
		public static bool operator ==(QuadraticEquationSolution firstValue, QuadraticEquationSolution secondValue)
		{
			// Comparison is positional: two nulls are equal, null against a value is not, and a
			// NaN solution never equals itself.
			return firstValue.Solution1 == secondValue.Solution1 && firstValue.Solution2 == secondValue.Solution2;
		}

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondValue">The second value.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
		public static bool operator !=(QuadraticEquationSolution firstValue, QuadraticEquationSolution secondValue)
		{
			return !(firstValue == secondValue);
		}
	} 
}
