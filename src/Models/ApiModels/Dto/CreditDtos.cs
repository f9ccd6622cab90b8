/*
 * Shapes of credit data exchanged with the back end: transfers, an entity's transaction history,
 * and player credit requests with their state and milestone times.
 */
namespace WELNOVEX.Models.ApiModels.Dto;

public class CreditTransferDto
{
    public Guid Id { get; set; }
    public decimal Amount { get; set; }
    public TransferState State { get; set; }
}

/// <summary>
/// The credit movements of one entity, newest first.
/// </summary>
public class TransactionDto
{
    public TransactionItemDto[] Transactions { get; set; }
}

public class TransactionItemDto
{
    public decimal Amount { get; set; }
    public decimal BalanceBefore { get; set; }
    public decimal BalanceAfter { get; set; }
    public string Purpose { get; set; }
    public DateTime TransactionDate { get; set; }
}

public class PlayerCreditRequestDto
{
    public Guid Id { get; set; }
    public string PhoneNumber { get; set; }
    public decimal Amount { get; set; }
    public bool IsDebit { get; set; }
    public CreditState State { get; set; }
    /// <summary>
    /// ActivatedOn, PaidOn and CompletedOn are nullable, so a request may carry none, some or all
    /// of these three times.
    /// </summary>
    public DateTime? ActivatedOn { get; set; }
    public DateTime? PaidOn { get; set; }
    public DateTime? CompletedOn { get; set; }
}

/// <summary>
/// Reply to executing a credit request, carrying only its id and resulting state.
/// </summary>
public class ExecuteCreditRequestDto
{
    public Guid Id { get; set; }
    public CreditState State { get; set; }
}
