/*
 * Lets a user review and edit the settings used to compute winnings for one ticket order, then
 * submit them. SetDefaultValues must run first: it stores the order and its Id, loads the settings
 * of the order's distributor or platform, copies them into the bindable properties, and appends
 * their winning entries to the two collections. The add and remove commands then change those
 * collections, using the Add* count and prize properties as input. ComputeCommand builds a
 * FabricSetting from the current values and sends it for the stored order Id, and AlertService
 * shows service errors and caught exceptions.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Utilities;
using CommunityToolkit.Mvvm.Input;
using WELNOVEX.Services.WebApi;
using System.Collections.ObjectModel;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.ViewModels;

public class ComputeWinningViewModel : BaseViewModel
{
    /// <summary>
    /// Every property setter below raises OnPropertyChanged on each assignment, even when the value
    /// does not change, so bound views refresh every time.
    /// </summary>
    decimal _ticketAmount;
    public decimal TicketAmount
    {
        get { return _ticketAmount; }
        set { _ticketAmount = value; OnPropertyChanged(nameof(TicketAmount)); }
    }

    int _minWiningTicketCount;
    public int MinWiningTicketCount
    {
        get { return _minWiningTicketCount; }
        set { _minWiningTicketCount = value; OnPropertyChanged(nameof(MinWiningTicketCount)); }
    }
    int _maxWiningTicketCount;
    public int MaxWiningTicketCount
    {
        get { return _maxWiningTicketCount; }
        set { _maxWiningTicketCount = value; OnPropertyChanged(nameof(MaxWiningTicketCount)); }
    }
    decimal _minWinAmount;
    public decimal MinWinAmount
    {
        get { return _minWinAmount; }
        set { _minWinAmount = value; OnPropertyChanged(nameof(MinWinAmount)); }
    }
    decimal _maxWinAmount;
    public decimal MaxWinAmount
    {
        get { return _maxWinAmount; }
        set { _maxWinAmount = value; OnPropertyChanged(nameof(MaxWinAmount)); }
    }
    int _returnCount;
    public int ReturnCount
    {
        get { return _returnCount; }
        set { _returnCount = value; OnPropertyChanged(nameof(ReturnCount)); }
    }

    /// <summary>
    /// Filled once by the constructor with all FabricAlgorithm values; it serves as the choice list
    /// for SelectedAlgorithm.
    /// </summary>
    List<FabricAlgorithm> _algorithm;
    public List<FabricAlgorithm> Algorithm
    {
        get { return _algorithm; }
        set { _algorithm = value; OnPropertyChanged(nameof(Algorithm)); }
    }

    FabricAlgorithm _selectedAlgorithm;
    public FabricAlgorithm SelectedAlgorithm
    {
        get { return _selectedAlgorithm; }
        set { _selectedAlgorithm = value; OnPropertyChanged(nameof(SelectedAlgorithm)); }
    }

    int _winingSharePercentage;
    public int WiningSharePercentage
    {
        get { return _winingSharePercentage; }
        set { _winingSharePercentage = value; OnPropertyChanged(nameof(WiningSharePercentage)); }
    }
    /// <summary>
    /// Entries are added and removed in place, so bound lists update without replacing the
    /// collection; ComputeWinningAsync sends a copy of the entries as an array.
    /// </summary>
    ObservableCollection<CustomWinning> _customWinnings;
    public ObservableCollection<CustomWinning> CustomWinnings
    {
        get { return _customWinnings; }
        set { _customWinnings = value; OnPropertyChanged(nameof(CustomWinnings)); }
    }

    ObservableCollection<CustomWinning> _winningByMultiplicator;
    public ObservableCollection<CustomWinning> WinningByMultiplicator
    {
        get { return _winningByMultiplicator; }
        set { _winningByMultiplicator = value; OnPropertyChanged(nameof(WinningByMultiplicator)); }
    }
    decimal _otherCharges;
    public decimal OtherCharges
    {
        get { return _otherCharges; }
        set { _otherCharges = value; OnPropertyChanged(nameof(OtherCharges)); }
    }
    /// <summary>
    /// Set only by SetDefaultValues; until then it holds the default Guid, and ComputeCommand sends
    /// that value.
    /// </summary>
    private Guid Id { get; set; }

    /// <summary>
    /// Input for AddCustomWinningCommand. These properties raise no change notification, so
    /// assigning them from code does not refresh a bound view.
    /// </summary>
    public int AddCustomWinningCount { get; set; } = 1;
    public decimal AddCustomWinningPrize { get; set; } = 500;


    /// <summary>
    /// Input for AddWinningByMultiplicatorCommand, read each time the command runs.
    /// </summary>
    public int AddWinningByMultiplicatorCount { get; set; } = 1;
    public decimal AddWinningByMultilplicatorPrize { get; set; } = 2;


    /// <summary>
    /// The remove commands are Command&lt;CustomWinning&gt; instances stored as Command, and they
    /// receive the entry to remove as the command parameter.
    /// </summary>
    public Command ComputeCommand { get; set; }
    public Command AddCustomWinningCommand { get; set; }
    public Command AddWinningByMultiplicatorCommand { get; set; }
    public Command RemoveCustomWinningCommand { get; set; }
    public Command RemoveWinningByMultiplicatorCommand { get; set; }
    ITicketOrdersService _ticketOrdersService;
    IDistributorsService _distributorsService;
    IPlatformsService _platformsService;
    public ComputeWinningViewModel(ITicketOrdersService ticketOrdersService, IDistributorsService distributorsService, IPlatformsService platformsService)
    {
        _ticketOrdersService = ticketOrdersService;
        _distributorsService = distributorsService;
        _platformsService = platformsService;
        Algorithm = Enum.GetValues<FabricAlgorithm>().ToList();
        CustomWinnings = new ObservableCollection<CustomWinning>();
        WinningByMultiplicator = new ObservableCollection<CustomWinning>();
        // Reads Id when the command runs, not when it is created, so it sends the value that
        // SetDefaultValues last stored.
        ComputeCommand = new Command(async () =>
        {
            await ComputeWinningAsync(Id);
        });
        // Reads the current AddCustomWinningCount and AddCustomWinningPrize each time it runs, so
        // edits made before tapping are used.
        AddCustomWinningCommand = new Command(async () =>
        {
            await AddCustomWinningAsync(AddCustomWinningCount, AddCustomWinningPrize);

        });

        AddWinningByMultiplicatorCommand = new Command(async () =>
        {
            await AddWinningByMultiplicatorAsync(AddWinningByMultiplicatorCount, AddWinningByMultilplicatorPrize);
        });

        RemoveCustomWinningCommand = new Command<CustomWinning>(async (custom) =>
        {
            await RemoveCustomWinningAsync(custom);
        });

        RemoveWinningByMultiplicatorCommand = new Command<CustomWinning>(async (custom) =>
        {
            await RemoveWinningByMultiplicatorAsync(custom);
        });
    }

    /// <summary>
    /// Resolves the concrete service types through ServiceHelper and passes them to the main
    /// constructor.
    /// </summary>
    public ComputeWinningViewModel() : this(ServiceHelper.Services.GetService<TicketOrdersService>(), ServiceHelper.GetService<DistributorsService>(), ServiceHelper.GetService<PlatformsService>())
    {
    }
    TicketOrderDto _orderDto;
    /// <summary>
    /// Because this method is async void, callers cannot await it, and the properties are filled
    /// only after the detail request returns. Entries are appended to the existing collections, so
    /// a second call adds the setting's winnings again.
    /// </summary>
    public async void SetDefaultValues(TicketOrderDto dto)
    {
        this._orderDto = dto;
        Id = dto.Id;
        // If the subject type is neither Distributor nor Platform, or the request fails, this
        // empty FabricSetting is kept and its property values become the defaults.
        var setting = new FabricSetting();
        if (dto.SubjectType == TicketOrderSubjectType.Distributor)
        {
            var responseDistributor = await _distributorsService.GetDistributorDetailsAsync(dto.SubjectId);
            // Both a non-null Body and Success are needed before the subject's settings are used.
            if (responseDistributor.Body != null && responseDistributor.Success)
            {
                setting = responseDistributor.Body.Settings;
            }
            else
            {
                // After the alert, execution continues and the defaults come from the empty
                // setting.
                await AlertService.DisplayAlertAsync(Translation.Translate("Error"), responseDistributor.Error ?? "");
            }
        }
        else if (dto.SubjectType == TicketOrderSubjectType.Platform)
        {
            var responsePlatform = await _platformsService.GetPlatformDetailsAsync(dto.SubjectId);
            if (responsePlatform.Body != null && responsePlatform.Success)
            {
                setting = responsePlatform.Body.Settings;
            }
            else
            {
                await AlertService.DisplayAlertAsync(Translation.Translate("Error"), responsePlatform.Error ?? "");
            }
        }
        // The ticket amount comes from the order itself, not from the subject's settings.
        TicketAmount = _orderDto.Amount;
        WiningSharePercentage = setting.WiningSharePercentage;
        MaxWinAmount = setting.MaxWinAmount;
        MinWinAmount = setting.MinWinAmount;
        MinWiningTicketCount = setting.MinWiningTicketCount;
        MaxWiningTicketCount = setting.MaxWiningTicketCount;
        SelectedAlgorithm = setting.Algorithm;
        OtherCharges = setting.OtherCharges;
        ReturnCount = setting.ReturnCount;

        // A null list is skipped, which leaves the collection as it was.
        if (setting.CustomWinnings != null)
        {
            foreach (var custom in setting.CustomWinnings)
            {
                CustomWinnings.Add(custom);
            }
        }
        if (setting.WinningByMultiplicator != null)
        {

            foreach (var custom in setting.WinningByMultiplicator)
            {
                WinningByMultiplicator.Add(custom);
            }
        }
    }

    /// <summary>
    /// IsBusy is set to true for the whole request and cleared in finally, whether the call
    /// succeeds, fails or throws.
    /// </summary>
    public async Task ComputeWinningAsync(Guid id)
    {
        IsBusy = true;
        try
        {
            // Takes a snapshot of the current values, and ToArray copies the entries, so later
            // edits to the collections do not change this request.
            var request = new FabricSetting()
            {
                TicketAmount = TicketAmount,
                WiningSharePercentage = WiningSharePercentage,
                MinWinAmount = MinWinAmount,
                MaxWinAmount = MaxWinAmount,
                Algorithm = SelectedAlgorithm,
                ReturnCount = ReturnCount,
                OtherCharges = OtherCharges,
                MinWiningTicketCount = MinWiningTicketCount,
                MaxWiningTicketCount = MaxWiningTicketCount,
                CustomWinnings = CustomWinnings.ToArray(),
                WinningByMultiplicator = WinningByMultiplicator.ToArray()
            };
            var response = await _ticketOrdersService.ComputeWinningAsync(id, request);
            // Success with a body shows a confirmation and closes the modal page. Success with a
            // null body shows nothing and leaves the page open. Failure shows the service error
            // under the Share title.
            if (response.Success)
            {
                if (response.Body != null)
                {
                    await AlertService.DisplayAlertAsync(Translation.Translate("Share"), Translation.Translate("Success"));
                    await AlertService.PopModalAsync();
                }
            }
            else
            {
                await AlertService.DisplayAlertAsync(Translation.Translate("Share"), response.Error ?? "");
            }
        }
        catch (Exception ex)
        {
            // Any exception from the request or from the alerts above ends up here, and its
            // message is shown.
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), ex.Message ?? "");
        }
        finally { IsBusy = false; }
    }
    /// <summary>
    /// Rejects the entry only when the count or the prize is zero; negative values pass. For
    /// example, count 0 with prize 500 shows the alert and adds nothing, while count 2 with prize
    /// 500 adds one entry.
    /// </summary>
    public async Task AddCustomWinningAsync(int count, decimal price)
    {
        if (count != 0 && price != 0)
        {
            CustomWinning custom = new CustomWinning
            {
                Count = count,
                Prize = price
            };

            CustomWinnings.Add(custom);
        }
        else
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), "Les champs ne doivent pas etre null");
        }

    }
    /// <summary>
    /// Applies the same zero check as AddCustomWinningAsync but adds to WinningByMultiplicator;
    /// both lists use the CustomWinning type.
    /// </summary>
    public async Task AddWinningByMultiplicatorAsync(int count, decimal price)
    {
        if (count != 0 && price != 0)
        {
            CustomWinning custom = new CustomWinning
            {
                Count = count,
                Prize = price
            };
            WinningByMultiplicator.Add(custom);
        }
        else
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), "Les champs ne doivent pas etre null");
        }
    }

    /// <summary>
    /// Removing an entry that is not in the collection leaves it unchanged, and the catch shows any
    /// exception the removal throws.
    /// </summary>
    public async Task RemoveCustomWinningAsync(CustomWinning custom)
    {
        try
        {
            CustomWinnings.Remove(custom);
        }
        catch (Exception ex)
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), ex.Message ?? "");
        }
    }
    /// <summary>
    /// Works the same way as RemoveCustomWinningAsync, but on the WinningByMultiplicator
    /// collection.
    /// </summary>
    public async Task RemoveWinningByMultiplicatorAsync(CustomWinning custom)
    {
        try
        {
            WinningByMultiplicator.Remove(custom);
        }
        catch (Exception ex)
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), ex.Message ?? "");
        }
    }
}
