/*
 * Shell window whose layout is built from its XAML by InitializeComponent.
 */
namespace WELNOVEX;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
    }
}
