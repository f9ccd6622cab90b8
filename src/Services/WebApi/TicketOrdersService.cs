/*
 * Client for ticket orders: creating, reading and listing orders, and moving one through pay,
 * process, compute, pack and cancel actions. Nothing here enforces an order among these actions.
 * Each method only forms the path and sends the verb and body through ProcessRequest.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class TicketOrdersService : BaseClientService, ITicketOrdersService
{
    public TicketOrdersService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<TicketOrderDto>> CreateTicketOrderAsync(CreateTicketOrderModel model)
    {
        string url = "api/ticket-orders/create";

        return await ProcessRequest<TicketOrderDto>(url, "POST", model);
    }

    public async Task<ApiResponse<TicketOrderDto>> GetDetailsAsync(Guid id)
    {
        string url = $"api/ticket-orders/{id}";

        return await ProcessRequest<TicketOrderDto>(url, "GET", null);
    }

    public async Task<ApiResponse<TicketOrderDto>> PayOrderAsync(Guid id)
    {
        string url = $"api/ticket-orders/{id}/pay";

        // The order id is both the path segment and the body.
        return await ProcessRequest<TicketOrderDto>(url, "POST", id);
    }

    public async Task<ApiResponse<TicketOrderDto>> ProcessOrderAsync(Guid id)
    {
        string url = $"api/ticket-orders/{id}/process";

        return await ProcessRequest<TicketOrderDto>(url, "POST", id);
    }

    public async Task<ApiResponse<TicketOrderDto>> CancelOrderAsync(Guid id)
    {
        string url = $"api/ticket-orders/{id}/cancel";

        return await ProcessRequest<TicketOrderDto>(url, "POST", id);
    }

    public async Task<ApiResponse<TicketOrderDto>> ComputeWinningAsync(Guid id, FabricSetting model)
    {
        string url = $"api/ticket-orders/{id}/compute";

        // The body is a FabricSetting, the same type held in the Settings of platforms and
        // distributors.
        return await ProcessRequest<TicketOrderDto>(url, "POST", model);
    }

    public async Task<ApiResponse<PaginnatedResponse<TicketOrderDto[]>>> GetMyOrdersAsync()
    {
        string url = "api/ticket-orders/my-orders";

        return await ProcessRequest<PaginnatedResponse<TicketOrderDto[]>>(url, "GET", null);
    }

    /// <summary>
    /// Differs only in path from TicketsService.GetMyTicketsAsync, which uses
    /// api/tickets/order/{id}. Both return a PaginnatedResponse of TicketDto arrays.
    /// </summary>
    public async Task<ApiResponse<PaginnatedResponse<TicketDto[]>>> GetTicketListForSpecifiedOrder(Guid OrderId)
    {
        string url = $"api/ticket-orders/{OrderId}/tickets";

        return await ProcessRequest<PaginnatedResponse<TicketDto[]>>(url, "GET", null);
    }

    /// <summary>
    /// The reply is a boolean flag only. TicketsService.PackTicketsAsync posts to a parallel
    /// tickets path.
    /// </summary>
    public async Task<ApiResponse<bool>> PackOrderAsync(Guid id)
    {
        string url = $"api/ticket-orders/{id}/pack";

        return await ProcessRequest<bool>(url, "POST", id);
    }
}
