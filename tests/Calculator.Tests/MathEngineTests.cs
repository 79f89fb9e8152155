/*
 * Checks MathEngine's roots, powers, factorials and graph points against hand-worked values; xUnit
 * gives each test a new instance, hence a new engine.
 */
using System.Linq;
using Xunit;

namespace Calculator.Tests;

public class MathEngineTests
{
    private readonly MathEngine engine = new MathEngine();

    [Fact]
    public void RootTakesTheIndexWrittenBeforeIt()
    {
        Assert.Equal(3, engine.SquareRoot(9, 2));
        Assert.Equal(4, engine.SquareRoot(64, 3));
        // " - 3√8" reaches the engine as a negative index.
        Assert.Equal(0.5, engine.SquareRoot(8, -3));
    }

    [Fact]
    public void PowerTakesANegativeExponent()
    {
        Assert.Equal(0.125f, engine.Power(2, -3));
    }

    [Fact]
    public void FactorialStartsAtOneAndGoesPastInt()
    {
        Assert.Equal(1, engine.Factorial(0));
        // 18! overflows int, exercising the long return.
        Assert.Equal(6402373705728000L, engine.Factorial(18));
        // 20! still fits a long, so 21 is the first input whose checked multiply overflows.
        Assert.Throws<System.OverflowException>(() => engine.Factorial(21));
    }

    // a = 2, b = 3, c = 1, passed as GraphWindow passes them for each type.
    [Theory]
    [InlineData("linear", 4.0, 11.0, 2.0, 3.0)]
    [InlineData("quadratic", 4.0, 45.0, 2.0, 3.0, 1.0)]
    [InlineData("abs", -4.0, 6.0, 2.0, 3.0, 1.0)]
    [InlineData("exponential", 3.0, 11.0, 2.0, 3.0)]
    [InlineData("power", 3.0, 12.0, 2.0, 3.0)]
    [InlineData("sqrt", 4.0, 7.0, 2.0, 3.0)]
    [InlineData("sqrt", -4.0, double.NaN, 2.0, 3.0)]
    public void GraphPointFollowsTheTypesFormula(string type, double x, double y, params double[] coefficients)
    {
        // From = x and count 2 make the first point's x exactly x.
        var point = engine.GenerateGraphPoints(type, coefficients, x, x + 1, 2)[0];

        // Tuple equality uses double.Equals, which counts NaN equal to NaN, so the negative sqrt
        // case passes.
        Assert.Equal((x, y), point);
    }

    [Fact]
    public void GraphPointsSpanTheRangeEvenly()
    {
        var points = engine.GenerateGraphPoints("linear", new[] { 1.0, 0 }, -250, 250, 251);

        Assert.Equal(251, points.Count);
        // Step is 500 * i / 250 = 2i: i = 1 gives -248, i = 250 gives 250.
        Assert.Equal(Enumerable.Range(0, 251).Select(i => -250.0 + 2 * i), points.Select(p => p.Item1));
    }
}
