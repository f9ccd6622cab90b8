using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class DistributorDetailsViewModel : BaseViewModel
{
    public EntityDto CurrentEntity { get; set; }

    DistributorDto _details;
    public DistributorDto Details
    {
        get { return _details; }
        set { _details = value; OnPropertyChanged(nameof(Details)); }
    }

    public Command LoadDetailsCommand { get; set; }
    public Command UpdateCommand { get; set; }

    readonly IDistributorsService _distributorsService;

    public DistributorDetailsViewModel(IDistributorsService distributorsService)
    {
        _distributorsService = distributorsService;
        LoadDetailsCommand = new Command(async () => await LoadDetailsAsync());
        UpdateCommand = new Command(async () => await UpdateAsync());
    }

    public async Task LoadDetailsAsync()
    {
        var response = await _distributorsService.GetDistributorDetailsAsync(CurrentEntity.Id);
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
        var model = new UpdateDistributorModel
        {
            DisplayName = Details.DisplayName,
            PhoneNumber = Details.PhoneNumber,
            Description = Details.Description,
            Email = Details.Email,
            MinTicketAmount = Details.MinTicketAmount,
            MaxTicketAmount = Details.MaxTicketAmount
        };
        var response = await _distributorsService.UpdateDistributorAsync(model, Details.Id);
        await ShowResultAsync(response, "Update");
    }
}
