using System;
using System.Collections.Generic;

namespace Calculator;

/// <summary>
/// Arithmetic behind MainWindow's keypad and the points that GraphWindow draws.
/// </summary>
public class MathEngine
{
    public double ABS(double value)
    {
        return Math.Abs(value);
    }

    /// <summary>
    /// n! as a long, so that ProcessInput can read the result back; 0! = 1. Past 20! it throws
    /// OverflowException.
    /// </summary>
    public long Factorial(int n)
    {
        long result = 1;
        for (int i = 2; i <= n; i++)
            result = checked(result * i);
        return result;
    }

    /// <summary>
    /// The exponent-th root of number: SquareRoot(8, 3) = 2, SquareRoot(8, -3) = 0.5.
    /// </summary>
    public double SquareRoot(int number, int exponent)
    {
        return double.RootN(number, exponent);
    }

    public float Power(float baseNumber, int exponent)
    {
        return MathF.Pow(baseNumber, exponent);
    }

    public double Add(double a, double b)
    {
        return a + b;
    }

    public double Substract(double a, double b)
    {
        return a - b;
    }

    public double Multiply(double a, double b)
    {
        return a * b;
    }

    public double Divide(double a, double b)
    {
        return a / b;
    }

    /// <summary>
    /// count points (x, y), x evenly spaced from "from" to "to", both included. coefficients hold
    /// a, b, c of the type's formula, as GraphWindow shows it. A y with no real value stays NaN.
    /// </summary>
    public List<(double, double)> GenerateGraphPoints(string type, double[] coefficients, double from, double to, int count)
    {
        double a = coefficients[0];
        double b = coefficients[1];
        double c = coefficients.Length > 2 ? coefficients[2] : 0;
        List<(double, double)> points = new List<(double, double)>();
        for (int i = 0; i < count; i++)
        {
            double x = from + (to - from) * i / (count - 1);
            double y = type switch
            {
                "linear" => a * x + b,
                "quadratic" => a * x * x + b * x + c,
                "abs" => Math.Abs(a * x + b) + c,
                "exponential" => Math.Pow(a, x) + b,
                "power" => Math.Pow(x, a) + b,
                "sqrt" => a * Math.Sqrt(x) + b,
                _ => throw new ArgumentException("Unknown graph type: " + type)
            };
            points.Add((x, y));
        }
        return points;
    }
}
