/*
 * Holds one sold ticket for the scratch screen and exposes its fields as read-only properties;
 * scratching sends the ticket and sale ids, replaces the held ticket with the server's reply, and
 * alerts win or loss from the new status.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class ScratchViewModel : BaseViewModel
{
    SoldTicketDto _sold;

    /// <summary>
    /// All seven properties read _sold, giving null, 0, Pending, Sold or DateTime's default while
    /// nothing is set.
    /// </summary>
    public string Code => _sold?.Ticket.Code;
    public decimal Amount => _sold?.Ticket.Amount ?? 0;
    public string SerialNumber => _sold?.Ticket.SerialNumber;
    public decimal Prize => _sold?.Ticket.Prize ?? 0;
    public TicketStatus Status => _sold?.Ticket.Status ?? TicketStatus.Pending;
    public TicketState State => _sold?.Ticket.State ?? TicketState.Sold;
    public DateTime SaleOn => _sold?.SaleOn ?? default;

    public Command ScratchCommand { get; set; }

    readonly ISalesService _salesService;

    public ScratchViewModel(ISalesService salesService)
    {
        _salesService = salesService;
        ScratchCommand = new Command(async () => await ScratchAsync());
    }

    public void SetProperties(SoldTicketDto ticket)
    {
        _sold = ticket;
        foreach (var name in new[] { nameof(Code), nameof(Amount), nameof(SerialNumber), nameof(Prize), nameof(Status), nameof(State), nameof(SaleOn) })
        {
            OnPropertyChanged(name);
        }
    }

    /// <summary>
    /// Reveals the ticket: its prize shows, and the alert says whether it won.
    /// </summary>
    public async Task ScratchAsync()
    {
        IsBusy = true;
        try
        {
            // SetProperties must run first: with _sold null this line throws, and only the finally
            // block's IsBusy reset still happens.
            var response = await _salesService.ScratchTicketAsync(_sold.Ticket.Id, _sold.Id);
            if (response.Success && response.Body != null)
            {
                SetProperties(response.Body);
                var won = Status == TicketStatus.Won;
                // Any status other than Won, Pending included, produces the loss message.
                await AlertService.DisplayAlertAsync(Translation.Translate("Scratch"), Translation.Translate(won ? "TicketWin" : "TicketLost"));
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }
}
