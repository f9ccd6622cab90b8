/*
 * Immutable request naming one entity by id plus a free-text subject type.
 */
using System;

namespace WELNOVEX.Models.ApiModels.Models
{
	public record ActivateEntity(
		Guid EntityId, 
		string SubjectType
	);
}
