/*
 * Drives a form that creates either a platform or a distributor account through the web API.
 * LoadMetaDataCommand must run first: it fills the platform, country and currency pick lists from
 * cached data or the API, and only does so for users whose parent subject is a distributor or
 * platform. The two create commands read the bound form properties and selections, build a request
 * model and report the API result in an alert. Both create flows share the same field properties,
 * so the form keeps its values between submissions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class CreatePlatformOrDistributorViewModel : BaseViewModel
{
    /// <summary>
    /// Filled by LoadMetaDataAsync with only the entities whose SubjectType is Platform; the view
    /// binds to it to offer the parent or owning platform.
    /// </summary>
    public ObservableCollection<EntityDtoExtension> Platforms { private set; get; } = new ObservableCollection<EntityDtoExtension>();
    public ObservableCollection<DirectoryItemDto> Currencies { private set; get; } = new ObservableCollection<DirectoryItemDto>();
    public ObservableCollection<DirectoryItemDto> Countries { private set; get; } = new ObservableCollection<DirectoryItemDto>();


    #region Services


    /// <summary>
    /// Injected services: the platform and distributor services send the create requests, the
    /// accounts service supplies entities and directory items when no cached copy exists.
    /// </summary>
    private readonly IPlatformsService _platformService;
    private readonly IAccountsService _accountService;
    private readonly IDistributorsService _distributorService;
    
    /// <summary>
    /// ViewModel that handles creating a new platform or distributor.
    /// </summary>
    /// <param name="platformService"></param>
    public CreatePlatformOrDistributorViewModel(IPlatformsService platformService, IAccountsService accountService, IDistributorsService distributorService)
    {
        _platformService = platformService;
        _accountService = accountService;
        _distributorService = distributorService;
        // Each command wraps an async method in a lambda, so the view triggers it without
        // awaiting; any alert appears after the command has already returned.
        CreatePlatformCommand = new Command(async () => await CreatePlatformAsync());
        CreateDistributorCommand = new Command(async () => await CreateDistributorAsync());
        LoadMetaDataCommand = new Command(async () => await LoadMetaDataAsync());
    }

    /// <summary>
    /// Parameterless constructor for creation from the view, resolving the three services from the
    /// ServiceHelper container.
    /// </summary>
    public CreatePlatformOrDistributorViewModel():
        this(ServiceHelper.GetService<IPlatformsService>(), 
            ServiceHelper.GetService<IAccountsService>(), 
            ServiceHelper.GetService<IDistributorsService>())
    {
        
    }
    #endregion

    #region Commands
    public Command CreatePlatformCommand { private set; get; }
    public Command CreateDistributorCommand { private set; get; }
    public Command LoadMetaDataCommand { private set; get; }
    #endregion



    /// <summary>
    /// Refreshes the three pick lists, preferring cached data in RuntimeStorage and preferences
    /// over API calls; for any other user type it returns without touching the collections.
    /// </summary>
    private async Task LoadMetaDataAsync()
    {
        var preferences = RuntimeStorage.Instance().CurrentPreferences;
        var user = preferences?.AuthResponse?.Body;
        // True only when preferences, the auth body and a Distributor or Platform parent type are
        // all present; a missing auth response counts as not allowed.
        bool isDistributorOrPlatformAdmin = preferences != null && user != null && (user.ParentSubjectType == EntitySubjectType.Distributor || user.ParentSubjectType == EntitySubjectType.Platform);

        if (isDistributorOrPlatformAdmin && user != null && preferences != null)
        {
            IsBusy = true;
            // The cached entity list is reused if present; only a null cache causes a
            // GetMyEntitiesAsync call, and that result is not written back to RuntimeStorage.
            EntityDtoExtension[]? entities= RuntimeStorage.Instance().MyEntities;
            entities ??= (await _accountService.GetMyEntitiesAsync()).Body;
            if (entities != null)
            {
                IEnumerable<EntityDtoExtension> platforms = entities.Where(x => x.SubjectType == SubjectTypes.Platform).ToList();
                Platforms.Clear();
                foreach (var platform in platforms) Platforms.Add(platform);
            }
            // Raised even when entities stayed null, in which case Platforms keeps its previous
            // contents.
            OnPropertyChanged(nameof(Platforms));
            DirectoryItemDto[]? items = preferences.DirectoryItems;
            if (items == null)
            {
                // Directory items are fetched only when preferences hold none; a successful result
                // is stored in preferences and persisted so later loads skip the request.
                var directoryResponse = await _accountService.GetDirectoryItemsAsync();
                if (directoryResponse?.Body != null)
                {
                    items = directoryResponse.Body;
                    preferences.DirectoryItems = directoryResponse.Body;
                    PreferencesServiceHelper.SavePreferenceData(preferences);
                }
            }
            if (items != null)
            {
                // Items are split by the exact, case-sensitive Kind strings "country" and
                // "currency"; items of any other kind are ignored.
                var countryItems = items.Where(x => x.Kind == "country");
                var currencyItems = items.Where(x => x.Kind == "currency");
                Countries.Clear();
                foreach (var c in countryItems) Countries.Add(c);
                Currencies.Clear();
                foreach (var currency in currencyItems) Currencies.Add(currency);
                OnPropertyChanged(nameof(Currencies));
                OnPropertyChanged(nameof(Countries));
            }
            // IsBusy is set only inside the allowed branch, so a non-admin load never shows the
            // busy state.
            IsBusy = false;
        }


    }

    #region Privates Methods

    /// <summary>
    /// Validates the selections, builds a CreatePlatformModel from the form fields and posts it;
    /// the outcome is shown as an alert and the form is not cleared.
    /// </summary>
    private async Task CreatePlatformAsync()
    {
        // Country and currency are required because their Ids are read directly below; the message
        // is a fixed literal while the title goes through Translation.
        if (SelectedCountry == null || SelectedCurrency == null)
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), "Les champs ne doivent pas etre null");
            return;
        }
        // Build request model
        CreatePlatformModel model = new CreatePlatformModel()
        {
            PhoneNumber = PhoneNumber,
            Description = Description,
            DisplayName = DisplayName,
            Email = Email,
            CountryId = SelectedCountry.Id,
            CurrencyId = SelectedCurrency.Id,
            ParentPlatformId = SelectedPlatform?.Id,
            Password = Password,
            MaxTicketAmount = MaxTicketAmount,
            MinTicketAmount = MinTicketAmount,
        };

        // Send api request
        var response = await _platformService.CreatePlatformAsync(model);
        // On failure the API error text is shown, or an empty message when Error is null.
        if (!response.Success)
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), response.Error ?? "");
        }
        else
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Success"),
                "OK");

        }

    }

    /// <summary>
    /// Same flow as CreatePlatformAsync, but for a distributor, where the platform is the owning
    /// PlatformId rather than an optional parent.
    /// </summary>
    private async Task CreateDistributorAsync()
    {
        // Unlike platform creation, SelectedPlatform is mandatory here because its Id is
        // dereferenced for PlatformId.
        if (SelectedCountry == null || SelectedCurrency == null || SelectedPlatform == null)
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), "Les champs ne doivent pas etre null");
            return;
        }
        // Build request model
        CreateDistributorModel model = new CreateDistributorModel()
        {
            PhoneNumber = PhoneNumber,
            Description = Description,
            DisplayName = DisplayName,
            Email = Email,
            CountryId = SelectedCountry.Id,
            CurrencyId = SelectedCurrency.Id,
            PlatformId = SelectedPlatform.Id,
            Password = Password,
            MaxTicketAmount = MaxTicketAmount,
            MinTicketAmount= MinTicketAmount,

        };

        // Send api request
        var response = await _distributorService.CreateDistributorAsync(model);
        // The property pattern matches only a non-null response whose Success is false.
        if (response is { Success: false })
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"),response.Error ?? "");
        }
        else
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Success"),
                "OK");

        }

    }
    #endregion
    #region Properties
    /// <summary>
    /// Each setter below raises PropertyChanged on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    private string _displayName;
    public string DisplayName
    {
        get => _displayName;
        set { _displayName = value; OnPropertyChanged(nameof(DisplayName)); }
    }

    private string _phoneNumber;
    public string PhoneNumber
    {
        get => _phoneNumber;
        set { _phoneNumber = value; OnPropertyChanged(nameof(PhoneNumber)); }
    }

    private string _password;
    public string Password
    {
        get => _password;
        set { _password = value; OnPropertyChanged(nameof(Password)); }
    }

    /// <summary>
    /// Bound to the platform picker; typed as EntityDto while Platforms holds EntityDtoExtension,
    /// and only its Id is used in the requests.
    /// </summary>
    private EntityDto _selectedPlatform;
    public EntityDto SelectedPlatform
    {
        get => _selectedPlatform;
        set
        {
            _selectedPlatform = value;
            OnPropertyChanged(nameof(SelectedPlatform));
        }
    }
    /// <summary>
    /// The currency and country selections supply CurrencyId and CountryId; both must be set before
    /// either create command proceeds.
    /// </summary>
    private DirectoryItemDto _selectedCurrency;
    public DirectoryItemDto SelectedCurrency
    {
        get => _selectedCurrency;
        set
        {
            _selectedCurrency = value;
            OnPropertyChanged(nameof(SelectedCurrency));
        }
    }
    private DirectoryItemDto _selectedCountry;
    public DirectoryItemDto SelectedCountry
    {
        get => _selectedCountry;
        set
        {
            _selectedCountry = value;
            OnPropertyChanged(nameof(SelectedCountry));
        }
    }

    private string _description;
    public string Description
    {
        get => _description;
        set
        {
            _description = value; OnPropertyChanged(nameof(Description));
        }
    }

    private string _email;
    public string Email
    {
        get => _email;
        set
        {
            _email = value; OnPropertyChanged(nameof(Email));
        }
    }
    /// <summary>
    /// Ticket amount limits default to 0 and are sent as entered; no check here compares
    /// MinTicketAmount with MaxTicketAmount.
    /// </summary>
    private decimal _maxTicketAmount;
    public decimal MaxTicketAmount
    {
        get => _maxTicketAmount;
        set
        {
            _maxTicketAmount = value; OnPropertyChanged(nameof(MaxTicketAmount));
        }
    }
    private decimal _minTicketAmount;
    public decimal MinTicketAmount
    {
        get => _minTicketAmount;
        set
        {
            _minTicketAmount = value; OnPropertyChanged(nameof(MinTicketAmount));
        }
    }
    #endregion


}
