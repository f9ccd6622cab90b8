/*
 * Platform update request adding min and max ticket amounts to base update fields.
 */
namespace WELNOVEX.Models.ApiModels.Models
{
	public class UpdatePlatformModel : BaseUpdateEntityModel
	{
		public decimal MinTicketAmount { get; set; }
		public decimal MaxTicketAmount { get; set; }
	}
}
