/*
 * Fetches the tickets the sales service offers between the selected minimum and maximum amounts
 * into an observable list, and buys the one a Buy button passes in, removing it from the list when
 * the sale is confirmed.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

/// <summary>
/// Tickets on sale within a price range, each one a Buy away.
/// </summary>
public class RandomTicketViewModel : BaseViewModel
{
    /// <summary>
    /// Choices for both bounds; the defaults below, 100 and 10000, are its first and last entries,
    /// so the first fetch spans the whole list.
    /// </summary>
    public List<decimal> Amounts { get; set; } = new List<decimal> { 100, 200, 500, 1000, 2000, 5000, 10000 };

    decimal _selectedMinAmount = 100;
    public decimal SelectedMinAmount
    {
        get { return _selectedMinAmount; }
        set { _selectedMinAmount = value; OnPropertyChanged(nameof(SelectedMinAmount)); }
    }

    decimal _selectedMaxAmount = 10000;
    public decimal SelectedMaxAmount
    {
        get { return _selectedMaxAmount; }
        set { _selectedMaxAmount = value; OnPropertyChanged(nameof(SelectedMaxAmount)); }
    }

    public ObservableCollection<TicketDto> RandomTickets { get; } = new ObservableCollection<TicketDto>();

    public Command GetRandomTicketsCommand { get; set; }
    public Command Refresh { get; set; }
    public Command BuyCommand { get; set; }

    readonly ISalesService _salesService;

    public RandomTicketViewModel(ISalesService salesService)
    {
        _salesService = salesService;
        GetRandomTicketsCommand = new Command(async () => await GetRandomTicketsAsync());
        // Refresh is the same Command instance, so both names run the same fetch.
        Refresh = GetRandomTicketsCommand;
        BuyCommand = new Command<TicketDto>(async (ticket) => await BuyAsync(ticket));
    }

    public async Task GetRandomTicketsAsync()
    {
        IsBusy = true;
        try
        {
            // The bounds are read at call time, so a changed selection takes effect on the next
            // fetch, not immediately.
            var response = await _salesService.GetRandomTicketsAsync(SelectedMinAmount, SelectedMaxAmount);
            if (response.Success && response.Body != null)
            {
                // The list is cleared only on success; a failed fetch keeps the old tickets on
                // screen.
                RandomTickets.Clear();
                foreach (var ticket in response.Body)
                {
                    RandomTickets.Add(ticket);
                }
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }

    public async Task BuyAsync(TicketDto ticket)
    {
        if (await ShowResultAsync(await _salesService.SaleTicketAsync(ticket.Id), "SaleSuccess"))
        {
            RandomTickets.Remove(ticket);
        }
    }
}
