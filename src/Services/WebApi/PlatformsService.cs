/*
 * Client for platform endpoints, mirroring the distributor client one level up. It creates,
 * activates, deactivates, credits, reads and updates a platform, and lists its child platforms,
 * distributors, sellers, users and players. Every method formats a path from the platform id and
 * returns the inherited ProcessRequest's ApiResponse unchanged.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class PlatformsService : BaseClientService, IPlatformsService
{
    public PlatformsService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<PlatformDto>> CreatePlatformAsync(CreatePlatformModel model)
    {
        string url = "api/platforms/create";

        return await ProcessRequest<PlatformDto>(url, "POST", model);
    }

    public async Task<ApiResponse<PlatformDto>> ActivatePlatformAsync(Guid id)
    {
        string url = $"api/platforms/{id}/activate";

        // The id is posted as the body as well as placed in the path.
        return await ProcessRequest<PlatformDto>(url, "POST", id);
    }

    public async Task<ApiResponse<PlatformDto>> DesactivatePlatformAsync(Guid id)
    {
        string url = $"api/platforms/{id}/desactivate";

        return await ProcessRequest<PlatformDto>(url, "POST", id);
    }

    public async Task<ApiResponse<PlatformDto>> CreditPlatformAsync(Guid id, double amount)
    {
        string url = $"api/platforms/{id}/credit";

        // The amount is a double and makes up the whole body.
        return await ProcessRequest<PlatformDto>(url, "POST", amount);
    }

    public async Task<ApiResponse<PlatformDto>> GetPlatformDetailsAsync(Guid id)
    {
        string url = $"api/platforms/{id}";

        return await ProcessRequest<PlatformDto>(url, "GET", null);
    }

    public async Task<ApiResponse<PlatformDto[]>> GetPlatformChildrensAsync(Guid id)
    {
        // Child platforms come back as full PlatformDto items.
        string url = $"api/platforms/{id}/childrens";

        return await ProcessRequest<PlatformDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<DistributorDto[]>> GetPlatformDistributorsAsync(Guid id)
    {
        string url = $"api/platforms/{id}/distributors";

        return await ProcessRequest<DistributorDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto[]>> GetPlatformSellersAsync(Guid id)
    {
        string url = $"api/platforms/{id}/sellers";

        return await ProcessRequest<PlayerSellerDto[]>(url, "GET", null);
    }

    /// <summary>
    /// Users come back as UserDto, unlike sellers and players, which come back as PlayerSellerDto.
    /// </summary>
    public async Task<ApiResponse<UserDto[]>> GetPlatformUsersAsync(Guid id)
    {
        string url = $"api/platforms/{id}/users";

        return await ProcessRequest<UserDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto[]>> GetPlatformPlayersAsync(Guid id)
    {
        string url = $"api/platforms/{id}/players";

        return await ProcessRequest<PlayerSellerDto[]>(url, "GET", null);
    }

    /// <summary>
    /// The platform id goes in the path; the update model is the PUT body.
    /// </summary>
    public async Task<ApiResponse<PlatformDto>> UpdatePlatformAsync(UpdatePlatformModel model, Guid platformId)
    {
        string url = $"api/platforms/{platformId}";

        return await ProcessRequest<PlatformDto>(url, "PUT", model);
    }
}
