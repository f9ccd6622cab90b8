using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

/// <summary>
/// Details of a seller or a player, read and edited through the service of its subject type.
/// </summary>
public class PlayerSellerDetailsViewModel : BaseViewModel
{
    public EntityDto CurrentEntity { get; set; }

    PlayerSellerDto _details;
    public PlayerSellerDto Details
    {
        get { return _details; }
        set { _details = value; OnPropertyChanged(nameof(Details)); }
    }

    public Command LoadDetailsCommand { get; set; }
    public Command UpdateCommand { get; set; }

    readonly ISellersService _sellersService;
    readonly IPlayersService _playersService;

    public PlayerSellerDetailsViewModel(ISellersService sellersService, IPlayersService playersService)
    {
        _sellersService = sellersService;
        _playersService = playersService;
        LoadDetailsCommand = new Command(async () => await LoadDetailsAsync());
        UpdateCommand = new Command(async () => await UpdateAsync());
    }

    bool IsSeller => CurrentEntity.SubjectType == SubjectTypes.Seller;

    public async Task LoadDetailsAsync()
    {
        var response = IsSeller
            ? await _sellersService.GetSellerDetailsAsync(CurrentEntity.Id)
            : await _playersService.GetPlayerDetailsAsync(CurrentEntity.Id);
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
        var model = new EditEntityModel(Details.DisplayName, Details.PhoneNumber);
        var response = IsSeller
            ? await _sellersService.EditSellerAsync(Details.Id, model)
            : await _playersService.EditPlayerAsync(Details.Id, model);
        await ShowResultAsync(response, "Update");
    }
}
