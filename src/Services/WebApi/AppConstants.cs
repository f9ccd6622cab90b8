/*
 * Named constants numbered 0 to 7 in declaration order.
 */
namespace WELNOVEX.Services.WebApi;

public enum AppConstants
{
    Token = 0,
    LoginHash,
    PasswordHash,
    PinHash,
    ExpiresOn,
    LoggedOn,
    AuthResponse,
    PreferencesData
}
