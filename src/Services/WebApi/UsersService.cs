/*
 * Client for user accounts: create a user, read or update one by id, and list users. Lists cover a
 * distributor's users, a platform's sellers, or a distributor's players and sellers, optionally
 * narrowed to one player, seller or user. Every method forms a path and returns ProcessRequest's
 * ApiResponse as is.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class UsersService : BaseClientService, IUsersService
{
    public UsersService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<UserDto>> CreateUserAsync(CreateUserModel model)
    {
        string url = "api/users/create";

        return await ProcessRequest<UserDto>(url, "POST", model);
    }

    public async Task<ApiResponse<UserDto[]>> GetDistributorUsersAsync(Guid distributorId)
    {
        string url = $"api/users/distributor/{distributorId}";

        return await ProcessRequest<UserDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<UserDto[]>> GetPlatformSellersAsync(Guid platformId)
    {
        string url = $"api/users/platform/{platformId}/sellers";

        return await ProcessRequest<UserDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<UserDto[]>> GetPlayersUsersAsync(string distributorId, Guid? playerId)
    {
        // A null playerId interpolates as empty text, giving ?playerId= with no value. The
        // distributor id is a string inserted as given.
        string url = $"api/users/distributor/{distributorId}/players?playerId={playerId}";

        return await ProcessRequest<UserDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<UserDto[]>> GetSellersUsersAsync(string distributorId, Guid? sellerId)
    {
        string url = $"api/users/distributor/{distributorId}/sellers?sellerId={sellerId}";

        return await ProcessRequest<UserDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<UserDto[]>> GetSellerDetailsAsync(string sellerId, Guid? userId)
    {
        // Returns a UserDto array, not a seller. A null userId leaves ?userId= empty, as with
        // playerId above.
        string url = $"api/users/seller/{sellerId}?userId={userId}";

        return await ProcessRequest<UserDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<UserDto>> GetUserDetailsAsync(Guid userId)
    {
        string url = $"api/users/{userId}";

        return await ProcessRequest<UserDto>(url, "GET", null);
    }

    public async Task<ApiResponse<UserDto>> UpdateUserAsync(EditUserModel model, Guid userId)
    {
        // Same path as GetUserDetailsAsync; PUT with the edit model updates the user instead of
        // reading it.
        string url = $"api/users/{userId}";

        return await ProcessRequest<UserDto>(url, "PUT", model);
    }
}
