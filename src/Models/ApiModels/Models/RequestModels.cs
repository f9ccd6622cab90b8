/*
 * Request bodies the app sends: sign-in credentials, a password change, entity creation and
 * update, and a player credit request. Create models carry country and currency ids and, for
 * distributors, a platform, a password and ticket bounds. Update models carry only contact fields
 * and, for distributors, ticket bounds.
 */
namespace WELNOVEX.Models.ApiModels.Models;

public class AuthModel
{
    public string PhoneNumber { get; set; }
    public string Password { get; set; }
}

public class ResetPasswordModel
{
    public string OldPassword { get; set; }
    public string NewPassword { get; set; }
    public string Code { get; set; }
}

public class BaseCreateEntity
{
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Description { get; set; }
    public string Email { get; set; }
    public Guid CountryId { get; set; }
    public Guid CurrencyId { get; set; }
}

public class CreateDistributorModel : BaseCreateEntity
{
    public Guid PlatformId { get; set; }
    public string Password { get; set; }
    public decimal MinTicketAmount { get; set; }
    public decimal MaxTicketAmount { get; set; }
}

public class BaseUpdateEntityModel
{
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Description { get; set; }
    public string Email { get; set; }
}

/// <summary>
/// Has no id field, which is why UpdateDistributorAsync puts the distributor id in the path.
/// </summary>
public class UpdateDistributorModel : BaseUpdateEntityModel
{
    public decimal MinTicketAmount { get; set; }
    public decimal MaxTicketAmount { get; set; }
}

public class CreateCreditRequestModel
{
    public string PhoneNumber { get; set; }
    public decimal Amount { get; set; }
    /// <summary>
    /// These three fields are posted both to create a credit request and to search for one in
    /// CreditTransfersService.
    /// </summary>
    public bool IsDebit { get; set; }
}
