namespace JaldeMex.Tests.Mathematics
{
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using Xunit;

    public class QuadraticEquationSolverTests
    {
        [Fact]
        public void RootsComeLargerFirstAndNoneBelowZeroDiscriminant()
        {
            // x² - x - 2 = (x - 2)(x + 1)
            Assert.Equal(new QuadraticEquationSolution(2, -1), QuadraticEquationSolver.ResolveQuadratic(1, -1, -2));
            Assert.Equal(new QuadraticEquationSolution(null, null), QuadraticEquationSolver.ResolveQuadratic(1, 0, 1));
            Assert.Equal(new QuadraticEquationSolution(-2, null), QuadraticEquationSolver.ResolveQuadratic(0, 2, 4));
        }
    }
}
