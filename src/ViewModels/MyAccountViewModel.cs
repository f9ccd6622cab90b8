/*
 * Shows the signed-in entity's details and the entities under it, with a text and type filter, and
 * acts on each row. Both loads store their results in RuntimeStorage, where other view models pick
 * them up and ApplyFilter reads the entity list. The filter runs again whenever the search text or
 * type changes. Row commands open the details page for the row's type or credit the row, then
 * reload both details and entities.
 */
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.Views;

namespace WELNOVEX.ViewModels;

public class MyAccountViewModel : BaseViewModel
{
    CurrentUserDto _details;
    public CurrentUserDto Details
    {
        get { return _details; }
        set { _details = value; OnPropertyChanged(nameof(Details)); }
    }

    string _searchText;
    public string SearchText
    {
        get { return _searchText; }
        // Every change refilters the cached list locally; no request is sent.
        set { _searchText = value; OnPropertyChanged(nameof(SearchText)); ApplyFilter(); }
    }

    /// <summary>
    /// All values of SubjectTypes, in declaration order, for the type picker.
    /// </summary>
    public List<SubjectTypes> CurrentSubjectTypes { get; set; } = Enum.GetValues<SubjectTypes>().ToList();

    SubjectTypes? _selectedItem;
    public SubjectTypes? SelectedItem
    {
        get { return _selectedItem; }
        // Null means every type is shown.
        set { _selectedItem = value; OnPropertyChanged(nameof(SelectedItem)); ApplyFilter(); }
    }

    public ObservableCollection<EntityDtoExtension> FilteredEntities { get; } = new ObservableCollection<EntityDtoExtension>();

    public Command LoadDetailsCommand { get; set; }
    public Command LoadEntitiesCommand { get; set; }
    public Command ViewDetailsCommand { get; set; }
    public Command CreditCommand { get; set; }
    public Command GoToCreatePlayerOrSellerCommand { get; set; }
    public Command GoToCreatePlatformCommand { get; set; }

    readonly IAccountsService _accountsService;
    readonly IDistributorsService _distributorsService;
    readonly ICreditTransfersService _creditTransfersService;

    public MyAccountViewModel(IAccountsService accountsService, IDistributorsService distributorsService, ICreditTransfersService creditTransfersService)
    {
        _accountsService = accountsService;
        _distributorsService = distributorsService;
        _creditTransfersService = creditTransfersService;
        LoadDetailsCommand = new Command(async () => await LoadDetailsAsync());
        LoadEntitiesCommand = new Command(async () => await LoadEntitiesAsync());
        ViewDetailsCommand = new Command<EntityDtoExtension>(async (entity) => await ViewDetailsAsync(entity));
        CreditCommand = new Command<EntityDtoExtension>(async (entity) => await CreditAsync(entity));
        GoToCreatePlayerOrSellerCommand = new Command(async () => await AlertService.PushAsync(ServiceHelper.GetService<CreatePlayerOrSellerPage>()));
        GoToCreatePlatformCommand = new Command(async () => await AlertService.PushAsync(ServiceHelper.GetService<CreatePlatformOrDistributorPage>()));
    }

    public async Task LoadDetailsAsync()
    {
        var response = await _accountsService.GetParentEntityAsync();
        if (response.Success && response.Body != null)
        {
            // Cached for other view models, whose LoadAccountEntitiesAsync then skips the request.
            RuntimeStorage.Instance().MyParentEntityDetails = response.Body;
            Details = response.Body;
        }
        else
        {
            await ShowErrorAsync(response);
        }
    }

    public async Task LoadEntitiesAsync()
    {
        // The busy flag covers only the entity load; LoadDetailsAsync does not set it.
        IsBusy = true;
        try
        {
            var response = await _accountsService.GetMyEntitiesAsync();
            if (response.Success && response.Body != null)
            {
                // The filter runs on this new list and keeps the current search text and type.
                RuntimeStorage.Instance().MyEntities = response.Body;
                ApplyFilter();
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }

    /// <summary>
    /// Keeps the entities whose name holds the search text and whose type is the one picked.
    /// </summary>
    void ApplyFilter()
    {
        // Before the first successful load the list is empty.
        var entities = RuntimeStorage.Instance().MyEntities ?? Array.Empty<EntityDtoExtension>();
        FilteredEntities.Clear();
        // Case-insensitive substring: "lab" matches "Labo Nord". An entity with no name shows only
        // when the search is empty.
        foreach (var entity in entities.Where(x => (string.IsNullOrEmpty(SearchText) || (x.DisplayName ?? "").Contains(SearchText, StringComparison.OrdinalIgnoreCase))
                                                   && (SelectedItem == null || x.SubjectType == SelectedItem)))
        {
            FilteredEntities.Add(entity);
        }
    }

    async Task ViewDetailsAsync(EntityDtoExtension entity)
    {
        // Each page is taken from the service provider and given the row before it is pushed.
        switch (entity.SubjectType)
        {
            case SubjectTypes.Platform:
                var platformPage = ServiceHelper.GetService<PlatformDetailsPage>();
                platformPage.SetCurrentEntity(entity);
                await AlertService.PushAsync(platformPage);
                break;
            case SubjectTypes.Distributor:
                var distributorPage = ServiceHelper.GetService<DistributorDetailsPage>();
                distributorPage.SetCurrentEntity(entity);
                await AlertService.PushAsync(distributorPage);
                break;
            case SubjectTypes.Seller:
            // Sellers and players share one details page.
            case SubjectTypes.Player:
                var playerSellerPage = ServiceHelper.GetService<SellerPlayerDetailsPage>();
                playerSellerPage.SetCurrentEntity(entity);
                await AlertService.PushAsync(playerSellerPage);
                break;
            // Any other type opens the user details page.
            default:
                var userPage = ServiceHelper.GetService<UserDetailsPage>();
                userPage.SetCurrentEntity(entity);
                await AlertService.PushAsync(userPage);
                break;
        }
    }

    /// <summary>
    /// A Created or Locked entity is activated; any other gets the row's amount from the signed-in
    /// entity.
    /// </summary>
    public async Task CreditAsync(EntityDtoExtension entity)
    {
        ApiResponse response;
        // Created and Locked rows are activated instead of credited, and no amount is sent.
        if (entity.State == LormedorEntityState.Created || entity.State == LormedorEntityState.Locked)
        {
            // The type is sent as the enum's name.
            response = await _distributorsService.ActiveEntityAsync(new ActivateEntity(entity.Id, entity.SubjectType.ToString()));
        }
        else
        {
            // Needs Details loaded first; the signed-in entity is the source of the transfer.
            var source = Details.ParentEntity;
            response = await _creditTransfersService.CreateTransferCreditAsync(new CreateTransferModel
            {
                SourceId = source.Id,
                SourceType = source.SubjectType.ToString(),
                TargetId = entity.Id,
                TargetType = entity.SubjectType.ToString(),
                Amount = entity.Amount
            });
        }
        await ShowResultAsync(response, "Credit");
        // Both reloads run whatever the outcome, details first and then entities, so the page
        // shows the server's current state.
        await LoadDetailsAsync();
        await LoadEntitiesAsync();
    }
}
