/*
 * Client for player endpoints: create a player, list sellers linked to a player, and read or edit
 * one player. Each is a single ProcessRequest call.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class PlayersService : BaseClientService, IPlayersService
{
    public PlayersService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<CreatePlayerSellerDto>> CreatePlayerAsync(CreateEntityModel model)
    {
        string url = "api/players/create";

        return await ProcessRequest<CreatePlayerSellerDto>(url, "POST", model);
    }

    public async Task<ApiResponse<PlayerSellerDto[]>> GetSellersAsync(string id)
    {
        // id is a string here and is inserted into the path as given.
        string url = $"api/players/{id}/sellers";

        return await ProcessRequest<PlayerSellerDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto>> GetPlayerDetailsAsync(Guid playerId)
    {
        string url = $"api/players/{playerId}";

        return await ProcessRequest<PlayerSellerDto>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto>> EditPlayerAsync(Guid playerId, EditEntityModel model)
    {
        // The same path serves GET for details and PUT for edits; only the verb selects the
        // action.
        string url = $"api/players/{playerId}";

        return await ProcessRequest<PlayerSellerDto>(url, "PUT", model);
    }
}
