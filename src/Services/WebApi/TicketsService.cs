/*
 * Client for ticket endpoints: counting, generating, packing and listing the tickets of an order,
 * and listing active tickets. It also reads one ticket, draws a random one for a distributor and
 * platform, and cancels or computes a ticket. Paths under api/tickets/order/{id} take an order id;
 * the others take a ticket id.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class TicketsService : BaseClientService, ITicketsService
{
    public TicketsService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<int>> CountTicketsAsync(Guid id)
    {
        // Returns a plain int count through ApiResponse rather than a list.
        string url = $"api/tickets/order/{id}/count";

        return await ProcessRequest<int>(url, "GET", null);
    }

    public async Task<ApiResponse<PaginnatedResponse<TicketDto[]>>> GetMyTicketsAsync(Guid id)
    {
        string url = $"api/tickets/order/{id}";

        return await ProcessRequest<PaginnatedResponse<TicketDto[]>>(url, "GET", null);
    }

    public async Task<ApiResponse<PaginnatedResponse<TicketDto[]>>> GetActiveTicketsAsync()
    {
        string url = "api/tickets/active";

        return await ProcessRequest<PaginnatedResponse<TicketDto[]>>(url, "GET", null);
    }

    public async Task<ApiResponse<TicketDto>> GetDetailsAsync(Guid id)
    {
        string url = $"api/tickets/{id}";

        return await ProcessRequest<TicketDto>(url, "GET", null);
    }

    public async Task<ApiResponse<TicketDto>> GetRandomTicketAsync(Guid distributorid, Guid platformid)
    {
        // The distributor id comes before the platform id in the path, so swapping the arguments
        // swaps the segments.
        string url = $"api/tickets/random/{distributorid}/{platformid}";

        return await ProcessRequest<TicketDto>(url, "GET", null);
    }

    public async Task<ApiResponse<bool>> CancelTicketAsync(Guid id)
    {
        string url = $"api/tickets/{id}/cancel";

        // The body repeats the ticket id.
        return await ProcessRequest<bool>(url, "POST", id);
    }

    public async Task<ApiResponse<TicketDto>> ComputeTicketAsync(Guid id)
    {
        string url = $"api/tickets/{id}/compute";

        return await ProcessRequest<TicketDto>(url, "POST", id);
    }

    public async Task<ApiResponse<int>> GenerateTicketsAsync(Guid id)
    {
        string url = $"api/tickets/order/{id}/generate";

        // The reply is an int; the tickets themselves are read with GetMyTicketsAsync on the same
        // order id.
        return await ProcessRequest<int>(url, "POST", id);
    }

    public async Task<ApiResponse<bool>> PackTicketsAsync(Guid id)
    {
        string url = $"api/tickets/order/{id}/pack";

        return await ProcessRequest<bool>(url, "POST", id);
    }
}
