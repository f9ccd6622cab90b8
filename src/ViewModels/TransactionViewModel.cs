/*
 * Fetches the credit movements of the signed-in account's parent entity, identified by its id and
 * subject type from the stored auth response, and shows them in an observable list.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class TransactionViewModel : BaseViewModel
{
    public ObservableCollection<TransactionItemDto> MyTransactions { get; } = new ObservableCollection<TransactionItemDto>();

    public Command GetMyTransactionsCommand { get; set; }

    readonly ICreditTransfersService _creditTransfersService;

    public TransactionViewModel(ICreditTransfersService creditTransfersService)
    {
        _creditTransfersService = creditTransfersService;
        GetMyTransactionsCommand = new Command(async () => await GetMyTransactionsAsync());
    }

    public async Task GetMyTransactionsAsync()
    {
        IsBusy = true;
        try
        {
            // Assumes a signed-in session: with no AuthResponse or Body this throws inside the
            // try, and the finally still clears IsBusy.
            var auth = RuntimeStorage.Instance().AuthResponse.Body;
            var response = await _creditTransfersService.GetMyTransactionsAsync(auth.ParentId, auth.ParentSubjectType);
            if (response.Success && response.Body != null)
            {
                MyTransactions.Clear();
                // Items keep the order the server returns them in.
                foreach (var transaction in response.Body.Transactions)
                {
                    MyTransactions.Add(transaction);
                }
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }
}
