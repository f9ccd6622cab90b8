/*
 * Supplies the platform steps of the generic details view model: details are fetched by the chosen
 * entity's id, and edits are saved by copying the editable values into an UpdatePlatformModel sent
 * with the platform's id.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;

namespace WELNOVEX.ViewModels;

public class PlatformDetailsViewModel : EntityDetailsViewModel<PlatformDto>
{
    readonly IPlatformsService _platformsService;

    public PlatformDetailsViewModel(IPlatformsService platformsService)
    {
        _platformsService = platformsService;
    }

    protected override Task<ApiResponse<PlatformDto>> GetDetailsAsync(EntityDto entity) =>
        _platformsService.GetPlatformDetailsAsync(entity.Id);

    protected override async Task<ApiResponse> SaveDetailsAsync(PlatformDto details)
    {
        // Only these six values go into the update; the id is passed on its own as the second
        // argument.
        var model = new UpdatePlatformModel
        {
            DisplayName = details.DisplayName,
            PhoneNumber = details.PhoneNumber,
            Description = details.Description,
            Email = details.Email,
            MinTicketAmount = details.MinTicketAmount,
            MaxTicketAmount = details.MaxTicketAmount
        };
        return await _platformsService.UpdatePlatformAsync(model, details.Id);
    }
}
