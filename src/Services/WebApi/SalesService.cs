/*
 * Client for a seller's sales: listing sold tickets, drawing random tickets in an amount range,
 * and previewing and saving an interim report. It also sells, scratches, prints and pays tickets.
 * Actions after the sale are addressed by sale id, then ticket id, so callers need both from the
 * SoldTicketDto a sale returns.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class SalesService : BaseClientService, ISalesService
{
    public SalesService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<PaginnatedResponse<SoldTicketDto[]>>> GetMyTicketsAsync()
    {
        string url = "api/sales/my-tickets";

        return await ProcessRequest<PaginnatedResponse<SoldTicketDto[]>>(url, "GET", null);
    }

    public async Task<ApiResponse<TicketDto[]>> GetRandomTicketsAsync(decimal minAmount, decimal maxAmount)
    {
        // Decimals format with the current culture, so a value like 2.5 may appear as 2,5 in the
        // path.
        string url = $"api/sales/random-tickets/{minAmount}/{maxAmount}";

        return await ProcessRequest<TicketDto[]>(url, "GET", null);
    }

    public async Task<ApiResponse<InterimReportDto>> CreateReportAsync()
    {
        string url = "api/sales/create-report";

        // The body is an empty object; nothing else is sent.
        return await ProcessRequest<InterimReportDto>(url, "POST", new { });
    }

    public async Task<ApiResponse<InterimReportDto>> GetPreviewReportAsync()
    {
        string url = "api/sales/preview-report";

        return await ProcessRequest<InterimReportDto>(url, "GET", null);
    }

    public async Task<ApiResponse<SoldTicketDto>> SaleTicketAsync(Guid id)
    {
        string url = $"api/sales/{id}/sale";

        return await ProcessRequest<SoldTicketDto>(url, "POST", id);
    }

    public async Task<ApiResponse<SoldTicketDto>> ScratchTicketAsync(Guid TicketId, Guid SaleId)
    {
        // The sale id comes first in the path and is also the body; the ticket id appears only in
        // the path.
        string url = $"api/sales/{SaleId}/scratch/{TicketId}";

        return await ProcessRequest<SoldTicketDto>(url, "POST", SaleId);
    }

    public async Task<ApiResponse<SoldTicketDto>> PrintTicketAsync(Guid TicketId, Guid SaleId)
    {
        string url = $"api/sales/{SaleId}/print/{TicketId}";

        return await ProcessRequest<SoldTicketDto>(url, "POST", SaleId);
    }

    public async Task<ApiResponse<SoldTicketDto>> PayTicketAsync(Guid TicketId, Guid SaleId)
    {
        string url = $"api/sales/{SaleId}/pay/{TicketId}";

        return await ProcessRequest<SoldTicketDto>(url, "POST", SaleId);
    }
}
