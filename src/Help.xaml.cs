/*
 * Help window that opens centred on screen and loads its layout.
 */
using System.Windows;

namespace Calculator;

public partial class Help : Window
{
    public Help()
    {
        this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        InitializeComponent();
    }




}
