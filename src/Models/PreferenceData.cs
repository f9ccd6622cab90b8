using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.Models;

/// <summary>
/// What the app keeps between runs: the last sign-in and the directory items.
/// </summary>
public class PreferenceData
{
    public ApiResponse<AuthTokenDto> AuthResponse { get; set; }
    public DirectoryItemDto[] DirectoryItems { get; set; }
}
