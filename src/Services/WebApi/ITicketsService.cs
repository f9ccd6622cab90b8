/*
 * Declares async ticket calls, most keyed by a Guid: count tickets, list the caller's tickets or
 * active tickets in pages, read details, pick a random ticket by distributor and platform, and
 * cancel, compute, generate or pack tickets.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.Services.WebApi;

public interface ITicketsService
{
    Task<ApiResponse<int>> CountTicketsAsync(Guid id);

    Task<ApiResponse<PaginnatedResponse<TicketDto[]>>> GetMyTicketsAsync(Guid id);

    Task<ApiResponse<PaginnatedResponse<TicketDto[]>>> GetActiveTicketsAsync();

    Task<ApiResponse<TicketDto>> GetDetailsAsync(Guid id);
    Task<ApiResponse<TicketDto>> GetRandomTicketAsync(Guid distributorid, Guid platformid);

    Task<ApiResponse<bool>> CancelTicketAsync(Guid id);

    Task<ApiResponse<TicketDto>> ComputeTicketAsync(Guid id);

    Task<ApiResponse<int>> GenerateTicketsAsync(Guid id);

    Task<ApiResponse<bool>> PackTicketsAsync(Guid id);
}
