/*
 * A page that takes its view model from the constructor, binds to it, and asks it to load
 * distributors each time the page appears.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class CreatePlayerOrSellerPage : ContentPage
{
	private readonly CreatePlayerOrSellerViewModel _vm;

    public CreatePlayerOrSellerPage(CreatePlayerOrSellerViewModel vm)
	{
		_vm = vm;
		InitializeComponent();
        BindingContext = _vm;
    }


	protected override void OnAppearing()
	{
		// This runs on every appearance, not just the first, and passes the page itself as the
		// command parameter.
		_vm.LoadDistributorsCommand.Execute(this);
		base.OnAppearing();
	}
}
