/*
 * Page that shows one ticket order through the injected view model: it binds to that model and
 * forwards each report passed to SetValue.
 */
using WELNOVEX.ViewModels;
using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.Views
{
    public partial class CommandDetailPage : ContentPage
    {
        private readonly CommandDetailsViewModel _vm;

        public CommandDetailPage(CommandDetailsViewModel vmodel)
        {
            _vm = vmodel;
            InitializeComponent();
            // Must follow InitializeComponent, which creates WinDetailsView; each list item gets a
            // fresh TicketAmountTemplate layout.
            WinDetailsView.ItemTemplate = new DataTemplate(new TicketAmountTemplate().LoadDataTemplate);

            BindingContext = _vm;
        }
        public void SetValue(TicketOrderDto report)
        {
            _vm.SetValue(report);
        }

    }
}
