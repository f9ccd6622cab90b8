/*
 * Holds one ticket order for the details page and its prize rows, both set by SetValue before the
 * page shows.
 */
using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.ViewModels;

public class CommandDetailsViewModel : BaseViewModel
{
    TicketOrderDto _order;
    public TicketOrderDto Order
    {
        get { return _order; }
        set { _order = value; OnPropertyChanged(nameof(Order)); }
    }

    /// <summary>
    /// The report's winnings, one row per prize with its ticket count.
    /// </summary>
    List<KeyValuePair<decimal, int>> _winDetails;
    public List<KeyValuePair<decimal, int>> WinDetails
    {
        get { return _winDetails; }
        set { _winDetails = value; OnPropertyChanged(nameof(WinDetails)); }
    }

    public void SetValue(TicketOrderDto order)
    {
        Order = order;
        // Largest prize first: prizes 500 and 1000 list as 1000 then 500. An order without a
        // report or winnings gets an empty list.
        WinDetails = order.Report?.WinDetails?.OrderByDescending(x => x.Key).ToList() ?? new List<KeyValuePair<decimal, int>>();
    }
}
