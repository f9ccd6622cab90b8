/*
 * Shows the account's credit requests and acts on them. GetMyCreditsAsync reloads the list and
 * works out from the sign-in whether the user is a seller; SearchRequestAsync replaces the list
 * with the one request found. Each action sends one call for a request id and, on success, clears
 * the code and reloads the account's requests.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

/// <summary>
/// Credit requests: a player creates and activates its own; a seller finds an active one by phone
/// and amount, then validates it with the player's code or cancels it.
/// </summary>
public class CreditViewModel : BaseViewModel
{
    /// <summary>
    /// Holds either the account's list or a search result; SetCredits replaces its whole content
    /// each time.
    /// </summary>
    public ObservableCollection<PlayerCreditRequestDto> MyCredits { get; } = new ObservableCollection<PlayerCreditRequestDto>();

    bool _isSeller;
    public bool IsSeller
    {
        get { return _isSeller; }
        set { _isSeller = value; OnPropertyChanged(nameof(IsSeller)); }
    }

    string _phone;
    public string Phone
    {
        get { return _phone; }
        set { _phone = value; OnPropertyChanged(nameof(Phone)); }
    }

    decimal _amount;
    public decimal Amount
    {
        get { return _amount; }
        set { _amount = value; OnPropertyChanged(nameof(Amount)); }
    }

    bool _isDebit;
    public bool IsDebit
    {
        get { return _isDebit; }
        set { _isDebit = value; OnPropertyChanged(nameof(IsDebit)); }
    }

    string _code;
    public string Code
    {
        get { return _code; }
        set { _code = value; OnPropertyChanged(nameof(Code)); }
    }

    public Command GetMyCreditsCommand { get; set; }
    public Command SearchRequest { get; set; }
    public Command ExecuteRequest { get; set; }
    public Command CancelRequest { get; set; }
    public Command ActivateRequest { get; set; }
    public Command CreditCommand { get; set; }
    public Command DebitCommand { get; set; }

    readonly ICreditTransfersService _creditTransfersService;

    public CreditViewModel(ICreditTransfersService creditTransfersService)
    {
        _creditTransfersService = creditTransfersService;
        GetMyCreditsCommand = new Command(async () => await GetMyCreditsAsync());
        SearchRequest = new Command(async () => await SearchRequestAsync());
        // Code is read when the command runs, so the code typed last is sent. The parameter must
        // be the request's Guid.
        ExecuteRequest = new Command(async (id) => await RunAsync(_creditTransfersService.ExecuteRequestAsync((Guid)id, Code), "ValidateRequest"));
        CancelRequest = new Command(async (id) => await RunAsync(_creditTransfersService.CancelRequestAsync((Guid)id), "CancelRequest"));
        ActivateRequest = new Command(async (id) => await RunAsync(_creditTransfersService.ActivateRequestAsync((Guid)id), "ActivateRequest"));
        CreditCommand = new Command(async () => await CreditRequestViewModel.OpenAsync(false));
        DebitCommand = new Command(async () => await CreditRequestViewModel.OpenAsync(true));
    }

    public async Task GetMyCreditsAsync()
    {
        // Recomputed on each load; false when no sign-in is stored.
        IsSeller = RuntimeStorage.Instance().AuthResponse?.Body?.ParentSubjectType == EntitySubjectType.Seller;
        IsBusy = true;
        try
        {
            var response = await _creditTransfersService.GetMyRequestAsync();
            // A failed reply leaves the list unchanged.
            if (response.Success && response.Body != null)
            {
                SetCredits(response.Body.Data);
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }

    public async Task SearchRequestAsync()
    {
        // Phone, amount and direction are sent as search criteria; the reply body is a single
        // request.
        var response = await _creditTransfersService.SearchRequestAsync(new CreateCreditRequestModel { PhoneNumber = Phone, Amount = Amount, IsDebit = IsDebit });
        if (response.Success && response.Body != null)
        {
            // Wrapped in a one-element array so the search result replaces the list the way a load
            // does.
            SetCredits(new[] { response.Body });
        }
        else
        {
            await ShowErrorAsync(response);
        }
    }

    void SetCredits(IEnumerable<PlayerCreditRequestDto> credits)
    {
        MyCredits.Clear();
        foreach (var credit in credits)
        {
            MyCredits.Add(credit);
        }
    }

    async Task RunAsync<T>(Task<ApiResponse<T>> call, string titleKey)
    {
        // On failure the code is kept so it can be corrected, and the list is not reloaded.
        if (await ShowResultAsync(await call, titleKey))
        {
            Code = null;
            // A successful action on a searched request therefore ends with the account's own
            // requests shown, not the search result.
            await GetMyCreditsAsync();
        }
    }
}
