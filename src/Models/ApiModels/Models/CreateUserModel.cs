/*
 * Immutable user creation request tied to a parent by id and subject type.
 */
using System;

namespace WELNOVEX.Models.ApiModels.Models
{
	public record CreateUserModel(
		Guid ParentSubjectId,
		EntitySubjectType ParentSubjectType,
		string DisplayName,
		string PhoneNumber,
		string Password
	);
}
