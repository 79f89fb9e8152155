using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualBasic;

namespace Calculator;
public partial class App : Application { }
