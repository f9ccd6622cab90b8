using WELNOVEX.Utilities;
using WELNOVEX.Views;

namespace WELNOVEX;

public partial class App : Application
{
    public App()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The first window shows the sign-in page; signing in replaces it with the shell.
    /// </summary>
    protected override Window CreateWindow(IActivationState activationState)
    {
        return new Window(ServiceHelper.GetService<LoginPage>());
    }
}
