/*
 * Lets the user order tickets for one of the account's platforms or distributors. The constructor
 * starts loading the choices without waiting, so the picker fills in after the page opens, and a
 * load failure goes to the error handler instead of the caller. AddAsync checks the form, sends
 * the order and closes the page once the reply is a success.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class AddCommandViewModel : BaseViewModel
{
    /// <summary>
    /// The platforms and distributors an order can be made for: the account's own entity and those
    /// below it.
    /// </summary>
    public ObservableCollection<EntityDtoExtension> MyEntities { get; } = new ObservableCollection<EntityDtoExtension>();

    EntityDtoExtension _selectedItem;
    public EntityDtoExtension SelectedItem
    {
        get { return _selectedItem; }
        set { _selectedItem = value; OnPropertyChanged(nameof(SelectedItem)); }
    }

    int _quantity;
    public int Quantity
    {
        get { return _quantity; }
        set { _quantity = value; OnPropertyChanged(nameof(Quantity)); }
    }

    decimal _amount;
    public decimal Amount
    {
        get { return _amount; }
        set { _amount = value; OnPropertyChanged(nameof(Amount)); }
    }

    public Command AddCommand { get; set; }

    readonly ITicketOrdersService _ticketOrdersService;
    readonly IAccountsService _accountsService;

    public AddCommandViewModel(ITicketOrdersService ticketOrdersService, IAccountsService accountsService, IErrorHandler errorHandler)
    {
        _ticketOrdersService = ticketOrdersService;
        _accountsService = accountsService;
        AddCommand = new Command(async () => await AddAsync());
        LoadEntitiesAsync().FireAndForgetSafeAsync(errorHandler);
    }

    async Task LoadEntitiesAsync()
    {
        // The account details are discarded; only entities of the two types are listed, with the
        // account's own entity first when it is one of them.
        var (_, subjects) = await LoadAccountEntitiesAsync(_accountsService, SubjectTypes.Platform, SubjectTypes.Distributor);
        foreach (var subject in subjects)
        {
            MyEntities.Add(subject);
        }
    }

    public async Task AddAsync()
    {
        // A zero or negative quantity, or no entity picked, stops here before any request is made.
        if (Quantity <= 0 || SelectedItem == null)
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), "Les champs ne doivent pas etre null");
            return;
        }
        IsBusy = true;
        try
        {
            var model = new CreateTicketOrderModel
            {
                Quantity = Quantity,
                Amount = Amount,
                SubjectId = SelectedItem.Id,
                SubjectType = SelectedItem.SubjectType == SubjectTypes.Platform ? TicketOrderSubjectType.Platform : TicketOrderSubjectType.Distributor
            };
            // On failure the page stays open so the user can correct the form; ShowResultAsync has
            // already shown the error.
            if (await ShowResultAsync(await _ticketOrdersService.CreateTicketOrderAsync(model), "AddCommand"))
            {
                await AlertService.PopAsync();
            }
        }
        finally { IsBusy = false; }
    }
}
