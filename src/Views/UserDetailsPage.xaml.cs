/*
 * Displays an entity's details through an injected view model: callers set the entity first, then
 * each appearance runs the view model's load command with this page as its parameter.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Views;

public partial class UserDetailsPage : ContentPage
{
    private readonly UserDetailsViewModel _vm;

    public UserDetailsPage(UserDetailsViewModel vm)
    {
        _vm = vm;
        InitializeComponent();
        BindingContext = _vm;
    }

    public void SetCurrentEntity(EntityDto entity)
    {
        _vm.CurrentEntity = entity;
    }

    protected override void OnAppearing()
    {
        // This runs on every appearance, not only the first, so the details reload whenever the
        // page comes back into view.
        _vm.LoadDetailsCommand.Execute(this);
        base.OnAppearing();
    }
}
