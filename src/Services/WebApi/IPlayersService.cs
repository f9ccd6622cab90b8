/*
 * Declares async player calls: create a player, read or edit one by its Guid, and list sellers for
 * an id given as a string, each wrapped in an ApiResponse.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface IPlayersService
{
    Task<ApiResponse<CreatePlayerSellerDto>> CreatePlayerAsync(CreateEntityModel model);

    Task<ApiResponse<PlayerSellerDto[]>> GetSellersAsync(string id);

    Task<ApiResponse<PlayerSellerDto>> GetPlayerDetailsAsync(Guid playerId);

    Task<ApiResponse<PlayerSellerDto>> EditPlayerAsync(Guid playerId, EditEntityModel model);
}
