/*
 * Platform create request adding an optional parent, a password, and min and max ticket amounts to
 * the base fields.
 */
using System;

namespace WELNOVEX.Models.ApiModels.Models
{
	public class CreatePlatformModel : BaseCreateEntity
	{
		public Guid? ParentPlatformId { get; set; }
		public string Password { get; set; } = null!;
		public decimal MinTicketAmount { get; set; }
		public decimal MaxTicketAmount { get; set; }
	}
}
