/*
 * Plots one of several function families on a 500-pixel canvas. Each formula button redraws the
 * axes, clears the inputs, sets the formula label and stores a graph kind. The draw button then
 * parses the coefficients, asks MathEngine for points over a range set by that kind and joins
 * neighbouring points with red segments. The graph kind is the only state linking the two, so with
 * no formula chosen only the axes are redrawn.
 */
using System.Windows;
using System.Windows.Shapes;
using System.Collections.Generic;
using System;

namespace Calculator;

public partial class GraphWindow : Window
{
    /// <summary>
    /// Zero until a formula button is pressed; values 1 to 6 pick the family name passed to
    /// GenerateGraphPoints.
    /// </summary>
    private int GraphType = 0;
    public GraphWindow()
    {
        this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

        InitializeComponent();
        Button_GraphRoot.IsEnabled = false;
        Button_GraphExp.IsEnabled = false;
        CanvasINIT();
    }

    private void CanvasINIT()
    {
        TextBox_a.Text = "";
        TextBox_b.Text = "";
        TextBox_c.Text = "";


        Canvas.Children.Clear(); // Vymažeme staré čáry
        //Y axis
        Canvas.Children.Add(new System.Windows.Shapes.Line
        {
            X1 = 250,
            Y1 = 0,
            X2 = 250,
            Y2 = 500,
            Stroke = System.Windows.Media.Brushes.Black
        });
        //X axis
        Canvas.Children.Add(new System.Windows.Shapes.Line
        {
            X1 = 0,
            Y1 = 250,
            X2 = 550,
            Y2 = 250,
            Stroke = System.Windows.Media.Brushes.Black
        });
    }

    private void GraphLin_Click(object sender, RoutedEventArgs e)
    {
        CanvasINIT();
        // For two-coefficient formulas the c box is disabled and its text is never read.
        TextBox_c.IsEnabled = false;
        Formula1.Text = "y = ax + b";
        GraphType = 1;
    }

    private void GraphQuad_Click(object sender, RoutedEventArgs e)
    {
        CanvasINIT();
        TextBox_c.IsEnabled = true;
        Formula1.Text = "y = ax^2 + bx + c";
        GraphType = 2;
    }

    private void GraphAbs_Click(object sender, RoutedEventArgs e)
    {
        CanvasINIT();
        TextBox_c.IsEnabled = true;
        Formula1.Text = "y = |ax + b| + c";
        GraphType = 3;
    }

    private void GraphExp_Click(object sender, RoutedEventArgs e)
    {
        CanvasINIT();
        TextBox_c.IsEnabled = false;
        Formula1.Text = "y = a^x + b";
        GraphType = 4;
    }
    private void GraphPow_Click(object sender, RoutedEventArgs e)
    {
        CanvasINIT();
        TextBox_c.IsEnabled = false;
        Formula1.Text = "y = x^a + b";
        GraphType = 5;

    }
    private void GraphRoot_Click(object sender, RoutedEventArgs e)
    {
        CanvasINIT();
        TextBox_c.IsEnabled = false;
        Formula1.Text = "y = a * sqrt(x) + b";
        GraphType = 6;
    }

    private void MakeGraph_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Blank boxes count as 0, and unparsable text throws, which the catch below reports.
            double a = ParseCoefficient(TextBox_a.Text);
            double b = ParseCoefficient(TextBox_b.Text);
            MathEngine MathObject = new MathEngine();
            List<(double, double)> points = null;

            if (GraphType == 1)
            {
                // Every kind passes 250 as the last argument; the x range is -250..250 except
                // exponential (-200..200) and root (0..250, where the square root is defined).
                points = MathObject.GenerateGraphPoints("linear", new[] { a, b }, -250, 250, 250);
            }
            else if (GraphType == 2)
            {
                double c = ParseCoefficient(TextBox_c.Text);
                points = MathObject.GenerateGraphPoints("quadratic", new[] { a, b, c }, -250, 250, 250);
            }
            else if (GraphType == 3)
            {
                double c = ParseCoefficient(TextBox_c.Text);
                points = MathObject.GenerateGraphPoints("abs", new[] { a, b, c }, -250, 250, 250);
            }
            else if (GraphType == 4)
            {
                points = MathObject.GenerateGraphPoints("exponential", new[] { a, b }, -200, 200, 250);
            }
            else if (GraphType == 5)
            {
                points = MathObject.GenerateGraphPoints("power", new[] { a, b }, -250, 250, 250);
            }
            else if (GraphType == 6)
            {
                points = MathObject.GenerateGraphPoints("sqrt", new[] { a, b }, 0, 250, 250);
            }

            // This runs after the coefficients have been read, because it also empties the text
            // boxes; it wipes the previous curve and redraws the axes beneath the new one.
            CanvasINIT();

            if (points != null)
            {
                MakeGraph(points);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Chyba: " + ex.Message);
        }
    }

    private double ParseCoefficient(string text)
    {
        // An empty c box for a quadratic therefore graphs y = ax^2 + bx. TryParse follows the
        // current culture's decimal separator.
        if (string.IsNullOrWhiteSpace(text)) return 0;

        if (double.TryParse(text, out double result)) return result;

        throw new FormatException("Invalid format");
    }

    private void MakeGraph(List<(double x, double y)> points)
    {
        for (int i = 0; i < points.Count - 1; i++)
        {
            // This maps to pixels at one unit per pixel: x shifts by 250 and y is negated and then
            // shifted, so the point (10, 20) lands at (260, 230).
            double x1 = points[i].x * 1.0 + 250;
            double y1 = -points[i].y * 1.0 + 250;

            double x2 = points[i + 1].x * 1.0 + 250;
            double y2 = -points[i + 1].y * 1.0 + 250;

            // Canvas má velikost 500x500, osy jsou v [250, 250]
            // Nevykreslujeme body mimo canvas

            if (x1 < 500 && x2 < 500 && y1 < 500 && y2 < 500 &&
                x1 > 0 && x2 > 0 && y1 > 0 && y2 > 0)
            {

                // Both ends must lie strictly inside 0..500. A segment with either end outside is
                // dropped whole rather than clipped, which leaves a gap where the curve leaves the
                // canvas.
                Line line = new Line
                {
                    X1 = x1,
                    Y1 = y1,
                    X2 = x2,
                    Y2 = y2,
                    Stroke = System.Windows.Media.Brushes.Red,
                    StrokeThickness = 2
                };
                Canvas.Children.Add(line);
            }
        }

    }

}
