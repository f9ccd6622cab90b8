/*
 * Declares async account calls: signing in to get an auth token, resetting a password, and reading
 * the current user, its parent entity, its entities and directory items. Each result comes wrapped
 * in an ApiResponse.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface IAccountsService
{
    Task<ApiResponse<AuthTokenDto>> AuthenticateAsync(AuthModel model);

    Task<ApiResponse<bool>> UpdateUserPasswordAsync(ResetPasswordModel model);

    Task<ApiResponse<UserDto>> GetCurrentUserAsync();

    Task<ApiResponse<CurrentUserDto>> GetParentEntityAsync();

    Task<ApiResponse<EntityDtoExtension[]>> GetMyEntitiesAsync();

    Task<ApiResponse<DirectoryItemDto[]>> GetDirectoryItemsAsync();
}
