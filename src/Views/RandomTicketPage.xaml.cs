/*
 * Shows a page bound to an injected view model and runs its GetRandomTicketsCommand, with the page
 * as parameter, every time the page appears.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class RandomTicketPage : ContentPage
{
	readonly RandomTicketViewModel _vm;

    public RandomTicketPage(RandomTicketViewModel vmodel)
    {
        _vm = vmodel;

        InitializeComponent();
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Runs on each appearance, not only the first, so returning to the page executes the
        // command again.
        _vm.GetRandomTicketsCommand.Execute(this);
    }
}
