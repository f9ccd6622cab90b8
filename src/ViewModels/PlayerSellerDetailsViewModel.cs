/*
 * One details screen serves both kinds of account, and the current entity's subject type picks the
 * service for fetching and for saving; saving sends only the display name and phone number,
 * wrapped in an EditEntityModel.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;

namespace WELNOVEX.ViewModels;

/// <summary>
/// Details of a seller or a player, read and edited through the service of its subject type.
/// </summary>
public class PlayerSellerDetailsViewModel : EntityDetailsViewModel<PlayerSellerDto>
{
    readonly ISellersService _sellersService;
    readonly IPlayersService _playersService;

    public PlayerSellerDetailsViewModel(ISellersService sellersService, IPlayersService playersService)
    {
        _sellersService = sellersService;
        _playersService = playersService;
    }

    /// <summary>
    /// Evaluated afresh on each call from CurrentEntity, so any subject type other than Seller, not
    /// only a player, goes to the players service.
    /// </summary>
    bool IsSeller => CurrentEntity.SubjectType == SubjectTypes.Seller;

    /// <summary>
    /// The service is chosen from CurrentEntity while the id comes from the entity argument.
    /// </summary>
    protected override Task<ApiResponse<PlayerSellerDto>> GetDetailsAsync(EntityDto entity) =>
        IsSeller ? _sellersService.GetSellerDetailsAsync(entity.Id) : _playersService.GetPlayerDetailsAsync(entity.Id);

    protected override async Task<ApiResponse> SaveDetailsAsync(PlayerSellerDto details)
    {
        var model = new EditEntityModel(details.DisplayName, details.PhoneNumber);
        return IsSeller
            ? await _sellersService.EditSellerAsync(details.Id, model)
            : await _playersService.EditPlayerAsync(details.Id, model);
    }
}
