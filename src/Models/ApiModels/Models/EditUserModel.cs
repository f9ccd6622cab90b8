/*
 * Immutable user edit request: name, phone, and a flag to require a password update.
 */
namespace WELNOVEX.Models.ApiModels.Models
{
	public record EditUserModel(
		string DisplayName,
		string PhoneNumber,
		bool RequirePasswordUpdate
	);
}
