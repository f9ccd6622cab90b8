/*
 * Ticket order request: quantity and amount for one subject of a given enum kind.
 */
using System;

namespace WELNOVEX.Models.ApiModels.Models
{
	public class CreateTicketOrderModel
	{
		public int Quantity { get; set; }
		public Guid SubjectId { get; set; }
		public TicketOrderSubjectType SubjectType { get; set; }
		public decimal Amount { get; set; }
	}
}
