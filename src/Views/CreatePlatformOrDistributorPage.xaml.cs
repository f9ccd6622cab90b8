/*
 * Page that takes its view model from the constructor, binds to it, and has it load metadata
 * whenever the page appears.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class CreatePlatformOrDistributorPage : ContentPage
{
	private readonly CreatePlatformOrDistributorViewModel _vm;
    public CreatePlatformOrDistributorPage(CreatePlatformOrDistributorViewModel vm)
    {
		_vm = vm;
        InitializeComponent();
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
		// This runs on every appearance, not just the first, and passes the page itself as the
		// command parameter.
		_vm.LoadMetaDataCommand.Execute(this);
        base.OnAppearing();
    }
}
