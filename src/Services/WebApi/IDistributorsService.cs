/*
 * Declares async distributor calls: create, activate, deactivate, credit, read details and update
 * a distributor, list its sellers, users and players, and create or edit sellers and players. Most
 * calls return a DistributorDto or PlayerSellerDto in an ApiResponse, while the entity activate
 * pair returns a bool.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface IDistributorsService
{
    Task<ApiResponse<DistributorDto>> CreateDistributorAsync(CreateDistributorModel model);

    Task<ApiResponse<DistributorDto>> ActivateDistributorAsync(Guid id);

    Task<ApiResponse<DistributorDto>> DesactivateDistributorAsync(Guid id);

    Task<ApiResponse<DistributorDto>> CreditDistributorAsync(Guid id, double amount);

    Task<ApiResponse<DistributorDto>> GetDistributorDetailsAsync(Guid id);

    Task<ApiResponse<PlayerSellerDto[]>> GetDistributorSellersAsync(Guid id);

    Task<ApiResponse<UserDto[]>> GetDistributorUsersAsync(Guid id);

    Task<ApiResponse<PlayerSellerDto[]>> GetDistributorPlayersAsync(Guid id);

    Task<ApiResponse<PlayerSellerDto>> CreateSellerAsync(CreateEntityModel model);

    Task<ApiResponse<PlayerSellerDto>> CreatePlayerAsync(CreateEntityModel model);

    Task<ApiResponse<PlayerSellerDto>> EditSellerAsync(EditEntityModel model);

    Task<ApiResponse<PlayerSellerDto>> EditPlayerAsync(EditEntityModel model);

    /// <summary>
    /// ActiveEntityAsync and DeactiveEntityAsync take the same ActivateEntity model and report the
    /// outcome as a bool rather than as a DTO.
    /// </summary>
    Task<ApiResponse<bool>> ActiveEntityAsync(ActivateEntity model);

    Task<ApiResponse<bool>> DeactiveEntityAsync(ActivateEntity model);

    /// <summary>
    /// The changes and the id of the target distributor are passed as separate arguments.
    /// </summary>
    Task<ApiResponse<DistributorDto>> UpdateDistributorAsync(UpdateDistributorModel model, Guid distributorId);
}
