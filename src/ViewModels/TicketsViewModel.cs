/*
 * Lists the sold tickets the sales service returns for the account and offers actions per ticket:
 * scratching opens a ScratchPage primed with it, and paying calls the service, then reloads both
 * the list and the shared balance view model; another command opens the random ticket page.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.Views;

namespace WELNOVEX.ViewModels;

/// <summary>
/// The tickets the account bought, with its balance above them.
/// </summary>
public class TicketsViewModel : BaseViewModel
{
    public ObservableCollection<SoldTicketDto> MyTickets { get; } = new ObservableCollection<SoldTicketDto>();

    bool _isPlayer;
    public bool IsPlayer
    {
        get { return _isPlayer; }
        set { _isPlayer = value; OnPropertyChanged(nameof(IsPlayer)); }
    }

    /// <summary>
    /// Injected balance view model; PayAsync refreshes it after each payment attempt so the shown
    /// credit follows the server.
    /// </summary>
    public CreditControlViewModel CreditVm { get; }

    public Command GetMyTicketsCommand { get; set; }
    public Command ScratchCommand { get; set; }
    public Command PayCommand { get; set; }
    public Command GoToRandomTicketsPageCommand { get; set; }

    readonly ISalesService _salesService;

    public TicketsViewModel(ISalesService salesService, CreditControlViewModel creditVm)
    {
        _salesService = salesService;
        CreditVm = creditVm;
        GetMyTicketsCommand = new Command(async () => await GetMyTicketsAsync());
        ScratchCommand = new Command<SoldTicketDto>(async (sold) => await ScratchAsync(sold));
        PayCommand = new Command<SoldTicketDto>(async (sold) => await PayAsync(sold));
        GoToRandomTicketsPageCommand = new Command(async () => await AlertService.PushAsync(ServiceHelper.GetService<RandomTicketPage>()));
    }

    public void SetPlayer()
    {
        // With no stored auth response or body the comparison is against null, so IsPlayer becomes
        // false.
        IsPlayer = RuntimeStorage.Instance().AuthResponse?.Body?.ParentSubjectType == EntitySubjectType.Player;
    }

    public async Task GetMyTicketsAsync()
    {
        IsBusy = true;
        try
        {
            var response = await _salesService.GetMyTicketsAsync();
            if (response.Success && response.Body != null)
            {
                MyTickets.Clear();
                // Only the Data of the returned page is shown; the list is replaced wholesale on
                // success.
                foreach (var sold in response.Body.Data)
                {
                    MyTickets.Add(sold);
                }
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }

    async Task ScratchAsync(SoldTicketDto sold)
    {
        var page = ServiceHelper.GetService<ScratchPage>();
        // The ticket is handed over before the push so the page has its data when it appears.
        page.SetProperties(sold);
        await AlertService.PushAsync(page);
    }

    /// <summary>
    /// A seller pays a won ticket: the prize is credited to the seller.
    /// </summary>
    public async Task PayAsync(SoldTicketDto sold)
    {
        // The result of ShowResultAsync is not checked: the list and the balance are reloaded one
        // after the other either way.
        await ShowResultAsync(await _salesService.PayTicketAsync(sold.Ticket.Id, sold.Id), "Payment");
        await GetMyTicketsAsync();
        await CreditVm.GetCurrentBalanceAsync();
    }
}
