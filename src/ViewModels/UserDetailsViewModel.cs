using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class UserDetailsViewModel : BaseViewModel
{
    public EntityDto CurrentEntity { get; set; }

    UserDto _details;
    public UserDto Details
    {
        get { return _details; }
        set { _details = value; OnPropertyChanged(nameof(Details)); }
    }

    public Command LoadDetailsCommand { get; set; }
    public Command UpdateCommand { get; set; }

    readonly IUsersService _usersService;

    public UserDetailsViewModel(IUsersService usersService)
    {
        _usersService = usersService;
        LoadDetailsCommand = new Command(async () => await LoadDetailsAsync());
        UpdateCommand = new Command(async () => await UpdateAsync());
    }

    public async Task LoadDetailsAsync()
    {
        var response = await _usersService.GetUserDetailsAsync(CurrentEntity.Id);
        if (response.Success && response.Body != null)
        {
            Details = response.Body;
        }
        else
        {
            await ShowErrorAsync(response);
        }
    }

    public async Task UpdateAsync()
    {
        var model = new EditUserModel(Details.DisplayName, Details.PhoneNumber, Details.RequireChangePassword);
        var response = await _usersService.UpdateUserAsync(model, Details.Id);
        await ShowResultAsync(response, "Update");
    }
}
