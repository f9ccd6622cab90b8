/*
 * A page that binds to an injected view model, lets callers hand it the entity to show, and runs
 * the view model's load command each time it appears.
 */
using WELNOVEX.ViewModels;
using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.Views
{
    public partial class PlatformDetailsPage : ContentPage
    {
        private readonly PlatformDetailsViewModel _vm;

        public PlatformDetailsPage(PlatformDetailsViewModel vm)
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
            // Passes the page itself as the command parameter, and the load runs on every
            // appearance, not only the first.
            _vm.LoadDetailsCommand.Execute(this);
            base.OnAppearing();
        }
    }
}
