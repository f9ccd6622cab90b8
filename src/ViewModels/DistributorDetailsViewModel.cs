/*
 * Reads and saves a distributor's details for the generic details page: the load uses the opened
 * entity's id, the save uses the id inside the loaded details.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;
using WELNOVEX.Services.WebApi;

namespace WELNOVEX.ViewModels;

public class DistributorDetailsViewModel : EntityDetailsViewModel<DistributorDto>
{
    readonly IDistributorsService _distributorsService;

    public DistributorDetailsViewModel(IDistributorsService distributorsService)
    {
        _distributorsService = distributorsService;
    }

    protected override Task<ApiResponse<DistributorDto>> GetDetailsAsync(EntityDto entity) =>
        _distributorsService.GetDistributorDetailsAsync(entity.Id);

    protected override async Task<ApiResponse> SaveDetailsAsync(DistributorDto details)
    {
        // Only these six fields are sent, so edits to any other field of the details are not
        // saved.
        var model = new UpdateDistributorModel
        {
            DisplayName = details.DisplayName,
            PhoneNumber = details.PhoneNumber,
            Description = details.Description,
            Email = details.Email,
            MinTicketAmount = details.MinTicketAmount,
            MaxTicketAmount = details.MaxTicketAmount
        };
        return await _distributorsService.UpdateDistributorAsync(model, details.Id);
    }
}
