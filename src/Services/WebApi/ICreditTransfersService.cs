/*
 * Declares async credit calls: creating a transfer, reading a balance or the transactions of an
 * entity, and a group of credit request calls that create, search, list, activate, cancel and
 * execute requests. Each result comes wrapped in an ApiResponse.
 */
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Services.WebApi;

public interface ICreditTransfersService
{
    Task<ApiResponse<CreditTransferDto>> CreateTransferCreditAsync(CreateTransferModel model);

    /// <summary>
    /// Balance and transactions are both keyed by the same pair: an entity id and its
    /// EntitySubjectType.
    /// </summary>
    Task<ApiResponse<decimal>> GetCurrentBalanceAsync(Guid parentid, EntitySubjectType subjectType);
    Task<ApiResponse<TransactionDto>> GetMyTransactionsAsync(Guid parentid, EntitySubjectType subjectType);

    #region request credit

    Task<ApiResponse<PlayerCreditRequestDto>> ActivateRequestAsync(Guid RequestId);

    Task<ApiResponse<PlayerCreditRequestDto>> CancelRequestAsync(Guid RequestId);

    Task<ApiResponse<PlayerCreditRequestDto>> SearchRequestAsync(CreateCreditRequestModel model);

    Task<ApiResponse<ExecuteCreditRequestDto>> ExecuteRequestAsync(Guid RequestId, string code);

    Task<ApiResponse<PaginnatedResponse<PlayerCreditRequestDto[]>>> GetMyRequestAsync();

    Task<ApiResponse<PlayerCreditRequestDto>> CreateCreditRequestAsync(CreateCreditRequestModel model);
    #endregion
}
