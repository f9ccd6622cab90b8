/*
 * Binds the page to its injected view model and reloads account data every time the page appears.
 */
using WELNOVEX.MaterialDesign;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class AccountPage : ContentPage
{
    readonly MyAccountViewModel _vm;

    public AccountPage(MyAccountViewModel vm)
    {
        _vm = vm;
        InitializeComponent();
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
        // Each appearance re-runs both loads, passing this page as the command parameter.
        _vm.LoadDetailsCommand.Execute(this);
        _vm.LoadEntitiesCommand.Execute(this);
        base.OnAppearing();
    }
}
