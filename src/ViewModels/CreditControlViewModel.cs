/*
 * Shows the balance of the signed-in entity and opens its transactions page or a credit or debit
 * request. The balance is fetched for the parent id and type stored by sign-in.
 */
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.Views;

namespace WELNOVEX.ViewModels;

/// <summary>
/// The balance of the signed-in entity, with the way to its transactions and credit requests.
/// </summary>
public class CreditControlViewModel : BaseViewModel
{
    decimal _balance;
    public decimal Balance
    {
        get { return _balance; }
        set { _balance = value; OnPropertyChanged(nameof(Balance)); }
    }

    public Command GetCurrentBalanceCommand { get; set; }
    public Command TransactionCommand { get; set; }
    public Command CreditCommand { get; set; }
    public Command DebitCommand { get; set; }

    readonly ICreditTransfersService _creditTransfersService;

    public CreditControlViewModel(ICreditTransfersService creditTransfersService)
    {
        _creditTransfersService = creditTransfersService;
        GetCurrentBalanceCommand = new Command(async () => await GetCurrentBalanceAsync());
        TransactionCommand = new Command(async () => await AlertService.PushAsync(ServiceHelper.GetService<TransactionsPage>()));
        // The false flag opens a deposit request; DebitCommand passes true for a withdrawal.
        CreditCommand = new Command(async () => await CreditRequestViewModel.OpenAsync(false));
        DebitCommand = new Command(async () => await CreditRequestViewModel.OpenAsync(true));
    }

    /// <summary>
    /// XAML can create this model without arguments; the service then comes from ServiceHelper,
    /// which must be set first.
    /// </summary>
    public CreditControlViewModel() : this(ServiceHelper.GetService<ICreditTransfersService>())
    {
    }

    public async Task GetCurrentBalanceAsync()
    {
        // Needs a completed sign-in: AuthResponse and its body are read without null checks.
        var auth = RuntimeStorage.Instance().AuthResponse.Body;
        var response = await _creditTransfersService.GetCurrentBalanceAsync(auth.ParentId, auth.ParentSubjectType);
        if (response.Success)
        {
            Balance = response.Body;
        }
        else
        {
            // On failure Balance keeps its previous value.
            await ShowErrorAsync(response);
        }
    }
}
