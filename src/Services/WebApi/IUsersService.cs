/*
 * Declares async user calls: create, read and update a user, and list users under a distributor,
 * platform, player or seller.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface IUsersService
{
    Task<ApiResponse<UserDto>> CreateUserAsync(CreateUserModel model);

    Task<ApiResponse<UserDto[]>> GetDistributorUsersAsync(Guid distributorId);

    Task<ApiResponse<UserDto[]>> GetPlatformSellersAsync(Guid platformId);

    /// <summary>
    /// The player, seller and seller-details lookups take a string id plus an optional Guid that
    /// may be null.
    /// </summary>
    Task<ApiResponse<UserDto[]>> GetPlayersUsersAsync(string distributorId, Guid? playerId);

    Task<ApiResponse<UserDto[]>> GetSellersUsersAsync(string distributorId, Guid? sellerId);

    Task<ApiResponse<UserDto[]>> GetSellerDetailsAsync(string sellerId, Guid? userId);

    Task<ApiResponse<UserDto>> GetUserDetailsAsync(Guid userId);

    Task<ApiResponse<UserDto>> UpdateUserAsync(EditUserModel model, Guid userId);
}
