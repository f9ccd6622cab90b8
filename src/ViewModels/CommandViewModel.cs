/*
 * Lists the account's ticket orders and drives them through their steps. Each action command sends
 * one call for an order id, alerts its outcome through ShowResultAsync and then reloads the whole
 * list, so the shown states follow the server. Details and Compute open other pages, handing the
 * order over before navigation.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.Views;

namespace WELNOVEX.ViewModels;

/// <summary>
/// The ticket orders of the account and the steps that take one from Created to Packed.
/// </summary>
public class CommandViewModel : BaseViewModel
{
    public ObservableCollection<TicketOrderDto> MyTicketOrders { get; } = new ObservableCollection<TicketOrderDto>();

    public Command LoadTicketOrdersCommand { get; set; }
    public Command AddCommand { get; set; }
    public Command DetailsCommand { get; set; }
    public Command ComputeCommand { get; set; }
    public Command GenerateCommand { get; set; }
    public Command PayCommand { get; set; }
    public Command PackCommand { get; set; }
    public Command CancelCommand { get; set; }

    readonly ITicketOrdersService _ticketOrdersService;

    public CommandViewModel(ITicketOrdersService ticketOrdersService)
    {
        _ticketOrdersService = ticketOrdersService;
        LoadTicketOrdersCommand = new Command(async () => await LoadTicketOrdersAsync());
        AddCommand = new Command(async () => await AlertService.PushAsync(ServiceHelper.GetService<AddCommandPage>()));
        DetailsCommand = new Command<TicketOrderDto>(async (order) => await DetailsAsync(order));
        ComputeCommand = new Command<TicketOrderDto>(async (order) => await ComputeAsync(order));
        // The command parameter must be the order's Guid, or the cast throws. The service call
        // starts here, before RunAsync awaits it.
        GenerateCommand = new Command(async (id) => await RunAsync(_ticketOrdersService.ProcessOrderAsync((Guid)id), "Generate"));
        PayCommand = new Command(async (id) => await RunAsync(_ticketOrdersService.PayOrderAsync((Guid)id), "Pay"));
        // Packing uses the "Lock" title key for its success alert.
        PackCommand = new Command(async (id) => await RunAsync(_ticketOrdersService.PackOrderAsync((Guid)id), "Lock"));
        CancelCommand = new Command(async (id) => await RunAsync(_ticketOrdersService.CancelOrderAsync((Guid)id), "Cancel"));
    }

    public async Task LoadTicketOrdersAsync()
    {
        IsBusy = true;
        try
        {
            var response = await _ticketOrdersService.GetMyOrdersAsync();
            // The list is cleared only on a good reply, so a failed refresh keeps the orders
            // already shown.
            if (response.Success && response.Body != null)
            {
                MyTicketOrders.Clear();
                foreach (var order in response.Body.Data)
                {
                    MyTicketOrders.Add(order);
                }
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }

    async Task RunAsync<T>(Task<ApiResponse<T>> call, string titleKey)
    {
        await ShowResultAsync(await call, titleKey);
        // Reloads even when the call failed, so the list ends in the server's current state.
        await LoadTicketOrdersAsync();
    }

    async Task DetailsAsync(TicketOrderDto order)
    {
        var page = ServiceHelper.GetService<CommandDetailPage>();
        // The order is given to the page before it is pushed, so it is there when the page first
        // binds.
        page.SetValue(order);
        await AlertService.PushAsync(page);
    }

    /// <summary>
    /// Opens the share page for a generated order, with the subject's settings as defaults.
    /// </summary>
    async Task ComputeAsync(TicketOrderDto order)
    {
        var page = ServiceHelper.GetService<ComputeWinningPage>();
        ((ComputeWinningViewModel)page.BindingContext).SetDefaultValues(order);
        await AlertService.PushModalAsync(page);
    }
}
