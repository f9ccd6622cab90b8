/*
 * Shows an entity's details: a caller passes the entity in through SetCurrentEntity, and each time
 * the page appears it runs the view model's load command with the page as its parameter.
 */
using WELNOVEX.ViewModels;
using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.Views;

public partial class DistributorDetailsPage : ContentPage
{
    private readonly DistributorDetailsViewModel _vm;

    public DistributorDetailsPage(DistributorDetailsViewModel vm)
    {
        _vm = vm;
        InitializeComponent();
        // The view model is the binding source, so values the load command sets on it reach the
        // page.
        BindingContext = _vm;
    }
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
