/*
 * Read shapes for the entity tiers the back end returns: platforms, distributors, and players or
 * sellers. Each nests the level above it: a distributor carries its full PlatformDto, and a player
 * or seller carries its distributor as a plain EntityDto. One reply therefore shows the chain
 * upward. Platforms link upward only through ParentPlatformId.
 */
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Models.ApiModels.Dto;

public class PlatformDto
{
    public Guid Id { get; set; }
    /// <summary>
    /// Nullable, so a platform need not have a parent platform.
    /// </summary>
    public Guid? ParentPlatformId { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Description { get; set; }
    public string Email { get; set; }
    public string Code { get; set; }
    public LormedorEntityState State { get; set; }
    public decimal CurrentCredit { get; set; }
    /// <summary>
    /// The same min/max ticket amount pair appears on distributors and in the distributor create
    /// and update models.
    /// </summary>
    public decimal MinTicketAmount { get; set; }
    public decimal MaxTicketAmount { get; set; }
    public DirectoryItemDto Country { get; set; }
    public DirectoryItemDto Currency { get; set; }
    /// <summary>
    /// FabricSetting is the same type that TicketOrdersService.ComputeWinningAsync posts as its
    /// body.
    /// </summary>
    public FabricSetting Settings { get; set; }
    public DateTime CreatedAt { get; set; }
}

public class DistributorDto
{
    public Guid Id { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Description { get; set; }
    public string Email { get; set; }
    public string Code { get; set; }
    public LormedorEntityState State { get; set; }
    public decimal CurrentCredit { get; set; }
    public decimal MinTicketAmount { get; set; }
    public decimal MaxTicketAmount { get; set; }
    public PlatformDto Platform { get; set; }
    public FabricSetting Settings { get; set; }
    public DateTime CreatedAt { get; set; }
}

public class PlayerSellerDto
{
    public Guid Id { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Code { get; set; }
    public LormedorEntityState State { get; set; }
    public decimal CurrentCredit { get; set; }
    public EntityDto Distributor { get; set; }
    public DateTime CreatedAt { get; set; }
}

/// <summary>
/// A player or seller just created.
/// </summary>
public class CreatePlayerSellerDto : PlayerSellerDto
{
}
