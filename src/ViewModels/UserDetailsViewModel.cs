/*
 * Supplies the user steps of the generic details view model, fetching a user by the chosen
 * entity's id.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;

namespace WELNOVEX.ViewModels;

public class UserDetailsViewModel : EntityDetailsViewModel<UserDto>
{
    readonly IUsersService _usersService;

    public UserDetailsViewModel(IUsersService usersService)
    {
        _usersService = usersService;
    }

    protected override Task<ApiResponse<UserDto>> GetDetailsAsync(EntityDto entity) =>
        _usersService.GetUserDetailsAsync(entity.Id);

    /// <summary>
    /// Sends name, phone and the password-change flag; the id goes separately as the second
    /// argument.
    /// </summary>
    protected override async Task<ApiResponse> SaveDetailsAsync(UserDto details) =>
        await _usersService.UpdateUserAsync(new EditUserModel(details.DisplayName, details.PhoneNumber, details.RequireChangePassword), details.Id);
}
