/*
 * Immutable positional record holding the distributor id, display name, phone number and password
 * for creating an entity.
 */
namespace WELNOVEX.Models.ApiModels.Models
{
    public record CreateEntityModel(Guid DistributorId, string DisplayName, string PhoneNumber, string Password);
}
