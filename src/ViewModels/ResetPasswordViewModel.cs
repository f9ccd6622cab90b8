/*
 * Sends the old password, new password and code as typed in one update request and reports the
 * outcome: success shows an alert and closes the modal page, anything else shows the server's
 * error text.
 */
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

public class ResetPasswordViewModel : BaseViewModel
{
    string _oldPassword;
    public string OldPassword
    {
        get { return _oldPassword; }
        set { _oldPassword = value; OnPropertyChanged(nameof(OldPassword)); }
    }

    string _newPassword;
    public string NewPassword
    {
        get { return _newPassword; }
        set { _newPassword = value; OnPropertyChanged(nameof(NewPassword)); }
    }

    string _code;
    public string Code
    {
        get { return _code; }
        set { _code = value; OnPropertyChanged(nameof(Code)); }
    }

    public Command ResetCommand { get; set; }
    public Command CloseCommand { get; set; }

    readonly IAccountsService _accountsService;

    public ResetPasswordViewModel(IAccountsService accountsService)
    {
        _accountsService = accountsService;
        ResetCommand = new Command(async () => await ResetAsync());
        CloseCommand = new Command(async () => await AlertService.PopModalAsync());
    }

    public async Task ResetAsync()
    {
        IsBusy = true;
        try
        {
            var response = await _accountsService.UpdateUserPasswordAsync(new ResetPasswordModel { OldPassword = OldPassword, NewPassword = NewPassword, Code = Code });
            // Body is a bool, so a transport success with Body false still counts as failure.
            if (response.Success && response.Body)
            {
                await AlertService.DisplayAlertAsync(Translation.Translate("ResetPassword"), Translation.Translate("Success"));
                // Closing follows the success alert only, so a failed reset leaves the page open
                // for another try.
                await AlertService.PopModalAsync();
            }
            else
            {
                // This calls the alert service directly rather than ShowErrorAsync; a null Error
                // gives an empty message rather than null.
                await AlertService.DisplayAlertAsync(Translation.Translate("Error"), response.Error ?? "");
            }
        }
        finally { IsBusy = false; }
    }
}
