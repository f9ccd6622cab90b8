/*
 * Client for seller endpoints: create a seller, list a distributor's sellers, and read or edit one
 * seller. Each is a single ProcessRequest call.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class SellersService : BaseClientService, ISellersService
{
    public SellersService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<CreatePlayerSellerDto>> CreateSellerAsync(CreateEntityModel model)
    {
        string url = "api/sellers/create";

        return await ProcessRequest<CreatePlayerSellerDto>(url, "POST", model);
    }

    public async Task<ApiResponse<PlayerSellerDto[]>> GetSellersAsync(Guid id)
    {
        // id is the distributor's id, as the distributor segment in the path shows, not a
        // seller's.
        string url = $"api/sellers/distributor/{id}";

        return await ProcessRequest<PlayerSellerDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto>> GetSellerDetailsAsync(Guid id)
    {
        string url = $"api/sellers/{id}";

        return await ProcessRequest<PlayerSellerDto>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerSellerDto>> EditSellerAsync(Guid sellerId, EditEntityModel model)
    {
        // The seller id goes in the path and the edit model is the PUT body, matching
        // PlayersService.EditPlayerAsync.
        string url = $"api/sellers/{sellerId}";

        return await ProcessRequest<PlayerSellerDto>(url, "PUT", model);
    }
}
