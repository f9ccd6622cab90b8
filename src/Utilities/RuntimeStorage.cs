using WELNOVEX.Models;
using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.Utilities;

/// <summary>
/// In-memory state of the running app, shared by every service and view model.
/// </summary>
public class RuntimeStorage
{
    private static readonly RuntimeStorage _instance = new();

    public static RuntimeStorage Instance() => _instance;

    public ApiResponse<AuthTokenDto> AuthResponse { get; set; }

    public PreferenceData CurrentPreferences { get; set; }

    public CurrentUserDto MyParentEntityDetails { get; set; }

    public EntityDtoExtension[] MyEntities { get; set; }
}
