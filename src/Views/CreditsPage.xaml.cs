/*
 * Page that binds to an injected view model and runs its GetMyCreditsCommand, with the page as
 * parameter, whenever it appears.
 */
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class CreditsPage : ContentPage
{
	private readonly CreditViewModel _vm;

    public CreditsPage(CreditViewModel vmodel)
	{
        _vm = vmodel;
        InitializeComponent();
        BindingContext = _vm;
    }

    protected override void OnAppearing()
    {
        _vm.GetMyCreditsCommand.Execute(this);
        base.OnAppearing();
    }
}
