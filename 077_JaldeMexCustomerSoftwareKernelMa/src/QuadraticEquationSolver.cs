namespace JaldeMex.CustomerSoftware.Kernel.Mathematics
{
    using System;

    /// <summary>
    /// Solves a·x² + b·x + c = 0 over the real numbers.
    /// </summary>
    public static class QuadraticEquationSolver
    {
        /// <summary>
        /// Gives the real roots, the larger first; both are null when there is none, and the
        /// second is null when a is 0 (one root of b·x + c = 0).
        /// </summary>
        public static QuadraticEquationSolution ResolveQuadratic(double a, double b, double c)
        {
            if (a == 0)
            {
                return b == 0 ? new QuadraticEquationSolution(null, null) : new QuadraticEquationSolution(-c / b, null);
            }

            double discriminant = b * b - 4 * a * c;
            if (discriminant < 0)
            {
                return new QuadraticEquationSolution(null, null);
            }

            double root = Math.Sqrt(discriminant);
            double first = (-b + root) / (2 * a);
            double second = (-b - root) / (2 * a);
            return new QuadraticEquationSolution(Math.Max(first, second), Math.Min(first, second));
        }
    }
}
