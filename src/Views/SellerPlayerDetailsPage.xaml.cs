/*
 * Shows an injected view model, takes an entity from the caller, and runs the view model's load
 * command, with the page as its parameter, on every appearance.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class SellerPlayerDetailsPage : ContentPage
{
    private readonly PlayerSellerDetailsViewModel _vm;

    public SellerPlayerDetailsPage(PlayerSellerDetailsViewModel vm)
    {
        _vm = vm;
        InitializeComponent();
        BindingContext = _vm;
    }

    /// <summary>
    /// Call this before the page appears so CurrentEntity is already set when OnAppearing runs the
    /// load command.
    /// </summary>
    public void SetCurrentEntity(EntityDto entity)
    {
        _vm.CurrentEntity = entity;
    }

    protected override void OnAppearing()
    {
        _vm.LoadDetailsCommand.Execute(this);
        base.OnAppearing();
    }
}
