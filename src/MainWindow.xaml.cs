using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Calculator
{
    /// <summary>
    /// Interakční logika pro MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public double operand1 = 0;
        public double operand2 = 0;
        public char previousOperand = '\0';
        public MainWindow()
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
        }
        #region Display Buttons
        /// <summary>
        /// Resets all input to baseline
        /// </summary>
        public void AC_Click(object sender, RoutedEventArgs e)
        {
            Display.Text = "";
            operand1 = 0;
            operand2 = 0;
            previousOperand = '\0';
            EnableOperations(true);
            // EnableOperations does not touch minus, so it has to be re-enabled here.
            Button_Minus.IsEnabled = true;
        }

        /// <summary>
        /// Deletes last character in input
        /// </summary>
        public void Delete_Click(object sender, RoutedEventArgs e)
        {
            if (Display.Text.Length > 0)
            {
                Display.Text = Display.Text.Remove(Display.Text.Length-1);
            }
        }
        /// <summary>
        /// Opens GraphWindow
        /// </summary>
        public void Graph_Click(object sender, RoutedEventArgs e)
        {
            GraphWindow Graph = new GraphWindow();
            Graph.Show();       
        }
        /// <summary>
        /// Opens informational window Help
        /// </summary>
        public void Help_Click(object sender, RoutedEventArgs e)
        {
            Help HelpWindow = new Help();
            HelpWindow.Show();
        }
        #endregion
        #region Math Operators
        /// <summary>
        /// Appends / symbol to input
        /// </summary>
        public void Div_Click(object sender, RoutedEventArgs e)
        {
            // The spaces around binary operators are required, because the parser finds operands
            // at fixed offsets from the operator.
            Display.Text += " / ";
            EnableOperations(false);
        }   
        /// <summary>
        /// Appends √ symbol to input
        /// </summary>
        public void Root_Click(object sender, RoutedEventArgs e)
        {
            // √ is written with no spaces, so a root index typed before it stays directly against
            // the symbol, as in "3√8".
            Display.Text += "√";
            EnableOperations(false);
            // No sign may follow √ directly.
            Button_Minus.IsEnabled = false;
        }
        /// <summary>
        /// Appends ^ symbol to input
        /// </summary>
        public void Power_Click(object sender, RoutedEventArgs e)
        {
            // ^ is written with no spaces. The base sits directly before it and the exponent, or "
            // - " for a negative exponent, follows it.
            Display.Text += "^";
            EnableOperations(false);
        }
        /// <summary>
        /// Appends ! symbol to input
        /// </summary>
        public void Factorial_Click(object sender, RoutedEventArgs e)
        {
            // This appends a trailing space and leaves the binary operators enabled, since an
            // operator may follow "n!" directly.
            Display.Text += "! ";
        }
        /// <summary>
        /// Appends * symbol to input
        /// </summary>
        public void Mul_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += " * ";
            EnableOperations(false);
        }
        /// <summary>
        /// Appends + symbol to input
        /// </summary>
        public void Plus_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += " + ";
            EnableOperations(false);
        }
        /// <summary>
        /// Appends - symbol to input
        /// </summary>
        public void Minus_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += " - ";
            EnableOperations(false);
            // Minus disables itself, so the minus button cannot write " - " twice in a row.
            Button_Minus.IsEnabled = false;
        }
        /// <summary>
        /// Appends ABS symbol to input
        /// </summary>
        public void Abs_Click(object sender, RoutedEventArgs e)
        {
            // The number is read starting 4 characters after the 'A', just past this trailing
            // space.
            Display.Text += "ABS ";
            EnableOperations(false);
        }
        #endregion
        #region Display numbers
        /// <summary>
        /// Adds number 1 to input
        /// </summary>
        public void Num1_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "1";
            // After a digit, binary operators and minus become available again.
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 2 to input
        /// </summary>
        public void Num2_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "2";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 3 to input
        /// </summary>
        public void Num3_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "3";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 4 to input
        /// </summary>
        public void Num4_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "4";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 5 to input
        /// </summary>
        public void Num5_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "5";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 6 to input
        /// </summary>
        public void Num6_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "6";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 7 to input
        /// </summary>
        public void Num7_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "7";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 8 to input
        /// </summary>
        public void Num8_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "8";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 9 to input
        /// </summary>
        public void Num9_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "9";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds number 0 to input
        /// </summary>
        public void Num0_Click(object sender, RoutedEventArgs e)
        {
            Display.Text += "0";
            EnableOperations(true);
            Button_Minus.IsEnabled = true;
        }
        /// <summary>
        /// Adds single , to input if there is none present in the number being written
        /// </summary>
        public void Decimal_Click(object sender, RoutedEventArgs e)
        {
            if (!ContainsFloatingPoint())
            {
                Display.Text += ",";
            }
        }
        /// <summary>
        /// Processes input and gets result. Prints result to Display.
        /// </summary>
        public void Equals_Click(object sender, RoutedEventArgs e)
        {
            // The result replaces the display text. On a rejected or missing operand, or an
            // operand or factorial too large to hold, the text becomes "Syntax error." after the
            // message box.
            try
            {
                Display.Text = ProcessInput(Display.Text);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                MessageBox.Show(ex.Message);
                Display.Text = "Syntax error.";
            }
        }
        /// <summary>
        /// Returns wether floating point number is present in input before last operation sign
        /// </summary>
        private bool ContainsFloatingPoint()
        {
            // The number being typed starts after the last space. In "1,5 + 2" it is "2", so
            // another comma is allowed. With no space at all, the whole text is checked.
            int LastOperand = Display.Text.LastIndexOf(" ");
            string LastOperation = Display.Text.Substring(LastOperand + 1);
            return LastOperation.Contains(",");
        }
        #endregion
        #region Math Logic
        /// <summary>
        /// Enables all specified operations that takes one or two operands (not unary)
        /// </summary>
        private void EnableOperations(bool enable)
        {
            // Minus is left out here because a '-' may follow an operator as the sign of the next
            // number. Callers set it separately.
            Button_Mul.IsEnabled = enable;
            Button_Div.IsEnabled = enable;
            Button_Plus.IsEnabled = enable;
            Button_Power.IsEnabled = enable;
            Button_Factorial.IsEnabled = enable;
            //Unary operations are enabled in number events
        }
        /// <summary>
        /// Processes input and prints out result
        /// </summary>
        private string ProcessInput(string input)
        {
            // Evaluates the expression in fixed stages: ABS, factorial, root and power, then * and
            // /, then + and -. Each stage rewrites the leftmost match with its result and repeats
            // until none is left. The parser relies on the button text format: binary operators
            // are written " op ", and a negative number is written " - n". For example, "5 *  - 3"
            // means 5 times -3.
            MathEngine Calculator = new();
            //ABS
            while (true)
            {
                int index = input.IndexOf("ABS");
                if (index >= 0)
                {
                    bool isOperandNegative = false;
                    int upTo = index + 4;
                    // "ABS  - 5" has '-' at index+5, so the number starts 3 places later, at
                    // index+7. The length check keeps index+5 inside the string.
                    if (upTo < input.Length - 3 && input[index + 5] == '-')
                    {
                        isOperandNegative = true;
                        upTo += 3;
                    }
                    string operand = "";
                    while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                    {
                        operand += input[upTo];
                        upTo++;
                    }
                    double value; //Not int because decimals
                    value = Convert.ToDouble(operand);
                    if (isOperandNegative)
                        value = -value;
                    operand = ToText(Calculator.ABS(value));
                    // The replaced span runs from 'A' to the end of the number, so "ABS  - 5 + 1"
                    // becomes "5 + 1".
                    input = ReplaceAt(input, index, operand, upTo - index);
                    if (input == operand) //rest of the input is in conversion result (no recursive recursion)
                        return input;
                }
                else
                    break;
            }
            //Factorial
            while (true)
            {
                int index = input.IndexOf("!");
                if (index >= 0)
                {
                    int upTo = index - 1;
                    string operand = "";
                    while (upTo >= 0 && IsDigitOrDecimal(input[upTo]))
                        upTo--;
                    upTo++;
                    // The operand is rejected when it is written as " - n". A factorial of a
                    // negative number is not evaluated.
                    bool isOperandNegative = IsNegative(input, upTo);
                    if (isOperandNegative)
                    {
                        MessageBox.Show("Factorial is only defined for positive numbers");
                        return "Syntax error.";
                    }
                    int saver = upTo;
                    while (input[upTo] != '!')
                    {
                        operand += input[upTo];
                        upTo++;
                    }
                    upTo++;
                    if (operand.Contains(','))
                    {
                        MessageBox.Show("Factorial is only defined for whole numbers");
                        return "Syntax error.";
                    }
                    // A comma was rejected above, so only digits reach Convert.ToInt32 here.
                    int value=Convert.ToInt32(operand);
                    operand = Convert.ToString(Calculator.Factorial(value));
                    // The +1 also removes the space that Factorial_Click appends after '!'. "5!  +
                    // 3" becomes "120 + 3", and the operator keeps its own leading space.
                    input = ReplaceAt(input, saver, operand, upTo - saver+1);
                    if (input == operand) //rest of the input is in conversion result (no recursive recursion)
                        return input;
                }
                else
                    break;
            }
            //Root and Power
            while (true)
            {
                int isThereARoot = input.IndexOf("√");
                int isTherePow = input.IndexOf("^");
                if (isThereARoot >= 0 || isTherePow >= 0)
                {
                    // Root is taken first when it is the leftmost of √ and ^, or when there is no
                    // ^. The two operators share one precedence level, evaluated left to right.
                    if ((isThereARoot < isTherePow && isThereARoot >= 0) || isTherePow < 0)
                    {
                        // If nothing, a space or an operator comes before √, it is a square root,
                        // as in "2 + √9". If a digit comes before it, that digit is the root
                        // index, as in "3√8".
                        if (isThereARoot == 0 || input[isThereARoot - 1] == ' ' || IsSign(input[isThereARoot - 1]))
                        {
                            int upTo = isThereARoot + 1;
                            string operand = "";
                            while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                            {
                                operand += input[upTo];
                                upTo++;
                            }
                            if (operand.Contains(','))
                            {
                                MessageBox.Show("Square root is only defined for whole numbers");
                                return "Syntax error.";
                            }
                            //rest of the input is in conversion result (no recursive recursion)
                            int value=Convert.ToInt32(operand);
                            operand = ToText(Calculator.SquareRoot(value, 2)); //it is assumed that root has 2 steps
                            input = ReplaceAt(input, isThereARoot, operand, upTo - isThereARoot);
                            if (input == operand)
                                return input;
                        }
                        else
                        {
                            //Copied or adapted from IsNegative because with exponent and index of a root it has to be different indexing
                            int upTo = isThereARoot - 1;
                            string rootIndex = "";
                            while (upTo >= 0 && IsDigitOrDecimal(input[upTo]))
                                upTo--;
                            upTo++;
                            bool isOperandNegative = IsNegative(input, upTo); //Should never trigger, just for safety
                            int saver;
                            // For a negative index, saver moves back 3 places so the replaced span
                            // also covers the " - " in front of it.
                            if(isOperandNegative)
                                saver= upTo - 3;
                            else
                                saver = upTo;
                            while (input[upTo] != '√')
                            {
                                rootIndex += input[upTo];
                                upTo++;
                            }
                            if (rootIndex.Contains(','))
                            {
                                MessageBox.Show("Root is only defined for whole exponents");
                                return "Syntax error.";
                            }
                            //actual number
                            upTo++;
                            string operand = "";
                            while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                            {
                                operand += input[upTo];
                                upTo++;
                            }
                            if (operand.Contains(','))
                            {
                                MessageBox.Show("Root is only defined for whole numbers");
                                return "Syntax error.";
                            }
                            // rootIndex is the number written before √ and operand is the number
                            // after it. For "3√8", the exponent is 3 and the number is 8.
                            int exponent=Convert.ToInt32(rootIndex); //exponent of root
                            int number=Convert.ToInt32(operand); //number of root
                            //maintain negativity
                            if(isOperandNegative)
                                exponent = -exponent;
                            //rest of the input is in conversion result (no recursive recursion)
                            operand = ToText(Calculator.SquareRoot(number, exponent)); 
                            input = ReplaceAt(input, saver, operand, upTo - saver);
                            if (input == operand)
                                return input;
                        }
                    }
                    else
                    {
                        int upTo = isTherePow - 1;
                        string operand = "";
                        while (upTo >= 0 && IsDigitOrDecimal(input[upTo]))
                            upTo--;
                        upTo++;
                        bool isOperandNegative = IsNegative(input,upTo); //Should never trigger, just for safety
                        int saver;
                        if(isOperandNegative)
                            saver= upTo-3;
                        else
                            saver = upTo;
                        while (input[upTo] != '^')
                        {
                            operand += input[upTo];
                            upTo++;
                        }
                        string powerValue = "";
                        //Is power negative or not
                        bool powerisNegative = false;
                        // upTo is at '^'. In "2^ - 3", the exponent digit sits 4 places after '^'
                        // and the '-' sits 2 places after it. The length check keeps upTo+4 inside
                        // the string.
                        if (upTo+4<input.Length)
                            powerisNegative = IsNegative(input, upTo + 4);
                        if (powerisNegative)
                            upTo += 3;
                        // This steps past '^', and also past " - " when the exponent is negative,
                        // to the first digit of the exponent.
                        upTo++;
                        //Get power value
                        while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                        {
                            powerValue += input[upTo];
                            upTo++;
                        }
                        if (powerValue.Contains(','))
                        {
                            MessageBox.Show("Power is only defined for whole exponents");
                            return "Syntax error.";
                        }
                        int powerNumber = Convert.ToInt32(powerValue);
                        double baseNumber = Convert.ToDouble(operand);
                        if (powerisNegative)
                            powerNumber = -powerNumber;
                        if (isOperandNegative)
                            baseNumber = -baseNumber;
                        //rest of the input is in conversion result (no recursive recursion)
                        operand = ToText(Calculator.Power((float)baseNumber, powerNumber)); 
                        // IsDigitOrDecimal never reads a '-', so a negative result must be written
                        // back as " - n" for IsNegative and the later stages to see its sign. For
                        // example, -8 becomes " - 8".
                        if (operand[0] == '-')//Have to remove minus and add spaces again
                        {
                            operand = operand.Substring(1);
                            operand = " - " + operand;
                        }
                        input = ReplaceAt(input, saver, operand, upTo - saver);
                        if (input == operand) 
                            return input;
                    }
                }
                else
                    break;
            }
            //Multiplication and Division
            while (true)
            {
                int isThereMul = input.IndexOf("*");
                int isThereDiv = input.IndexOf("/");
                if (isThereMul >= 0 || isThereDiv >= 0)
                {
                    if ((isThereMul < isThereDiv && isThereMul >= 0) || isThereDiv < 0)
                    {
                        // Because the operator is written " * ", isThereMul - 2 is the last
                        // character of the left operand. The loop below walks back to its first
                        // digit.
                        int upTo = isThereMul - 2;
                        string operand = "";
                        while (upTo >= 0 && IsDigitOrDecimal(input[upTo]))
                            upTo--;
                        upTo++;
                        bool isOperandNegative = IsNegative(input, upTo);
                        int saver;
                        // saver moves 3 places back for a negative left operand so that its " - "
                        // is replaced as well.
                        if(isOperandNegative)
                            saver= upTo-3;
                        else
                            saver = upTo;
                        while (input[upTo] != ' ')
                        {
                            operand += input[upTo];
                            upTo++;
                        }
                        // upTo now points at the operator.
                        upTo++;
                        string secondOperand = "";
                        //Is next number negative or not
                        bool isOperandTwoNegative = false;
                        // A right operand written " - n" starts 5 places after the operator, as in
                        // "*  - 3". A plain right operand starts 2 places after it, as in "* 3".
                        if (upTo+5<input.Length)
                            isOperandTwoNegative = IsNegative(input, upTo + 5);
                        if (isOperandTwoNegative)
                            upTo += 3;
                        upTo += 2;
                        while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                        {
                            secondOperand += input[upTo];
                            upTo++;
                        }
                        double value1 = Convert.ToDouble(operand);
                        double value2 = Convert.ToDouble(secondOperand);
                        //Maintain negativity of operands
                        if(isOperandNegative)
                            value1 = -value1;
                        if(isOperandTwoNegative)
                            value2 = -value2;
                        //rest of the input is in conversion result (no recursive recursion)
                        operand = ToText(Calculator.Multiply(value1, value2));
                        if (operand[0] == '-')//Have to remove minus and add spaces again
                        {
                            operand = operand.Substring(1);
                            operand = " - " + operand;
                        }
                        // The replaced span runs from the left operand (or its " - ") to the end
                        // of the right operand. For example, "2 * 3 + 1" becomes "6 + 1".
                        input = ReplaceAt(input, saver, operand, upTo - saver);
                        if (input == operand) 
                            return input;
                    }
                    else
                    {
                        // This uses the same offsets as multiplication, because " / " has the same
                        // layout as " * ".
                        int upTo = isThereDiv-2;
                        string operand = "";
                        while (upTo >= 0 && IsDigitOrDecimal(input[upTo]))
                            upTo--;
                        upTo++;
                        bool isOperandNegative = IsNegative(input, upTo);
                        int saver;
                        if(isOperandNegative)
                            saver= upTo-3;
                        else
                            saver = upTo;
                        while (input[upTo] != ' ')
                        {
                            operand += input[upTo];
                            upTo++;
                        }
                        upTo++;
                        string secondOperand = "";
                        //Is next number negative or not
                        bool isOperandTwoNegative = false;
                        if (upTo+5<input.Length)
                            isOperandTwoNegative = IsNegative(input, upTo + 5);
                        if (isOperandTwoNegative)
                            upTo += 3;
                        upTo += 2;
                        while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                        {
                            secondOperand += input[upTo];
                            upTo++;
                        }
                        double value1 = Convert.ToDouble(operand);
                        double value2 = Convert.ToDouble(secondOperand);
                        // The zero test runs before the signs are applied; -0 also compares equal
                        // to 0.
                        if (value2 == 0)
                        {
                            MessageBox.Show("Cannot divide by zero");
                            return "Syntax error.";
                        }
                        //Maintain negativity of operands
                        if(isOperandNegative)
                            value1 = -value1;
                        if(isOperandTwoNegative)
                            value2 = -value2;
                        //rest of the input is in conversion result (no recursive recursion)
                        operand = ToText(Calculator.Divide(value1, value2)); 
                        if (operand[0] == '-')//Have to remove minus and add spaces again
                        {
                            operand = operand.Substring(1);
                            operand = " - " + operand;
                        }
                        input = ReplaceAt(input, saver, operand, upTo - saver);
                        if (input == operand) 
                            return input;
                    }
                }
                else
                    break;
            }
            //Addition and subtraction
            while (true)
            {
                int isThereAdd = input.IndexOf("+");
                int isThereSub = input.IndexOf("-");
                if (isThereAdd >= 0 || isThereSub >= 0)
                {
                    // A '-' at index 1 can only be the sign of a leading negative number, as in "
                    // - 2 + 5". Addition still goes first when no other '-' stands before the '+'.
                    if (((isThereAdd < isThereSub && isThereAdd >= 0) || isThereSub < 0) ||
                        (isThereAdd > 0 && isThereSub == 1 && input.IndexOf('-', 2, isThereAdd - 2) < 0)) //Addition, cond#2 is where the - sign is not substraction, but a part of negative number
                    {
                        int upTo = isThereAdd - 2;
                        string operand = "";
                        while (upTo >= 0 && IsDigitOrDecimal(input[upTo]))
                            upTo--;
                        upTo++;
                        bool isOperandNegative = IsNegative(input, upTo);
                        int saver;
                        if(isOperandNegative)
                            saver= upTo-3;
                        else
                            saver = upTo;
                        while (input[upTo] != ' ')
                        {
                            operand += input[upTo];
                            upTo++;
                        }
                        upTo++;
                        string secondOperand = "";
                        //Is next number negative or not
                        bool isOperandTwoNegative = false;
                        if (upTo+5<input.Length)
                            isOperandTwoNegative = IsNegative(input, upTo + 5);
                        if (isOperandTwoNegative)
                            upTo += 3;
                        upTo += 2;
                        while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                        {
                            secondOperand += input[upTo];
                            upTo++;
                        }
                        double value1 = Convert.ToDouble(operand);
                        double value2 = Convert.ToDouble(secondOperand);
                        //Maintain negativity of operands
                        if(isOperandNegative)
                            value1 = -value1;
                        if(isOperandTwoNegative)
                            value2 = -value2;
                        //rest of the input is in conversion result (no recursive recursion)
                        operand = ToText(Calculator.Add(value1, value2)); 
                        if (operand[0] == '-')//Have to remove minus and add spaces again
                        {
                            operand = operand.Substring(1);
                            operand = " - " + operand;
                        }
                        input = ReplaceAt(input, saver, operand, upTo - saver);
                    }
                    else //Subtraction
                    {
                        //special Negative case
                        if (isThereSub == 1)
                        {
                            //Crop new string and start again
                            string temp = input.Substring(2);
                            // With no other '-', the remaining text is a single negative number
                            // such as " - 5". It is returned as it is.
                            if (temp.IndexOf("-") < 0)
                                return input;
                            // The +2 maps the position found in temp back to input. For " - 5 -
                            // 3", temp is " 5 - 3", its '-' is at 3, and 3 + 2 = 5.
                            isThereSub = temp.IndexOf("-") + 2;
                        }
                        int upTo = isThereSub-2;
                        string operand = "";
                        while (upTo >= 0 && IsDigitOrDecimal(input[upTo]))
                            upTo--;
                        upTo++;
                        bool isOperandNegative = IsNegative(input, upTo);
                        int saver;
                        if(isOperandNegative)
                            saver= upTo-3;
                        else
                            saver = upTo;
                        while (input[upTo] != ' ')
                        {
                            operand += input[upTo];
                            upTo++;
                        }
                        upTo++;
                        string secondOperand = "";
                        //Is next number negative or not
                        bool isOperandTwoNegative = false;
                        if (upTo+5<input.Length)
                            isOperandTwoNegative = IsNegative(input, upTo + 5);
                        if (isOperandTwoNegative)
                            upTo += 3;
                        // This skips "- " from the operator to the first digit of the right
                        // operand.
                        upTo += 2;
                        while (upTo < input.Length && IsDigitOrDecimal(input[upTo]))
                        {
                            secondOperand += input[upTo];
                            upTo++;
                        }
                        double value1 = Convert.ToDouble(operand);
                        double value2 = Convert.ToDouble(secondOperand);
                        //Maintain negativity of operands
                        if(isOperandNegative)
                            value1 = -value1;
                        if(isOperandTwoNegative)
                            value2 = -value2;
                        operand = ToText(Calculator.Substract(value1, value2)); 
                        if (operand[0] == '-')//Have to remove minus and add spaces again
                        {
                            operand = operand.Substring(1);
                            operand = " - " + operand;
                        }
                        input = ReplaceAt(input, saver, operand, upTo - saver);
                        if (input == operand) 
                            return input;
                    }
                }
                else
                    break;
            }
            // When every stage finds nothing, the input is returned unchanged, for example a
            // single number.
            return input;
        }
        //Helper methods
        /// <summary>
        /// Insert string into an existing string at a specified index, replacing the following delka position of old string.
        /// </summary>
        private string ReplaceAt(string input, int index, string insert, int delka)
        {
            // The call replaces delka characters starting at index with insert. ReplaceAt("2 * 3 +
            // 1", 0, "6", 5) gives "6 + 1".
            return input.Substring(0, index) + insert + input.Substring(index + delka);
        }
        /// <summary>
        /// Writes a result as Convert.ToString does, but in plain digits where that would use
        /// E-notation, which the stages cannot read back.
        /// </summary>
        private string ToText(object value)
        {
            string text = Convert.ToString(value);
            return text.Contains('E') ? Convert.ToDouble(text).ToString("0.############################") : text;
        }
        /// <summary>
        /// Returns true if the character c is a digit or a decimal comma
        /// </summary>
        private bool IsDigitOrDecimal(char c)
        {
            return (c >= '0' && c <= '9' || c == ',');
        }
        /// <summary>
        /// Returns true if a character is one of (+,-,/,*,!,^,√,S(ABS)).
        /// </summary>
        private bool IsSign(char c)
        {
            // 'S' is the last letter of "ABS", so a number right after "ABS " counts as following
            // an operator.
            return (c == '+' || c == '-' || c == '*' || c == '/' || c == '!' || c == '^' || c == '√' || c == 'S');
        }
        /// <summary>
        /// Returns true if the number is negative
        /// </summary>
        private bool IsNegative(string input, int index)
        {
            // index is the first digit of a number. The number is negative when a '-' sits 2
            // places before it, and the " - " either starts the string (" - 3") or follows an
            // operator. The operator sits 4 places back when it has no trailing space ("2^ - 3")
            // and 5 places back when it has one ("5 *  - 3", "ABS  - 5"). In "2 + 7 - 3" the
            // character before the '-' is a digit or space, so the '-' is read as subtraction.
            if (index > 1 && input[index - 2] == '-' && ((index - 3 == 0) || (index > 3 && IsSign(input[index - 4])) || (index > 4 && input[index - 4] == ' ' && IsSign(input[index-5]))))
                return true;
            return false;
        }
        #endregion
        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                Equals_Click(sender, e);
            else if (e.Key == Key.Escape)
                AC_Click(sender, e);
            else if (e.Key == Key.Back)
                Delete_Click(sender, e);
            else if (e.Key == Key.D0 || e.Key == Key.NumPad0)
                Num0_Click(sender, e);
            else if (e.Key == Key.D1 || e.Key == Key.NumPad1)
                Num1_Click(sender, e);
            else if (e.Key == Key.D2 || e.Key == Key.NumPad2)
                Num2_Click(sender, e);
            else if (e.Key == Key.D3 || e.Key == Key.NumPad3)
                Num3_Click(sender, e);
            else if (e.Key == Key.D4 || e.Key == Key.NumPad4)
                Num4_Click(sender, e);
            else if (e.Key == Key.D5 || e.Key == Key.NumPad5)
                Num5_Click(sender, e);
            else if (e.Key == Key.D6 || e.Key == Key.NumPad6)
                Num6_Click(sender, e);
            else if (e.Key == Key.D7 || e.Key == Key.NumPad7)
                Num7_Click(sender, e);
            else if (e.Key == Key.D8 || e.Key == Key.NumPad8)
                Num8_Click(sender, e);
            else if (e.Key == Key.D9 || e.Key == Key.NumPad9)
                Num9_Click(sender, e);
            else if (e.Key == Key.OemComma || e.Key == Key.Decimal)
                Decimal_Click(sender, e);
            else if (e.Key == Key.Add && Button_Plus.IsEnabled)
                Plus_Click(sender, e);
            else if (e.Key == Key.Subtract && Button_Minus.IsEnabled)
                Minus_Click(sender, e);
            else if (e.Key == Key.Multiply && Button_Mul.IsEnabled)
                Mul_Click(sender, e);
            else if (e.Key == Key.Divide && Button_Div.IsEnabled)
                Div_Click(sender, e);
        }
    }
}
