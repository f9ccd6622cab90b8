/*
 * Declares async seller calls: create a seller, list the sellers under an id, read a seller's
 * details, and edit a seller by its id, each wrapped in an ApiResponse.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface ISellersService
{
    Task<ApiResponse<CreatePlayerSellerDto>> CreateSellerAsync(CreateEntityModel model);

    Task<ApiResponse<PlayerSellerDto[]>> GetSellersAsync(Guid id);

    Task<ApiResponse<PlayerSellerDto>> GetSellerDetailsAsync(Guid id);

    Task<ApiResponse<PlayerSellerDto>> EditSellerAsync(Guid sellerId, EditEntityModel model);
}
