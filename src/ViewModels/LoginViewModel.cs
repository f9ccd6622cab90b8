/*
 * Signs the user in and opens the app shell. InitAsync reuses a stored sign-in without a request;
 * LoginAsync authenticates, persists the reply in preferences and local storage, resets the cached
 * account data and swaps the window's page.
 */
using WELNOVEX.Models;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.Views;

namespace WELNOVEX.ViewModels;

public class LoginViewModel : BaseViewModel
{
    string _login;
    public string Login
    {
        get { return _login; }
        set { _login = value; OnPropertyChanged(nameof(Login)); }
    }

    string _password;
    public string Password
    {
        get { return _password; }
        set { _password = value; OnPropertyChanged(nameof(Password)); }
    }

    public Command LoginCommand { get; set; }
    public Command InitCommand { get; set; }

    readonly IAccountsService _accountsService;

    public LoginViewModel(IAccountsService accountsService)
    {
        _accountsService = accountsService;
        LoginCommand = new Command(async () => await LoginAsync());
        InitCommand = new Command(async () => await InitAsync());
    }

    /// <summary>
    /// Parameterless constructor for XAML; the accounts service comes from ServiceHelper.
    /// </summary>
    public LoginViewModel() : this(ServiceHelper.GetService<IAccountsService>())
    {
    }

    /// <summary>
    /// Restores a saved sign-in whose token has not expired and opens the shell at once.
    /// </summary>
    public async Task InitAsync()
    {
        var preferences = PreferencesServiceHelper.GetPreferenceData();
        var auth = preferences?.AuthResponse;
        // ExpiresOn is compared with UTC time; an expired or missing token leaves the login page
        // in place.
        if (auth?.Body != null && auth.Body.ExpiresOn > DateTime.UtcNow)
        {
            RuntimeStorage.Instance().AuthResponse = auth;
            RuntimeStorage.Instance().CurrentPreferences = preferences;
            AlertService.SetMainPage(ServiceHelper.GetService<AppShell>());
        }
        // Keeps the method awaitable though nothing above awaits.
        await Task.CompletedTask;
    }

    public async Task LoginAsync()
    {
        // Whitespace-only input counts as empty, and no request is sent.
        if (string.IsNullOrWhiteSpace(Login) || string.IsNullOrWhiteSpace(Password))
        {
            await AlertService.DisplayAlertAsync(Translation.Translate("Error"), "Les champs ne doivent pas etre null");
            return;
        }
        IsBusy = true;
        try
        {
            var response = await _accountsService.AuthenticateAsync(new AuthModel { PhoneNumber = Login, Password = Password });
            if (!response.Success || response.Body == null)
            {
                await AlertService.DisplayAlertAsync(Translation.Translate("Error"), response.Error ?? "");
                // The return still passes through finally, so the busy flag is cleared.
                return;
            }
            // Existing preferences are updated, not replaced, so other stored settings are kept.
            var preferences = PreferencesServiceHelper.GetPreferenceData() ?? new PreferenceData();
            preferences.AuthResponse = response;
            PreferencesServiceHelper.SavePreferenceData(preferences);
            RuntimeStorage.Instance().AuthResponse = response;
            RuntimeStorage.Instance().CurrentPreferences = preferences;
            // Cleared so LoadAccountEntitiesAsync fetches the new account's entities instead of
            // using the previous user's cache.
            RuntimeStorage.Instance().MyParentEntityDetails = null;
            RuntimeStorage.Instance().MyEntities = null;
            await LocalStorageService.SetAsync(AppConstants.Token.ToString(), response.Body.Token);

            // This must come before the push: AlertService reads the window's page at call time,
            // so the password page opens over the shell.
            AlertService.SetMainPage(ServiceHelper.GetService<AppShell>());
            if (response.Body.RequirePasswordUpdate)
            {
                await AlertService.PushModalAsync(ServiceHelper.GetService<ResetPasswordPage>());
            }
        }
        finally { IsBusy = false; }
    }
}
