/*
 * Declares async sales calls: list the caller's sold tickets in a PaginnatedResponse, draw random
 * tickets within a min and max amount, preview or create an interim report, and sell a ticket by
 * id.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface ISalesService
{
    Task<ApiResponse<PaginnatedResponse<SoldTicketDto[]>>> GetMyTicketsAsync();

    Task<ApiResponse<TicketDto[]>> GetRandomTicketsAsync(decimal minAmount, decimal maxAmount);

    Task<ApiResponse<InterimReportDto>> CreateReportAsync();

    Task<ApiResponse<InterimReportDto>> GetPreviewReportAsync();

    Task<ApiResponse<SoldTicketDto>> SaleTicketAsync(Guid id);

    /// <summary>
    /// Scratching, printing and paying each need both the ticket id and the sale id.
    /// </summary>
    Task<ApiResponse<SoldTicketDto>> ScratchTicketAsync(Guid TicketId, Guid SaleId);

    Task<ApiResponse<SoldTicketDto>> PrintTicketAsync(Guid TicketId, Guid SaleId);

    Task<ApiResponse<SoldTicketDto>> PayTicketAsync(Guid TicketId, Guid SaleId);
}
