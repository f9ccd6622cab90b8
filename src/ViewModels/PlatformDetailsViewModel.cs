using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class PlatformDetailsViewModel : BaseViewModel
{
    public EntityDto CurrentEntity { get; set; }

    PlatformDto _details;
    public PlatformDto Details
    {
        get { return _details; }
        set { _details = value; OnPropertyChanged(nameof(Details)); }
    }

    public Command LoadDetailsCommand { get; set; }
    public Command UpdateCommand { get; set; }

    readonly IPlatformsService _platformsService;

    public PlatformDetailsViewModel(IPlatformsService platformsService)
    {
        _platformsService = platformsService;
        LoadDetailsCommand = new Command(async () => await LoadDetailsAsync());
        UpdateCommand = new Command(async () => await UpdateAsync());
    }

    public async Task LoadDetailsAsync()
    {
        var response = await _platformsService.GetPlatformDetailsAsync(CurrentEntity.Id);
        if (response.Success && response.Body != null)
        {
            Details = response.Body;
        }
        else
        {
            await ShowErrorAsync(response);
        }
    }

    public async Task UpdateAsync()
    {
        var model = new UpdatePlatformModel
        {
            DisplayName = Details.DisplayName,
            PhoneNumber = Details.PhoneNumber,
            Description = Details.Description,
            Email = Details.Email,
            MinTicketAmount = Details.MinTicketAmount,
            MaxTicketAmount = Details.MaxTicketAmount
        };
        var response = await _platformsService.UpdatePlatformAsync(model, Details.Id);
        await ShowResultAsync(response, "Update");
    }
}
