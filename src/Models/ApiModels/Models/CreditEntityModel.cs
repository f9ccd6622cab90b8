/*
 * Immutable credit request: an amount from source to target, each with an enum subject type.
 */
using System;

namespace WELNOVEX.Models.ApiModels.Models
{
	public record CreditEntityModel(
		Guid SourceId,
		Guid TargetId,
		decimal Amount,
		EntitySubjectType SourceType,
		EntitySubjectType TargetType
	); 
}
