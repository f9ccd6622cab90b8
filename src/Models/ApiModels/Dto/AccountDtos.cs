namespace WELNOVEX.Models.ApiModels.Dto;

/// <summary>
/// Reply to a sign-in: the bearer token and the entity the user belongs to.
/// </summary>
public class AuthTokenDto
{
    public string Token { get; set; }
    public DateTime ExpiresOn { get; set; }
    public Guid UserId { get; set; }
    public Guid ParentId { get; set; }
    public EntitySubjectType ParentSubjectType { get; set; }
    public bool RequirePasswordUpdate { get; set; }
}

public class UserDto
{
    public Guid Id { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Code { get; set; }
    public LormedorEntityState State { get; set; }
    public Guid ParentId { get; set; }
    public EntitySubjectType ParentSubjectType { get; set; }
    public bool RequireChangePassword { get; set; }
    public DateTime CreatedAt { get; set; }
}

/// <summary>
/// The signed-in user together with the entity it acts for.
/// </summary>
public class CurrentUserDto
{
    public UserDto User { get; set; }
    public EntityDto ParentEntity { get; set; }
}

public class EntityDto
{
    public Guid Id { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public SubjectTypes SubjectType { get; set; }
    public LormedorEntityState State { get; set; }
    public decimal CurrentCredit { get; set; }
}

/// <summary>
/// An entity row of the account page, with the amount typed to credit it.
/// </summary>
public class EntityDtoExtension : EntityDto
{
    public decimal Amount { get; set; }
}

/// <summary>
/// A country or a currency; Kind tells which.
/// </summary>
public class DirectoryItemDto
{
    public Guid Id { get; set; }
    public string Kind { get; set; }
    public string Code { get; set; }
    public string DisplayName { get; set; }
}
