/*
 * Declares async platform calls: create, activate, deactivate, credit, read details and update a
 * platform, plus list its child platforms, distributors, sellers, users and players. Each call
 * returns an ApiResponse wrapping either a PlatformDto or an array of the kind being listed.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface IPlatformsService
{
    Task<ApiResponse<PlatformDto>> CreatePlatformAsync(CreatePlatformModel model);

    Task<ApiResponse<PlatformDto>> ActivatePlatformAsync(Guid id);

    Task<ApiResponse<PlatformDto>> DesactivatePlatformAsync(Guid id);

    Task<ApiResponse<PlatformDto>> CreditPlatformAsync(Guid id, double amount);

    Task<ApiResponse<PlatformDto>> GetPlatformDetailsAsync(Guid id);

    /// <summary>
    /// Children come back as PlatformDto items, the same type the other single-platform calls
    /// return.
    /// </summary>
    Task<ApiResponse<PlatformDto[]>> GetPlatformChildrensAsync(Guid id);

    Task<ApiResponse<DistributorDto[]>> GetPlatformDistributorsAsync(Guid id);

    Task<ApiResponse<PlayerSellerDto[]>> GetPlatformSellersAsync(Guid id);

    Task<ApiResponse<UserDto[]>> GetPlatformUsersAsync(Guid id);

    Task<ApiResponse<PlayerSellerDto[]>> GetPlatformPlayersAsync(Guid id);

    Task<ApiResponse<PlatformDto>> UpdatePlatformAsync(UpdatePlatformModel model, Guid platformId);
}
