/*
 * Client for the distributor endpoints: creating, activating, crediting, reading and updating a
 * distributor, and listing its sellers, users and players. It also creates, edits and toggles
 * sellers and players under a distributor. Each method only builds a path and passes the verb and
 * body to the inherited ProcessRequest. Actions on one distributor put its id in the path, while
 * create-seller, create-player, the edit calls and activate/deactivate-entity use fixed paths with
 * no id in them.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class DistributorsService : BaseClientService, IDistributorsService
{
    public DistributorsService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<DistributorDto>> CreateDistributorAsync(CreateDistributorModel model)
    {
        string url = "api/distributors/create";

        return await ProcessRequest<DistributorDto>(url, "POST", model);
    }

    public async Task<ApiResponse<DistributorDto>> ActivateDistributorAsync(Guid id)
    {
        string url = $"api/distributors/{id}/activate";

        // The body repeats the id from the path.
        return await ProcessRequest<DistributorDto>(url, "POST", id);
    }

    public async Task<ApiResponse<DistributorDto>> DesactivateDistributorAsync(Guid id)
    {
        string url = $"api/distributors/{id}/desactivate";

        return await ProcessRequest<DistributorDto>(url, "POST", id);
    }

    public async Task<ApiResponse<DistributorDto>> CreditDistributorAsync(Guid id, double amount)
    {
        string url = $"api/distributors/{id}/credit";

        // The amount is a double and forms the whole body; the id is only in the path.
        return await ProcessRequest<DistributorDto>(url, "POST", amount);
    }

    public async Task<ApiResponse<DistributorDto>> GetDistributorDetailsAsync(Guid id)
    {
        string url = $"api/distributors/{id}";

        return await ProcessRequest<DistributorDto>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto[]>> GetDistributorSellersAsync(Guid id)
    {
        string url = $"api/distributors/{id}/sellers";

        return await ProcessRequest<PlayerSellerDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<UserDto[]>> GetDistributorUsersAsync(Guid id)
    {
        string url = $"api/distributors/{id}/users";

        return await ProcessRequest<UserDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto[]>> GetDistributorPlayersAsync(Guid id)
    {
        string url = $"api/distributors/{id}/players";

        return await ProcessRequest<PlayerSellerDto[]>(url, "GET", null);
    }

    /// <summary>
    /// SellersService and PlayersService expose the same create operations under their own paths,
    /// returning CreatePlayerSellerDto instead.
    /// </summary>
    public async Task<ApiResponse<PlayerSellerDto>> CreateSellerAsync(CreateEntityModel model)
    {
        string url = "api/distributors/create-seller";

        return await ProcessRequest<PlayerSellerDto>(url, "POST", model);
    }

    public async Task<ApiResponse<PlayerSellerDto>> CreatePlayerAsync(CreateEntityModel model)
    {
        string url = "api/distributors/create-player";

        return await ProcessRequest<PlayerSellerDto>(url, "POST", model);
    }

    public async Task<ApiResponse<PlayerSellerDto>> EditSellerAsync(EditEntityModel model)
    {
        string url = "api/distributors/edit-seller";

        // PUT with the edit model as body. Unlike SellersService.EditSellerAsync, no id appears in
        // the path.
        return await ProcessRequest<PlayerSellerDto>(url, "PUT", model);
    }

    public async Task<ApiResponse<PlayerSellerDto>> EditPlayerAsync(EditEntityModel model)
    {
        string url = "api/distributors/edit-player";

        return await ProcessRequest<PlayerSellerDto>(url, "PUT", model);
    }

    public async Task<ApiResponse<bool>> ActiveEntityAsync(ActivateEntity model)
    {
        string url = "api/distributors/activate-entity";

        // The reply is only a boolean flag, not the updated entity.
        return await ProcessRequest<bool>(url, "POST", model);
    }

    public async Task<ApiResponse<bool>> DeactiveEntityAsync(ActivateEntity model)
    {
        string url = "api/distributors/deactivate-entity";

        return await ProcessRequest<bool>(url, "POST", model);
    }

    /// <summary>
    /// The distributor id rides in the path because UpdateDistributorModel has no id field.
    /// </summary>
    public async Task<ApiResponse<DistributorDto>> UpdateDistributorAsync(UpdateDistributorModel model, Guid distributorId)
    {
        string url = $"api/distributors/{distributorId}";

        return await ProcessRequest<DistributorDto>(url, "PUT", model);
    }
}
