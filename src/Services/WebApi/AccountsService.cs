/*
 * Calls the account endpoints of the web API. Each method sets a route and an HTTP verb and passes
 * them, with an optional request body, to the inherited ProcessRequest. ProcessRequest returns an
 * ApiResponse typed to the payload that endpoint is expected to return. Methods that fetch data
 * use GET with no body, while authentication and password reset POST their model.
 */
using System.Net.Http;
using System.Threading.Tasks;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi
{
    public class AccountsService : BaseClientService, IAccountsService
    {
        /// <summary>
        /// The factory is only passed on to BaseClientService, and this class keeps no state of its
        /// own.
        /// </summary>
        public AccountsService(IHttpClientFactory httpClientFactory)
            : base(httpClientFactory)
        {
        }

        public async Task<ApiResponse<AuthTokenDto>> AuthenticateAsync(AuthModel model)
        {
            string url = "api/accounts/authenticate";

            // No handling is added here, so callers get the ApiResponse from ProcessRequest
            // unchanged.
            return await ProcessRequest<AuthTokenDto>(url, "POST", model);
        }

        public async Task<ApiResponse<bool>> UpdateUserPasswordAsync(ResetPasswordModel model)
        {
            string url = "api/accounts/reset-password";

            // The password reset reports its outcome only as a bool payload inside the
            // ApiResponse.
            return await ProcessRequest<bool>(url, "POST", model);
        }

        public async Task<ApiResponse<UserDto>> GetCurrentUserAsync()
        {
            string url = "api/accounts/current-user";

            // GET calls pass null because they carry no request body.
            return await ProcessRequest<UserDto>(url, "GET", null);
        }

        public async Task<ApiResponse<CurrentUserDto>> GetParentEntityAsync()
        {
            string url = "/api/accounts/parent-entity";

            return await ProcessRequest<CurrentUserDto>(url, "GET", null);
        }

        public async Task<ApiResponse<EntityDtoExtension[]>> GetMyEntitiesAsync()
        {
            string url = "/api/accounts/my-entities";

            return await ProcessRequest<EntityDtoExtension[]>(url, "GET", null);
        }

        public async Task<ApiResponse<DirectoryItemDto[]>> GetDirectoryItemsAsync()
        {
            string url = "/api/accounts/directory-items";

            return await ProcessRequest<DirectoryItemDto[]>(url, "GET", null);
        }
    }
}
