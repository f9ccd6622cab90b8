/*
 * A login page that binds to its injected view model and runs that model's init command whenever
 * it appears.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class LoginPage : ContentPage
{
    private readonly LoginViewModel _vm;

    public LoginPage(LoginViewModel vm)
    {
        _vm = vm;
        InitializeComponent();
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
        // The page itself is passed as the command parameter.
        _vm.InitCommand.Execute(this);

        base.OnAppearing();
    }
}
