namespace JaldeMex.Tests.Mathematics
{
    using System;
    using System.Globalization;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using Xunit;

    public class MathematicsComplexTests
    {
        [Fact]
        public void ArithmeticFollowsComplexRules()
        {
            var a = new Complex(1, 2);
            var b = new Complex(3, 4);

            Assert.Equal(new Complex(-5, 10), a * b);
            Assert.True(Complex.IsEqual(new Complex(0.44, 0.08), a / b, 1e-12));
            Assert.Equal(5, b.Modulus);
            Assert.Equal(Complex.Zero, a / Complex.Zero);

            var c = a;
            c.Multiply(b);
            Assert.Equal(a * b, c);
            c.Divide(Complex.Zero);
            Assert.True(double.IsNaN(c.Re));
            Assert.True(Complex.IsEqual(new Complex(0, 2), Complex.FromModulusArgument(2, Math.PI / 2), 1e-12));
        }

        [Fact]
        public void ModulusFromPartAndAngleRejectsNullParts()
        {
            Assert.Equal(10, Complex.ModulusFromRAndPhaseAngle(8, Math.Acos(0.8)), 12);
            Assert.Equal(4, Complex.RealPartFromModulusAndImaginaryPart(5, 3));
            Assert.Equal(0, Complex.RealPartFromModulusAndImaginaryPart(5, 6));
            var ex = Assert.Throws<ArgumentOutOfRangeException>(() => Complex.ModulusFromRAndPhaseAngle(0, 0));
            Assert.StartsWith("The real part is null.", ex.Message);
            Assert.Throws<ArgumentOutOfRangeException>(() => MultiTypeComplex.ModulusFromXAndPhaseAngle(6, 0));
        }
    }

    public class MathematicsMultiTypeComplexTests
    {
        [Fact]
        public void EachFormGivesTheSameParts()
        {
            var polar = new MultiTypeComplex(ComplexCreationTypeEnumeration.ModulusCosphiComplex, 10, 0.8);
            var realCosphi = new MultiTypeComplex(ComplexCreationTypeEnumeration.RealCosphiComplex, 8, 0.8);

            Assert.True(MultiTypeComplex.IsEqual(new MultiTypeComplex(8, 6), polar, 1e-12));
            Assert.Equal(10, realCosphi.Modulus, 12);
            Assert.True(polar == realCosphi);
            Assert.Equal(1, new MultiTypeComplex(100, 0).Cosphi);
            Assert.Equal(0, new MultiTypeComplex(0, 100).Cosphi);
            Assert.Throws<ArgumentException>(() => new MultiTypeComplex(ComplexCreationTypeEnumeration.RealCosphiComplex, 8, 0).Modulus);
        }

        [Fact]
        public void SumKeepsTheFirstOperandsForm()
        {
            var polar = new MultiTypeComplex(ComplexCreationTypeEnumeration.ModulusCosphiComplex, 10, 0.8);

            Assert.Equal(15, (polar + new MultiTypeComplex(ComplexCreationTypeEnumeration.ModulusCosphiComplex, 5, 0.8)).Modulus);
            var sum = polar + new MultiTypeComplex(0, -6);
            Assert.True(MultiTypeComplex.IsEqual(new MultiTypeComplex(8, 0), sum, 1e-9));
            Assert.True(MultiTypeComplex.IsEqual(new MultiTypeComplex(2, 6), polar - new MultiTypeComplex(6, 0), 1e-9));
            Assert.True(MultiTypeComplex.IsEqual(new MultiTypeComplex(-8, -6), 0 - polar, 1e-9));
            Assert.Equal(20, (polar * 2).Modulus);
        }

        [Fact]
        public void InPlaceOperationsGiveTheRightValue()
        {
            var rectangular = new MultiTypeComplex(1, 2);
            rectangular.Multiply(new MultiTypeComplex(3, 4));
            Assert.True(MultiTypeComplex.IsEqual(new MultiTypeComplex(-5, 10), rectangular, 1e-9));

            var polar = new MultiTypeComplex(ComplexCreationTypeEnumeration.ModulusCosphiComplex, 10, 0.8);
            polar.Multiply(new MultiTypeComplex(2, 0));
            Assert.Equal(20, polar.Modulus, 9);
            polar.Divide(new MultiTypeComplex(4, 0));
            Assert.True(MultiTypeComplex.IsEqual(new MultiTypeComplex(4, 3), polar, 1e-9));

            rectangular.Negate(polar);
            Assert.True(MultiTypeComplex.IsEqual(new MultiTypeComplex(-4, -3), rectangular, 1e-9));
        }
    }

    public class MathematicsImpedanceAndCurrentTests
    {
        [Fact]
        public void ImpedanceAddsAndComparesByModulus()
        {
            var z = new ComplexImpedance(3, 4) + new ComplexImpedance(3, 4);

            Assert.Equal(new[] { 6.0, 8.0, 10.0 }, new[] { z.Resistance, z.Reactance, z.Impedance });
            Assert.Equal(-1, ComplexImpedance.Compare(z, new ComplexImpedance(1)));
            Assert.Equal(new ComplexImpedance(1), ComplexImpedance.Min(z, new ComplexImpedance(1)));
            Assert.Equal(z, ComplexImpedance.MinNotNull(ComplexImpedance.Zero, z));
            Assert.Equal(20, (z * 2).Impedance);
        }

        [Fact]
        public void ThreePhaseCurrentWorksPerPhase()
        {
            var current = new ThreePhasesCurrent(10, 30, 20);

            Assert.Equal(30, current.ReadMaximumCurrentPhases());
            Assert.Equal(new ThreePhasesCurrent(20, 60, 40), current * 2);
            current.Divide(0);
            Assert.Equal(new ThreePhasesCurrent(10, 30, 20), current);
            current.Divide(10);
            Assert.Equal(new ThreePhasesCurrent(1, 3, 2), current);
            Assert.Equal(new ThreePhasesCurrent(5, 5, 5), ThreePhasesCurrent.GetMaximumThreePhaseCurrent(new ThreePhasesCurrent(10, 1, 10), new ThreePhasesCurrent(5, 5, 5)));
        }
    }

    public class MathematicsPowerTests
    {
        [Fact]
        public void PowerFromAnyTwoQuantitiesGivesPQSAndCosPhi()
        {
            var power = ElectricalPower.CalculatePowerWithApparentCosphi(100, 0.8);
            Assert.Equal(new[] { 80, 60, 100, 0.8 }, new[] { Math.Round(power.ActivePower, 9), Math.Round(power.ReactivePower, 9), power.ApparentPower, Math.Round(power.CosPhi, 9) });

            Assert.Equal(60, ElectricalPower.CalculatePowerWithActiveCosphi(80, 0.8).ReactivePower, 9);
            Assert.Equal(80, ElectricalPower.CalculatePowerWithReactiveCosphi(60, 0.8).ActivePower, 9);
            Assert.Equal(400 * 10 * Math.Sqrt(3), ElectricalPower.CalculatePowerWithCurrentPhaseNumberCosphi(400, 10, 3, 1).ApparentPower, 9);
            Assert.Equal(ElectricalPower.Zero, ElectricalPower.CalculatePowerWithActiveCosphi(0, 0.8));
        }

        [Fact]
        public void ActivePowersAddUpAsActive()
        {
            var total = ElectricalPower.CalculatePowerWithApparentCosphi(50, 1) + new ElectricalPower(30);

            Assert.Equal(80, total.ActivePower, 9);
            Assert.Equal(0, total.ReactivePower, 9);
            Assert.Equal(1, total.CosPhi, 9);
        }

        [Fact]
        public void ThreePhasePowerFindsItsExtremePhases()
        {
            var power = new ThreePhasesElectricalPower(new ElectricalPower(10), new ElectricalPower(30, 40), new ElectricalPower(50));

            Assert.Equal(2, power.MaxPhasePowerNumber);
            Assert.Equal(1, power.MinPhasePowerNumber);
            Assert.Equal(new ElectricalPower(30, 40), power.MaxPhases());
            power.Divide(-1);
            Assert.Equal(10, power.ElectricalPowerPhase1.ActivePower);
            Assert.True(ThreePhasesElectricalPower.IsEqual(new ThreePhasesElectricalPower(new ElectricalPower(20), new ElectricalPower(60, 80), new ElectricalPower(100)), power * 2, 1e-9));
        }
    }

    public class MathematicsBoundsTests
    {
        [Fact]
        public void DoubleBoundsParseCompareAndPrint()
        {
            var bounds = DoubleBounds.Parse("[1.5,...]");

            Assert.Equal(1.5, bounds.Min);
            Assert.Equal(double.MaxValue, bounds.Max);
            Assert.Equal("[" + 1.5.ToString("0.00", CultureInfo.CurrentCulture) + " ; NA]", bounds.ToString());
            Assert.True(bounds.ValueIsInside(1.5));
            Assert.False(bounds.ValueIsStricklyInside(1.5));
            Assert.True(new DoubleBounds(new StringBounds("2", "3.5")) == DoubleBounds.Parse("[2,3.5]"));
            Assert.False(bounds.Equals((object)new Bounds<double>(1.5, double.MaxValue)));
        }
    }
}
