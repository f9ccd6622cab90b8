/*
 * Thin client for the credit-transfer and credit-request endpoints. Each method builds a relative
 * path, interpolating ids and the subject type. It hands that path, an HTTP verb and a body to the
 * inherited ProcessRequest and returns its ApiResponse unchanged. Balance and transaction lookups
 * are keyed by subject type plus entity id, while request actions are keyed by the request id
 * alone.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public class CreditTransfersService : BaseClientService, ICreditTransfersService
{
    public CreditTransfersService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
    }

    public async Task<ApiResponse<CreditTransferDto>> CreateTransferCreditAsync(CreateTransferModel model)
    {
        string url = "api/credit-transfers/create";

        return await ProcessRequest<CreditTransferDto>(url, "POST", model);
    }

    public async Task<ApiResponse<decimal>> GetCurrentBalanceAsync(Guid parentid, EntitySubjectType subjectType)
    {
        // The enum interpolates as its member name, or as its number only when the value is not a
        // defined member, giving paths like api/credit-transfers/balance/{Name}/{id}.
        string url = $"api/credit-transfers/balance/{subjectType}/{parentid}";

        return await ProcessRequest<decimal>(url, "GET", null);
    }

    public async Task<ApiResponse<TransactionDto>> GetMyTransactionsAsync(Guid parentid, EntitySubjectType subjectType)
    {
        string url = $"api/credit-transfers/transactions/{subjectType}/{parentid}";

        return await ProcessRequest<TransactionDto>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerCreditRequestDto>> ActivateRequestAsync(Guid RequestId)
    {
        string url = $"api/credit-requests/{RequestId}/activate";

        // The request id goes both in the path and as the POST body.
        return await ProcessRequest<PlayerCreditRequestDto>(url, "POST", RequestId);
    }

    public async Task<ApiResponse<PlayerCreditRequestDto>> CancelRequestAsync(Guid RequestId)
    {
        string url = $"api/credit-requests/{RequestId}/cancel";

        return await ProcessRequest<PlayerCreditRequestDto>(url, "POST", RequestId);
    }

    public async Task<ApiResponse<PlayerCreditRequestDto>> SearchRequestAsync(CreateCreditRequestModel model)
    {
        string url = "api/credit-requests/search";

        return await ProcessRequest<PlayerCreditRequestDto>(url, "POST", model);
    }

    public async Task<ApiResponse<ExecuteCreditRequestDto>> ExecuteRequestAsync(Guid RequestId, string code)
    {
        string url = $"api/credit-requests/{RequestId}/execute";

        // The body is the code string alone; the request id travels only in the path.
        return await ProcessRequest<ExecuteCreditRequestDto>(url, "POST", code);
    }

    /// <summary>
    /// Takes no filter or paging arguments; the reply arrives wrapped in PaginnatedResponse.
    /// </summary>
    public async Task<ApiResponse<PaginnatedResponse<PlayerCreditRequestDto[]>>> GetMyRequestAsync()
    {
        string url = "api/credit-requests/my-requests";

        return await ProcessRequest<PaginnatedResponse<PlayerCreditRequestDto[]>>(url, "GET", null);
    }

    public async Task<ApiResponse<PlayerCreditRequestDto>> CreateCreditRequestAsync(CreateCreditRequestModel model)
    {
        string url = "api/credit-requests/create";

        return await ProcessRequest<PlayerCreditRequestDto>(url, "POST", model);
    }
}
