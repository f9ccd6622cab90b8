/*
 * Collects a phone number and an amount and sends them as a credit request. OpenAsync takes the
 * page from the service provider, sets the direction on its view model and pushes it; CreateAsync
 * sends the request and closes the page only on success.
 */
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.Views;

namespace WELNOVEX.ViewModels;

/// <summary>
/// A player's request for credit (a deposit) or, with IsDebit, for a withdrawal.
/// </summary>
public class CreditRequestViewModel : BaseViewModel
{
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

    public bool IsDebit { get; set; }

    public Command ProcessRequest { get; set; }
    public Command CloseCommand { get; set; }

    readonly ICreditTransfersService _creditTransfersService;

    public CreditRequestViewModel(ICreditTransfersService creditTransfersService)
    {
        _creditTransfersService = creditTransfersService;
        ProcessRequest = new Command(async () => await CreateAsync());
        CloseCommand = new Command(async () => await AlertService.PopAsync());
    }

    /// <summary>
    /// Opens the request page for a deposit or, with isDebit, a withdrawal.
    /// </summary>
    public static Task OpenAsync(bool isDebit)
    {
        var page = ServiceHelper.GetService<CreditRequestPage>();
        ((CreditRequestViewModel)page.BindingContext).IsDebit = isDebit;
        return AlertService.PushAsync(page);
    }

    public async Task CreateAsync()
    {
        IsBusy = true;
        try
        {
            var model = new CreateCreditRequestModel { PhoneNumber = Phone, Amount = Amount, IsDebit = IsDebit };
            if (await ShowResultAsync(await _creditTransfersService.CreateCreditRequestAsync(model), "CreditRequest"))
            {
                // On failure the page stays open with the entered values, after ShowResultAsync
                // has shown the error.
                await AlertService.PopAsync();
            }
        }
        finally { IsBusy = false; }
    }
}
