/*
 * Binds the page to the given view model and refreshes tickets, player and credit balance whenever
 * the page appears.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class TicketsPage : ContentPage
{
    private readonly TicketsViewModel _vm;
    public TicketsPage(TicketsViewModel vmodel)
    {
        _vm = vmodel;
        InitializeComponent();
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
        // These calls run on every appearance, so returning to the page reloads its data.
        _vm.GetMyTicketsCommand.Execute(this);
        _vm.SetPlayer();
        _vm.CreditVm.GetCurrentBalanceCommand.Execute(this);
        base.OnAppearing();
    }
}
