/*
 * Declares async ticket order calls: create, read, pay, process, cancel and pack an order, compute
 * winnings with a FabricSetting, and list the caller's orders or one order's tickets as paginated
 * responses.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;


public interface ITicketOrdersService
{
    Task<ApiResponse<TicketOrderDto>> CreateTicketOrderAsync(CreateTicketOrderModel model);

    Task<ApiResponse<TicketOrderDto>> GetDetailsAsync(Guid id);

    Task<ApiResponse<TicketOrderDto>> PayOrderAsync(Guid id);

    Task<ApiResponse<TicketOrderDto>> ProcessOrderAsync(Guid id);

    Task<ApiResponse<TicketOrderDto>> CancelOrderAsync(Guid id);

    Task<ApiResponse<TicketOrderDto>> ComputeWinningAsync(Guid id, FabricSetting model);

    Task<ApiResponse<PaginnatedResponse<TicketOrderDto[]>>> GetMyOrdersAsync();

    Task<ApiResponse<PaginnatedResponse<TicketDto[]>>> GetTicketListForSpecifiedOrder(Guid OrderId);

    /// <summary>
    /// Packing returns only a bool, not the updated order.
    /// </summary>
    Task<ApiResponse<bool>> PackOrderAsync(Guid id);
}
