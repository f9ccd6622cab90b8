/*
 * Creates a player or a seller under a chosen distributor. LoadDistributorsAsync fills the picker
 * from the account's entities and keeps the signed-in user. Both create commands build the same
 * model from the form and differ only in the service method passed to CreateAsync.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class CreatePlayerOrSellerViewModel : BaseViewModel
{
    /// <summary>
    /// Filled only by LoadDistributorsAsync, which clears it first so repeated loads don't
    /// duplicate rows.
    /// </summary>
    public ObservableCollection<EntityDtoExtension> Distributors { get; } = new ObservableCollection<EntityDtoExtension>();

    EntityDtoExtension _selectedDistributor;
    public EntityDtoExtension SelectedDistributor
    {
        get { return _selectedDistributor; }
        set { _selectedDistributor = value; OnPropertyChanged(nameof(SelectedDistributor)); }
    }

    UserDto _currentUser;
    public UserDto CurrentUser
    {
        get { return _currentUser; }
        set { _currentUser = value; OnPropertyChanged(nameof(CurrentUser)); }
    }

    string _displayName;
    public string DisplayName
    {
        get { return _displayName; }
        set { _displayName = value; OnPropertyChanged(nameof(DisplayName)); }
    }

    string _phoneNumber;
    public string PhoneNumber
    {
        get { return _phoneNumber; }
        set { _phoneNumber = value; OnPropertyChanged(nameof(PhoneNumber)); }
    }

    string _password;
    public string Password
    {
        get { return _password; }
        set { _password = value; OnPropertyChanged(nameof(Password)); }
    }

    public Command LoadDistributorsCommand { get; set; }
    public Command CreatePlayerCommand { get; set; }
    public Command CreateSellerCommand { get; set; }

    readonly IAccountsService _accountsService;
    readonly IDistributorsService _distributorsService;

    public CreatePlayerOrSellerViewModel(IAccountsService accountsService, IDistributorsService distributorsService)
    {
        _accountsService = accountsService;
        _distributorsService = distributorsService;
        LoadDistributorsCommand = new Command(async () => await LoadDistributorsAsync());
        // Method groups with the same signature, so one CreateAsync serves both kinds.
        CreatePlayerCommand = new Command(async () => await CreateAsync(_distributorsService.CreatePlayerAsync));
        CreateSellerCommand = new Command(async () => await CreateAsync(_distributorsService.CreateSellerAsync));
    }

    /// <summary>
    /// Offers the distributors of the account, the account's own entity first when it is one; a
    /// seller's players go under the seller's own distributor.
    /// </summary>
    public async Task LoadDistributorsAsync()
    {
        var (details, distributors) = await LoadAccountEntitiesAsync(_accountsService, SubjectTypes.Distributor);
        // Null when the details could not be read.
        CurrentUser = details?.User;
        Distributors.Clear();
        foreach (var distributor in distributors)
        {
            Distributors.Add(distributor);
        }
        // A choice already made survives a reload; otherwise the first entry is picked, or null
        // when the list is empty.
        SelectedDistributor ??= Distributors.FirstOrDefault();
    }

    /// <summary>
    /// The create delegate sends the request and returns its reply; the busy flag is cleared in
    /// finally even when it throws.
    /// </summary>
    async Task CreateAsync(Func<CreateEntityModel, Task<ApiResponse<PlayerSellerDto>>> create)
    {
        IsBusy = true;
        try
        {
            // With no distributor selected the model carries Guid.Empty as the parent id. The form
            // fields stay filled after the call, whatever the outcome.
            var model = new CreateEntityModel(SelectedDistributor?.Id ?? Guid.Empty, DisplayName, PhoneNumber, Password);
            await ShowResultAsync(await create(model), "Create");
        }
        finally { IsBusy = false; }
    }
}
