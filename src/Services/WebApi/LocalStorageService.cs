/*
 * Wraps MAUI SecureStorage for string keys and exposes the auth response held in RuntimeStorage.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Utilities;

namespace WELNOVEX.Services.WebApi;

public static class LocalStorageService
{
    public static async Task<string> GetAsync(string key)
    {
     return await Microsoft.Maui.Storage.SecureStorage.GetAsync(key);   
    }
    public static async Task<bool> SetAsync(string key, string value)
    {
        await Microsoft.Maui.Storage.SecureStorage.SetAsync(key, value);  
        // This returns true only if the awaited write did not throw.
        return true;
    }
    public static ApiResponse<AuthTokenDto> ReadAuthResponseFromStorage()
    {
        return RuntimeStorage.Instance().AuthResponse;
    }
}
